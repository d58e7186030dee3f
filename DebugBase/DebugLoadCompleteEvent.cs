using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    /// <summary>
    /// Indicates the load operation completed successfully.
    /// </summary>
    public class DebugLoadCompleteEvent : DebugEventBase, IDebugLoadCompleteEvent2
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebugLoadCompleteEvent"/> class.
        /// </summary>
        public DebugLoadCompleteEvent()
            : base(typeof(IDebugLoadCompleteEvent2), DebugEventAttributes.SyncStop)
        {
        }
    }
}
