// Stand-in for the Unity engine's device services: SystemInfo, the web camera (WebCamTexture, WebCamDevice)
// and the user authorization requests of Application. The host (Player or a test) says which cameras the
// device has and what the user answers; by default there is no camera and nothing is granted.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        static string s_Id;
        /// <summary>A stable id of this machine: the hex SHA-1 of its name, as Unity derives one from device data.</summary>
        public static string deviceUniqueIdentifier
        {
            get => s_Id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
            set => s_Id = value;
        }
        public static string deviceModel { get; set; } = System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }

    [Flags]
    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    public static partial class Application
    {
        static UserAuthorization s_Granted;
        /// <summary>What the user answers to authorization requests (set by the host).</summary>
        public static UserAuthorization userAnswers { get; set; }
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            s_Granted |= mode & userAnswers;
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
        public static bool HasUserAuthorization(UserAuthorization mode) => (s_Granted & mode) == mode;
    }

    public struct WebCamDevice
    {
        public string name { get; set; }
        public bool isFrontFacing { get; set; }
    }

    public class WebCamTexture : Texture
    {
        /// <summary>The cameras of the device (set by the host).</summary>
        public static WebCamDevice[] devices { get; set; } = new WebCamDevice[0];
        public string deviceName { get; }
        public float requestedFPS { get; }
        public bool isPlaying { get; private set; }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            this.deviceName = deviceName; width = requestedWidth; height = requestedHeight; this.requestedFPS = requestedFPS;
        }
        public void Play() { isPlaying = Array.Exists(devices, d => d.name == deviceName); }
        public void Stop() { isPlaying = false; }
    }
}
