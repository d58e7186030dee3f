/*
 * Helpers around the debugger service. The mode readers report DBGMODE_Design when the call fails,
 * and launching goes through two overloads. The DebugTargetInfo overload copies each managed
 * target into a VsDebugTargetInfo2 and packs its debug-engine GUIDs into unmanaged memory. It then
 * hands the array to the VsDebugTargetInfo2 overload, which marshals it into one contiguous
 * unmanaged block for LaunchDebugTargets2. Each overload frees what it allocated in a finally
 * block, and the launch HRESULT is returned rather than thrown.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Runtime.InteropServices;

namespace Pimp.VisualStudio.Utility.Extensions {
    public static class IVsDebugger2Extensions {

        public static DBGMODE GetMode(this IVsDebugger debugger) {
            DBGMODE[] mode = new DBGMODE[1];
            if (ErrorHandler.Failed(debugger.GetMode(mode))) {
                return DBGMODE.DBGMODE_Design;
            }

            return mode[0];
        }

        public static DBGMODE GetInternalDebugMode(this IVsDebugger2 debugger) {
            DBGMODE[] mode = new DBGMODE[1];
            if (ErrorHandler.Failed(debugger.GetInternalDebugMode(mode))) {
                return DBGMODE.DBGMODE_Design;
            }

            return mode[0];
        }

        public static int LaunchDebugTargets(this IVsDebugger2 debugger, params DebugTargetInfo[] targets) {
            VsDebugTargetInfo2[] nativeTargets = new VsDebugTargetInfo2[targets.Length];
            try {
                for (int index = 0; index < targets.Length; index++) {
                    nativeTargets[index].bstrArg = targets[index].Arguments;
                    nativeTargets[index].bstrCurDir = targets[index].CurrentDirectory;
                    nativeTargets[index].bstrEnv = targets[index].Environment;
                    nativeTargets[index].bstrExe = targets[index].Executable;
                    nativeTargets[index].bstrOptions = targets[index].Options;
                    nativeTargets[index].bstrPortName = targets[index].PortName;
                    nativeTargets[index].bstrRemoteMachine = targets[index].RemoteMachine;
                    nativeTargets[index].cbSize = (uint)Marshal.SizeOf(typeof(VsDebugTargetInfo2));
                    nativeTargets[index].dlo = (uint)targets[index].LaunchOperation;
                    nativeTargets[index].dwProcessId = targets[index].ProcessId;
                    nativeTargets[index].dwReserved = 0;
                    nativeTargets[index].fSendToOutputWindow = targets[index].SendToOutputWindow;
                    // The single launch-engine GUID and the IUnknown are left empty; engines are
                    // passed only through the pDebugEngines list.
                    nativeTargets[index].guidLaunchDebugEngine = Guid.Empty;
                    nativeTargets[index].guidPortSupplier = targets[index].PortSupplier;
                    nativeTargets[index].guidProcessLanguage = targets[index].ProcessLanguage;
                    nativeTargets[index].LaunchFlags = (uint)targets[index].LaunchFlags;
                    nativeTargets[index].pUnknown = null;
                    nativeTargets[index].dwDebugEngineCount = (uint)targets[index].DebugEngines.Length;
                    // One block holds all the engine GUIDs back to back, so two engines take 32
                    // bytes and the second GUID starts at offset 16.
                    nativeTargets[index].pDebugEngines = Marshal.AllocHGlobal(targets[index].DebugEngines.Length * Marshal.SizeOf(typeof(Guid)));
                    for (int i = 0; i < targets[index].DebugEngines.Length; i++) {
                        Marshal.StructureToPtr(targets[index].DebugEngines[i], new IntPtr(nativeTargets[index].pDebugEngines.ToInt64() + (i * Marshal.SizeOf(typeof(Guid)))), false);
                    }
                }

                return LaunchDebugTargets(debugger, nativeTargets);
            }
            finally {
                // Targets not reached before an exception keep a default pDebugEngines of
                // IntPtr.Zero, so only blocks that were allocated get freed.
                for (int i = 0; i < nativeTargets.Length; i++) {
                    if (nativeTargets[i].pDebugEngines != IntPtr.Zero) {
                        Marshal.FreeHGlobal(nativeTargets[i].pDebugEngines);
                    }
                }
            }
        }

        public static int LaunchDebugTargets(this IVsDebugger2 debugger, params VsDebugTargetInfo2[] targets) {
            IntPtr pDbgLaunchInfo = IntPtr.Zero;
            int elementsAllocated = 0;

            try {
                // Allocate unmanaged memory for 'targets.Length' elements of type 'VsDebugTargetInfo2'
                pDbgLaunchInfo = Marshal.AllocHGlobal(targets.Length * Marshal.SizeOf(typeof(VsDebugTargetInfo2)));

                // Walk through the managed array and marshal each import
                for (int index = 0; index < targets.Length; index++) {
                    // Element addresses come from a byte offset: with a struct size s, element 2
                    // sits at base + 2s.
                    IntPtr pDbgLaunchPtr = new IntPtr(pDbgLaunchInfo.ToInt64() + (index * Marshal.SizeOf(typeof(VsDebugTargetInfo2))));

                    // fDeleteOld is false because the fresh block holds no earlier structure to
                    // release.
                    Marshal.StructureToPtr(targets[index], pDbgLaunchPtr, false);
                    // Counts only fully marshaled elements, so cleanup never destroys a slot that
                    // was never written.
                    elementsAllocated++;
                }

                // The HRESULT goes back to the caller unchecked.
                return debugger.LaunchDebugTargets2((uint)targets.Length, pDbgLaunchInfo);
            }
            finally {
                // Release unmanaged memory
                if ((pDbgLaunchInfo != IntPtr.Zero)) {
                    for (int i = 0; i < elementsAllocated; i++) {
                        // DestroyStructure releases memory the marshaler allocated for the
                        // struct's fields, such as its strings, before the block itself is freed.
                        Marshal.DestroyStructure(new IntPtr(pDbgLaunchInfo.ToInt64() + (i * Marshal.SizeOf(typeof(VsDebugTargetInfo2)))), typeof(VsDebugTargetInfo2));
                    }
                    Marshal.FreeHGlobal(pDbgLaunchInfo);
                    pDbgLaunchInfo = IntPtr.Zero;
                }
            }
        }
    }
}
