// Stand-in for the Java side of the game's Android activity (com.unity3d.player.UnityPlayer.currentActivity):
// SelecPhoto (spelled so) lets the user pick a photo and answers, as the Java side does, with a message to the
// named object and method at the next frame. The picked path comes from PhotoPath (set by a test or the
// Player); null means the user cancelled and no message is sent.
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public sealed class UnityPlayer
    {
        public static Activity currentActivity = new Activity();

        public sealed class Activity
        {
            public static string PhotoPath;

            public void SelecPhoto(string objName, string funName)
            {
                string path = PhotoPath;
                if (path == null) return;
                Action send = null;
                send = () =>
                {
                    Engine.BeforeUpdate -= send;
                    (objName == null ? null : GameObject.Find(objName))?.SendMessage(funName, path);
                };
                Engine.BeforeUpdate += send;
            }
        }
    }
}
