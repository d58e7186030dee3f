/*
 * Wraps an OS process and the port it came from, and lets a derived class supply its programs,
 * engine filter and run control. Attach(DebugEventManager) keeps the manager in EventSink, reads
 * the engine's id and hands that id to the derived Attach(Guid), whose result comes back
 * unchanged. The explicit IDebugProcess2 members either answer from Process, Port or a
 * per-instance GUID, or call an overridable and return S_OK once it returns. The IDebugProcess3
 * members that IDebugProcess2 also has are forwarded to the IDebugProcess2 implementation, so both
 * interfaces give the same answers.
 */
namespace DebugBase {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio.Debugger.Interop;
    using Extensions;

    /// <summary>
    /// Base for a process that a port hands out. Explicit IDebugProcess2 and IDebugProcess3
    /// members turn the overridable run control below into HRESULTs; overrides report failure by
    /// throwing, as in DebugProgram.
    /// </summary>
    public abstract class DebugProcess : IDebugProcess3, IDebugProcess2, IDebugEventSource {
        /// <summary>
        /// Made once per instance, so GetProcessId returns the same GUID for this object's whole
        /// life, while two objects wrapping the same OS process get different GUIDs.
        /// </summary>
        private readonly Guid _processGuid = Guid.NewGuid();

        /// <summary>
        /// Nothing here is checked for null; Name, GetInfo and GetPhysicalProcessId read Process
        /// directly, while Terminate skips a null Process and GetServer skips a null Port.
        /// </summary>
        protected DebugProcess(System.Diagnostics.Process process, IDebugPort2 port) {
            Process = process;
            Port = port;
        }

        public System.Diagnostics.Process Process { get; private set; }

        public IDebugPort2 Port { get; private set; }

        /// <summary>
        /// Null until Attach(DebugEventManager) has run.
        /// </summary>
        public DebugEventManager EventSink { get; private set; }

        /// <summary>
        /// Full path of the process's executable.
        /// </summary>
        public virtual string Name {
            // GetInfo and GetName both read this, so each of their calls queries the process's
            // main module again.
            get { return Process.MainModule.FileName; }
        }

        public virtual IEnumerable<IDebugProgram2> Programs {
            // Empty by default, which makes EnumPrograms and EnumThreads hand out empty
            // enumerators.
            get { yield break; }
        }

        public virtual bool CanDetach {
            // While this is false, IDebugProcess2.CanDetach answers S_FALSE.
            get { return false; }
        }

        /// <summary>
        /// The engines this process can be debugged with.
        /// </summary>
        public virtual Guid[] EngineFilter {
            // An empty array makes GetEngineFilter report a count of 0 and allocate a zero-byte
            // block.
            get { return new Guid[0]; }
        }

        /// <summary>
        /// Attaches the engine of the event manager; events of the process go to that manager.
        /// </summary>
        public AttachError Attach(DebugEventManager eventSink) {
            // Stored before the engine is asked for its id, so an override of Attach(Guid) can
            // already raise events through EventSink.
            EventSink = eventSink;
            Guid engine;
            eventSink.Engine.GetEngineId(out engine);
            return Attach(engine);
        }

        /// <summary>
        /// The derived class does the attach for the given engine id and reports the outcome as an
        /// AttachError.
        /// </summary>
        protected abstract AttachError Attach(Guid debugEngine);

        /// <summary>
        /// The base has no program node for any engine.
        /// </summary>
        public virtual IDebugProgramNode2 CreateProgramNode(Guid engine, Guid launchingEngine) {
            return null;
        }

        /// <summary>
        /// This run-control default and the four after it throw NotImplementedException. The
        /// interface wrappers below don't catch it, so it leaves the wrapper and COM interop turns
        /// it into a failing HRESULT.
        /// </summary>
        protected virtual void CauseBreak() {
            throw new NotImplementedException();
        }

        protected virtual void Detach() {
            throw new NotImplementedException();
        }

        protected virtual void Continue(IDebugThread2 thread) {
            throw new NotImplementedException();
        }

        protected virtual void Execute(IDebugThread2 thread) {
            throw new NotImplementedException();
        }

        protected virtual void Step(IDebugThread2 thread, enum_STEPKIND kind, enum_STEPUNIT unit) {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Ends the process unless it has already exited.
        /// </summary>
        protected virtual void Terminate() {
            // A null or already exited process never reaches Kill, so a second Terminate does
            // nothing.
            if (Process != null && !Process.HasExited) {
                Process.Kill();
            }
        }

        #region IDebugProcess2

        /// <summary>
        /// Fields is cleared first and only the requested flags that get filled are set again, so
        /// the caller can see which members are valid. For example, asking for PIF_FILE_NAME and
        /// PIF_BASE_NAME of C:\app\x.exe gives bstrFileName C:\app\x.exe, bstrBaseName x.exe and
        /// exactly those two bits. Any other requested flag is left out of Fields.
        /// </summary>
        int IDebugProcess2.GetInfo(enum_PROCESS_INFO_FIELDS Fields, PROCESS_INFO[] pProcessInfo) {
            pProcessInfo[0].Fields = 0;
            if ((Fields & enum_PROCESS_INFO_FIELDS.PIF_FILE_NAME) != 0) {
                pProcessInfo[0].bstrFileName = Name;
                pProcessInfo[0].Fields |= enum_PROCESS_INFO_FIELDS.PIF_FILE_NAME;
            }
            if ((Fields & enum_PROCESS_INFO_FIELDS.PIF_BASE_NAME) != 0) {
                pProcessInfo[0].bstrBaseName = Path.GetFileName(Name);
                pProcessInfo[0].Fields |= enum_PROCESS_INFO_FIELDS.PIF_BASE_NAME;
            }
            if ((Fields & enum_PROCESS_INFO_FIELDS.PIF_PROCESS_ID) != 0) {
                pProcessInfo[0].ProcessId = this.GetPhysicalProcessId();
                pProcessInfo[0].Fields |= enum_PROCESS_INFO_FIELDS.PIF_PROCESS_ID;
            }
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.EnumPrograms(out IEnumDebugPrograms2 ppEnum) {
            ppEnum = new EnumDebugPrograms(Programs);
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.GetName(enum_GETNAME_TYPE gnType, out string pbstrName) {
            // Any name type other than GN_BASENAME, GN_FILENAME for example, gets the full path.
            pbstrName = (gnType == enum_GETNAME_TYPE.GN_BASENAME) ? Path.GetFileName(Name) : Name;
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.GetServer(out IDebugCoreServer2 ppServer) {
            IDebugPortSupplier2 supplier = null;
            ppServer = null;
            // A server is found only through a supplier of type DebugPortSupplier. A null Port, a
            // failing GetPortSupplier or a supplier of another type leaves ppServer null, and the
            // call returns E_FAIL.
            if (Port != null && Port.GetPortSupplier(out supplier) == NativeMethods.S_OK && supplier is DebugPortSupplier) {
                ppServer = (supplier as DebugPortSupplier).Server;
            }
            return (ppServer != null) ? NativeMethods.S_OK : NativeMethods.E_FAIL;
        }

        int IDebugProcess2.Terminate() {
            this.Terminate();
            // Answers S_OK even when the process had already exited and nothing was killed.
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.Attach(IDebugEventCallback2 pCallback, Guid[] rgguidSpecificEngines, uint celtSpecificEngines, int[] rghrEngineAttach) {
            // This COM entry point always returns E_NOTIMPL; attaching is done through
            // Attach(DebugEventManager).
            return NativeMethods.E_NOTIMPL;
        }

        int IDebugProcess2.CanDetach() {
            return this.CanDetach ? NativeMethods.S_OK : NativeMethods.S_FALSE;
        }

        int IDebugProcess2.Detach() {
            this.Detach();
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.GetPhysicalProcessId(AD_PROCESS_ID[] pProcessId) {
            // The id is the OS process id, marked as a system process id.
            pProcessId[0].ProcessIdType = (uint)enum_AD_PROCESS_ID.AD_PROCESS_ID_SYSTEM;
            pProcessId[0].dwProcessId = (uint)Process.Id;
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.GetProcessId(out Guid pguidProcessId) {
            pguidProcessId = _processGuid;
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.GetAttachedSessionName(out string pbstrSessionName) {
            pbstrSessionName = null;
            return NativeMethods.E_NOTIMPL;
        }

        int IDebugProcess2.EnumThreads(out IEnumDebugThreads2 ppEnum) {
            // Threads are gathered from every program in Programs, so with the default empty
            // Programs the enumerator holds none.
            ppEnum = new EnumDebugThreads(Programs.SelectMany(program => program.GetThreads()));
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.CauseBreak() {
            this.CauseBreak();
            return NativeMethods.S_OK;
        }

        int IDebugProcess2.GetPort(out IDebugPort2 ppPort) {
            ppPort = Port;
            return NativeMethods.S_OK;
        }

        #endregion

        #region IDebugProcess3

        /// <summary>
        /// Execute, Continue and Step delegate to the overridables above and return S_OK only when
        /// those return without throwing.
        /// </summary>
        int IDebugProcess3.Execute(IDebugThread2 pThread) {
            this.Execute(pThread);
            return NativeMethods.S_OK;
        }

        int IDebugProcess3.Continue(IDebugThread2 pThread) {
            this.Continue(pThread);
            return NativeMethods.S_OK;
        }

        int IDebugProcess3.Step(IDebugThread2 pThread, enum_STEPKIND sk, enum_STEPUNIT Step) {
            this.Step(pThread, sk, Step);
            return NativeMethods.S_OK;
        }

        int IDebugProcess3.GetDebugReason(enum_DEBUG_REASON[] pReason) {
            return NativeMethods.E_NOTIMPL;
        }

        int IDebugProcess3.SetHostingProcessLanguage(ref Guid guidLang) {
            return NativeMethods.E_NOTIMPL;
        }

        int IDebugProcess3.GetHostingProcessLanguage(out Guid pguidLang) {
            pguidLang = Guid.Empty;
            return NativeMethods.E_NOTIMPL;
        }

        int IDebugProcess3.DisableENC(EncUnavailableReason reason) {
            return NativeMethods.E_NOTIMPL;
        }

        int IDebugProcess3.GetENCAvailableState(EncUnavailableReason[] pReason) {
            return NativeMethods.E_NOTIMPL;
        }

        /// <summary>
        /// The GUIDs are copied to memory from CoTaskMemAlloc, which the caller frees.
        /// </summary>
        int IDebugProcess3.GetEngineFilter(GUID_ARRAY[] pEngineArray) {
            // Example: two engine GUIDs of 16 bytes each need a 32-byte block, and the second GUID
            // is written at offset 16. dwCount tells the caller how many GUIDs to read.
            Guid[] engines = EngineFilter;
            int size = Marshal.SizeOf(typeof(Guid));
            pEngineArray[0].dwCount = (uint)engines.Length;
            pEngineArray[0].Members = Marshal.AllocCoTaskMem(engines.Length * size);
            for (int i = 0; i < engines.Length; i++) {
                // The address is worked out through ToInt64 so the offset arithmetic also holds
                // for 64-bit pointers. fDeleteOld is false because the block is freshly allocated
                // and holds nothing to release.
                Marshal.StructureToPtr(engines[i], new IntPtr(pEngineArray[0].Members.ToInt64() + i * size), false);
            }
            return NativeMethods.S_OK;
        }

        #region IDebugProcess2 members repeated for IDebugProcess3

        /// <summary>
        /// This member and those that follow in the region cast to IDebugProcess2 and call its
        /// member, so a change there applies to both interfaces.
        /// </summary>
        int IDebugProcess3.GetInfo(enum_PROCESS_INFO_FIELDS Fields, PROCESS_INFO[] pProcessInfo) {
            return (this as IDebugProcess2).GetInfo(Fields, pProcessInfo);
        }

        int IDebugProcess3.EnumPrograms(out IEnumDebugPrograms2 ppEnum) {
            return (this as IDebugProcess2).EnumPrograms(out ppEnum);
        }

        int IDebugProcess3.GetName(enum_GETNAME_TYPE gnType, out string pbstrName) {
            return (this as IDebugProcess2).GetName(gnType, out pbstrName);
        }

        int IDebugProcess3.GetServer(out IDebugCoreServer2 ppServer) {
            return (this as IDebugProcess2).GetServer(out ppServer);
        }

        int IDebugProcess3.Terminate() {
            return (this as IDebugProcess2).Terminate();
        }

        int IDebugProcess3.Attach(IDebugEventCallback2 pCallback, Guid[] rgguidSpecificEngines, uint celtSpecificEngines, int[] rghrEngineAttach) {
            return (this as IDebugProcess2).Attach(pCallback, rgguidSpecificEngines, celtSpecificEngines, rghrEngineAttach);
        }

        int IDebugProcess3.CanDetach() {
            return (this as IDebugProcess2).CanDetach();
        }

        int IDebugProcess3.Detach() {
            return (this as IDebugProcess2).Detach();
        }

        int IDebugProcess3.GetPhysicalProcessId(AD_PROCESS_ID[] pProcessId) {
            return (this as IDebugProcess2).GetPhysicalProcessId(pProcessId);
        }

        int IDebugProcess3.GetProcessId(out Guid pguidProcessId) {
            return (this as IDebugProcess2).GetProcessId(out pguidProcessId);
        }

        int IDebugProcess3.GetAttachedSessionName(out string pbstrSessionName) {
            return (this as IDebugProcess2).GetAttachedSessionName(out pbstrSessionName);
        }

        int IDebugProcess3.EnumThreads(out IEnumDebugThreads2 ppEnum) {
            return (this as IDebugProcess2).EnumThreads(out ppEnum);
        }

        int IDebugProcess3.CauseBreak() {
            return (this as IDebugProcess2).CauseBreak();
        }

        int IDebugProcess3.GetPort(out IDebugPort2 ppPort) {
            return (this as IDebugProcess2).GetPort(out ppPort);
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// Uses the destroy-event interface's GUID with the default asynchronous attribute, and carries
    /// no data of its own.
    /// </summary>
    public class DebugProcessDestroyEvent : DebugEventBase, IDebugProcessDestroyEvent2 {
        public DebugProcessDestroyEvent() : base(typeof(IDebugProcessDestroyEvent2)) { }
    }
}
