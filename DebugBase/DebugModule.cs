/*
 * Holds a module's descriptive data in settable nullable properties and exposes it through the
 * IDebugModule2 and IDebugModule3 COM interfaces. A null property means the value is unknown.
 * GetInfo copies only the requested, non-null values into the caller's MODULE_INFO and records
 * which ones it filled in dwValidFields. The IDebugModule3 methods route GetInfo and the obsolete
 * reload through the IDebugModule2 implementation, and its LoadSymbols goes through the virtual
 * LoadSymbols so a subclass can take part. Nothing is cached: callers set the properties before
 * asking for info.
 */
using Microsoft.VisualStudio.Debugger.Interop;
using Microsoft.VisualStudio.OLE.Interop;
using System;

namespace DebugBase
{
    public class DebugModule : IDebugModule3, IDebugModule2
    {
        /// <summary>
        /// Virtual, unlike the other properties, so a subclass can supply the message on demand;
        /// GetInfo reads it only when MIF_DEBUGMESSAGE is requested.
        /// </summary>
        public virtual string DebugMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Null means the flags are unknown, so GetInfo leaves MIF_FLAGS unset and LoadSymbols
        /// returns false.
        /// </summary>
        public enum_MODULE_FLAGS? Flags
        {
            get;
            set;
        }

        public ulong? LoadAddress
        {
            get;
            set;
        }

        public uint? LoadOrder
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public ulong? PreferredLoadAddress
        {
            get;
            set;
        }

        public uint? Size
        {
            get;
            set;
        }

        public DateTime? TimeStamp
        {
            get;
            set;
        }

        public string Location
        {
            get;
            set;
        }

        public string SymbolLocation
        {
            get;
            set;
        }

        public string Version
        {
            get;
            set;
        }

        /// <summary>
        /// Null makes IDebugModule3.IsUserCode fail with E_FAIL rather than report false.
        /// </summary>
        public bool? IsUserCode
        {
            get;
            set;
        }

        #region Operations

        /// <summary>
        /// Determines whether symbols are loaded for the module, as indicated by <see cref="Flags"/>.
        /// </summary>
        /// <returns><c>true</c> if symbols are loaded, otherwise <c>false</c>.</returns>
        public virtual bool LoadSymbols()
        {
            // Unknown flags count as no symbols.
            if (!Flags.HasValue)
            {
                return false;
            }

            // Masking and comparing to the flag tests only that the MODULE_FLAG_SYMBOLS bit is
            // set; any other bits in Flags do not affect the result.
            return (Flags.Value & enum_MODULE_FLAGS.MODULE_FLAG_SYMBOLS) == enum_MODULE_FLAGS.MODULE_FLAG_SYMBOLS;
        }

        #endregion

        #region IDebugModule2 members

        /// <summary>
        /// Only pinfo[0] is written, so pinfo must hold at least one element. Each requested field
        /// is copied only when its property has a value, and only then is its bit set. For example,
        /// dwFields = MIF_NAME | MIF_SIZE with Name "a.dll" and Size null writes m_bstrName and
        /// sets dwValidFields to MIF_NAME alone. Fields that were not requested are left untouched.
        /// </summary>
        int IDebugModule2.GetInfo(enum_MODULE_INFO_FIELDS dwFields, MODULE_INFO[] pinfo)
        {
            enum_MODULE_INFO_FIELDS validFields = dwFields;

            // Starts empty and gains one bit per field actually written, so dwValidFields never
            // claims a field that was skipped.
            enum_MODULE_INFO_FIELDS moduleValidFields = enum_MODULE_INFO_FIELDS.MIF_NONE;
            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_DEBUGMESSAGE) == enum_MODULE_INFO_FIELDS.MIF_DEBUGMESSAGE)
            {
                if (DebugMessage != null)
                {
                    pinfo[0].m_bstrDebugMessage = DebugMessage;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_DEBUGMESSAGE;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_FLAGS) == enum_MODULE_INFO_FIELDS.MIF_FLAGS)
            {
                if (Flags.HasValue)
                {
                    pinfo[0].m_dwModuleFlags = Flags.Value;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_FLAGS;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_LOADADDRESS) == enum_MODULE_INFO_FIELDS.MIF_LOADADDRESS)
            {
                if (LoadAddress.HasValue)
                {
                    pinfo[0].m_addrLoadAddress = LoadAddress.Value;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_LOADADDRESS;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_LOADORDER) == enum_MODULE_INFO_FIELDS.MIF_LOADORDER)
            {
                if (LoadOrder.HasValue)
                {
                    pinfo[0].m_dwLoadOrder = LoadOrder.Value;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_LOADORDER;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_NAME) == enum_MODULE_INFO_FIELDS.MIF_NAME)
            {
                if (Name != null)
                {
                    pinfo[0].m_bstrName = Name;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_NAME;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_PREFFEREDADDRESS) == enum_MODULE_INFO_FIELDS.MIF_PREFFEREDADDRESS)
            {
                if (PreferredLoadAddress.HasValue)
                {
                    pinfo[0].m_addrPreferredLoadAddress = PreferredLoadAddress.Value;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_PREFFEREDADDRESS;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_SIZE) == enum_MODULE_INFO_FIELDS.MIF_SIZE)
            {
                if (Size.HasValue)
                {
                    pinfo[0].m_dwSize = Size.Value;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_SIZE;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_TIMESTAMP) == enum_MODULE_INFO_FIELDS.MIF_TIMESTAMP)
            {
                if (TimeStamp.HasValue)
                {
                    // convert the FILETIME representation to the one COM expects
                    try
                    {
                        // ToFileTime gives 100-nanosecond intervals since 1601 UTC and throws
                        // ArgumentOutOfRangeException for earlier times; the catch then drops the
                        // timestamp and its bit.
                        ulong fileTime = (ulong)TimeStamp.Value.ToFileTime();
                        // FILETIME splits the 64-bit count into two 32-bit halves, so
                        // 0x0000000100000002 becomes high 1 and low 2.
                        pinfo[0].m_TimeStamp = new FILETIME()
                        {
                            dwHighDateTime = (uint)(fileTime >> 32),
                            dwLowDateTime = (uint)(fileTime)
                        };

                        moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_TIMESTAMP;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                    }
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_URL) == enum_MODULE_INFO_FIELDS.MIF_URL)
            {
                if (Location != null)
                {
                    pinfo[0].m_bstrUrl = Location;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_URL;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_URLSYMBOLLOCATION) == enum_MODULE_INFO_FIELDS.MIF_URLSYMBOLLOCATION)
            {
                if (SymbolLocation != null)
                {
                    pinfo[0].m_bstrUrlSymbolLocation = SymbolLocation;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_URLSYMBOLLOCATION;
                }
            }

            if ((validFields & enum_MODULE_INFO_FIELDS.MIF_VERSION) == enum_MODULE_INFO_FIELDS.MIF_VERSION)
            {
                if (Version != null)
                {
                    pinfo[0].m_bstrVersion = Version;
                    moduleValidFields |= enum_MODULE_INFO_FIELDS.MIF_VERSION;
                }
            }

            // The value is assigned rather than OR-ed, so any bits the caller left in
            // dwValidFields are replaced by exactly the fields filled here.
            pinfo[0].dwValidFields = moduleValidFields;
            return Constants.S_OK;
        }

        [Obsolete]
        int IDebugModule2.ReloadSymbols_Deprecated(string pszUrlToSymbols, out string pbstrDebugMessage)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IDebugModule3 members

        /// <summary>
        /// Returns the same result as the IDebugModule2 call, so both interfaces report identical
        /// info.
        /// </summary>
        int IDebugModule3.GetInfo(enum_MODULE_INFO_FIELDS dwFields, MODULE_INFO[] pinfo)
        {
            // same as IDebugModule2.GetInfo
            return ((IDebugModule2)this).GetInfo(dwFields, pinfo);
        }

        int IDebugModule3.GetSymbolInfo(enum_SYMBOL_SEARCH_INFO_FIELDS dwFields, MODULE_SYMBOL_SEARCH_INFO[] pinfo)
        {
            throw new NotImplementedException();
        }

        int IDebugModule3.IsUserCode(out int pfUser)
        {
            // The out parameter must be assigned on every path, so it is zeroed before the failure
            // return.
            pfUser = 0;
            if (!IsUserCode.HasValue)
            {
                return Constants.E_FAIL;
            }

            pfUser = IsUserCode.Value ? 1 : 0;
            return Constants.S_OK;
        }

        int IDebugModule3.LoadSymbols()
        {
            // Calls the virtual method so any override runs first. Its return value is not used;
            // the result comes from Flags as read afterwards, so an override that updates Flags is
            // reflected here.
            LoadSymbols();

            if (Flags.HasValue)
            {
                if ((Flags.Value & enum_MODULE_FLAGS.MODULE_FLAG_SYMBOLS) == enum_MODULE_FLAGS.MODULE_FLAG_SYMBOLS)
                {
                    return Constants.S_OK;
                }
            }

            return Constants.E_FAIL;
        }

        [Obsolete]
        int IDebugModule3.ReloadSymbols_Deprecated(string pszUrlToSymbols, out string pbstrDebugMessage)
        {
            return ((IDebugModule2)this).ReloadSymbols_Deprecated(pszUrlToSymbols, out pbstrDebugMessage);
        }

        int IDebugModule3.SetJustMyCodeState(int fIsUserCode)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
