namespace Pimp.VisualStudio.Utility
{
    /// <summary>
    /// How the debugger starts a target; the values equal DEBUG_LAUNCH_OPERATION, since they are
    /// passed to the debugger as its dlo field.
    /// </summary>
    public enum DebugLaunchOperation
    {
        AlreadyRunning = 0,
        CreateProcess = 1,
        Custom = 2,
        LaunchByWebServer = 3
    }
}
