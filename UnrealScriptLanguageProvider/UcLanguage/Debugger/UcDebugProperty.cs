/*
 * Presents a watch held by UcWtInterface to the Visual Studio debugger as an
 * IDebugProperty2/IDebugProperty3, supplying its name, value, type, attributes, parent and
 * children and writing edited values back. A property starts from either a watch index or
 * expression text. Text is registered with the interface lazily on the first Resolve call, which
 * turns it into an index, and only then is WatchData fetched and cached on the instance. Parent
 * and child properties are new instances built from indices against the same interface. The
 * IDebugProperty3 members shared with IDebugProperty2 forward to them, and UcDebugPropertyAddress
 * is a separate read-only property that only carries a numeric address.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Debugger
{
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Debugger.Interop;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using DebugBase;

    public class UcDebugProperty : IDebugProperty3, IDebugProperty2
    {
        #region Fields

        /// <summary>
        /// Shared with every parent, child and self property this instance creates; all lookups and
        /// writes go through it.
        /// </summary>
        UcWtInterface _debuggerInterface;
        /// <summary>
        /// Expression text for a text-built property; stays null for index-built properties and for
        /// a bare "self" mapped straight to SelfId.
        /// </summary>
        string _watchText = null;
        /// <summary>
        /// Watch index: 0 means not resolved yet, which is what Resolve tests before registering
        /// _watchText, and SelfId marks the self object.
        /// </summary>
        int _watch = 0;
        // cached data once the watch has been resolved
        UcWtInterface.WatchData? _data;

        #endregion


        #region Constructors

        /// <summary>
        /// Builds a property for a watch the interface already knows, so no registration happens;
        /// children, parents and self are created this way.
        /// </summary>
        public UcDebugProperty(UcWtInterface debuggerInterface, int watchIndex)
        {
            _debuggerInterface = debuggerInterface;
            _watch = watchIndex;
        }

        public UcDebugProperty(UcWtInterface debuggerInterface, string watchText)
        {
            _debuggerInterface = debuggerInterface;
            // In games without self support in expressions, a bare "self" maps straight to SelfId
            // and every "self." is removed; for example "Self.Health" becomes "Health", while
            // "myself.Health" is left alone because \b needs a word boundary before "self".
            if (!debuggerInterface.GameSupportsSelfInEE)
            {
                if (watchText.Equals("self", StringComparison.OrdinalIgnoreCase))
                {
                    _watch = debuggerInterface.SelfId;
                    // Returning here leaves _watchText null, so Resolve never registers anything
                    // for this property.
                    return;
                }

                // Strip self. from the watch text because the game doesn't support it in expressions.
                watchText = Regex.Replace(watchText, @"\bself\.", "", RegexOptions.IgnoreCase);
            }

            // _watch stays 0 here, so the text is registered with the interface only when Resolve
            // first runs.
            _watchText = watchText;
        }

        #endregion

        #region Management

        /// <summary>
        /// Null while the watch is unresolved; otherwise fetched from the interface on first access
        /// and cached, so later reads make no further calls. Reading it can register the watch as a
        /// side effect of Resolve.
        /// </summary>
        public UcWtInterface.WatchData? WatchData
        {
            get
            {
                if (!Resolve())
                {
                    return null;
                }

                // The cache is never cleared, so this instance keeps the values from its first
                // fetch; fresh values come from new instances, such as those handed out by
                // EnumChildren and GetPropertyInfo.
                if (_data == null)
                {
                    _data = _debuggerInterface.GetWatchData(_watch);
                }

                return _data;
            }
        }

        #endregion

        #region IDebugProperty Implementation

        public enum_DBG_ATTRIB_FLAGS Attributes
        {
            get
            {
                // Self is answered before WatchData is read, so it always reports as expandable
                // data whatever the watch holds.
                if (_watch == _debuggerInterface.SelfId)
                {
                    return enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_OBJ_IS_EXPANDABLE | enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_DATA;
                }

                if (WatchData == null)
                {
                    // An unresolved watch shows as an error value rather than throwing.
                    return enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_ERROR | enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_INVALID;
                }

                return WatchData.Value.GetAttributes(_debuggerInterface);
            }
        }
        public UcDebugProperty Parent
        {
            get
            {
                // ParentIndex -1 marks a top-level watch; otherwise a new property is built from
                // the parent's index on each call.
                if (WatchData == null || WatchData.Value.ParentIndex == -1)
                {
                    return null;
                }
                return new UcDebugProperty(_debuggerInterface, WatchData.Value.ParentIndex);
            }
        }

        public string Name
        {
            get
            {
                if (WatchData == null)
                {
                    // Until the watch resolves, the name shown is the expression text, or an empty
                    // string for a property with neither text nor a resolved index.
                    return _watchText ?? String.Empty;
                }

                return WatchData.Value.Name;
            }
        }

      
        public string FullName
        {
            get
            {
                if (WatchData == null)
                {
                    // Same fallback as Name, so an unresolved row still displays what the user
                    // typed.
                    return _watchText ?? String.Empty;
                }
                return WatchData.Value.GetFullName(_debuggerInterface);
            }
        }

        /// <summary>
        /// Registers the expression text and looks up its index, then reports whether the property
        /// now has a nonzero index. If FindUserWatch still yields 0, _watch stays 0 and the next
        /// call registers the text and looks it up again. A property with index 0 and no text never
        /// resolves.
        /// </summary>
        private bool Resolve()
        {
            if (_watch == 0 && !string.IsNullOrEmpty(_watchText))
            {
                _debuggerInterface.AddWatch(_watchText);
                _watch = _debuggerInterface.FindUserWatch(_watchText);
            }
            return _watch != 0;
        }

        private IEnumerable<DEBUG_PROPERTY_INFO> EnumChildren(enum_DEBUGPROP_INFO_FLAGS requestedFields, int radix, Guid filter, int timeout)
        {
            if (!Resolve())
            {
                return Enumerable.Empty<DEBUG_PROPERTY_INFO>();
            }

            // Children are grouped by ObjectNameWithoutIndex and ordered by ObjectIndex within
            // each group. Each becomes a new property keyed by its Id, with its value formatted in
            // the requested radix. The OrderBy and Select run when the result is enumerated, not
            // when this method returns.
            return _debuggerInterface.GetWatchChildren(_watch).OrderBy(local => local.ObjectNameWithoutIndex).ThenBy(local => local.ObjectIndex).Select(local => new DEBUG_PROPERTY_INFO()
                {
                    bstrName = local.Name,
                    bstrFullName = local.GetFullName(_debuggerInterface),
                    bstrValue = local.GetValue(radix),
                    bstrType = local.GetDataType(_debuggerInterface),
                    pProperty = new UcDebugProperty(_debuggerInterface, local.Id),
                    dwAttrib = local.GetAttributes(_debuggerInterface),
                    dwFields = (enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_NAME | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_TYPE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_VALUE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ATTRIB | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_FULLNAME | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_PROP)
                });
        }

        #endregion

        #region IDebugProperty2 Implementation

        int IDebugProperty2.EnumChildren(enum_DEBUGPROP_INFO_FLAGS dwFields, uint dwRadix, ref Guid guidFilter, enum_DBG_ATTRIB_FLAGS dwAttribFilter, string pszNameFilter, uint dwTimeout, out IEnumDebugPropertyInfo2 ppEnum)
        {
            // Always returns S_OK; an unresolved property yields an empty enumeration rather than
            // an error.
            ppEnum = new DebugBase.EnumDebugPropertyInfo(EnumChildren(dwFields, (int)dwRadix, guidFilter, (int)dwTimeout));
            return VSConstants.S_OK;
        }

        int IDebugProperty2.GetDerivedMostProperty(out IDebugProperty2 ppDerivedMost)
        {
            ppDerivedMost = null;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty2.GetExtendedInfo(ref Guid guidExtendedInfo, out object pExtendedInfo)
        {
            pExtendedInfo = null;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty2.GetMemoryBytes(out IDebugMemoryBytes2 ppMemoryBytes)
        {
            ppMemoryBytes = null;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty2.GetMemoryContext(out IDebugMemoryContext2 ppMemory)
        {
            // Always returns a context at address 0, whatever watch this property holds.
            ppMemory = new UcDebugMemoryContext(0);
            return VSConstants.S_OK;
        }

        int IDebugProperty2.GetParent(out IDebugProperty2 ppParent)
        {
            // E_FAIL covers both an unresolved watch and a top-level one with ParentIndex -1.
            if (WatchData == null || WatchData.Value.ParentIndex == -1)
            {
                ppParent = null;
                return VSConstants.E_FAIL;
            }

            ppParent = new UcDebugProperty(_debuggerInterface, WatchData.Value.ParentIndex);
            return VSConstants.S_OK;
        }

        int IDebugProperty2.GetPropertyInfo(enum_DEBUGPROP_INFO_FLAGS dwFields, uint dwRadix, uint dwTimeout, IDebugReference2[] rgpArgs, uint dwArgCount, DEBUG_PROPERTY_INFO[] pPropertyInfo)
        {
            // Rejects a missing or empty output array; only element 0 is ever filled.
            if (pPropertyInfo == null || pPropertyInfo.Length == 0)
            {
                return VSConstants.E_INVALIDARG;
            }

            // The text is registered but the interface has no index for it yet. A placeholder row
            // is returned with S_OK, pointing at this same instance, so a refresh calls
            // GetPropertyInfo again and Resolve retries the lookup.
            if (!Resolve() && !string.IsNullOrEmpty(_watchText))
            {
                pPropertyInfo[0] = new DEBUG_PROPERTY_INFO()
                {
                    bstrName = Name,
                    bstrValue = "Expression evaluation in progress. Press 'refresh' to see results.",
                    pProperty = this,
                    dwAttrib = (enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_ERROR | enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_INVALID),
                    dwFields = (enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_NAME | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_VALUE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ATTRIB | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_PROP)
                };
                return VSConstants.S_OK;
            }

            // Self is reported from the interface's SelfName and SelfType instead of watch data,
            // and is always shown as expandable.
            if (_watch == _debuggerInterface.SelfId)
            {
                pPropertyInfo[0] = new DEBUG_PROPERTY_INFO()
                {
                    bstrName = "self",
                    bstrValue = _debuggerInterface.SelfName,
                    bstrType = _debuggerInterface.SelfType,
                    pProperty = new UcDebugProperty(_debuggerInterface, _debuggerInterface.SelfId),
                    dwAttrib = (enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_OBJ_IS_EXPANDABLE | enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_DATA),
                    dwFields = (enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_NAME | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_TYPE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_VALUE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ATTRIB | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_PROP)
                };
                return VSConstants.S_OK;
            }

            // With no watch data there is nothing to report, so the call fails instead of filling
            // the entry.
            if (WatchData == null)
            {
                return VSConstants.E_FAIL;
            }

            var watchData = WatchData.Value;
            // Values come from the cached watch data, and the radix is passed through to GetValue.
            // The returned pProperty is a new instance for the same Id, so it fetches its own
            // data.
            pPropertyInfo[0] = new DEBUG_PROPERTY_INFO()
            {
                bstrName = watchData.Name,
                bstrFullName = watchData.GetFullName(_debuggerInterface),
                bstrValue = watchData.GetValue((int)dwRadix),
                bstrType = watchData.GetDataType(_debuggerInterface),
                pProperty = new UcDebugProperty(_debuggerInterface, WatchData.Value.Id),
                dwAttrib = watchData.GetAttributes(_debuggerInterface),
                dwFields = (enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_NAME | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_TYPE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_VALUE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ATTRIB | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_FULLNAME | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_PROP)
            };

            return VSConstants.S_OK;
        }

        int IDebugProperty2.GetReference(out IDebugReference2 ppReference)
        {
            ppReference = null;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty2.GetSize(out uint pdwSize)
        {
            pdwSize = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty2.SetValueAsReference(IDebugReference2[] rgpArgs, uint dwArgCount, IDebugReference2 pValue, uint dwTimeout)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty2.SetValueAsString(string pszValue, uint dwRadix, uint dwTimeout)
        {
            if (WatchData == null)
            {
                return VSConstants.E_FAIL;
            }

            var watchData = WatchData.Value;

            // A value is written only when both the object address and its property address are
            // known; a 0 in either fails without calling the interface.
            if (watchData.ObjectAddress == 0 || watchData.ObjectPropertyAddress == 0)
            {
                return VSConstants.E_FAIL;
            }

            // The string SetDataValue returns is dropped here, and _data is not refreshed, so this
            // instance keeps showing the old value.
            _debuggerInterface.SetDataValue(watchData.ObjectPropertyAddress, watchData.ObjectAddress, pszValue);
            return VSConstants.S_OK;
        }

        #endregion

        #region IDebugProperty3 Implementation

        int IDebugProperty3.CreateObjectID()
        {
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty3.DestroyObjectID()
        {
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty3.GetCustomViewerCount(out uint pcelt)
        {
            pcelt = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty3.GetCustomViewerList(uint celtSkip, uint celtRequested, DEBUG_CUSTOM_VIEWER[] rgViewers, out uint pceltFetched)
        {
            pceltFetched = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty3.GetStringCharLength(out uint pLen)
        {
            pLen = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty3.GetStringChars(uint buflen, ushort[] rgString, out uint pceltFetched)
        {
            pceltFetched = 0;
            return VSConstants.E_NOTIMPL;
        }

        int IDebugProperty3.SetValueAsStringWithError(string pszValue, uint dwRadix, uint dwTimeout, out string errorString)
        {
            errorString = null;
            // Same checks as SetValueAsString; errorString stays null when they fail.
            if (WatchData == null)
            {
                return VSConstants.E_FAIL;
            }

            var watchData = WatchData.Value;

            if (watchData.ObjectAddress == 0 || watchData.ObjectPropertyAddress == 0)
            {
                return VSConstants.E_FAIL;
            }

            // Whatever text SetDataValue returns is passed back as errorString, while the call
            // itself still returns S_OK.
            errorString = _debuggerInterface.SetDataValue(watchData.ObjectPropertyAddress, watchData.ObjectAddress, pszValue);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Explicit interface members can only be called through the interface type, hence the cast
        /// to IDebugProperty2 in each forwarding member below.
        /// </summary>
        int IDebugProperty3.EnumChildren(enum_DEBUGPROP_INFO_FLAGS dwFields, uint dwRadix, ref Guid guidFilter, enum_DBG_ATTRIB_FLAGS dwAttribFilter, string pszNameFilter, uint dwTimeout, out IEnumDebugPropertyInfo2 ppEnum)
        {
            return ((IDebugProperty2)this).EnumChildren(dwFields, dwRadix, ref guidFilter, dwAttribFilter, pszNameFilter, dwTimeout, out ppEnum);
        }

        int IDebugProperty3.GetDerivedMostProperty(out IDebugProperty2 ppDerivedMost)
        {
            return ((IDebugProperty2)this).GetDerivedMostProperty(out ppDerivedMost);
        }

        int IDebugProperty3.GetExtendedInfo(ref Guid guidExtendedInfo, out object pExtendedInfo)
        {
            return ((IDebugProperty2)this).GetExtendedInfo(ref guidExtendedInfo, out pExtendedInfo);
        }

        int IDebugProperty3.GetMemoryBytes(out IDebugMemoryBytes2 ppMemoryBytes)
        {
            return ((IDebugProperty2)this).GetMemoryBytes(out ppMemoryBytes);
        }

        int IDebugProperty3.GetMemoryContext(out IDebugMemoryContext2 ppMemory)
        {
            return ((IDebugProperty2)this).GetMemoryContext(out ppMemory);
        }

        int IDebugProperty3.GetParent(out IDebugProperty2 ppParent)
        {
            return ((IDebugProperty2)this).GetParent(out ppParent);
        }

        int IDebugProperty3.GetPropertyInfo(enum_DEBUGPROP_INFO_FLAGS dwFields, uint dwRadix, uint dwTimeout, IDebugReference2[] rgpArgs, uint dwArgCount, DEBUG_PROPERTY_INFO[] pPropertyInfo)
        {
            return ((IDebugProperty2)this).GetPropertyInfo(dwFields, dwRadix, dwTimeout, rgpArgs, dwArgCount, pPropertyInfo);
        }

        int IDebugProperty3.GetReference(out IDebugReference2 ppReference)
        {
            return ((IDebugProperty2)this).GetReference(out ppReference);
        }

        int IDebugProperty3.GetSize(out uint pdwSize)
        {
            return ((IDebugProperty2)this).GetSize(out pdwSize);
        }

        int IDebugProperty3.SetValueAsReference(IDebugReference2[] rgpArgs, uint dwArgCount, IDebugReference2 pValue, uint dwTimeout)
        {
            return ((IDebugProperty2)this).SetValueAsReference(rgpArgs, dwArgCount, pValue, dwTimeout);
        }

        int IDebugProperty3.SetValueAsString(string pszValue, uint dwRadix, uint dwTimeout)
        {
            return ((IDebugProperty2)this).SetValueAsString(pszValue, dwRadix, dwTimeout);
        }

        #endregion
    }

    /// <summary>
    /// A read-only property standing for a bare numeric address. Its name and value are both the
    /// address in decimal, so 4096 shows as "4096" in both, and its memory context points at that
    /// address.
    /// </summary>
    public class UcDebugPropertyAddress : IDebugProperty3, IDebugProperty2
    {
        private ulong _value;

        public UcDebugPropertyAddress(ulong value)
        {
            _value = value;
        }

        #region IDebugProperty3 Members

        public int CreateObjectID()
        {
            return VSConstants.E_NOTIMPL;
        }

        public int DestroyObjectID()
        {
            return VSConstants.E_NOTIMPL;
        }

        /// <summary>
        /// An address has no children, so enumeration fails.
        /// </summary>
        public int EnumChildren(enum_DEBUGPROP_INFO_FLAGS dwFields, uint dwRadix, ref Guid guidFilter, enum_DBG_ATTRIB_FLAGS dwAttribFilter, string pszNameFilter, uint dwTimeout, out IEnumDebugPropertyInfo2 ppEnum)
        {
            ppEnum = null;
            return VSConstants.E_FAIL;
        }

        /// <summary>
        /// Unlike the other optional members, this reports zero custom viewers with S_OK rather
        /// than E_NOTIMPL.
        /// </summary>
        public int GetCustomViewerCount(out uint pcelt)
        {
            pcelt = 0;
            return VSConstants.S_OK;
        }

        public int GetCustomViewerList(uint celtSkip, uint celtRequested, DEBUG_CUSTOM_VIEWER[] rgViewers, out uint pceltFetched)
        {
            pceltFetched = 0;
            return VSConstants.E_NOTIMPL;
        }

        public int GetDerivedMostProperty(out IDebugProperty2 ppDerivedMost)
        {
            ppDerivedMost = null;
            return VSConstants.E_NOTIMPL;
        }

        public int GetExtendedInfo(ref Guid guidExtendedInfo, out object pExtendedInfo)
        {
            pExtendedInfo = null;
            return VSConstants.E_NOTIMPL;
        }

        public int GetMemoryBytes(out IDebugMemoryBytes2 ppMemoryBytes)
        {
            ppMemoryBytes = null;
            return VSConstants.E_NOTIMPL;
        }

        public int GetMemoryContext(out IDebugMemoryContext2 ppMemory)
        {
            ppMemory = new UcDebugMemoryContext(_value);
            return VSConstants.S_OK;
        }

        public int GetParent(out IDebugProperty2 ppParent)
        {
            ppParent = null;
            return VSConstants.E_NOTIMPL;
        }

        public int GetPropertyInfo(enum_DEBUGPROP_INFO_FLAGS dwFields, uint dwRadix, uint dwTimeout, IDebugReference2[] rgpArgs, uint dwArgCount, DEBUG_PROPERTY_INFO[] pPropertyInfo)
        {
            // Rejects a missing or empty output array; only element 0 is filled.
            if (pPropertyInfo == null || pPropertyInfo.Length == 0)
            {
                return VSConstants.E_INVALIDARG;
            }

            pPropertyInfo[0] = new DEBUG_PROPERTY_INFO()
            {
                bstrName = _value.ToString(),
                bstrValue = _value.ToString(),
                pProperty = this,
                dwAttrib = (enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_READONLY | enum_DBG_ATTRIB_FLAGS.DBG_ATTRIB_VALUE_NAT),
                dwFields = (enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_NAME | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_VALUE | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_ATTRIB | enum_DEBUGPROP_INFO_FLAGS.DEBUGPROP_INFO_PROP)
            };

            return VSConstants.S_OK;
        }

        public int GetReference(out IDebugReference2 ppReference)
        {
            ppReference = null;
            return VSConstants.E_NOTIMPL;
        }

        public int GetSize(out uint pdwSize)
        {
            pdwSize = 0;
            return VSConstants.E_NOTIMPL;
        }

        public int GetStringCharLength(out uint pLen)
        {
            pLen = 0;
            return VSConstants.E_NOTIMPL;
        }

        public int GetStringChars(uint buflen, ushort[] rgString, out uint pceltFetched)
        {
            pceltFetched = 0;
            return VSConstants.E_NOTIMPL;
        }

        public int SetValueAsReference(IDebugReference2[] rgpArgs, uint dwArgCount, IDebugReference2 pValue, uint dwTimeout)
        {
            return VSConstants.E_NOTIMPL;
        }

        public int SetValueAsString(string pszValue, uint dwRadix, uint dwTimeout)
        {
            return VSConstants.E_NOTIMPL;
        }

        public int SetValueAsStringWithError(string pszValue, uint dwRadix, uint dwTimeout, out string errorString)
        {
            errorString = null;
            return VSConstants.E_NOTIMPL;
        }

        #endregion
    }
}
