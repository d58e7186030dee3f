/*
 * Keeps a port's name, GUID, supplier and request, plus the processes and program nodes it knows
 * about, and passes port events on to registered sinks. The constructor reads the name from the
 * request, fixes the GUID, registers the port as its own IDebugPortEvents2 event source and fills
 * the process list through FindExistingProcesses; EnumProcesses refreshes that list again before
 * each enumeration. Launching is left to the abstract LaunchSuspended, while resume and terminate
 * go through virtual callbacks whose COMExceptions are returned as their HRESULTs. OnPortEvent
 * hands an event to every subscribed sink together with the core server, taken from the supplier
 * when it is a DebugPortSupplier.
 */
using System;
using System.Runtime.InteropServices;
using System.Linq;
using System.Collections.Generic;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;
using DebugBase.Extensions;

namespace DebugBase
{
    /// <summary>
    /// Base implementation of a debug port that tracks its processes and program nodes and forwards port events.
    /// </summary>
    public abstract class DebugPort : ConnectionPointContainer, IEventSource<IDebugPortEvents2>, IDebugPort2, IDebugPortEx2, IDebugPortNotify2, IDebugEventSource
    {
        #region Ctors

        /// <summary>
        /// Creates a new debug port.
        /// </summary>
        /// <param name="supplier">The supplier object.</param>
        /// <param name="request">The launch object.</param>
        protected DebugPort(IDebugPortSupplier2 supplier, IDebugPortRequest2 request)
            : this(supplier, request, Guid.NewGuid())
        {

        }

        /// <summary>
        /// Creates a new debug port.
        /// </summary>
        /// <param name="supplier">The supplier object.</param>
        /// <param name="request">The launch object.</param>
        /// <param name="portId">Port GUID</param>
        protected DebugPort(IDebugPortSupplier2 supplier, IDebugPortRequest2 request, Guid portId)
        {
            this.PortSupplier = supplier;
            this.Request = request;
            // A null request gives an empty name instead of a call on null; otherwise the name is
            // taken from the request through GetPortName.
            _name = (request != null) ? request.GetPortName() : string.Empty;
            // The shorter constructor passes Guid.NewGuid() here, so each port built that way gets
            // its own id, while callers of this overload can reuse a known GUID.
            _id = portId;
            // The lists are created before UpdateExistingProcesses runs, since it locks _processes
            // and passes it to FindExistingProcesses.
            _processes = new List<IDebugProcess2>();
            _programNodes = new List<IDebugProgramNode2>();
            _programs = new List<IDebugProgram2>();

            // Registers the port as the source for IDebugPortEvents2 sinks; its OnSinkAdded and
            // OnSinkRemoved below hook each sink's Event into PortEvent.
            this.AddEventSource(this as IEventSource<IDebugPortEvents2>);

            // A virtual method is reached from the base constructor, so an override of
            // FindExistingProcesses runs before the derived class's own constructor body has set
            // any of its fields.
            this.UpdateExistingProcesses();
        }

        #endregion

        #region Members
        private string _name;
        private Guid _id;
        private List<IDebugProcess2> _processes;
        private List<IDebugProgramNode2> _programNodes;
        private List<IDebugProgram2> _programs;

        #region Public Members

        public DebugEventManager EventSink { get; protected set; }

        /// <summary>
        /// Get the port supplier
        /// </summary>
        public IDebugPortSupplier2 PortSupplier { get; private set; }

        /// <summary>
        /// Gets the request used to launch this port
        /// </summary>
        public IDebugPortRequest2 Request { get; internal set; }

        /// <summary>
        /// Get the port name
        /// </summary>
        public virtual string Name
        {
            get { return _name; }
        }

        public virtual Guid Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Get the process id of the port.
        /// </summary>
        public virtual int PortProcessId
        {
            get
            {
                // Reports the id of the process hosting this port object, not of any debuggee.
                return System.Diagnostics.Process.GetCurrentProcess().Id;
            }
        }

        #endregion

        #endregion

        #region Methods

        #region Process Enumeration

        private void UpdateExistingProcesses()
        {
            lock (_processes)
            {
                // The current list is handed to the override; the default returns it unchanged, so
                // the port keeps the processes it already had.
                var processes = this.FindExistingProcesses(this.Request, _processes);
                if (processes != null)
                {
                    // The result is copied into a fresh list so the port never keeps the
                    // override's own collection; a null result becomes an empty list.
                    _processes = new List<IDebugProcess2>(processes);
                }
                else
                {
                    _processes = new List<IDebugProcess2>();
                }
            }
        }

        /// <summary>
        /// The default returns previousProcesses itself; an override that returns null clears the
        /// port's process list.
        /// </summary>
        protected virtual IEnumerable<IDebugProcess2> FindExistingProcesses(IDebugPortRequest2 request, List<IDebugProcess2> previousProcesses)
        {
            return previousProcesses;
        }

        #endregion


        #region Process Control Methods

        /// <summary>
        /// Launches a debug target but does not start it
        /// </summary>
        /// <param name="executable">Executable to launch.</param>
        /// <param name="arguments">Arguments to pass.</param>
        /// <param name="workingDirectory">Working directory to use.</param>
        /// <param name="environment">Environment to use.</param>
        /// <param name="stdin">Stdin file handle.</param>
        /// <param name="stdout">Stdout file handle.</param>
        /// <param name="stderr">Stderr file handle.</param>
        /// <returns>Debug process associated with the debug target.</returns>
        protected abstract IDebugProcess2 LaunchSuspended(string executable, string arguments, string workingDirectory, string environment, uint stdin, uint stdout, uint stderr);

        protected virtual IDebugProgramNode2 CreateProgramNode(IDebugProcess2 process)
        {
            return null;
        }
        #endregion

        #region Callbacks Supplementing IDebugPortEx2

        /// <summary>
        /// The default allows termination of every process, which the interface method reports as
        /// S_OK.
        /// </summary>
        public virtual bool CanTerminateProcess(IDebugProcess2 process)
        {
            return true;
        }

        /// <summary>
        /// The default leaves the process as it is, and IDebugPortEx2.ResumeProcess still returns
        /// S_OK.
        /// </summary>
        public virtual void ResumeProcess(IDebugProcess2 process)
        {
            // Do nothing
        }


        public virtual void TerminateProcess(IDebugProcess2 process)
        {
            // A COMException from Terminate is caught by the interface wrapper and returned as its
            // error code; other exception types are not caught there.
            process.Terminate();
        }

        #endregion

        #region Private Functions
        /// <summary>
        /// Matches only when both ids use the same id type: for AD_PROCESS_ID_SYSTEM the numeric
        /// ids are compared, for AD_PROCESS_ID_GUID the GUIDs, and any other type gives false.
        /// </summary>
        private bool ProcessHasPid(IDebugProcess2 process, AD_PROCESS_ID id)
        {
            try
            {
                var pid = new AD_PROCESS_ID[1];
                // A failing HRESULT throws and is caught below, so a process that cannot report
                // its id simply does not match.
                ErrorHandler.ThrowOnFailure(process.GetPhysicalProcessId(pid));

                if (pid[0].ProcessIdType == id.ProcessIdType)
                {
                    switch ((enum_AD_PROCESS_ID)id.ProcessIdType)
                    {
                        case enum_AD_PROCESS_ID.AD_PROCESS_ID_SYSTEM:
                            return pid[0].dwProcessId == id.dwProcessId;
                        case enum_AD_PROCESS_ID.AD_PROCESS_ID_GUID:
                            return pid[0].guidProcessId == id.guidProcessId;
                    }

                }

                return false;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region IDebugPort2

        int IDebugPort2.EnumProcesses(out IEnumDebugProcesses2 ppEnum)
        {
            // Find the list of processes which currently belongs to this DebugPort
            UpdateExistingProcesses();
            
            lock (_processes)
            {
                // Built from the list just rebuilt by UpdateExistingProcesses, so processes found
                // by the override since construction are included.
                ppEnum = new EnumDebugProcesses(_processes);
            }

            return VSConstants.S_OK;
        }

        int IDebugPort2.GetPortId(out Guid pguidPort)
        {
            pguidPort = this.Id;
            return VSConstants.S_OK;
        }

        int IDebugPort2.GetPortName(out string pbstrName)
        {
            pbstrName = this.Name;
            return VSConstants.S_OK;
        }

        int IDebugPort2.GetPortRequest(out IDebugPortRequest2 ppRequest)
        {
            ppRequest = this.Request;
            return VSConstants.S_OK;
        }

        int IDebugPort2.GetPortSupplier(out IDebugPortSupplier2 ppSupplier)
        {
            ppSupplier = this.PortSupplier;
            return VSConstants.S_OK;
        }

        int IDebugPort2.GetProcess(AD_PROCESS_ID ProcessId, out IDebugProcess2 ppProcess)
        {
            lock (_processes)
            {
                // The first process whose physical id matches is returned; a process whose id
                // lookup fails is skipped rather than ending the search.
                ppProcess = _processes.FirstOrDefault(process => ProcessHasPid(process, ProcessId));
            }

            if (ppProcess == null)
            {
                // No match is reported as E_INVALIDARG, with ppProcess left null.
                return VSConstants.E_INVALIDARG;
            }

            return VSConstants.S_OK;
        }

        #endregion

        #region IDebugPortEx2

        int IDebugPortEx2.CanTerminateProcess(IDebugProcess2 pPortProcess)
        {
            if (!this.CanTerminateProcess(pPortProcess))
            {
                // A false answer from the callback becomes S_FALSE rather than an error code.
                return VSConstants.S_FALSE;
            }

            return VSConstants.S_OK;
        }

        int IDebugPortEx2.GetPortProcessId(out uint pdwProcessId)
        {
            pdwProcessId = (uint)this.PortProcessId;
            return VSConstants.S_OK;
        }

        int IDebugPortEx2.GetProgram(IDebugProgramNode2 pProgramNode, out IDebugProgram2 ppProgram)
        {
            ppProgram = null;
            // Looking up a program by its node is not provided here; ppProgram stays null.
            return VSConstants.E_NOTIMPL;
        }

        int IDebugPortEx2.LaunchSuspended(string pszExe, string pszArgs, string pszDir, string bstrEnv, uint hStdInput, uint hStdOutput, uint hStdError, out IDebugProcess2 ppPortProcess)
        {
            ppPortProcess = null;

            // A null process from the derived LaunchSuspended is reported as E_FAIL, with
            // ppPortProcess left null.
            var process = LaunchSuspended(pszExe, pszArgs, pszDir, bstrEnv, hStdInput, hStdOutput, hStdError);
            if (process == null)
            {
                return VSConstants.E_FAIL;
            }

            ppPortProcess = process;
            return VSConstants.S_OK;
        }

        int IDebugPortEx2.ResumeProcess(IDebugProcess2 pPortProcess)
        {
            try
            {
                this.ResumeProcess(pPortProcess);
            }
            catch (COMException ex)
            {
                // The COMException's own HRESULT is returned, so a failure raised by the callback
                // reaches the caller as that code instead of S_OK.
                return ex.ErrorCode;
            }

            return VSConstants.S_OK;
        }

        int IDebugPortEx2.TerminateProcess(IDebugProcess2 pPortProcess)
        {
            try
            {
                this.TerminateProcess(pPortProcess);
            }
            catch (COMException ex)
            {
                return ex.ErrorCode;
            }

            return VSConstants.S_OK;
        }

        #endregion

        #region IDebugPortNotify2

        int IDebugPortNotify2.AddProgramNode(IDebugProgramNode2 pProgramNode)
        {
            // Nodes are added without a duplicate check; List.Remove in RemoveProgramNode takes
            // out only the first equal entry, so a node added twice needs two removals.
            _programNodes.Add(pProgramNode);
            return VSConstants.S_OK;
        }

        int IDebugPortNotify2.RemoveProgramNode(IDebugProgramNode2 pProgramNode)
        {
            _programNodes.Remove(pProgramNode);
            return VSConstants.S_OK;
        }

        #endregion

        #region IDebugPortEvents2 Sink Implementation

        public delegate int PortEventHandler(IDebugCoreServer2 pServer, IDebugPort2 pPort, IDebugProcess2 pProcess, IDebugProgram2 pProgram, IDebugEvent2 pEvent, ref System.Guid riidEvent);

        public event PortEventHandler PortEvent;

        protected internal virtual void OnPortEvent(IDebugPort2 pPort, IDebugProcess2 pProcess, IDebugProgram2 pProgram, DebugEventBase pEvent)
        {
            IDebugCoreServer2 coreServer = null;
            // Sinks receive the core server only when the supplier is a DebugPortSupplier; for any
            // other supplier pServer is null.
            if (this.PortSupplier is DebugPortSupplier)
            {
                coreServer = (this.PortSupplier as DebugPortSupplier).Server;
            }

            // Copied to a local because the handler takes the event GUID by ref.
            Guid riid = pEvent.EventGuid;
            // With no sinks subscribed PortEvent is null and the event is dropped without error.
            if (PortEvent != null)
                PortEvent(coreServer, pPort, pProcess, pProgram, pEvent, ref riid);
        }

        #region IEventSource<IDebugPortEvents2> Members

        void IEventSource<IDebugPortEvents2>.OnSinkAdded(IDebugPortEvents2 sink)
        {
            // Adds the sink's Event method to the multicast delegate, so each added sink receives
            // every later OnPortEvent call.
            PortEvent += sink.Event;
        }

        void IEventSource<IDebugPortEvents2>.OnSinkRemoved(IDebugPortEvents2 sink)
        {
            // Removing a sink that was never added leaves the delegate as it was.
            PortEvent -= sink.Event;
        }

        #endregion
        #endregion

        #endregion

    }
}
