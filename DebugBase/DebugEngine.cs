using System;

using Microsoft.VisualStudio.Debugger.Interop;
using DebugBase.Extensions;


namespace DebugBase {
    /// <summary>
    /// COM-visible base engine. It implements both IDebugEngine3 and IDebugEngine2, so the host can
    /// reach it through either interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public abstract class DebugEngine: IDebugEngine3, IDebugEngine2, IDebugEventSource {
        /// <summary>
        /// HRESULT returned by the interface members that this base class leaves unimplemented.
        /// </summary>
        private const int E_NOTIMPL = DebugConstants.E_NOTIMPL;

        /// <summary>
        /// Constructor
        /// </summary>
        public DebugEngine() {
        }

        #region Properties
        /// <summary>
        /// Gets or sets a semi-colon-separated list of paths indicating where to look for symbols
        /// </summary>
        public string SymbolSearchPath { get; set; }

        /// <summary>
        /// Gets or sets a semi-colon-separated list of paths indicating where to cache symbol information
        /// </summary>
        public string SymbolCachePath { get; set; }

        /// <summary>
        /// Gets the registry root, where debugging engine state is stored
        /// </summary>
        public string RegistryRoot { get; private set; }

        /// <summary>
        /// Gets the locale in use by the debugger
        /// </summary>
        public ushort Locale { get; private set; }

        /// <summary>
        /// Gets the event callback for this debugging engine
        /// All events sent from the debugging engine must be done with
        ///   the event manager to ensure that the UI is updated properly
        ///   </summary>
        public DebugEventManager EventSink { get; protected set; }
        #endregion

        protected virtual void OnCreated() {
            new DebugEngineCreateEvent(this);
        }

        /// <summary>
        /// Loads debugging symbols
        /// </summary>
        public virtual void LoadSymbols() {
            // Implement by loading debugging symbols
        }

        /// <summary>
        /// Creates a pending breakpoint for the debugger
        /// </summary>
        /// <param name="request">Breakpoint request object</param>
        /// <returns>The pending breakpoint, or <c>null</c> when not supported</returns>
        public virtual IDebugPendingBreakpoint2 CreatePendingBreakpoint(IDebugBreakpointRequest2 request) {
            // Returning null makes the COM overload of CreatePendingBreakpoint report E_NOTIMPL.
            return null;
        }

        /// <summary>
        /// Sets the debugging engine's symbol path
        /// </summary>
        /// <param name="searchPath">Semi-colon delimited list of paths to additional debugging symbols</param>
        /// <param name="cachePath">Debugging cache path; symbols loaded from the symbol path will be cached here</param>
        public virtual void SetSymbolPath(string searchPath, string cachePath) {
            this.SymbolSearchPath = searchPath;
            this.SymbolCachePath = cachePath;
        }

        /// <summary>
        /// Attaches the debugging engine to a single program
        /// </summary>
        /// <param name="program">Program to be attached to</param>
        /// <param name="programNode">Program node representing the program</param>
        /// <param name="eventManager">Event manager of the debugging engine</param>
        /// <param name="reason">Reason to attach</param>
        /// <returns><c>true</c> if the program has finished loading</returns>
        public abstract bool Attach(IDebugProgram2 program, IDebugProgramNode2 programNode, DebugEventManager eventManager, enum_ATTACH_REASON reason);

        /// <summary>
        /// Attaches the debugging engine to the supplied programsP
        /// </summary>
        /// <param name="rgpPrograms">Programs to be attached to</param>
        /// <param name="rgpProgramNodes">Program nodes representing the programs</param>
        /// <param name="celtPrograms">Count of programs to attach to</param>
        /// <param name="pCallback">Event callback implementation</param>
        /// <param name="dwReason">Reason to attach</param>
        /// <returns>S_OK</returns>
        /// <exception cref="ArgumentNullException"><paramref name="rgpPrograms"/> or <paramref name="rgpProgramNodes"/> are <c>null</c></exception>
        /// <exception cref="ArgumentException">Programs or program nodes are fewer than <paramref name="celtPrograms"/></exception>
        public int Attach(IDebugProgram2[] rgpPrograms, IDebugProgramNode2[] rgpProgramNodes, uint celtPrograms, IDebugEventCallback2 pCallback, enum_ATTACH_REASON dwReason) {
            // The arguments are validated before EventSink is replaced, so a rejected call leaves
            // the existing manager in place.
            if(rgpPrograms == null)
                throw new ArgumentNullException("rgpPrograms");
            if(rgpProgramNodes == null)
                throw new ArgumentNullException("rgpProgramNodes");
            // celtPrograms may be smaller than the arrays, and only the first celtPrograms entries
            // are used. For example, arrays of 3 with a count of 2 attach the first two.
            if(rgpPrograms.Length < celtPrograms || rgpProgramNodes.Length < celtPrograms)
                throw new ArgumentException();
            // Each call creates a new root manager. The per-program managers copy its callback and
            // engine.
            EventSink = new DebugEventManager(pCallback, this);
            for(uint i = 0; i < celtPrograms; i++) {
                if(rgpPrograms[i] is DebugProgram) {
                    DebugProgram program = rgpPrograms[i] as DebugProgram;
                    // Program is set on the copy before Freeze, because after freezing the Program
                    // and Thread setters throw InvalidOperationException.
                    program.EventSink = new DebugEventManager(EventSink) { Program = rgpPrograms[i] };
                    program.EventSink.Freeze();
                }
                // The order per program is: engine created, program created, Create(), the derived
                // Attach, and then load complete only if Attach returns true.
                pCallback.OnDebugEngineCreated(this);
                pCallback.OnProgramCreate(this, rgpPrograms[i]);
                if(rgpPrograms[i] is DebugProgram) {
                    (rgpPrograms[i] as DebugProgram).Create();
                }
                // The derived Attach receives the shared root manager, not the frozen per-program
                // copy.
                if(Attach(rgpPrograms[i], rgpProgramNodes[i], EventSink, dwReason)) {
                    pCallback.OnLoadComplete(this, rgpPrograms[i]);
                }
            }
            return 0;
        }

        public int CauseBreak() {
            return E_NOTIMPL;
        }

        /// <summary>
        /// Every synchronous event is acknowledged with S_OK right away.
        /// </summary>
        public int ContinueFromSynchronousEvent(IDebugEvent2 pEvent) {
            return 0;
        }

        public int CreatePendingBreakpoint(IDebugBreakpointRequest2 pBPRequest, out IDebugPendingBreakpoint2 ppPendingBP) {
            // A null from the virtual overload maps to E_NOTIMPL.
            ppPendingBP = CreatePendingBreakpoint(pBPRequest);
            if(ppPendingBP == null)
                return E_NOTIMPL;
            return 0;
        }

        public int DestroyProgram(IDebugProgram2 pProgram) {
            // Null, or a program not derived from DebugProgram, throws instead of returning an
            // HRESULT. Any other program gets E_NOTIMPL.
            if(pProgram == null || !(pProgram is DebugProgram))
                throw new ArgumentException();
            return E_NOTIMPL;
        }

        public int EnumPrograms(out IEnumDebugPrograms2 ppEnum) {
            ppEnum = null;
            return E_NOTIMPL;
        }

        public int GetEngineId(out Guid pguidEngine) {
            // The engine id is the GUID of the concrete runtime type, so each derived engine
            // reports its own class GUID.
            pguidEngine = this.GetType().GUID;
            return 0;
        }

        public int RemoveAllSetExceptions(ref Guid guidType) {
            return E_NOTIMPL;
        }

        public int RemoveSetException(EXCEPTION_INFO[] pException) {
            return E_NOTIMPL;
        }

        public int SetException(EXCEPTION_INFO[] pException) {
            return E_NOTIMPL;
        }

        public int SetLocale(ushort wLangID) {
            Locale = wLangID;
            return 0;
        }

        public int SetMetric(string pszMetric, object varValue) {
            return E_NOTIMPL;
        }

        public int SetRegistryRoot(string pszRegistryRoot) {
            RegistryRoot = pszRegistryRoot;
            return 0;
        }

        int IDebugEngine3.LoadSymbols() {
            LoadSymbols();
            return 0;
        }

        public int SetAllExceptions(enum_EXCEPTION_STATE dwState) {
            return E_NOTIMPL;
        }

        int IDebugEngine3.SetEngineGuid(ref Guid guidEngine) {
            // Only the GUID that GetEngineId reports is accepted. Anything else gets E_FAIL.
            if(guidEngine != this.GetType().GUID)
                return DebugConstants.E_FAIL;
            return 0;
        }

        /// <summary>
        /// The Just My Code settings are acknowledged with S_OK but not stored.
        /// </summary>
        public int SetJustMyCodeState(int fUpdate, uint dwModules, JMC_CODE_SPEC[] rgJMCSpec) {
            return 0;
        }

        int IDebugEngine3.SetSymbolPath(string szSymbolSearchPath, string szSymbolCachePath, uint Flags) {
            // Flags are not passed on. Only the two paths reach the virtual SetSymbolPath.
            this.SetSymbolPath(szSymbolSearchPath, szSymbolCachePath);
            return 0;
        }
    }
}
