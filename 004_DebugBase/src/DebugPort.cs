namespace DebugBase {
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Debugger.Interop;
    using DebugBase.Extensions;

    /// <summary>
    /// Represents a debug port. This interface notifies the session debug manager about available processes and creates a
    /// program node to represent a program.
    /// </summary>
    public abstract partial class DebugPort :
        ConnectionPointContainer,
        IEventSource<IDebugPortEvents2>,
        IDebugPort2,
        IDebugPortEx2,
        IDebugPortNotify2,
        IDebugEventSource {

        /// <summary>
        /// The user facing name of this port.
        /// </summary>
        private string _name;

        /// <summary>
        /// The unique ID for this instance of the port.
        /// </summary>
        private Guid _id;
        
        /// <summary>
        /// A list of processes
        /// </summary>
        private List<IDebugProcess2> _processes;
        /// <summary>
        /// A list of program nodes. This can be used so we have the same program node when referring to a program.
        /// </summary>
        private List<IDebugProgramNode2> _programNodes;

        /// <summary>
        /// A list of programs.
        /// </summary>
        private List<IDebugProgram2> _programs;

        /// <summary>
        /// The event manager that will be used for sending debug events
        /// </summary>
        public DebugEventManager EventSink { get; protected set; }

        /// <summary>
        /// The IDebugPortSupplier2 for the port.
        /// </summary>
        public IDebugPortSupplier2 PortSupplier { get; private set; }

        /// <summary>
        /// The IDebugPortRequest2 for this port.
        /// </summary>
        public IDebugPortRequest2 Request { get; internal set; }

        /// <summary>
        /// Returns the display name of the port.
        /// </summary>
        public virtual string Name {
            get {
                return _name;
            }
        }

        /// <summary>
        /// Returns the unique identifier for this instance of a port.
        /// </summary>
        public virtual Guid Id {
            // GetPortId reports this value, so an override changes the id the debugger sees for
            // this port.
            get {
                return _id;
            }
        }

        public virtual int PortProcessId {
            get {
                // This is the id of the process hosting this port object. Override it when the
                // port lives in a different process.
                return Process.GetCurrentProcess().Id;
            }
        }
    

        /// <summary>
        /// Constructs a new debug port object.
        /// </summary>
        /// <param name="supplier">
        /// The IDebugPortSupplier2 interface for the supplier that owns this port.
        /// </param>
        /// <param name="request">
        /// The port request for this port.
        /// </param>
        protected DebugPort(IDebugPortSupplier2 supplier, IDebugPortRequest2 request)
            : this(supplier, request, Guid.NewGuid()) {
        }

        /// <summary>
        /// Constructs a new debug port object.
        /// </summary>
        /// <param name="supplier">
        /// The IDebugPortSupplier2 interface for the supplier that owns this port.
        /// </param>
        /// <param name="request">
        /// The port request for this port.
        /// </param>
        /// <param name="portId">
        /// The instance id of this port.
        /// </param>
        protected DebugPort(IDebugPortSupplier2 supplier, IDebugPortRequest2 request, Guid portId) {
            PortSupplier = supplier;
            Request = request;

            // A null request gives an empty name, so Name never returns null unless it is
            // overridden.
            if (request != null) {
                _name = request.GetPortName();
            } else {
                _name = string.Empty;
            }
            // The two-argument constructor passes a new GUID here, so each port instance gets a
            // distinct id unless one is given.
            _id = portId;

            _processes = new List<IDebugProcess2>();
            _programNodes = new List<IDebugProgramNode2>();
            _programs = new List<IDebugProgram2>();

            this.AddEventSource<IDebugPortEvents2>(this);
        
            // This virtual call runs before any derived constructor body, so an override of
            // FindExistingProcesses must not rely on fields that the derived class sets in its own
            // constructor. Request is already assigned above, so the override can read it.
            UpdateExistingProcesses();
        }

        /// <summary>
        /// Updates the processes we have based on the results of FindExistingProcesses
        /// </summary>
        private void UpdateExistingProcesses() {
            // The lock is taken on the list that is current at entry, and _processes is then
            // replaced inside it. The result is always a fresh list, never null: a null result
            // from FindExistingProcesses becomes an empty list.
            lock (_processes) {
                IEnumerable<IDebugProcess2> processes= FindExistingProcesses(Request, _processes);
                if (processes != null){
                    // This copies the returned sequence, so the port does not hold on to a
                    // collection that the override may still change. With the default override,
                    // this copies the previous list.
                    _processes = new List<IDebugProcess2>(processes);
                }
                else {
                    _processes = new List<IDebugProcess2>();
                }
            }
        }

        /// <summary>
        /// Finds processes that this port "owns".
        /// </summary>
        /// <param name="request">
        /// The request for processes on this port
        /// </param>
        /// <param name="previousProcesses">
        /// A collection of processes that this port previously returned. This is used by the default
        /// implementation to just return the list.
        /// </param>
        /// <returns></returns>
        protected virtual IEnumerable<IDebugProcess2> FindExistingProcesses(IDebugPortRequest2 request, List<IDebugProcess2> previousProcesses) {
            // By default the port keeps exactly the processes it already had. The caller copies
            // the result, so returning the same list is allowed.
            return previousProcesses;
        }

        /// <summary>
        /// Launches a process suspended and returns a debug process object for the process.
        /// </summary>
        /// <param name="executable">
        /// The executable to launch.
        /// </param>
        /// <param name="arguments">
        /// The arguments.
        /// </param>
        /// <param name="workingDirectory">
        /// Working directory of the process.
        /// </param>
        /// <param name="environment">
        /// Environment block to pass to the process.
        /// </param>
        /// <param name="stdin">
        /// Standard input node to pass to the process.
        /// </param>
        /// <param name="stdout">
        /// Standard output node to pass to the process.
        /// </param>
        /// <param name="stderr">
        /// Standard error node to pass to the process.
        /// </param>
        /// <returns></returns>
        protected abstract IDebugProcess2 LaunchSuspended(
            string executable,
            string arguments,
            string workingDirectory,
            string environment,
            uint stdin,
            uint stdout,
            uint stderr);

        /// <summary>
        /// Creates a program node that is associated with the specified process. This is used in cases where programs are created in LaunchSuspended to ensure
        /// that the debug engine's idea of a program node matches this port's idea of a program node.
        /// </summary>
        /// <param name="process">
        /// The process for which a program node is being created.
        /// </param>
        /// <returns></returns>
        /// <see cref=" IDebugPortNotify2.AddProgramNode"/>
        protected virtual IDebugProgramNode2 CreateProgramNode(IDebugProcess2 process) {
            // Returns null by default. An override returns the node that matches the process
            // created in LaunchSuspended.
            return null;
        }

        /// <summary>
        /// Returns true if the given process can be terminated.
        /// </summary>
        /// <param name="process">
        /// The process to be terminated.
        /// </param>
        /// <returns></returns>
        public virtual bool CanTerminateProcess(IDebugProcess2 process) {
            // By default every process is reported as terminable, so
            // IDebugPortEx2.CanTerminateProcess answers S_OK.
            return true;
        }

        /// <summary>
        /// Resumes a suspended process.
        /// </summary>
        /// <param name="process">
        /// The process to resume.
        /// </param>
        /// <remarks>
        /// This function is not required if all processes are launched in a running state.
        /// </remarks>
        public virtual void ResumeProcess(IDebugProcess2 process) {

        }

        /// <summary>
        /// Terminates the given process.
        /// </summary>
        /// <param name="process">
        /// The process to terminate.
        /// </param>
        public virtual void TerminateProcess(IDebugProcess2 process) {
            // By default, termination is left to the process object itself. Override this when the
            // port must end the process in another way.
            process.Terminate();
        }

        /// <summary>
        /// Checks if the process has the given processId
        /// </summary>
        /// <param name="process">
        /// The process to compare the pid against.
        /// </param>
        /// <param name="id">
        /// The process id to check for.
        /// </param>
        /// <returns></returns>
        private bool ProcessHasPid(IDebugProcess2 process, AD_PROCESS_ID id) {
            // Any failure counts as "no match": a failing HRESULT from GetPhysicalProcessId is
            // turned into an exception and caught below. Only system and GUID ids are compared.
            // Mismatched id kinds, or any other kind, give false.
            try {
                AD_PROCESS_ID[] processId = new AD_PROCESS_ID[1];
                ErrorHandler.ThrowOnFailure(process.GetPhysicalProcessId(processId));
                if (processId[0].ProcessIdType == id.ProcessIdType) {
                    switch ((enum_AD_PROCESS_ID)id.ProcessIdType) {
                        case enum_AD_PROCESS_ID.AD_PROCESS_ID_SYSTEM:
                            return processId[0].dwProcessId == id.dwProcessId;

                        case enum_AD_PROCESS_ID.AD_PROCESS_ID_GUID:
                            return processId[0].guidProcessId == id.guidProcessId;
                    }
                }
                return false;
            }
            catch {
                return false;
            }

        }

        #region IDebugPort2 implementation

        /// <summary>
        /// Returns the processes that are running in this port.
        /// </summary>
        /// <param name="ppEnum">
        /// The processes that are running in this port.
        /// </param>
        /// <returns></returns>
        int IDebugPort2.EnumProcesses(out IEnumDebugProcesses2 ppEnum) {
            // The process list is refreshed before each enumeration, so callers see what
            // FindExistingProcesses reports at the time of the call.
            UpdateExistingProcesses();
            // The lock is taken after the refresh, so it covers the list that the refresh just
            // assigned.
            lock (_processes) {
                ppEnum = new EnumDebugProcesses(_processes);
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Retrieves the instance id of this port.
        /// </summary>
        /// <param name="pguidPort">
        /// The instance id of this port.
        /// </param>
        /// <returns></returns>
        int IDebugPort2.GetPortId(out Guid pguidPort) {
            pguidPort = Id;
            return VSConstants.S_OK;
        }


        /// <summary>
        /// Returns a human readable name for this port. This name is displayed in UI for attach.
        /// </summary>
        /// <param name="pbstrName">
        /// A human readable name for this port. This name is displayed in UI for attach.
        /// </param>
        /// <returns></returns>
        int IDebugPort2.GetPortName(out string pbstrName) {
            pbstrName = Name;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Gets the port request.
        /// </summary>
        /// <param name="ppRequest">
        /// The specific port request for this port (as passed to IDebugPortSupplier2.AddPort().
        /// </param>
        /// <returns></returns>
        int IDebugPort2.GetPortRequest(out IDebugPortRequest2 ppRequest) {
            ppRequest = Request;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Gets the port supplier that created this port.
        /// </summary>
        /// <param name="ppSupplier">
        /// The IDebugPortSupplier2 implementation that created this port.
        /// </param>
        /// <returns></returns>
        int IDebugPort2.GetPortSupplier(out IDebugPortSupplier2 ppSupplier) {
            ppSupplier = this.PortSupplier;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Gets a running process based on the given process id.
        /// </summary>
        /// <param name="ProcessId">
        /// The id of the process.
        /// </param>
        /// <param name="ppProcess">
        /// A instance of the IDebugProcess2 interface representing the specified process, or a null reference if the process cannot be found on the port.
        /// </param>
        /// <returns></returns>
        int IDebugPort2.GetProcess(AD_PROCESS_ID ProcessId, out IDebugProcess2 ppProcess) {
            lock (_processes) {
                // The first process whose physical id matches wins. Later duplicates are never
                // returned.
                ppProcess = _processes.FirstOrDefault<IDebugProcess2>(delegate(IDebugProcess2 process) {
                    return ProcessHasPid(process, ProcessId);
                });
            }
            // A process not found on this port is reported as E_INVALIDARG, with ppProcess left
            // null.
            if (ppProcess == null) {
                return VSConstants.E_INVALIDARG;
            }
            return VSConstants.S_OK;
        }
        #endregion

        #region IDebugPortEx2 implementation

        /// <summary>
        /// Returns whether the port supports process termination for the given process.
        /// </summary>
        /// <param name="pPortProcess">
        /// The process to terminate.
        /// </param>
        /// <returns></returns>
        int IDebugPortEx2.CanTerminateProcess(IDebugProcess2 pPortProcess) {
            // A process that cannot be terminated gives S_FALSE, not an error code, as the
            // interface expects for a "no" answer.
            return CanTerminateProcess(pPortProcess) ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        /// <summary>
        /// Gets the process id of the port. 
        /// </summary>
        /// <param name="pdwProcessId">
        /// The process id of the port.
        /// </param>
        /// <returns></returns>
        int IDebugPortEx2.GetPortProcessId(out uint pdwProcessId) {
            // The process id is non-negative, so the cast to uint keeps its value.
            pdwProcessId = (uint)PortProcessId;
            return VSConstants.S_OK;
        }


        /// <summary>
        /// Launches a process suspended and returns a debug process object for the process.
        /// </summary>
        /// <param name="pszExe">
        /// The executable to launch.
        /// </param>
        /// <param name="pszArgs">
        /// The arguments.
        /// </param>
        /// <param name="pszDir">
        /// Working directory of the process.
        /// </param>
        /// <param name="bstrEnv">
        /// Environment block to pass to the process.
        /// </param>
        /// <param name="hStdInput">
        /// Standard input node to pass to the process.
        /// </param>
        /// <param name="hStdOutput">
        /// Standard output node to pass to the process.
        /// </param>
        /// <param name="hStdError">
        /// Standard error node to pass to the process.
        /// </param>
        /// <param name="ppPortProcess">
        /// Returns a process object representing the process running on the port.
        /// </param>
        /// <returns></returns>
        int IDebugPortEx2.LaunchSuspended(string pszExe, string pszArgs, string pszDir, string bstrEnv, uint hStdInput, uint hStdOutput, uint hStdError, out IDebugProcess2 ppPortProcess) {
            // The out value is cleared first, so it is null on every path except success.
            ppPortProcess = null;
            IDebugProcess2 process = LaunchSuspended(pszExe, pszArgs, pszDir, bstrEnv, hStdInput, hStdOutput, hStdError);
            // A null process from the abstract LaunchSuspended is how an implementation signals
            // failure. It is reported as E_FAIL.
            if (process == null) {
                return VSConstants.E_FAIL;
            }
            else {
                ppPortProcess = process;
                return VSConstants.S_OK;
            }

        }

        /// <summary>
        /// Resumes a suspended process.
        /// </summary>
        /// <param name="pPortProcess">
        /// The process to resume.
        /// </param>
        /// <returns></returns>
        int IDebugPortEx2.ResumeProcess(IDebugProcess2 pPortProcess) {
            try {
                ResumeProcess(pPortProcess);
            }
            catch (COMException err) {
                return err.ErrorCode;
            }
            return VSConstants.S_OK;
        }


        /// <summary>
        /// Terminates the given process.
        /// </summary>
        /// <param name="pPortProcess">
        /// The process to terminate.
        /// </param>
        /// <returns></returns>
        int IDebugPortEx2.TerminateProcess(IDebugProcess2 pPortProcess) {
            try {
                TerminateProcess(pPortProcess);
            }
            catch (COMException err) {
                return err.ErrorCode;
            }
            return VSConstants.S_OK;
        }
        #endregion

        #region IDebugPortNotify2 implementation

        /// <summary>
        /// Adds the program node.
        /// </summary>
        /// <param name="pProgramNode">
        /// The program node.
        /// </param>
        /// <returns></returns>
        int IDebugPortNotify2.AddProgramNode(IDebugProgramNode2 pProgramNode) {
            // List.Add keeps duplicates, so a node added twice must also be removed twice.
            _programNodes.Add(pProgramNode);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Removes the program node.
        /// </summary>
        /// <param name="pProgramNode">
        /// The program node.
        /// </param>
        /// <returns></returns>
        int IDebugPortNotify2.RemoveProgramNode(IDebugProgramNode2 pProgramNode) {
            // Only the first equal entry is removed. Removing a node that is not in the list is a
            // no-op and still returns S_OK.
            _programNodes.Remove(pProgramNode);
            return VSConstants.S_OK;
        }
        #endregion

        /// <summary>
        /// This event is fired by PortEvent when a new event is received from the port. For example, process creation would cause an event to be generated
        /// because each time the process changes, we need a new event to notify the UI what state the process is in.
        /// 
        /// Implementors generally should not respond to this event, instead, they should use the DebugEventManager for debug event sending.
        /// </summary>
        public event PortEventHandler PortEvent;
        /// <summary>
        /// This delegate type is used to register an event sink for when a new event is received from the port. For example, process creation would cause an event to be generated
        /// because each time the process changes, we need a new event to notify the UI what state the process is in.
        /// 
        /// Implementors generally should not respond to this event, instead, they should use the DebugEventManager for debug event sending.
        /// </summary>
        /// <param name="pServer"></param>
        /// <param name="pPort"></param>
        /// <param name="pProcess"></param>
        /// <param name="pProgram"></param>
        /// <param name="pEvent"></param>
        /// <param name="riidEvent"></param>
        /// <returns></returns>
        public delegate int PortEventHandler(
                    IDebugCoreServer2 pServer,
                    IDebugPort2 pPort,
                    IDebugProcess2 pProcess,
                    IDebugProgram2 pProgram,
                    IDebugEvent2 pEvent,
                    ref Guid riidEvent
                );

        protected internal virtual void OnPortEvent(IDebugPort2 pPort, IDebugProcess2 pProcess, IDebugProgram2 pProgram, DebugEventBase pEvent) {
            // The handler list is copied to a local so that the null check and the call see the
            // same list, even if a sink is removed between them.
            DebugPort.PortEventHandler d = PortEvent;
            IDebugCoreServer2 server = null;
            // Only a DebugPortSupplier exposes a core server. With any other supplier, handlers
            // receive a null server.
            if (PortSupplier is DebugPortSupplier) {
                server = (PortSupplier as DebugPortSupplier).Server;
            }
            // The delegate takes the event GUID by ref, so a copy is passed and handlers cannot
            // change pEvent's own GUID. pEvent must not be null: it is read here even when no
            // handler is registered.
            Guid g = pEvent.EventGuid;
            if (d != null) {
                // Handler return codes are discarded. With several sinks, a multicast call would
                // only yield the last handler's value anyway.
                d(server, pPort, pProcess, pProgram, pEvent, ref g);
            }
        }

        void IEventSource<IDebugPortEvents2>.OnSinkAdded(IDebugPortEvents2 sink) {
            // Each sink's Event method becomes one handler in the multicast PortEvent delegate, so
            // every registered sink receives every port event.
            this.PortEvent += new PortEventHandler(sink.Event);
        }

        void IEventSource<IDebugPortEvents2>.OnSinkRemoved(IDebugPortEvents2 sink) {
            // A new delegate built from the same sink removes the earlier one, because delegate
            // equality compares the target object and the method, not the delegate instance.
            this.PortEvent -= new PortEventHandler(sink.Event);
        }
    }
}
