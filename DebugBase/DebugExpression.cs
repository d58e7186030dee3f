using System.Threading;

using Microsoft.VisualStudio.Debugger.Interop;
using DebugBase.Extensions;

namespace DebugBase {
    /// <summary>
    /// Implements an IDebugExpression2 that supports both synchronous and asynchronous
    /// expression evaluation.
    /// </summary>
    public abstract class DebugExpression : IDebugExpression2 {
        private IDebugStackFrame2 _stackFrame;
        private IDebugEngine2 _engine;
        private string _text;
        private int _radix;
        /// <summary>
        /// Set only by Abort and exposed to subclasses through Cancel. It is never reset, so an
        /// aborted expression stays cancelled.
        /// </summary>
        private bool _cancel;
        private Thread _parseThread;


        /// <summary>
        /// Defers the bulk of the work of evaluating an expression to subclasses implemented for a particular debugging engine
        /// This allows the abstract class to implement things like threading without having to do any additional work
        /// </summary>
        /// <param name="isAsync">Whether the evaluation runs asynchronously</param>
        /// <param name="flags">Evaluation flags</param>
        /// <param name="timeoutMilliseconds">Number of milliseconds after which the evaluation should be abandoned (and an exception thrown)</param>
        /// <returns>Evaluated debugging property</returns>
        protected abstract IDebugProperty2 Evaluate(bool isAsync, enum_EVALFLAGS90 flags, int timeoutMilliseconds);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stackFrame">Stack frame for the expression</param>
        /// <param name="engine">Debugging engine for the expression</param>
        /// <param name="text">Text of the expression</param>
        /// <param name="radix">Radix with which to evaluate the expression</param>
        protected DebugExpression(IDebugStackFrame2 stackFrame, IDebugEngine2 engine, string text, int radix) {
            _stackFrame = stackFrame;
            _engine = engine;
            _text = text;
            _radix = radix;
        }

        /// <summary>
        /// Gets the stack frame for the expression
        /// </summary>
        public IDebugStackFrame2 StackFrame {
            get { return _stackFrame; }
            private set { _stackFrame = value; }
        }

        /// <summary>
        /// Get the debugging engine for the expression
        /// </summary>
        public IDebugEngine2 Engine {
            get { return _engine; }
            set { _engine = value; }
        }
        /// <summary>
        /// Gets the text for the expression
        /// </summary>
        public string Text {
            get { return _text; }
            private set { _text = value; }
        }

        /// <summary>
        /// Gets the radix with which to evaluate the expression
        /// </summary>
        public int Radix {
            get { return _radix; }
            private set { _radix = value; }
        }

        /// <summary>
        /// Gets or sets the cancelled state of the evaluation
        /// </summary>
        protected bool Cancel {
            get { return _cancel; }
            private set { _cancel = value; }
        }


        /// <summary>
        /// Blocks until the background evaluation returns. Evaluate should poll Cancel so that the
        /// Join can end.
        /// </summary>
        int IDebugExpression2.Abort() {
            this._cancel = true;
            if(_parseThread != null) {
                _parseThread.Join();
                _parseThread = null;
            }
            return 0;
        }

        /// <summary>
        /// Runs on the background thread. An exception from Evaluate is reported as a completion
        /// with a null result; an exception from the callback ends the thread.
        /// </summary>
        private void EvaluateMain(object arg) {
            IDebugProperty2 result = null;
            EvalParams ev = (EvalParams)arg;
            try {
                result = this.Evaluate(true, ev.flags, ev.timeoutMilliseconds);
            }
            catch {
                result = null;
            }
            try {
                // The completion goes to the chosen manager's callback. That is the engine's
                // callback whenever the engine has a sink, not pExprCallback.
                ev.eventSink.Callback.OnExpressionEvaluationComplete(Engine, this.StackFrame, this, result);
            }
            catch {
            }
        }

        int IDebugExpression2.EvaluateAsync(enum_EVALFLAGS dwFlags, IDebugEventCallback2 pExprCallback) {
            // An asynchronous expression always gets its own thread to add as much parallelism
            // to the debugger as possible, so all we do here is create a thread and start it
            DebugEventManager sink = null;
            // The EventSink set up by Attach is preferred. pExprCallback is used, and required,
            // only when no such sink exists.
            if(Engine is DebugEngine) {
                sink = (Engine as DebugEngine).EventSink;
            }
            if(sink == null) {
                if(pExprCallback == null)
                    return DebugConstants.E_INVALIDARG;
                sink = new DebugEventManager(pExprCallback, Engine);
            }
            // Each call replaces _parseThread, so Abort waits only for the most recently started
            // evaluation.
            _parseThread = new Thread(EvaluateMain);
            // The asynchronous timeout is fixed at 1000 ms. dwFlags is reinterpreted as
            // enum_EVALFLAGS90 bit for bit.
            _parseThread.Start(new EvalParams() { eventSink = sink, timeoutMilliseconds = 1000, flags = (enum_EVALFLAGS90)dwFlags });
            return 0;
        }

        int IDebugExpression2.EvaluateSync(enum_EVALFLAGS dwFlags, uint dwTimeout, IDebugEventCallback2 pExprCallback, out IDebugProperty2 ppResult) {
            // dwTimeout is cast from uint to int, so values above int.MaxValue turn negative.
            // pExprCallback is not used on this path.
            ppResult = Evaluate(false, (enum_EVALFLAGS90)dwFlags, (int)dwTimeout);
            if(ppResult == null)
                return DebugConstants.E_FAIL;
            return 0;
        }

        /// <summary>
        /// Bundles the arguments into one object for the parameterized thread start.
        /// </summary>
        private struct EvalParams {
            public enum_EVALFLAGS90 flags;
            public int timeoutMilliseconds;
            public DebugEventManager eventSink;
        };
    }
}
