/*
 * Launch options for a debugging session, one bit each from 0x01 to 0x400, so any set of them
 * combines with OR; None, being zero, is the empty set.
 */
using System;

namespace DebugBase
{
    /// <summary>
    /// Flags that describe a debugging session
    /// </summary>
    [Flags]
    public enum DebugLaunchFlags
    {
        None = 0x00,
        Silent = 0x01,
        LocalDeploy = 0x02,
        NoDebug = 0x04,
        DetachOnStop = 0x08,
        Selected = 0x10,
        StopDebuggingOnEnd = 0x20,
        WaitForAttachComplete = 0x40,
        MergeEnvironment = 0x80,
        DesignTimeExpressionEvaluation = 0x100,
        StopAtEntryPoint = 0x200,
        CannotDebugAlone = 0x400
    }
}
