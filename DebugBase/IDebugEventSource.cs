namespace DebugBase
{
    /// <summary>
    /// Represents an object that acts as an event source
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    interface IEventSource<SinkType> where SinkType : class
    {
        /// <summary>
        /// Called when a sink is attached to this source. OnSinkRemoved is the matching call when
        /// it is detached.
        /// </summary>
        void OnSinkAdded(SinkType sink);
        void OnSinkRemoved(SinkType sink);
    }

    /// <summary>
    /// Represents a debug event object
    /// </summary>
    public interface IDebugEventSource
    {
        DebugBase.DebugEventManager EventSink { get; }
    }
}
