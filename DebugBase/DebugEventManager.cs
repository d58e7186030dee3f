using System;

using Microsoft.VisualStudio.Debugger.Interop;


namespace DebugBase {
    /// <summary>
    /// Event synchronization manager
    /// </summary>
    public sealed class DebugEventManager {
        /// <summary>
        /// Program and Thread can change only until Freeze. After that, every setter throws.
        /// </summary>
        private IDebugProgram2 _program;
        private IDebugThread2 _thread;

        public DebugEventManager(IDebugEventCallback2 callback, IDebugEngine2 engine) {
            Callback = callback;
            Engine = engine;
        }

        /// <summary>
        /// The copy reads Program and Thread but writes the fields directly. Copying a frozen
        /// manager is therefore allowed, and the copy starts unfrozen.
        /// </summary>
        public DebugEventManager(DebugEventManager other) {
            Callback = other.Callback;
            Engine = other.Engine;
            this._program = other.Program;
            this._thread = other.Thread;
        }


        /// <summary>
        /// Gets the event callback to which events are sent
        /// </summary>
        public IDebugEventCallback2 Callback { get; private set; }

        /// <summary>
        /// Gets the debugging engine
        /// </summary>
        public IDebugEngine2 Engine { get; private set; }

        /// <summary>
        /// Gets or sets the pending program for synchronization
        /// </summary>
        public IDebugProgram2 Program {
            get { return _program; }
            set {
                PreWrite();
                _program = value;
            }
        }

        /// <summary>
        /// Gets or sets the pending thread for synchronization
        /// </summary>
        public IDebugThread2 Thread {
            get { return _thread; }
            set {
                PreWrite();
                _thread = value;
            }
        }

        public bool Frozen { get; private set; }

        /// <summary>
        /// Freezes the manager from changes so that events can be fired and avoid
        ///   subordinate changes to the program or thread.
        /// </summary>
        public void Freeze() {
            // Freezing an already frozen manager throws, so Freeze can succeed only once.
            PreWrite();
            Frozen = true;
        }

        private void PreWrite() {
            if(Frozen)
                throw new InvalidOperationException("The DebugEventManager is frozen.");
        }
    }
}
