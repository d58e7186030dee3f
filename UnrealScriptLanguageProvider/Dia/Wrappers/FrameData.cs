/*
 * Exposes the fields of one IDiaFrameData COM object as nullable .NET properties. Each getter
 * makes one get_ call on the wrapped interface and passes the HRESULT to
 * ErrorHandler.ThrowOnFailure, so a failure code becomes an exception. The success code S_FALSE is
 * mapped to null, so null means the object reported no value, while a real zero stays zero.
 * Nothing is cached, and every read goes back to the COM object. FunctionParent returns a new
 * FrameData holding the same Session, so callers can follow parent records until null comes back.
 */
using System;
using Microsoft.VisualStudio;
using VelraVik.UnrealScriptLanguageProvider.Dia.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// Subclasses ComWrapper over IDiaFrameData; the ComObject override at the end gives the base
    /// class the interface instance passed to the constructor.
    /// </summary>
    public class FrameData : ComWrapper<IDiaFrameData>
    {
        private readonly IDiaFrameData _frameData;
        /// <summary>
        /// Used only when FunctionParent wraps a parent record, so a whole chain of records shares
        /// one session.
        /// </summary>
        private readonly Session _session;

        public FrameData(IDiaFrameData frameData, Session session)
        {
            // Both arguments are rejected here when null, so no getter below needs its own null
            // check before calling into the interface.
            if (frameData == null)
            {
                throw new ArgumentNullException("frameData");
            }

            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _frameData = frameData;
            _session = session;
        }

        public UInt32? AddressSection
        {
            get
            {
                // When hr turns out to be S_FALSE, whatever the out value holds is discarded and
                // never reaches the caller.
                int hr = _frameData.get_addressSection(out var value);
                // ThrowOnFailure throws only for failure HRESULTs; S_FALSE is a success code, so
                // it passes through to the check below. Without this call a failure code would
                // fall through and return the out value as if it were valid.
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? AddressOffset
        {
            get
            {
                int hr = _frameData.get_addressOffset(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? RelativeVirtualAddress
        {
            get
            {
                int hr = _frameData.get_relativeVirtualAddress(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// The only 64-bit numeric getter here, with the same S_FALSE-to-null mapping as the 32-bit
        /// ones.
        /// </summary>
        public UInt64? VirtualAddress
        {
            get
            {
                int hr = _frameData.get_virtualAddress(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? BlockLength
        {
            get
            {
                int hr = _frameData.get_lengthBlock(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? LocalsLength
        {
            get
            {
                int hr = _frameData.get_lengthLocals(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? ParametersLength
        {
            get
            {
                int hr = _frameData.get_lengthParams(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? MaxStack
        {
            get
            {
                int hr = _frameData.get_maxStack(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? PrologLength
        {
            get
            {
                int hr = _frameData.get_lengthProlog(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public UInt32? SavedRegistersLength
        {
            get
            {
                int hr = _frameData.get_lengthSavedRegisters(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// A string is already nullable, so S_FALSE gives a plain null that callers cannot tell
        /// apart from the interface itself returning a null string.
        /// </summary>
        public String Program
        {
            get
            {
                int hr = _frameData.get_program(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// A three-state result of true, false, or null on S_FALSE, so callers must not read null
        /// as false.
        /// </summary>
        public Boolean? HasSystemExceptionHandling
        {
            get
            {
                int hr = _frameData.get_systemExceptionHandling(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public Boolean? HasCppExceptionHandling
        {
            get
            {
                int hr = _frameData.get_cplusplusExceptionHandling(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public Boolean? HasFunctionStart
        {
            get
            {
                int hr = _frameData.get_functionStart(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        public Boolean? AllocatesBasePointer
        {
            get
            {
                int hr = _frameData.get_allocatesBasePointer(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Returned as the raw UInt32 with no enum mapping; interpreting the number is left to the
        /// caller.
        /// </summary>
        public UInt32? Type
        {
            get
            {
                int hr = _frameData.get_type(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                return value;
            }
        }

        /// <summary>
        /// Builds a fresh wrapper on every read, so two reads give different FrameData objects even
        /// when the interface returns the same record.
        /// </summary>
        public FrameData FunctionParent
        {
            get
            {
                int hr = _frameData.get_functionParent(out var value);
                ErrorHandler.ThrowOnFailure(hr);

                if (hr == NativeMethods.S_FALSE)
                {
                    return null;
                }

                // If the call succeeds but leaves the out value null, returning here keeps the
                // FrameData constructor from throwing ArgumentNullException.
                if (value == null)
                {
                    return null;
                }

                // Repeated reads of FunctionParent on each result walk up the chain until S_FALSE
                // or a null value ends it.
                return new FrameData(value, _session);
            }
        }

        /// <summary>
        /// Returns the same interface instance given to the constructor, not a new query of it.
        /// </summary>
        public override IDiaFrameData ComObject
        {
            get { return _frameData; }
        }
    }
}
