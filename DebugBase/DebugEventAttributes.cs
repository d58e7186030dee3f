using System;
using System.Collections.Generic;

namespace DebugBase
{
    /// <summary>
    /// List of attributes applied to Visual Studio Debug engine events
    /// </summary>
    [Flags]
    public enum DebugEventAttributes
    {
        /// <summary>
        /// This is the zero value, so HasFlag(Asynchronous) is always true. An event is
        /// asynchronous when the Synchronous bit is clear.
        /// </summary>
        Asynchronous = 0x00000000,
        Synchronous = 0x00000001,
        Stopping = 0x00000002,
        /// <summary>
        /// Same value as Stopping, so the two names can be used interchangeably.
        /// </summary>
        AsyncStop = 0x00000002,
        /// <summary>
        /// Synchronous | Stopping, that is 1 | 2 = 3.
        /// </summary>
        SyncStop = 0x00000003,
        Immediate = 0x00000004,
        ExpressionEvaluation = 0x00000008
    }
}
