namespace DebugBase {
    using System;
    using System.Collections.Generic;
    using Microsoft.VisualStudio.Debugger.Interop;
    using Extensions;
    using Microsoft.VisualStudio;

    /// <summary>
    /// Base for an engine's program object. Explicit IDebugProgram2 and IDebugProgram3 members turn
    /// the overridable methods below into HRESULTs. Overrides report failure by throwing.
    /// </summary>
    public abstract class DebugProgram : IDebugProgram3, IDebugProgram2, IDebugEventSource {
        public DebugProgram(IDebugProcess2 process) {
            Process = process;
            // A process that is not an IDebugEventSource leaves EventSink null until it is set
            // internally. CreateThread and DestroyThread dereference it unchecked, so they need it
            // set first.
            if (Process != null && Process is IDebugEventSource) {
                EventSink = (Process as IDebugEventSource).EventSink;
            }
        }

        /// <summary>
        /// Raises only the managed Created event. The debugger callback gets no create notification
        /// from here.
        /// </summary>
        internal void Create() {
            OnCreated(EventArgs.Empty);
        }

        internal void Destroy() {
            OnDestroyed(EventArgs.Empty);
        }

        /// <summary>
        /// The debugger callback is notified before the DebugThread is marked created, and
        /// ThreadCreated is raised last, with the thread as sender. A thread that is not a
        /// DebugThread is not marked.
        /// </summary>
        protected void CreateThread(IDebugThread2 thread) {
            // fire created
            EventSink.Callback.OnThreadCreate(EventSink.Engine, thread);

            // if thread, mark
            if (thread is DebugThread) {
                (thread as DebugThread).Create();
            }

            if (ThreadCreated != null) {
                ThreadCreated(thread, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Same order as CreateThread: the callback gets the exit code first, then a DebugThread is
        /// marked destroyed with the same code, then ThreadDestroyed is raised with it.
        /// </summary>
        protected void DestroyThread(IDebugThread2 thread, Int32 exitCode) {
            // fire destroyed
            EventSink.Callback.OnThreadDestroy(EventSink.Engine, thread, exitCode);

            // if thread, mark
            if (thread is DebugThread) {
                (thread as DebugThread).Destroy(exitCode);
            }

            if (ThreadDestroyed != null) {
                ThreadDestroyed(thread, new DebugThreadDestroyedEventArgs(exitCode));
            }
        }

        #region Virtual implementation

        /// <summary>
        /// VS asked to break.
        /// </summary>
        protected virtual void CauseBreak() {
            // A failing HRESULT from the process becomes an exception here, not a return code.
            ErrorHandler.ThrowOnFailure(Process.CauseBreak());
        }

        /// <summary>
        /// VS asked to continue.
        /// </summary>
        /// <param name="thread">Thrad requested to continue.</param>
        protected virtual void Continue(IDebugThread2 thread) {
            // Continue, Execute and Step need IDebugProcess3. A process that only implements
            // IDebugProcess2 makes these calls throw with E_NOTIMPL.
            IDebugProcess3 process3 = Process as IDebugProcess3;
            if (process3 == null) {
                // ThrowOnFailure throws for E_NOTIMPL, so process3 is non-null after this check.
                ErrorHandler.ThrowOnFailure(NativeMethods.E_NOTIMPL);
            }

            ErrorHandler.ThrowOnFailure(process3.Continue(thread));
        }

        protected virtual void Detach() {
            ErrorHandler.ThrowOnFailure(Process.Detach());
        }

        /// <summary>
        /// VS asked to Attach.
        /// </summary>
        protected virtual AttachError Attach() {
            return AttachError.Success;
        }

        /// <summary>
        /// VS asked to Execute.
        /// </summary>
        protected virtual void Execute() {
            Execute(null);
        }

        /// <summary>
        /// VS asked to Execute a thread.
        /// </summary>
        /// <param name="thread">Thread requested to execute.</param>
        protected virtual void Execute(IDebugThread2 thread) {
            IDebugProcess3 process3 = Process as IDebugProcess3;
            if (process3 == null) {
                ErrorHandler.ThrowOnFailure(NativeMethods.E_NOTIMPL);
            }

            ErrorHandler.ThrowOnFailure(process3.Execute(thread));
        }

        /// <summary>
        /// VS asked about code contexts.
        /// </summary>
        /// <param name="documentPosition">Document position of requested code contexts.</param>
        /// <returns>All code contexts requested.</returns>
        protected abstract IEnumerable<IDebugCodeContext2> GetCodeContexts(IDebugDocumentPosition2 documentPosition);

        /// <summary>
        /// VS asked about memory bytes.
        /// </summary>
        /// <returns>All memory bytes requested.</returns>
        public virtual IDebugMemoryBytes2 GetMemoryBytes() {
            // A null result makes the explicit GetMemoryBytes report E_NOTIMPL.
            return null;
        }        

        /// <summary>
        /// VS asked about disassembly stream.
        /// </summary>
        /// <param name="scope">Scope requested of disassembly.</param>
        /// <param name="codeContext">Code context that represents instruction to disassemble.</param>
        /// <returns>Disassembly stream if exists (null if fails).</returns>
        protected abstract IDebugDisassemblyStream2 GetDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE scope, IDebugCodeContext2 codeContext);

        // No GetENCUpdate.

        /// <summary>
        /// VS asked about engine name/UID.
        /// </summary>
        /// <returns>Engine name.</returns>
        public abstract string EngineName { get; }
        /// <summary>
        /// VS asked about engine name/UID.
        /// </summary>
        /// <returns>Engine UID.</returns>
        public abstract Guid EngineId { get; }

        /// <summary>
        /// VS asked about a single step of a requested kind.
        /// </summary>
        /// <param name="thread">Thread to step.</param>
        /// <param name="kind">Step kind.</param>
        /// <param name="unit">Step unit.</param>
        public virtual void Step(IDebugThread2 thread, enum_STEPKIND kind, enum_STEPUNIT unit) {
            IDebugProcess3 process3 = Process as IDebugProcess3;
            if (process3 == null) {
                ErrorHandler.ThrowOnFailure(NativeMethods.E_NOTIMPL);
            }

            ErrorHandler.ThrowOnFailure(process3.Step(thread, kind, unit));
        }

        /// <summary>
        /// VS asked to terminate.
        /// </summary>
        public virtual void Terminate() {
            // This only forwards to the process. The explicit IDebugProgram2.Terminate raises the
            // program-destroy callback after this returns.
            ErrorHandler.ThrowOnFailure(Process.Terminate());
        }

        // No WriteDump.

        public IDebugProcess2 Process {
            get;
            private set;
        }

        public DebugEventManager EventSink {
            get;
            // Settable within the assembly so an event manager can be supplied when the process is
            // not an event source.
            internal set;
        }

        #region IDebugProgram2

        /// <summary>
        /// VS asked for Attach.
        /// </summary>
        /// <param name="pCallback">Callback via which to send events.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.Attach(IDebugEventCallback2 pCallback) {
            // Attaching through this interface is never supported here. The abstract Attach() has
            // a different signature and is not called from this method.
            return NativeMethods.E_NOTIMPL;
        }

        /// <summary>
        /// VS asked about can detach.
        /// </summary>
        /// <returns>S_OK if can detach, non-zero if cannot.</returns>
        int IDebugProgram2.CanDetach() {
            // S_FALSE, not an error code, means detaching is not allowed.
            return this.CanDetach ? NativeMethods.S_OK : NativeMethods.S_FALSE;
        }

        /// <summary>
        /// VS asked to break.
        /// </summary>
        /// <returns>Status return.</returns>
        int IDebugProgram2.CauseBreak() {
            // Any exception thrown by the override propagates out of this call. S_OK is returned
            // only when no exception was thrown.
            this.CauseBreak();
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked to continue.
        /// </summary>
        /// <param name="pThread">Thread requested to continue.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.Continue(IDebugThread2 pThread) {
            this.Continue(pThread);
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked to detach.
        /// </summary>
        /// <returns>Status return.</returns>
        int IDebugProgram2.Detach() {
            this.Detach();
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked about code contexts.
        /// </summary>
        /// <param name="pDocPos">Document position of requested code contexts.</param>
        /// <param name="ppEnum">Enumeration to fill out.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.EnumCodeContexts(IDebugDocumentPosition2 pDocPos, out IEnumDebugCodeContexts2 ppEnum) {
            // GetCodeContexts is wrapped as it is, with no null check, so an override must return
            // an enumerable, even an empty one.
            ppEnum = new EnumDebugCodeContexts(GetCodeContexts(pDocPos));
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked for code paths for hint.
        /// </summary>
        /// <param name="pszHint">Hint for which to resolve code path.</param>
        /// <param name="pStart">Start code context for the path.</param>
        /// <param name="pFrame">Position from which to process the jump.</param>
        /// <param name="fSource">Does provided 'hint' specify source, not target.</param>
        /// <param name="ppEnum">Enumerator to fill out.</param>
        /// <param name="ppSafety">Safety code context for source, jump, and target code contexts.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.EnumCodePaths(string pszHint, IDebugCodeContext2 pStart, IDebugStackFrame2 pFrame, int fSource, out IEnumCodePaths2 ppEnum, out IDebugCodeContext2 ppSafety) {
            ppEnum = null;
            ppSafety = null;
            return NativeMethods.E_NOTIMPL;
        }

        /// <summary>
        /// VS asked to enumerate modules.
        /// </summary>
        /// <param name="ppEnum">Enumeration to fill out.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.EnumModules(out IEnumDebugModules2 ppEnum) {
            // The default Modules is empty, so the enumerator has no items unless Modules is
            // overridden.
            ppEnum = new EnumDebugModules(Modules);
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked to enumerate threads.
        /// </summary>
        /// <param name="ppEnum">Enumeration to fill out.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.EnumThreads(out IEnumDebugThreads2 ppEnum) {
            ppEnum = new EnumDebugThreads(Threads);
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked to Execute.
        /// </summary>
        /// <returns>Status return.</returns>
        int IDebugProgram2.Execute() {
            this.Execute();
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// A null DebugProperty, which is the default, gives E_FAIL with a null out value.
        /// </summary>
        int IDebugProgram2.GetDebugProperty(out IDebugProperty2 ppProperty) {
            ppProperty = this.DebugProperty;
            if (ppProperty == null) {
                return NativeMethods.E_FAIL;
            }
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked about disassembly stream.
        /// </summary>
        /// <param name="dwScope">Scope requested of disassembly.</param>
        /// <param name="pCodeContext">Code context that represents instruction to disassemble.</param>
        /// <param name="ppDisassemblyStream">Disassembly stream to fill out.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.GetDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE dwScope,
            IDebugCodeContext2 pCodeContext, out IDebugDisassemblyStream2 ppDisassemblyStream) {
            // A null stream from the override gives E_FAIL.
            ppDisassemblyStream = GetDisassemblyStream(dwScope, pCodeContext);
            if (ppDisassemblyStream == null) {
                return NativeMethods.E_FAIL;
            }
            return NativeMethods.S_OK;
        }

        int IDebugProgram2.GetENCUpdate(out object ppUpdate) {
            ppUpdate = null;
            return NativeMethods.E_NOTIMPL;
        }

        /// <summary>
        /// VS asked about engine name/UID.
        /// </summary>
        /// <param name="pbstrEngine">Engine name.</param>
        /// <param name="pguidEngine">Engine UID.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.GetEngineInfo(out string pbstrEngine, out Guid pguidEngine) {
            // No validation here, unlike DebugProgramNode.GetEngineInfo, which fails on an empty
            // name or GUID.
            pbstrEngine = EngineName;
            pguidEngine = EngineId;
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked about memory bytes.
        /// </summary>
        /// <param name="ppMemoryBytes">Memory bytes as requested.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.GetMemoryBytes(out IDebugMemoryBytes2 ppMemoryBytes) {
            ppMemoryBytes = GetMemoryBytes();
            return (ppMemoryBytes != null) ? NativeMethods.S_OK : NativeMethods.E_NOTIMPL;
        }

        /// <summary>
        /// Name of the program.
        /// </summary>
        /// <param name="pbstrName">Name of program.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.GetName(out string pbstrName) {
            pbstrName = Name;
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// Which process the program is in.
        /// </summary>
        /// <param name="ppProcess">Process the program is in.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.GetProcess(out IDebugProcess2 ppProcess) {
            ppProcess = Process;
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// Identifier of this 'process'.
        /// </summary>
        /// <param name="pguidProgramId">Unique identifier of program.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.GetProgramId(out Guid pguidProgramId) {
            pguidProgramId = ProgramGuid;
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked about a single step of a requested kind.
        /// </summary>
        /// <param name="pThread">Thread to step.</param>
        /// <param name="sk">Step kind.</param>
        /// <param name="Step">Step type.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.Step(IDebugThread2 pThread, enum_STEPKIND sk, enum_STEPUNIT Step) {
            this.Step(pThread, sk, Step);
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked to terminate.
        /// </summary>
        /// <returns>Status return.</returns>
        int IDebugProgram2.Terminate() {
            this.Terminate();
            // Terminate is called first, so a throwing override means no destroy callback is sent.
            // The callback is skipped when no event sink exists.
            if (null != EventSink) {
                EventSink.Callback.OnProgramDestroy(EventSink.Engine, this);
            }
            return NativeMethods.S_OK;
        }

        /// <summary>
        /// VS asked to write dump info.
        /// </summary>
        /// <param name="DUMPTYPE">Dump type.</param>
        /// <param name="pszDumpUrl"></param>
        /// <returns>Status return.</returns>
        int IDebugProgram2.WriteDump(enum_DUMPTYPE DUMPTYPE, string pszDumpUrl) {
            return NativeMethods.E_NOTIMPL;
        }

        #endregion


        #region IDebugProgram3

        /// <summary>
        /// VS asked to execute a thread.
        /// </summary>
        /// <param name="pThread">Thread to execute.</param>
        /// <returns>Status return.</returns>
        int IDebugProgram3.ExecuteOnThread(IDebugThread2 pThread) {
            // IDebugProgram3's thread-targeted execute maps to the Execute(thread) overload, not
            // the parameterless Execute.
            this.Execute(pThread);
            return NativeMethods.S_OK;
        }

        int IDebugProgram3.Attach(IDebugEventCallback2 pCallback) {
            // Every IDebugProgram3 member below forwards to its IDebugProgram2 counterpart. A
            // change to an IDebugProgram2 member applies to both interfaces.
            return (this as IDebugProgram2).Attach(pCallback);
        }

        int IDebugProgram3.CanDetach() {
            return (this as IDebugProgram2).CanDetach();
        }

        int IDebugProgram3.CauseBreak() {
            return (this as IDebugProgram2).CauseBreak();
        }

        int IDebugProgram3.Continue(IDebugThread2 pThread) {
            return (this as IDebugProgram2).Continue(pThread);
        }

        int IDebugProgram3.Detach() {
            return (this as IDebugProgram2).Detach();
        }

        int IDebugProgram3.EnumCodeContexts(IDebugDocumentPosition2 pDocPos, out IEnumDebugCodeContexts2 ppEnum) {
            return (this as IDebugProgram2).EnumCodeContexts(pDocPos, out ppEnum);
        }

        int IDebugProgram3.EnumCodePaths(string pszHint, IDebugCodeContext2 pStart, IDebugStackFrame2 pFrame, int fSource, out IEnumCodePaths2 ppEnum, out IDebugCodeContext2 ppSafety) {
            return (this as IDebugProgram2).EnumCodePaths(pszHint, pStart, pFrame, fSource, out ppEnum, out ppSafety);
        }

        int IDebugProgram3.EnumModules(out IEnumDebugModules2 ppEnum) {
            return (this as IDebugProgram2).EnumModules(out ppEnum);
        }

        int IDebugProgram3.EnumThreads(out IEnumDebugThreads2 ppEnum) {
            return (this as IDebugProgram2).EnumThreads(out ppEnum);
        }

        int IDebugProgram3.Execute() {
            return (this as IDebugProgram2).Execute();
        }

        int IDebugProgram3.GetDebugProperty(out IDebugProperty2 ppProperty) {
            return (this as IDebugProgram2).GetDebugProperty(out ppProperty);
        }

        int IDebugProgram3.GetDisassemblyStream(enum_DISASSEMBLY_STREAM_SCOPE dwScope, IDebugCodeContext2 pCodeContext, out IDebugDisassemblyStream2 ppDisassemblyStream) {
            return (this as IDebugProgram2).GetDisassemblyStream(dwScope, pCodeContext, out ppDisassemblyStream);
        }

        int IDebugProgram3.GetENCUpdate(out object ppUpdate) {
            return (this as IDebugProgram2).GetENCUpdate(out ppUpdate);
        }

        int IDebugProgram3.GetEngineInfo(out string pbstrEngine, out Guid pguidEngine) {
            return (this as IDebugProgram2).GetEngineInfo(out pbstrEngine, out pguidEngine);
        }

        int IDebugProgram3.GetMemoryBytes(out IDebugMemoryBytes2 ppMemoryBytes) {
            return (this as IDebugProgram2).GetMemoryBytes(out ppMemoryBytes);
        }

        int IDebugProgram3.GetName(out string pbstrName) {
            return (this as IDebugProgram2).GetName(out pbstrName);
        }

        int IDebugProgram3.GetProcess(out IDebugProcess2 ppProcess) {
            return (this as IDebugProgram2).GetProcess(out ppProcess);
        }

        int IDebugProgram3.GetProgramId(out Guid pguidProgramId) {
            return (this as IDebugProgram2).GetProgramId(out pguidProgramId);
        }

        int IDebugProgram3.Step(IDebugThread2 pThread, enum_STEPKIND sk, enum_STEPUNIT Step) {
            return (this as IDebugProgram2).Step(pThread, sk, Step);
        }

        int IDebugProgram3.Terminate() {
            return (this as IDebugProgram2).Terminate();
        }

        int IDebugProgram3.WriteDump(enum_DUMPTYPE DUMPTYPE, string pszDumpUrl) {
            return (this as IDebugProgram2).WriteDump(DUMPTYPE, pszDumpUrl);
        }

        #endregion

        #endregion


        #region Events

        // Occurs when the debugging engine has loaded and prepared the program to run
        public event EventHandler Created;
        // Occurs when the program has exited
        public event EventHandler Destroyed;
        // Occurs when a thread is created in the program being debugged
        public event EventHandler ThreadCreated;
        // Occurs when a thread in the program being debugged exits
        public event EventHandler<DebugThreadDestroyedEventArgs> ThreadDestroyed;

        /// <summary>
        /// The handler is copied nowhere before the null check. Concurrent unsubscription between
        /// check and call is not guarded against.
        /// </summary>
        protected virtual void OnCreated(EventArgs e) {
            if (Created != null) {
                Created(this, e);
            }
        }

        protected virtual void OnDestroyed(EventArgs e) {
            if (Destroyed != null) {
                Destroyed(this, e);
            }
        }

        #endregion


        #region IDebugProgram2 properties

        /// <summary>
        /// Indicates whether this program can be detached.
        /// </summary>
        public virtual bool CanDetach {
            get { return false; }
        }

        /// <summary>
        /// All modules in the program.
        /// </summary>
        public virtual IEnumerable<IDebugModule2> Modules {
            // An iterator that yields nothing, so the default Modules is empty and never null.
            get { yield break; }
        }

        /// <summary>
        /// All threads in the program.
        /// </summary>
        public virtual IEnumerable<IDebugThread2> Threads {
            get { yield break; }
        }

        /// <summary>
        /// Debug property of this program.
        /// </summary>
        public virtual IDebugProperty2 DebugProperty {
            get { return null; }
        }

        /// <summary>
        /// Gets a GUID for this program - GUID matches Win32 debugging APIs.
        /// </summary>
        public virtual Guid ProgramGuid {
            // Process must be non-null for this and for Name. The constructor does not require it.
            get { return Process.GetProcessId(); }
        }

        /// <summary>
        /// Gets the name of the program running on the process.
        /// </summary>
        public virtual string Name {
            // GN_NAME requests the plain name form from the process.
            get { return Process.GetName(enum_GETNAME_TYPE.GN_NAME); }
        }

        #endregion

    }
}
