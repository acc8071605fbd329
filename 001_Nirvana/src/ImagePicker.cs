/*
 * Starts native Android camera or gallery image picking through a cached Java class and reports
 * the picked and scaled file paths to a C# callback through a proxy listener. pickSize and
 * scaleSize are passed to Java unchanged.
 */
using UnityEngine;

namespace Nirvana
{
    public static class ImagePicker
    {
        private class PickListener : AndroidJavaProxy
        {
            private System.Action<string, string> callback;

            public PickListener(System.Action<string, string> callback) : base("com.nirvana.nativeaccess.ImagePickListener")
            {
                this.callback = callback;
            }

            /// <summary>
            /// Handles the case where Java passes objects: each one is turned into text with
            /// toString, and a null object stays null, so the callback can receive null paths.
            /// </summary>
            private void onPick(AndroidJavaObject pickedPath, AndroidJavaObject scaledPath)
            {
                callback(pickedPath == null ? null : pickedPath.Call<string>("toString"), scaledPath == null ? null : scaledPath.Call<string>("toString"));
            }

            /// <summary>
            /// Variant for when Java passes plain strings; they reach the callback as given.
            /// </summary>
            void onPick(string pickedPath, string scaledPath)
            {
                callback(pickedPath, scaledPath);
            }
        }

        private static AndroidJavaClass imagePickerClass;

        public static void PickFromCamera(int pickSize, int scaleSize, System.Action<string, string> complete)
        {
            AndroidJavaClass picker = GetImagePicker();
            picker.CallStatic("pickFromCamera", pickSize, scaleSize, new PickListener(complete));
        }

        public static void PickFromPhoto(int pickSize, int scaleSize, System.Action<string, string> complete)
        {
            AndroidJavaClass picker = GetImagePicker();
            picker.CallStatic("pickFromPhoto", pickSize, scaleSize, new PickListener(complete));
        }

        private static AndroidJavaClass GetImagePicker()
        {
            if (imagePickerClass == null)
                imagePickerClass = new AndroidJavaClass("com.nirvana.nativeaccess.ImagePicker");
            return imagePickerClass;
        }
    }
}
