// Stand-in for the Bugly crash-report plug-in (global namespace): no service is reached; it keeps what it
// was given, so that a host or test can see how the game set it up.

public static class BuglyAgent
{
    public static bool debugMode { get; private set; }
    public static string appId { get; private set; }
    public static bool exceptionHandlerEnabled { get; private set; }
    public static string userId { get; private set; }
    public static string channel { get; private set; }
    public static string version { get; private set; }
    public static string user { get; private set; }
    public static long delay { get; private set; }
    public static bool autoQuitApplication { get; private set; }

    public static void ConfigDebugMode(bool enable) { debugMode = enable; }
    public static void InitWithAppId(string id) { appId = id; }
    public static void EnableExceptionHandler() { exceptionHandlerEnabled = true; }
    public static void SetUserId(string id) { userId = id; }
    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        BuglyAgent.channel = channel; BuglyAgent.version = version; BuglyAgent.user = user; BuglyAgent.delay = delay;
    }
    public static void ConfigAutoQuitApplication(bool autoQuit) { autoQuitApplication = autoQuit; }
}
