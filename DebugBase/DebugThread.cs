/*
 * Abstract base for one thread in a Visual Studio debug engine, with the event and event-argument
 * types that report thread creation, destruction and renaming. Subclasses override the plain
 * virtual members (State, frames, Suspend, Resume and so on), and the explicit IDebugThread2
 * methods turn those results into HRESULTs and out parameters for the debugger. Suspend and Resume
 * also keep a suspend count, undoing their change if the override throws. Each IDebugThread3
 * method that IDebugThread2 also declares forwards to the IDebugThread2 version, so both
 * interfaces give the same answers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DebugBase.Extensions;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase
{
    public abstract class DebugThread : IDebugThread3, IDebugThread2, IDebugEventSource
    {
        /// <summary>
        /// Gives a default name built from the id, so id 7 becomes "Thread 7".
        /// </summary>
        public DebugThread(DebugEventManager eventSink, IDebugProgram2 program, int id)
            : this(eventSink, program, id, string.Format("Thread {0}", id))
        {
        }

        public DebugThread(DebugEventManager eventSink, IDebugProgram2 program, int id, string name)
        {
            this.Program = program;
            this.Id = id;
            this.Name = name;
            // Builds a new event manager from the given one with Thread set to this instance;
            // Thread is set in the initializer, so it is in place before Freeze is called on the
            // next line.
            this.EventSink = new DebugEventManager(eventSink) { Thread = this };
            this.EventSink.Freeze();
        }

        public DebugEventManager EventSink { get; private set; }
        public IDebugProgram2 Program { get; protected set; }
        public string Name { get; protected set; }
        public int Id { get; protected set; }
        /// <summary>
        /// Changed only by the explicit Suspend and Resume, never by the virtual overrides; it is
        /// reported through GetThreadProperties.
        /// </summary>
        public int SuspendCount { get; private set; }

        public virtual string Location { get { return String.Empty; } }
        public virtual string PriorityText { get { return "Normal"; } }
        /// <summary>
        /// Subclasses must report the thread state; GetThreadProperties casts it to uint for
        /// dwThreadState.
        /// </summary>
        public abstract enum_THREADSTATE State { get; }

        public virtual bool CanRemapLeafFrame { get { return false; } }
        public virtual bool IsCurrentException { get { return false; } }

        public event EventHandler Created;
        public event EventHandler<DebugThreadDestroyedEventArgs> Destroyed;
        public event EventHandler<DebugThreadNameChangedEventArgs> NameChanged;

        /// <summary>
        /// Raises Created with empty arguments; being internal, only code in this assembly can
        /// trigger it.
        /// </summary>
        internal void Create()
        {
            OnCreated(EventArgs.Empty);
        }

        /// <summary>
        /// Raises Destroyed carrying the exit code passed in.
        /// </summary>
        internal void Destroy(int exitCode)
        {
            OnDestroyed(new DebugThreadDestroyedEventArgs(exitCode));
        }

        public virtual bool CanSetNextStatement(IDebugStackFrame2 frame, IDebugCodeContext2 context)
        {
		    return false;
        }

        /// <summary>
        /// The default yields an empty sequence rather than null, so the interface method returns
        /// S_OK with no frames; returning null from an override makes it return E_FAIL instead.
        /// </summary>
        public virtual IEnumerable<DebugStackFrame> EnumFrameInfo(enum_FRAMEINFO_FLAGS fieldSpec, uint radix)
        {
            yield break;
        }

        public virtual void Resume()
        {
        }

        public virtual void Suspend()
        {
        }

        /// <summary>
        /// Default throws, and IDebugThread3.RemapLeafFrame does not catch, so callers get the
        /// exception rather than a failure HRESULT unless a subclass overrides this.
        /// </summary>
        public virtual void RemapLeafFrame()
        {
            throw new NotSupportedException();
        }

        protected virtual void OnCreated(EventArgs e)
        {
            if (Created != null) Created(this, e);
        }

        protected virtual void OnDestroyed(DebugThreadDestroyedEventArgs e)
        {
            if (Destroyed != null) Destroyed(this, e);
        }

        /// <summary>
        /// After raising the .NET event, also notifies the event manager's callback, passing the
        /// engine and this thread.
        /// </summary>
        protected virtual void OnNameChanged(DebugThreadNameChangedEventArgs e)
        {
            if (NameChanged != null) NameChanged(this, e);

            var ev = new DebugThreadNameChangedEvent();
            EventSink.Callback.OnThreadNameChanged(EventSink.Engine, this);
        }

        #region IDebugThread2 members

        int IDebugThread2.CanSetNextStatement(IDebugStackFrame2 pStackFrame, IDebugCodeContext2 pCodeContext)
        {
		    // True maps to S_OK and false to S_FALSE, so a caller must test for S_OK, not just for
		    // success.
		    return CanSetNextStatement(pStackFrame, pCodeContext) ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        int IDebugThread2.EnumFrameInfo(enum_FRAMEINFO_FLAGS dwFieldSpec, uint nRadix, out IEnumDebugFrameInfo2 ppEnum)
        {
            // The out value is set to null first so it stays null on the E_FAIL path.
            ppEnum = null;
            var frames = EnumFrameInfo(dwFieldSpec, nRadix);
            if (frames == null) return VSConstants.E_FAIL;

            // Each DebugStackFrame fills a fresh FRAMEINFO through To_FRAMEINFO, and the resulting
            // sequence is wrapped in the enumerator handed back.
            ppEnum = new EnumDebugFrameInfo(frames.Select(frame => { FRAMEINFO frameInfo = new FRAMEINFO(); frame.To_FRAMEINFO(ref frameInfo); return frameInfo; }));
            return VSConstants.S_OK;
        }

        int IDebugThread2.GetLogicalThread(IDebugStackFrame2 pStackFrame, out IDebugLogicalThread2 ppLogicalThread)
        {
		    ppLogicalThread = null;
		    return VSConstants.E_NOTIMPL;
        }

        int IDebugThread2.GetName(out string pbstrName)
        {
		    pbstrName = Name;
            return VSConstants.S_OK;
        }

        int IDebugThread2.GetProgram(out IDebugProgram2 ppProgram)
        {
		    ppProgram = Program;
            return VSConstants.S_OK;
        }

        int IDebugThread2.GetThreadId(out uint pdwThreadId)
        {
		    // A negative Id wraps on this cast, so -1 is reported as 4294967295.
		    pdwThreadId = (uint)Id;
            return VSConstants.S_OK;
        }

        int IDebugThread2.GetThreadProperties(enum_THREADPROPERTY_FIELDS dwFields, THREADPROPERTIES[] ptp)
        {
            // Only the first array element is ever filled, so an empty or null array is rejected.
            if (ptp == null || ptp.Length == 0) return VSConstants.E_INVALIDARG;

		    // Starts with no bits so that dwFields ends up listing only what was actually written;
		    // for a request of TPF_ID and TPF_NAME it holds exactly those two, and requested bits
		    // other than the six handled here are dropped.
		    var fields = (enum_THREADPROPERTY_FIELDS)0;
		    if ((dwFields & enum_THREADPROPERTY_FIELDS.TPF_ID) == enum_THREADPROPERTY_FIELDS.TPF_ID)
            {
			    ptp[0].dwThreadId = (uint)Id;
			    fields |= enum_THREADPROPERTY_FIELDS.TPF_ID;
            }
		    if ((dwFields & enum_THREADPROPERTY_FIELDS.TPF_LOCATION) == enum_THREADPROPERTY_FIELDS.TPF_LOCATION)
            {
			    ptp[0].bstrLocation = Location;
			    fields |= enum_THREADPROPERTY_FIELDS.TPF_LOCATION;
            }
		    if ((dwFields & enum_THREADPROPERTY_FIELDS.TPF_NAME) == enum_THREADPROPERTY_FIELDS.TPF_NAME)
            {
			    ptp[0].bstrName = Name;
			    fields |= enum_THREADPROPERTY_FIELDS.TPF_NAME;
            }
		    if ((dwFields & enum_THREADPROPERTY_FIELDS.TPF_PRIORITY) == enum_THREADPROPERTY_FIELDS.TPF_PRIORITY)
            {
			    ptp[0].bstrPriority = PriorityText;
			    fields |= enum_THREADPROPERTY_FIELDS.TPF_PRIORITY;
            }
		    if ((dwFields & enum_THREADPROPERTY_FIELDS.TPF_STATE) == enum_THREADPROPERTY_FIELDS.TPF_STATE)
            {
			    ptp[0].dwThreadState = (uint)State;
			    fields |= enum_THREADPROPERTY_FIELDS.TPF_STATE;
            }
		    if ((dwFields & enum_THREADPROPERTY_FIELDS.TPF_SUSPENDCOUNT) == enum_THREADPROPERTY_FIELDS.TPF_SUSPENDCOUNT)
            {
			    ptp[0].dwSuspendCount = (uint)SuspendCount;
			    fields |= enum_THREADPROPERTY_FIELDS.TPF_SUSPENDCOUNT;
            }
		    ptp[0].dwFields = fields;

            return VSConstants.S_OK;
        }

        int IDebugThread2.Resume(out uint pdwSuspendCount)
        {
		    // Resuming a thread whose count is already zero throws instead of returning an
		    // HRESULT.
		    if (SuspendCount == 0) throw new InvalidOperationException();
		    // The count is lowered before the override runs; for example a count of 2 becomes 1
		    // and 1 is reported.
		    SuspendCount--;
		    pdwSuspendCount = (uint)SuspendCount;
            try
            {
                Resume();
            }
            catch
            {
		        // If the override throws, the count goes back to its earlier value before the
		        // exception is rethrown, though the out value has already been assigned.
		        SuspendCount++;
		        throw;
		    }
		    return VSConstants.S_OK;
        }

        int IDebugThread2.SetNextStatement(IDebugStackFrame2 pStackFrame, IDebugCodeContext2 pCodeContext)
        {
		    return VSConstants.E_NOTIMPL;
        }

        int IDebugThread2.SetThreadName(string pszName)
        {
		    var oldName = Name;
            // Uses string value equality, so setting the same name again raises no events; a null
            // name differs from any non-null old name and does count as a change.
            if (pszName != oldName)
            {
			    // Name is updated before OnNameChanged runs, so handlers already see the new name.
			    Name = pszName;
			    OnNameChanged(new DebugThreadNameChangedEventArgs(oldName, pszName));
            }
		    return VSConstants.S_OK;
        }

        int IDebugThread2.Suspend(out uint pdwSuspendCount)
        {
		    // Raised before calling the override, so a count of 0 becomes 1 and 1 is reported; on
		    // an exception it is lowered again and the exception is rethrown.
		    SuspendCount++;
		    pdwSuspendCount = (uint)SuspendCount;
            try
            {
                Suspend();
            }
            catch
            {
		        SuspendCount--;
		        throw;
		    }
		    return VSConstants.S_OK;
        }

        #endregion

        #region IDebugThread3 members

        int IDebugThread3.CanRemapLeafFrame()
        {
		    // Same S_OK or S_FALSE mapping as CanSetNextStatement, driven by the virtual property.
		    return CanRemapLeafFrame ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        int IDebugThread3.IsCurrentException()
        {
		    return IsCurrentException ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        int IDebugThread3.RemapLeafFrame()
        {
            RemapLeafFrame();
		    return VSConstants.S_OK;
        }

        #endregion

        #region IDebugThread3 explicit implementation

        /// <summary>
        /// Forwards through a cast to IDebugThread2 so the explicit implementation above is the
        /// single place this behaviour lives.
        /// </summary>
        int IDebugThread3.CanSetNextStatement(IDebugStackFrame2 pStackFrame, IDebugCodeContext2 pCodeContext)
        {
            return ((IDebugThread2)this).CanSetNextStatement(pStackFrame, pCodeContext);
        }

        int IDebugThread3.EnumFrameInfo(enum_FRAMEINFO_FLAGS dwFieldSpec, uint nRadix, out IEnumDebugFrameInfo2 ppEnum)
        {
            return ((IDebugThread2)this).EnumFrameInfo(dwFieldSpec, nRadix, out ppEnum);
        }

        int IDebugThread3.GetLogicalThread(IDebugStackFrame2 pStackFrame, out IDebugLogicalThread2 ppLogicalThread)
        {
            return ((IDebugThread2)this).GetLogicalThread(pStackFrame, out ppLogicalThread);
        }

        int IDebugThread3.GetName(out string pbstrName)
        {
            return ((IDebugThread2)this).GetName(out pbstrName);
        }

        int IDebugThread3.GetProgram(out IDebugProgram2 ppProgram)
        {
            return ((IDebugThread2)this).GetProgram(out ppProgram);
        }

        int IDebugThread3.GetThreadId(out uint pdwThreadId)
        {
            return ((IDebugThread2)this).GetThreadId(out pdwThreadId);
        }

        int IDebugThread3.GetThreadProperties(enum_THREADPROPERTY_FIELDS dwFields, THREADPROPERTIES[] ptp)
        {
            return ((IDebugThread2)this).GetThreadProperties(dwFields, ptp);
        }

        int IDebugThread3.Resume(out uint pdwSuspendCount)
        {
            return ((IDebugThread2)this).Resume(out pdwSuspendCount);
        }

        int IDebugThread3.SetNextStatement(IDebugStackFrame2 pStackFrame, IDebugCodeContext2 pCodeContext)
        {
            return ((IDebugThread2)this).SetNextStatement(pStackFrame, pCodeContext);
        }

        int IDebugThread3.SetThreadName(string pszName)
        {
            return ((IDebugThread2)this).SetThreadName(pszName);
        }

        int IDebugThread3.Suspend(out uint pdwSuspendCount)
        {
            return ((IDebugThread2)this).Suspend(out pdwSuspendCount);
        }

        #endregion
    }

    /// <summary>
    /// Event object typed as IDebugThreadCreateEvent2; it adds nothing beyond what the base class
    /// builds from that interface type and the optional attributes.
    /// </summary>
    public class DebugThreadCreateEvent : DebugEventBase, IDebugThreadCreateEvent2
    {
        public DebugThreadCreateEvent() :
            base(typeof(IDebugThreadCreateEvent2))
        {
        }

        public DebugThreadCreateEvent(DebugEventAttributes attributes) :
            base(typeof(IDebugThreadCreateEvent2), attributes)
        {
        }
    }

    /// <summary>
    /// Arguments for the Destroyed .NET event; the parameterless constructor leaves ExitCode at 0.
    /// </summary>
    public class DebugThreadDestroyedEventArgs : EventArgs
    {
        public DebugThreadDestroyedEventArgs()
        {
        }

        public DebugThreadDestroyedEventArgs(int exitCode)
        {
            this.ExitCode = exitCode;
        }

        public int ExitCode { get; set; }
    }

    /// <summary>
    /// Event object for IDebugThreadDestroyEvent2 that carries its own exit code; the parameterless
    /// constructor leaves it at 0.
    /// </summary>
    public class DebugThreadDestroyEvent : DebugEventBase, IDebugThreadDestroyEvent2
    {
        public DebugThreadDestroyEvent() :
            base(typeof(IDebugThreadDestroyEvent2))
        {
        }

        public DebugThreadDestroyEvent(int exitCode) :
            base(typeof(IDebugThreadDestroyEvent2))
        {
            this.ExitCode = exitCode;
        }

        public DebugThreadDestroyEvent(int exitCode, DebugEventAttributes attributes) :
            base(typeof(IDebugThreadDestroyEvent2), attributes)
        {
            this.ExitCode = exitCode;
        }

        public int ExitCode { get; set; }

        #region IDebugThreadDestroyEvent2 methods

        /// <summary>
        /// The int exit code is cast to uint, so -1 is reported as 0xFFFFFFFF.
        /// </summary>
        public int GetExitCode(out uint pdwExit)
        {
            pdwExit = (uint)ExitCode;
            return VSConstants.S_OK;
        }

        #endregion
    }

    /// <summary>
    /// Event object typed as IDebugThreadNameChangedEvent2, built the same way as the create event.
    /// </summary>
    public class DebugThreadNameChangedEvent : DebugEventBase, IDebugThreadNameChangedEvent2
    {
        public DebugThreadNameChangedEvent() :
            base(typeof(IDebugThreadNameChangedEvent2))
        {
        }

        public DebugThreadNameChangedEvent(DebugEventAttributes attributes) :
            base(typeof(IDebugThreadNameChangedEvent2), attributes)
        {
        }
    }

    /// <summary>
    /// Carries both names for NameChanged handlers; they are set only by the constructor.
    /// </summary>
    public class DebugThreadNameChangedEventArgs : EventArgs
    {
        public DebugThreadNameChangedEventArgs(string oldName, string newName)
        {
            this.OldName = oldName;
            this.NewName = newName;
        }

        public string OldName { get; private set; }
        public string NewName { get; private set; }
    }
}
