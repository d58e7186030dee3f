/*
 * Code and memory context that serves a document context, module, process and name from settable
 * properties. The IDebugCodeContext2 and IDebugCodeContext3 versions of shared methods forward to
 * the IDebugMemoryContext2 or IDebugCodeContext2 explicit implementations, so each behaviour is
 * written once. Address arithmetic and comparison return E_NOTIMPL, and GetInfo reports no fields.
 * A getter whose property is unset returns E_FAIL with a null out value.
 */
namespace DebugBase
{
    using System;
    using System.Diagnostics;
    using Microsoft.VisualStudio.Debugger.Interop;

    public class DebugContext : IDebugCodeContext3, IDebugCodeContext2, IDebugMemoryContext2
    {
        /// <summary>
        /// Returned by GetDocumentContext through both code context interfaces; while null, those
        /// calls give E_FAIL.
        /// </summary>
        public IDebugDocumentContext2 DocumentContext
        {
            get;
            set;
        }

        #region IDebugMemoryContext2 Members

        /// <summary>
        /// Add, Compare and Subtract have no address model behind them: they clear their out values
        /// and return E_NOTIMPL.
        /// </summary>
        int IDebugMemoryContext2.Add(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
        {
            ppMemCxt = null;
            return HRResult.E_NOTIMPL;
        }

        int IDebugMemoryContext2.Compare(enum_CONTEXT_COMPARE Compare, IDebugMemoryContext2[] rgpMemoryContextSet, uint dwMemoryContextSetLen, out uint pdwMemoryContext)
        {
            pdwMemoryContext = 0;
            return HRResult.E_NOTIMPL;
        }

        /// <summary>
        /// Succeeds with dwFields set to zero, so callers see none of the CONTEXT_INFO members as
        /// filled, whatever dwFields asked for. A null or empty array gives E_INVALIDARG.
        /// </summary>
        int IDebugMemoryContext2.GetInfo(enum_CONTEXT_INFO_FIELDS dwFields, CONTEXT_INFO[] pinfo)
        {
            if (pinfo == null || pinfo.Length == 0)
            {
                return HRResult.E_INVALIDARG;
            }
            pinfo[0].dwFields = 0;
            return HRResult.S_OK;
        }

        /// <summary>
        /// Read by GetName in all three interfaces; while null, GetName returns E_FAIL.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        int IDebugMemoryContext2.GetName(out string pbstrName)
        {
            pbstrName = Name;
            if (pbstrName == null)
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        int IDebugMemoryContext2.Subtract(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
        {
            ppMemCxt = null;
            return HRResult.E_NOTIMPL;
        }

        #endregion

        #region IDebugCodeContext2 Members

        int IDebugCodeContext2.GetDocumentContext(out IDebugDocumentContext2 ppSrcCxt)
        {
            ppSrcCxt = DocumentContext;
            if (ppSrcCxt == null)
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        /// <summary>
        /// Returns E_NOTIMPL without touching the ref arguments, so they keep the caller's values.
        /// </summary>
        int IDebugCodeContext2.GetLanguageInfo(ref string pbstrLanguage, ref Guid pguidLanguage)
        {
            return HRResult.E_NOTIMPL;
        }

        /// <summary>
        /// Exposed to callers only through IDebugCodeContext3.GetModule.
        /// </summary>
        public IDebugModule2 Module
        {
            get;
            set;
        }

        int IDebugCodeContext3.GetModule(out IDebugModule2 ppModule)
        {
            ppModule = Module;
            if (ppModule == null)
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        /// <summary>
        /// Exposed to callers only through IDebugCodeContext3.GetProcess; while null, that call
        /// gives E_FAIL.
        /// </summary>
        public IDebugProcess2 Process
        {
            get;
            set;
        }

        int IDebugCodeContext3.GetProcess(out IDebugProcess2 ppProcess)
        {
            ppProcess = Process;
            if (ppProcess == null)
            {
                return HRResult.E_FAIL;
            }
            return HRResult.S_OK;
        }

        #endregion

        #region IDebugCodeContext2 Members

        /// <summary>
        /// Explicit implementations are needed because the three interfaces declare methods with
        /// the same signatures. Each one forwards to the IDebugMemoryContext2 version through a
        /// cast of this.
        /// </summary>
        int IDebugCodeContext2.Add(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
        {
            return ((IDebugMemoryContext2)this).Add(dwCount, out ppMemCxt);
        }

        int IDebugCodeContext2.Compare(enum_CONTEXT_COMPARE Compare, IDebugMemoryContext2[] rgpMemoryContextSet, uint dwMemoryContextSetLen, out uint pdwMemoryContext)
        {
            return ((IDebugMemoryContext2)this).Compare(Compare, rgpMemoryContextSet, dwMemoryContextSetLen, out pdwMemoryContext);
        }

        int IDebugCodeContext2.GetInfo(enum_CONTEXT_INFO_FIELDS dwFields, CONTEXT_INFO[] pinfo)
        {
            return ((IDebugMemoryContext2)this).GetInfo(dwFields, pinfo);
        }

        int IDebugCodeContext2.GetName(out string pbstrName)
        {
            return ((IDebugMemoryContext2)this).GetName(out pbstrName);
        }

        int IDebugCodeContext2.Subtract(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
        {
            return ((IDebugMemoryContext2)this).Subtract(dwCount, out ppMemCxt);
        }

        #endregion

        #region IDebugCodeContext3 Members

        int IDebugCodeContext3.Add(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
        {
            return ((IDebugMemoryContext2)this).Add(dwCount, out ppMemCxt);
        }

        int IDebugCodeContext3.Compare(enum_CONTEXT_COMPARE Compare, IDebugMemoryContext2[] rgpMemoryContextSet, uint dwMemoryContextSetLen, out uint pdwMemoryContext)
        {
            return ((IDebugMemoryContext2)this).Compare(Compare, rgpMemoryContextSet, dwMemoryContextSetLen, out pdwMemoryContext);
        }

        int IDebugCodeContext3.GetInfo(enum_CONTEXT_INFO_FIELDS dwFields, CONTEXT_INFO[] pinfo)
        {
            return ((IDebugMemoryContext2)this).GetInfo(dwFields, pinfo);
        }

        int IDebugCodeContext3.GetName(out string pbstrName)
        {
            return ((IDebugMemoryContext2)this).GetName(out pbstrName);
        }

        int IDebugCodeContext3.Subtract(ulong dwCount, out IDebugMemoryContext2 ppMemCxt)
        {
            return ((IDebugMemoryContext2)this).Subtract(dwCount, out ppMemCxt);
        }

        /// <summary>
        /// These forward to the IDebugCodeContext2 implementations, so both code context interfaces
        /// report the same document context and language result.
        /// </summary>
        int IDebugCodeContext3.GetDocumentContext(out IDebugDocumentContext2 ppSrcCxt)
        {
            return ((IDebugCodeContext2)this).GetDocumentContext(out ppSrcCxt);
        }

        int IDebugCodeContext3.GetLanguageInfo(ref string pbstrLanguage, ref Guid pguidLanguage)
        {
            return ((IDebugCodeContext2)this).GetLanguageInfo(ref pbstrLanguage, ref pguidLanguage);
        }

        #endregion
    }
}
