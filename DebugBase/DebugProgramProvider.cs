/*
 * Answers the debugger's program-provider queries by passing node lookup to a subclass and
 * marshalling the results into native structures. GetProviderProcessData copies the engine-filter
 * GUIDs out of unmanaged memory, asks GetProgramNodes for nodes and writes their COM pointers into
 * a newly allocated buffer. GetProviderProgramNode passes a single lookup to GetProgramNode.
 * WatchForProviderEvents keeps a de-duplicated list of event callbacks, and SetLocale records a
 * culture that subclasses can read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    [ComVisible(true)]
    public abstract class DebugProgramProvider : IDebugProgramProvider2, IDisposable {

        #region Fields

        /// <summary>
        /// Holds the callbacks registered by WatchForProviderEvents, one entry per distinct
        /// callback, until watching stops.
        /// </summary>
        private List<IDebugEventCallback2> _callbacks;
        private bool _disposed;

        #endregion

        #region Abstract methods

        /// <summary>
        /// If this returns null or an empty array, the caller gets a zero node count and a null
        /// buffer; engineFilter is empty when no GUIDs were passed.
        /// </summary>
        protected abstract IDebugProgramNode2[] GetProgramNodes(enum_PROVIDER_FLAGS flags, IDebugDefaultPort2 port, AD_PROCESS_ID processId, Guid[] engineFilter);
        /// <summary>
        /// A null result becomes E_FAIL in GetProviderProgramNode.
        /// </summary>
        protected abstract IDebugProgramNode2 GetProgramNode(enum_PROVIDER_FLAGS flags, IDebugDefaultPort2 port, AD_PROCESS_ID processId, Guid debugEngineGuid, UInt64 programId);

        #endregion

        #region Constructors

        protected DebugProgramProvider() {
            _callbacks = new List<IDebugEventCallback2>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Stays null until SetLocale has been called.
        /// </summary>
        protected CultureInfo Culture { get; private set; }

        #endregion

        #region IDebugProgramProvider2 Members

        int IDebugProgramProvider2.GetProviderProcessData(enum_PROVIDER_FLAGS Flags, IDebugDefaultPort2 pPort, AD_PROCESS_ID ProcessId, CONST_GUID_ARRAY EngineFilter, PROVIDER_PROCESS_DATA[] pProcess) {
            if (pProcess == null) {
                throw new ArgumentNullException("pProcess");
            } else if (pProcess.Length == 0) {
                throw new ArgumentException("Expected non-zero length array.", "pProcess");
            }

            // Clearing Fields first means only the sections requested by Flags are marked valid.
            pProcess[0].Fields = 0;

            if ((Flags & enum_PROVIDER_FLAGS.PFLAG_GET_PROGRAM_NODES) == enum_PROVIDER_FLAGS.PFLAG_GET_PROGRAM_NODES) {
                // Members points to dwCount contiguous GUIDs; each is copied at a 16-byte stride,
                // so GUID 2 starts at byte offset 32.
                var engineFilter = new Guid[EngineFilter.dwCount];
                for (int i = 0; i < engineFilter.Length; i++) {
                    var offset = i * Marshal.SizeOf(typeof(Guid));
                    engineFilter[i] = (Guid)Marshal.PtrToStructure(new IntPtr(EngineFilter.Members.ToInt64() + offset), typeof(Guid));
                }

                // The field is marked valid even when no nodes are found, so the caller reads a
                // zero count.
                pProcess[0].Fields |= enum_PROVIDER_FIELDS.PFIELD_PROGRAM_NODES;
                var nodes = this.GetProgramNodes(Flags, pPort, ProcessId, engineFilter);
                if (nodes != null && nodes.Length > 0) {
                    pProcess[0].ProgramNodes.dwCount = (uint)nodes.Length;
                    // There is one pointer slot per node: three nodes take 24 bytes in a 64-bit
                    // process. The block is handed out through pProcess and is not freed here.
                    pProcess[0].ProgramNodes.Members = Marshal.AllocHGlobal(nodes.Length * Marshal.SizeOf(typeof(IntPtr)));

                    for (int i = 0; i < nodes.Length; i++) {
                        var offset = i * Marshal.SizeOf(typeof(IntPtr));
                        // Passing false skips freeing the slot's prior contents, which are
                        // uninitialized in the new block.
                        Marshal.StructureToPtr(
                            Marshal.GetComInterfaceForObject(nodes[i], typeof(IDebugProgramNode2)),
                            new IntPtr(pProcess[0].ProgramNodes.Members.ToInt64() + offset),
                            false
                        );
                    }
                } else {
                    pProcess[0].ProgramNodes.dwCount = 0x0;
                    pProcess[0].ProgramNodes.Members = IntPtr.Zero;
                }
            }

            // E_NOTIMPL is returned here even when nodes were already written above.
            if ((Flags & enum_PROVIDER_FLAGS.PFLAG_GET_IS_DEBUGGER_PRESENT) == enum_PROVIDER_FLAGS.PFLAG_GET_IS_DEBUGGER_PRESENT) {
                return VSConstants.E_NOTIMPL;
            }

            return VSConstants.S_OK;
        }

        int IDebugProgramProvider2.GetProviderProgramNode(enum_PROVIDER_FLAGS Flags, IDebugDefaultPort2 pPort, AD_PROCESS_ID ProcessId, ref System.Guid guidEngine, ulong programId, out IDebugProgramNode2 ppProgramNode) {
            ppProgramNode = GetProgramNode(Flags, pPort, ProcessId, guidEngine, programId);
            return ppProgramNode != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IDebugProgramProvider2.SetLocale(ushort wLangID) {
            // wLangID is used as a culture identifier; GetCultureInfo throws
            // CultureNotFoundException for one it does not know.
            Culture = CultureInfo.GetCultureInfo(wLangID);
            return VSConstants.S_OK;
        }

        int IDebugProgramProvider2.WatchForProviderEvents(enum_PROVIDER_FLAGS Flags, IDebugDefaultPort2 pPort, AD_PROCESS_ID ProcessId, CONST_GUID_ARRAY EngineFilter, ref System.Guid guidLaunchingEngine, IDebugPortNotify2 pEventCallback) {
            if (pPort == null) {
                throw new ArgumentNullException(nameof(pPort));
            }

            if (pEventCallback == null) {
                throw new ArgumentNullException(nameof(pEventCallback));
            }

            int hr = VSConstants.E_FAIL;

            // Check for three conditions:
            // (1) Notifications for the debuggee are requested
            // (2) Engine is empty, which means all engines
            // (3) Process is identified by its system id
            if (IsFlagSet(Flags, enum_PROVIDER_FLAGS.PFLAG_DEBUGGEE)
                && guidLaunchingEngine == Guid.Empty
                && ProcessId.ProcessIdType == (int)enum_AD_PROCESS_ID.AD_PROCESS_ID_SYSTEM)
            {
                // When watching starts, remember this callback.
                // Otherwise, forget it.
                if (IsFlagSet(Flags, enum_PROVIDER_FLAGS.PFLAG_REASON_WATCH)) {
                    var callback = pEventCallback as IDebugEventCallback2;
                    if (callback == null) {
                        throw new ArgumentException("Callback doesn't implement the IDebugEventCallback2 interface.", nameof(pEventCallback));
                    }

                    // Registering the same callback twice leaves a single entry.
                    if (!_callbacks.Contains(callback)) {
                        _callbacks.Add(callback);
                    }

                    hr = VSConstants.S_OK;
                } else {
                    // Stop watching
                    _callbacks.Remove(pEventCallback as IDebugEventCallback2);
                    // Stopping reports success even for an unregistered callback or one that is
                    // not IDebugEventCallback2, because Remove then just returns false.
                    hr = VSConstants.S_OK;
                }
            } else {
                hr = VSConstants.S_FALSE;
            }

            return hr;
        }

        #endregion

        #region Flag helpers

        /// <summary>
        /// This is true only when every bit of flag is set: with flags 0x6, flag 0x2 is true but
        /// flag 0x3 is false. A zero flag would match anything, so it is rejected.
        /// </summary>
        private bool IsFlagSet(uint flags, uint flag) {
            // Flag may not be uninitialized
            if (flag == 0) {
                throw new ArgumentException();
            }

            return (flags & flag) == flag;
        }

        private bool IsFlagSet<TFlags>(uint flags, TFlags flag) {
            return IsFlagSet(flags, Convert.ToUInt32(flag));
        }

        /// <summary>
        /// WatchForProviderEvents resolves here with two enum_PROVIDER_FLAGS values, which are
        /// converted to numbers before the bit test.
        /// </summary>
        private bool IsFlagSet<TFlags>(TFlags flags, TFlags flag) {
            return IsFlagSet(Convert.ToUInt32(flags), Convert.ToUInt32(flag));
        }
        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing) {
            _disposed = true;
        }

        public void Dispose() {
            this.Dispose(true /*disposing*/);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
