using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    /// <summary>
    /// IDebugEngineCreateEvent2 implementation
    /// </summary>
    internal class DebugEngineCreateEvent : DebugEventBase, IDebugEngineCreateEvent2 {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="engine">Debugging engine instance</param>
        public DebugEngineCreateEvent(IDebugEngine2 engine)
            : base(typeof(IDebugEngineCreateEvent2)) {
                // Engine hides the base member of that name with new. The value set here is the
                // one GetEngine hands out.
                Engine = engine;
            }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="engine">Debugging engine instance</param>
        /// <param name="attributes">Event flags</param>
        public DebugEngineCreateEvent(IDebugEngine2 engine, DebugEventAttributes attributes)
            : base(typeof(IDebugEngineCreateEvent2), attributes) {
                Engine = engine;
        }

        /// <summary>
        /// Gets or sets the debugging engine instance
        /// </summary>
        new public IDebugEngine2 Engine { get; set; }

        /// <summary>
        /// Gets the debugging engine instance
        /// </summary>
        /// <param name="pEngine">Debugging engine instance</param>
        /// <returns>S_OK</returns>
        public int GetEngine(out IDebugEngine2 pEngine) {
            // S_OK is returned whatever Engine holds, null included.
            pEngine = Engine;
            return 0;
        }
    }
}
