/*
 * Shows native Android message and confirm dialogs through one cached Java class, wrapping each C#
 * callback in a proxy that the Java side calls when its button is clicked. Each call creates new
 * listeners, so every dialog gets its own callbacks.
 */
using UnityEngine;

namespace Nirvana
{
    public static class DialogManager
    {
        /// <summary>
        /// Implements the named Java interface. Java invokes onClick by name, so the method must
        /// keep that name even though it is private.
        /// </summary>
        private class DialogListener : AndroidJavaProxy
        {
            private System.Action callback;

            public DialogListener(System.Action callback) : base("com.nirvana.nativeaccess.DialogListener")
            {
                this.callback = callback;
            }

            // java receiver
            private void onClick()
            {
                // Invoked without a null check, so each listener passed to showMessage or
                // showConfirm must be non-null.
                callback();
            }
        }

        private static AndroidJavaClass dialogManager;

        public static void showMessage(
            string title,
            string message, 
            string buttonLabel,
            System.Action buttonListener)
        {
            AndroidJavaClass manager = GetDialogManager();
            manager.CallStatic(
                "showMessage", 
                title, message, 
                buttonLabel,
                new DialogListener(buttonListener));
        }
        public static void showConfirm(
            string title, 
            string message,
            string confirmLabel,
            System.Action confirmListener,
            string cancelLabel,
            System.Action cancelListener
            )
        {
            AndroidJavaClass manager = GetDialogManager();
            manager.CallStatic(
                "showConfirm", 
                title, message,
                confirmLabel, new DialogListener(confirmListener),
                cancelLabel, new DialogListener(cancelListener));
        }

        private static AndroidJavaClass GetDialogManager()
        {
            if (dialogManager == null)
            {
                dialogManager = new AndroidJavaClass("com.nirvana.nativeaccess.DialogManager");
            }
            return dialogManager;
        }
    }
}
