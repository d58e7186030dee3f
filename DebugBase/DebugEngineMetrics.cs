using System;
using System.Collections.Generic;
using System.Linq;

namespace DebugBase
{
    /// <summary>
    /// List of debug engine metrics
    /// </summary>
    public static class DebugEngineMetrics
    {
        /// <summary>
        /// Every metric name here is a const, so each assembly that uses one copies its value in at
        /// compile time. After changing a value, rebuild those assemblies or they keep the old
        /// name.
        /// </summary>
        public const string AddressBP = "";

        public const string AlwaysLoadLocal = "AlwaysLoadLocal";

        public const string LoadInDebuggeeSession = "";

        public const string LoadedByDebuggee = "";

        //When set, allows the debugging of a process that is already running.
        public const string Attach = "Attach";

        //When set, allow the use of breakpoints on specific call stack.
        public const string CallStackBP = "";

        //When set, allows the use of "conditions" on breakpoints, otherwise all condition breakpoints are in error.
        public const string ConditionalBP = "";

        //When set, indicates that the engine can support marking memory locations which are valid instruction and data breakpoints.
        public const string DataBP = "";

        //When set, causes the Native disassembly window to show.
        public const string Disassembly = "Disassembly";

        //When set, allows the debugger to write out mini-dumps of the debuggee.
        public const string DumpWriting = "";

        public const string ENC = "";

        //When set, the engine understands EXCEPTION_DETAILS and uses the information when resolving exceptions
        public const string Exceptions = "";

        public const string FunctionBP = "";

        //When set, indicates that the user interface should allow the user to specify a hit count on instruction breakpoints.
        public const string HitCountBP = "";

        public const string JITDebug = "";

        //When set, causes the Native memory window to show.
        public const string Memory = "";

        //This string value is the CLSID of the port supplier to use for this engine.
        public const string PortSupplier = "PortSupplier";

        //When set, causes the Native registers window to show.
        public const string Registers = "";

        //When set, allows the debugger to change the program flow, e.g., jump.
        public const string SetNextStatement = "";

        //When set, allows the debugger to temporarily "freeze" a thread so that it does not execute.
        public const string SuspendThread = "";

        //When set, indicates to the debugger that it should warn users when symbols have not successfully loaded for a given module.
        public const string WarnIfNoSymbols = "";

        //When set, causes a user preference to appear in the UI to enable/disable the display of non-user-code
        public const string ShowNonUserCode = "";

        //This string value identifies the engine id of a program provider that can create a program node given information about a process about to be attached to.
        public const string ProgramProvider = "ProgramProvider";

        //This boolean value indicates if an engine with the program provider capability has to be loaded in the process that is being debugged.  
        public const string AlwaysLoadProgramProviderLocal = "AlwaysLoadProgramProviderLocal";

        //Indicates if a program provider can attach to any process.
        public const string EngineCanWatchProcess = "";

        //Indicates that a debug engine can support debugging a process hosted on a remote machine.
        public const string RemoteDebugging = "";

        //This boolean value indicates that the native EnC/MENC builder can be used for this engine instead of the VS2005 builder.
        public const string EncUseNativeBuilder = "";

        //When set, indicates that the engine can be loaded into the debuggee processes hosted in WOW64.
        public const string LoadUnderWOW64 = "";

        //When set, indicates that the program provider can be loaded into the debuggee processes hosted in WOW64.
        public const string LoadProgramProviderUnderWOW64 = "";

        //This boolean value indicates if an exception that crosses managed/unmanaged boundary should cause the debugger to initially break into the debugger.
        public const string StopOnExceptionCrossingManagedBoundary = "";

        //This boolean value indicates if no user code are detected on launch, a warning message should be reported.  The default is true (i.e. report the warning).
        public const string WarnIfNoUserCodeOnLaunch = "";

        //This string value contains the AutoSelect priority
        public const string AutoSelectPriority = "AutoSelectPriority";

        //This string value contains the list of engines Ids that are incompatible with the engine being written
        public const string AutoSelectIncompatibleList = "";

        // If the debugger needs to request an engine to be not compatible use this metric
        public const string IncompatibleList = "";

        //This boolean value indicates that the debug engine should attempt to disable optimizations in jitted code.
        public const string DisableJITOptimization = "";

        //This boolean value indicates that the native debug engine should take memory/disassembly from the target endian machine.
        //If set to true, the native debug engine will do the endian conversion of address in calls to the memory/disassembly stuff.  
        public const string BigEndian = "";
    }
}
