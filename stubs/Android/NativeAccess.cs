// Stand-in for the Java side of the device calls (com.nirvana.nativeaccess): the local-notification adapter,
// DeviceTool, DialogManager, ImagePicker and ApplicationNative, with the listener interfaces the game's
// proxies implement. Their answers come from the static settings that a test or the Player sets.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace com.nirvana.nativeaccess.LocalNotification
{
    /// <summary>
    /// Keeps the notifications added (their JSON, as given), in order. A notification whose timeStamp (Unix seconds)
    /// is already past, or whose JSON has none, cannot be scheduled: add answers false and keeps nothing.
    /// </summary>
    public sealed class locaNotificationAdapter
    {
        static readonly List<string> s_Kept = new List<string>();
        public static bool Initialised { get; private set; }
        public static bool Finished { get; private set; }

        public static void init() { Initialised = true; }

        public static bool add(string json)
        {
            try
            {
                using JsonDocument doc = JsonDocument.Parse(json);
                if (!doc.RootElement.TryGetProperty("timeStamp", out JsonElement stamp) || !stamp.TryGetInt64(out long seconds)) return false;
                if (seconds <= DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return false;
            }
            catch (JsonException) { return false; }
            lock (s_Kept) s_Kept.Add(json);
            return true;
        }

        public static void clear() { lock (s_Kept) s_Kept.Clear(); }
        public static string[] query() { lock (s_Kept) return s_Kept.ToArray(); }
        public static void finish() { Finished = true; }
    }
}

namespace com.nirvana.nativeaccess
{
    public static class DeviceTool
    {
        public static string UniqueID = "device-" + Environment.MachineName;
        public static string UUID = Guid.NewGuid().ToString();
        public static int BatteryLevel = 100;
        public static string getUniqueID() => UniqueID;
        public static string getUUID() => UUID;
        public static int getBatteryLevel() => BatteryLevel;
    }

    /// <summary>Java interface implemented by the game's proxy: onClick().</summary>
    public interface DialogListener { }

    /// <summary>
    /// Shows a dialog and presses the button that Press names at once: 0 the first (the only button of a message,
    /// confirm of a confirm), 1 the second (cancel), -1 none (the dialog stays open). Shown keeps title and message.
    /// </summary>
    public static class DialogManager
    {
        public static int Press = 0;
        public static readonly List<string> Shown = new List<string>();

        public static void showMessage(string title, string message, string button, AndroidJavaProxy listener)
        {
            Shown.Add(title + ": " + message);
            if (Press == 0) listener.CallFromJava("onClick");
        }

        public static void showConfirm(string title, string message, string confirm, AndroidJavaProxy confirmListener, string cancel, AndroidJavaProxy cancelListener)
        {
            Shown.Add(title + ": " + message);
            if (Press == 0) confirmListener.CallFromJava("onClick");
            else if (Press == 1) cancelListener.CallFromJava("onClick");
        }
    }

    /// <summary>Java interface implemented by the game's proxy: onPick(String picked, String scaled).</summary>
    public interface ImagePickListener { }

    /// <summary>Answers a pick with the paths set here; null paths mean the user cancelled. LastSource is "camera" or "photo".</summary>
    public static class ImagePicker
    {
        public static string PickedPath, ScaledPath;
        public static string LastSource { get; private set; }

        public static void pickFromCamera(int pickSize, int scaleSize, AndroidJavaProxy listener) { Pick("camera", listener); }
        public static void pickFromPhoto(int pickSize, int scaleSize, AndroidJavaProxy listener) { Pick("photo", listener); }

        static void Pick(string source, AndroidJavaProxy listener)
        {
            LastSource = source;
            listener.CallFromJava("onPick", PickedPath, ScaledPath);
        }
    }

    public sealed class ApplicationNative
    {
        public static string ProductName = "";
        public static string getProductName() => ProductName;
    }
}
