/*
 * Holds a stack frame's data in settable properties and exposes it to the debugger through both
 * frame interfaces. The IDebugStackFrame2 getters return the stored object, or E_FAIL when it is
 * null. The IDebugStackFrame3 methods pass each call to their IDebugStackFrame2 counterpart, so
 * behaviour lives in one place. GetInfo fills a FRAMEINFO through To_FRAMEINFO, which marks only
 * the fields that have values. EnumProperties wraps whatever the overridable EnumProperties yields
 * in an enumerator.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;
using System;

namespace DebugBase {
    /// <summary>
	/// Implements a debug engine stack frame.
	/// </summary>
	public class DebugStackFrame : IDebugStackFrame3, IDebugStackFrame2
    {
        #region Properties

        /// <summary>
        /// Only this class or a subclass can set these; the getters and To_FRAMEINFO treat a null
        /// value as not available.
        /// </summary>
        public IDebugCodeContext2 CodeContext { get; protected set; }
        public IDebugProperty2 Property { get; protected set; }
        public IDebugDocumentContext2 DocumentContext { get; protected set; }
        public IDebugExpressionContext2 ExpressionContext { get; protected set; }
        public string Name { get; protected set; }
        public Guid LanguageGuid { get; protected set; }
        public IDebugThread2 Thread { get; protected set; }
        public IDebugModule2 Module { get; protected set; }
        public string FunctionName { get; protected set; }
        public string ReturnType { get; protected set; }
        public string Arguments { get; protected set; }
        public string Language { get; protected set; }
        public string ModuleName { get; protected set; }
        public ulong AddressMin { get; protected set; }
        public ulong AddressMax { get; protected set; }
        public bool HasDebugInfo { get; protected set; }
        public bool IsStale { get; protected set; }
        public bool IsAnnotated { get; protected set; }

        #endregion
        
        #region Helper function

        /// <summary>
        /// Converts a <see cref="DebugStackFrame"/> object to a <see cref="FRAMEINFO"/> structure.
        /// </summary>
        /// <param name="frameInfo">A <see cref="FRAMEINFO"/> structure to be filled in.</param>
        public void To_FRAMEINFO(ref FRAMEINFO frameInfo) {
            // Starting from the caller's existing bits keeps fields that were marked earlier.
            // Every available field is filled whatever mask GetInfo received.
            enum_FRAMEINFO_FLAGS dwValidFields = frameInfo.m_dwValidFields;
            frameInfo.m_pFrame = this;
            dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_FRAME;

            // Each string is copied and flagged only when it is non-null, so an empty string still
            // counts as present.
            if (this.FunctionName != null) {
                frameInfo.m_bstrFuncName = FunctionName;
                dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_FUNCNAME;
            }

            if (this.ReturnType != null) {
                frameInfo.m_bstrReturnType = ReturnType;
                dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_RETURNTYPE;
            }

            if (this.Arguments != null) {
                frameInfo.m_bstrArgs = Arguments;
                dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_ARGS;
            }

            if (this.Language != null) {
                frameInfo.m_bstrLanguage = Language;
                dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_LANGUAGE;
            }

            if (this.ModuleName != null) {
                frameInfo.m_bstrModule = ModuleName;
                dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_MODULE;
            }

            // The range is reported only if it starts above zero and is not inverted: min 0x1000
            // with max 0x1FFF qualifies, but max 0x0FFF or min 0 does not.
            if (this.AddressMin != 0 && this.AddressMax >= this.AddressMin) {
                frameInfo.m_addrMin = AddressMin;
                frameInfo.m_addrMax = AddressMax;
                dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_STACKRANGE;
            }
            
            if (Module != null) {
                frameInfo.m_pModule = Module;
                dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_DEBUG_MODULEP;
            }

            // Both flags are always reported, as 1 or 0, because false is itself a meaningful
            // answer.
            frameInfo.m_fHasDebugInfo = Convert.ToInt32(HasDebugInfo);
            dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_DEBUGINFO;

            frameInfo.m_fStaleCode = Convert.ToInt32(IsStale);
            dwValidFields |= enum_FRAMEINFO_FLAGS.FIF_STALECODE;

            // The accumulated bits are written back once, after every field has been set.
            frameInfo.m_dwValidFields = dwValidFields;
        }

        #endregion

        #region Methods

        /// <summary>
		/// Enumerates the properties into a collection.
		/// </summary>
        protected virtual IEnumerable<DEBUG_PROPERTY_INFO> EnumProperties(enum_DEBUGPROP_INFO_FLAGS requestedFields, int radix, Guid filter, int timeout) {
            // The base yields nothing, so unless it is overridden the frame reports zero
            // properties with S_OK instead of failing.
            yield break;
        }
        #endregion

        #region IDebugStackFrame2 Members
        int IDebugStackFrame2.EnumProperties(enum_DEBUGPROP_INFO_FLAGS dwFields, uint nRadix, ref Guid guidFilter, uint dwTimeout, out uint pcelt, out IEnumDebugPropertyInfo2 ppEnum)
        {
            // The outputs are cleared first, so the failure path leaves them at zero and null.
            pcelt = 0;
            ppEnum = null;

            var properties = EnumProperties(dwFields, (int)nRadix, guidFilter, (int)dwTimeout);
            // Only null signals failure; an override that returns an empty sequence still
            // succeeds.
            if (properties == null) {
                return VSConstants.E_FAIL;
            }

            ppEnum = new EnumDebugPropertyInfo(properties);
            // pcelt is taken from the enumerator's own count of the wrapped sequence.
            ppEnum.GetCount(out pcelt);
            return VSConstants.S_OK;
        }

        int IDebugStackFrame2.GetCodeContext(out IDebugCodeContext2 ppCodeCxt)
        {
            ppCodeCxt = CodeContext;
            return ppCodeCxt != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IDebugStackFrame2.GetDebugProperty(out IDebugProperty2 ppProperty)
        {
            ppProperty = this.Property;
            return ppProperty != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IDebugStackFrame2.GetDocumentContext(out IDebugDocumentContext2 ppCxt)
        {
            ppCxt = this.DocumentContext;
            return ppCxt != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IDebugStackFrame2.GetExpressionContext(out IDebugExpressionContext2 ppExprCxt)
        {
            ppExprCxt = this.ExpressionContext;
            return ppExprCxt != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IDebugStackFrame2.GetInfo(enum_FRAMEINFO_FLAGS dwFieldSpec, uint nRadix, FRAMEINFO[] pFrameInfo)
        {
            // A null or empty array gets the same exception; only element 0 is filled, and
            // dwFieldSpec and nRadix are ignored.
            if (pFrameInfo == null || pFrameInfo.Length == 0) {
                throw new ArgumentNullException("pFrameInfo");
            }

            this.To_FRAMEINFO(ref pFrameInfo[0]);

            return VSConstants.S_OK;
        }

        int IDebugStackFrame2.GetLanguageInfo(ref string pbstrLanguage, ref Guid pguidLanguage)
        {
            pbstrLanguage = Language;
            pguidLanguage = LanguageGuid;
            // Success needs a non-empty language name, but LanguageGuid is written even when the
            // call fails.
            return !string.IsNullOrEmpty(pbstrLanguage) ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IDebugStackFrame2.GetName(out string pbstrName)
        {
            pbstrName = this.Name;
            return pbstrName != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }

        int IDebugStackFrame2.GetPhysicalStackRange(out ulong paddrMin, out ulong paddrMax)
        {
            // The outputs are zeroed before E_NOTIMPL is returned; the frame's address range goes
            // out through To_FRAMEINFO.
            paddrMin = 0;
            paddrMax = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugStackFrame2.GetThread(out IDebugThread2 ppThread)
        {
            ppThread = this.Thread;
            return ppThread != null ? VSConstants.S_OK : VSConstants.E_FAIL;
        }
        #endregion

        #region IDebugStackFrame3 Members


        int IDebugStackFrame3.GetUnwindCodeContext(out IDebugCodeContext2 ppCodeContext)
        {
            // Unwinding and exception interception are not supported; the out values are zeroed.
            ppCodeContext = null;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugStackFrame3.InterceptCurrentException(enum_INTERCEPT_EXCEPTION_ACTION dwFlags, out ulong pqwCookie)
        {
            pqwCookie = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugStackFrame3.EnumProperties(enum_DEBUGPROP_INFO_FLAGS dwFields, uint nRadix, ref Guid guidFilter, uint dwTimeout, out uint pcelt, out IEnumDebugPropertyInfo2 ppEnum)
        {
            // The cast reaches the explicit IDebugStackFrame2 implementation, so an override of
            // the virtual EnumProperties applies through both interfaces.
            return ((IDebugStackFrame2)this).EnumProperties(dwFields, nRadix, ref guidFilter, dwTimeout, out pcelt, out ppEnum);
        }

        int IDebugStackFrame3.GetCodeContext(out IDebugCodeContext2 ppCodeCxt)
        {
            return ((IDebugStackFrame2)this).GetCodeContext(out ppCodeCxt);
        }

        int IDebugStackFrame3.GetDebugProperty(out IDebugProperty2 ppProperty)
        {
            return ((IDebugStackFrame2)this).GetDebugProperty(out ppProperty);
        }

        int IDebugStackFrame3.GetDocumentContext(out IDebugDocumentContext2 ppCxt)
        {
            return ((IDebugStackFrame2)this).GetDocumentContext(out ppCxt);
        }

        int IDebugStackFrame3.GetExpressionContext(out IDebugExpressionContext2 ppExprCxt)
        {
            return ((IDebugStackFrame2)this).GetExpressionContext(out ppExprCxt);
        }

        int IDebugStackFrame3.GetInfo(enum_FRAMEINFO_FLAGS dwFieldSpec, uint nRadix, FRAMEINFO[] pFrameInfo)
        {
            return ((IDebugStackFrame2)this).GetInfo(dwFieldSpec, nRadix, pFrameInfo);
        }

        int IDebugStackFrame3.GetLanguageInfo(ref string pbstrLanguage, ref Guid pguidLanguage)
        {
            return ((IDebugStackFrame2)this).GetLanguageInfo(ref pbstrLanguage, ref pguidLanguage);
        }

        int IDebugStackFrame3.GetName(out string pbstrName)
        {
            return ((IDebugStackFrame2)this).GetName(out pbstrName);
        }

        int IDebugStackFrame3.GetPhysicalStackRange(out ulong paddrMin, out ulong paddrMax)
        {
            return ((IDebugStackFrame2)this).GetPhysicalStackRange(out paddrMin, out paddrMax);
        }

        int IDebugStackFrame3.GetThread(out IDebugThread2 ppThread)
        {
            return ((IDebugStackFrame2)this).GetThread(out ppThread);
        }

        #endregion
    }
}
