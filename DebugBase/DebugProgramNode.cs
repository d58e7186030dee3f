/*
 * Describes a program node to the debugger: its engine identity, its program name and its host
 * process, which defaults to the current process id and the executing assembly's file name.
 * Subclasses override the virtual properties to supply real values, and the explicit interface
 * methods read those properties and turn null or empty results into E_FAIL. Attach requests go to
 * OnAttach, whose bool result picks the status returned to the caller.
 */
namespace DebugBase {
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using Microsoft.VisualStudio.Debugger.Interop;

    public abstract class DebugProgramNode : IDebugProgramNode2, IDebugProgramNodeAttach2
    {
        public DebugProgramNode(Guid debugEngineId) {
            // Rejected here because GetEngineInfo treats an empty engine id as a failure.
            if (debugEngineId == Guid.Empty) {
                throw new ArgumentException("debugEngineId");
            }

            EngineGuid = debugEngineId;
        }

        public Guid EngineGuid { get; private set; }
        public virtual string EngineName { get { return "EngineName?"; } }
        public virtual string ProgramName { get { return "?ProgramName?"; } }
        /// <summary>
        /// Uses the assembly that contains this class, so a location of dir\Host.exe gives Host.exe
        /// here and Host from HostDisplayName.
        /// </summary>
        public virtual string HostFileName { get { return Path.GetFileName(Assembly.GetExecutingAssembly().Location); } }
        public virtual string HostDisplayName { get { return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location); } }
        public virtual int HostPid { get { return Process.GetCurrentProcess().Id; } }

        protected virtual bool OnAttach(Guid programId) { return false; }

        [Obsolete]
        int IDebugProgramNode2.Attach_V7(IDebugProgram2 pMDMProgram, IDebugEventCallback2 pCallback, uint dwReason) {
            return NativeMethods.E_NOTIMPL;
        }

        [Obsolete]
        int IDebugProgramNode2.DetachDebugger_V7() {
            return NativeMethods.E_NOTIMPL;
        }

        [Obsolete]
        int IDebugProgramNode2.GetHostMachineName_V7(out string pbstrHostMachineName) {
            pbstrHostMachineName = null;
            return NativeMethods.E_NOTIMPL;
        }

        int IDebugProgramNode2.GetEngineInfo(out string pbstrEngine, out Guid pguidEngine) {
            pbstrEngine = EngineName;
            pguidEngine = EngineGuid;
            // Fails when a subclass returns a null or empty EngineName; the guid cannot be empty
            // here because the constructor rejects it.
            if (string.IsNullOrEmpty(pbstrEngine) || pguidEngine == Guid.Empty) {
                return NativeMethods.E_FAIL;
            }
            return NativeMethods.S_OK;
        }

        int IDebugProgramNode2.GetHostName(enum_GETHOSTNAME_TYPE dwHostNameType, out string pbstrHostName) {
            switch (dwHostNameType) {
                case enum_GETHOSTNAME_TYPE.GHN_FRIENDLY_NAME:
                    pbstrHostName = HostDisplayName;
                    break;
                case enum_GETHOSTNAME_TYPE.GHN_FILE_NAME:
                    pbstrHostName = HostFileName;
                    break;
                // Any other name type gets a null name and E_INVALIDARG, and skips the empty-name
                // check below.
                default:
                    pbstrHostName = null;
                    return NativeMethods.E_INVALIDARG;
            }

            if (string.IsNullOrEmpty(pbstrHostName)) {
                return NativeMethods.E_FAIL;
            }
            return NativeMethods.S_OK;
        }

        int IDebugProgramNode2.GetHostPid(AD_PROCESS_ID[] pHostProcessId) {
            // A null or empty array throws instead of returning an HRESULT, and only the first
            // element is filled.
            if (pHostProcessId == null || pHostProcessId.Length == 0) {
                throw new ArgumentException("pHostProcessId");
            }

            pHostProcessId[0].ProcessIdType = (uint)enum_AD_PROCESS_ID.AD_PROCESS_ID_SYSTEM;
            pHostProcessId[0].dwProcessId = (uint)HostPid;
            return NativeMethods.S_OK;
        }

        int IDebugProgramNode2.GetProgramName(out string pbstrProgramName) {
            pbstrProgramName = ProgramName;
            if (string.IsNullOrEmpty(pbstrProgramName)) {
                return NativeMethods.E_FAIL;
            }
            return NativeMethods.S_OK;
        }

        int IDebugProgramNodeAttach2.OnAttach(ref Guid guidProgramId) {
            // The mapping is inverted: true means OnAttach handled the attach, so S_FALSE is
            // returned. The default false returns S_OK, which leaves the attach to the caller.
            if (OnAttach(guidProgramId)) {
                // the attach was handled here
                return NativeMethods.S_FALSE;
            } else {
                // let the caller attach
                return NativeMethods.S_OK;
            }
        }
    }
}
