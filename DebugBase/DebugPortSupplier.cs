/*
 * Implements the Visual Studio debugger port-supplier COM interfaces over one in-memory list of
 * ports, which subclasses fill through overridable hooks. The constructor seeds the list from
 * CreateDefaultPorts. AddPort reuses a matching port or asks CreatePortForRequest for a new one
 * and appends it, while RemovePort, EnumPorts and GetPort read or change the same list. Each
 * IDebugPortSupplier3 member that repeats an IDebugPortSupplier2 member forwards to the
 * IDebugPortSupplier2 implementation, so both interfaces behave the same. Persistence, description
 * and warning-icon support come from virtual members whose defaults report no support.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;
using DebugBase.Extensions;

namespace DebugBase
{
    [ComVisible(true)]
    public abstract class DebugPortSupplier : IDebugPortSupplier3, IDebugPortSupplier2, IDebugPortSupplierEx2, IDebugPortSupplierLocale2, IDebugPortSupplierDescription2
    {
        private string _name;
        private List<IDebugPort2> _ports;

        public DebugPortSupplier(string name)
        {
            _name = name;
            _ports = new List<IDebugPort2>();
            Culture = CultureInfo.CurrentUICulture;
            // This virtual is called from the base constructor, so an override runs before the
            // derived constructor body and cannot rely on fields that body sets; a null result is
            // tolerated and adds nothing.
            IEnumerable<IDebugPort2> defaultPorts = CreateDefaultPorts();
            if (defaultPorts != null)
            {
                _ports.AddRange(defaultPorts);
            }
        }

        protected virtual IEnumerable<IDebugPort2> CreateDefaultPorts()
        {
            yield break;
        }

        /// <summary>
        /// AddPort calls this only when no listed port matches and the request is non-null;
        /// returning null makes AddPort return E_FAIL without adding anything.
        /// </summary>
        protected abstract IDebugPort2 CreatePortForRequest(IDebugPortRequest2 request);

        /// <summary>
        /// EnumPersistedPorts drops null results, so with this default every persisted-port
        /// enumeration is empty.
        /// </summary>
        protected virtual IDebugPort2 GetPersistedPort(string portName)
        {
            return null;
        }

        public virtual bool CanAddPort { get { return false; } }

        public virtual bool CanPersistPorts { get { return false; } }

        /// <summary>
        /// The GUID comes from the concrete runtime type, so each subclass reports its own
        /// identifier.
        /// </summary>
        public virtual Guid Id { get { return GetType().GUID; } }

        public CultureInfo Culture { get; private set; }

        public virtual string Name { get { return _name; } }

        public virtual string Description { get { return null; } }

        public virtual bool ShowWarningIcon { get { return false; } }

        /// <summary>
        /// A new read-only wrapper is built over the live list on each call, so callers see later
        /// additions and removals but cannot modify the list.
        /// </summary>
        public ReadOnlyCollection<IDebugPort2> Ports { get { return new ReadOnlyCollection<IDebugPort2>(_ports); } }

        public IDebugCoreServer2 Server { get; private set; }

        int IDebugPortSupplier2.AddPort(IDebugPortRequest2 pRequest, out IDebugPort2 ppPort)
        {
            ppPort = null;
            // A port whose stored request is the same reference as pRequest wins; failing that, a
            // port with no request and an empty name is returned. For a null pRequest, the first
            // branch matches the first port that has no request.
            foreach (IDebugPort2 port in _ports)
            {
                IDebugPortRequest2 portRequest = port.GetPortRequest();
                if (portRequest == pRequest)
                {
                    ppPort = port;
                    return VSConstants.S_OK;
                }
                else if (portRequest == null && port.GetPortName() == String.Empty)
                {
                    ppPort = port;
                    return VSConstants.S_OK;
                }
            }
            // Reached only when no listed port matched.
            if (pRequest == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            else
            {
                ppPort = CreatePortForRequest(pRequest);
                if (ppPort != null)
                {
                    _ports.Add(ppPort);
                    return VSConstants.S_OK;
                }
            }
            return VSConstants.E_FAIL;
        }

        int IDebugPortSupplier2.CanAddPort()
        {
            return CanAddPort ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        int IDebugPortSupplier2.EnumPorts(out IEnumDebugPorts2 ppEnum)
        {
            ppEnum = new EnumDebugPorts(_ports);
            return VSConstants.S_OK;
        }

        int IDebugPortSupplier2.GetPort(ref Guid guidPort, out IDebugPort2 ppPort)
        {
            // A ref parameter cannot be captured by a lambda, so the GUID is copied to a local
            // first.
            Guid refGuid = guidPort;
            ppPort = _ports.FirstOrDefault(port =>
            {
                Guid guid;
                // A port whose GetPortId fails is skipped instead of failing the lookup; if
                // nothing matches, the result is E_INVALIDARG.
                return ErrorHandler.Succeeded(port.GetPortId(out guid)) && guid == refGuid;
            });
            if (ppPort == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            return VSConstants.S_OK;
        }

        int IDebugPortSupplier2.GetPortSupplierId(out Guid pguidPortSupplier)
        {
            pguidPortSupplier = Id;
            return VSConstants.S_OK;
        }

        int IDebugPortSupplier2.GetPortSupplierName(out string pbstrName)
        {
            pbstrName = Name;
            return VSConstants.S_OK;
        }

        int IDebugPortSupplier2.RemovePort(IDebugPort2 pPort)
        {
            // List.Remove removes only the first equal entry, and E_INVALIDARG signals that the
            // port was not in the list.
            if (!_ports.Remove(pPort))
            {
                return VSConstants.E_INVALIDARG;
            }
            return VSConstants.S_OK;
        }

        int IDebugPortSupplier3.CanPersistPorts()
        {
            return CanPersistPorts ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        int IDebugPortSupplier3.EnumPersistedPorts(BSTR_ARRAY PortNames, out IEnumDebugPorts2 ppEnum)
        {
            // With the default CanPersistPorts of false, this always returns E_FAIL and a null
            // enumerator.
            if (!CanPersistPorts)
            {
                ppEnum = null;
                return VSConstants.E_FAIL;
            }
            string[] names = PortNames.GetStrings();
            // The query is lazy: GetPersistedPort runs for each name only as the sequence is
            // enumerated, and names that yield null are dropped.
            ppEnum = new EnumDebugPorts(names.Select(name => GetPersistedPort(name)).Where(port => port != null));
            return VSConstants.S_OK;
        }

        int IDebugPortSupplierEx2.SetServer(IDebugCoreServer2 pServer)
        {
            Server = pServer;
            return VSConstants.S_OK;
        }

        int IDebugPortSupplierLocale2.SetLocale(ushort wLangID)
        {
            // For an LCID with no known culture, GetCultureInfo throws, and Culture keeps its
            // previous value.
            Culture = CultureInfo.GetCultureInfo(wLangID);
            return VSConstants.S_OK;
        }

        int IDebugPortSupplierDescription2.GetDescription(enum_PORT_SUPPLIER_DESCRIPTION_FLAGS[] pdwFlags, out string pbstrText)
        {
            // Only the first array element receives the flags, and it is set to 0 when no warning
            // icon is wanted.
            if (pdwFlags != null && pdwFlags.Length > 0)
                pdwFlags[0] = ShowWarningIcon ? enum_PORT_SUPPLIER_DESCRIPTION_FLAGS.PSDFLAG_SHOW_WARNING_ICON : 0;
            pbstrText = Description;
            // A null Description, the default, turns into E_FAIL, which reports that no
            // description is available.
            return (pbstrText == null) ? VSConstants.E_FAIL : VSConstants.S_OK;
        }

        int IDebugPortSupplier3.AddPort(IDebugPortRequest2 pRequest, out IDebugPort2 ppPort)
        {
            return ((IDebugPortSupplier2)this).AddPort(pRequest, out ppPort);
        }

        int IDebugPortSupplier3.CanAddPort()
        {
            return ((IDebugPortSupplier2)this).CanAddPort();
        }

        int IDebugPortSupplier3.EnumPorts(out IEnumDebugPorts2 ppEnum)
        {
            return ((IDebugPortSupplier2)this).EnumPorts(out ppEnum);
        }

        int IDebugPortSupplier3.GetPort(ref Guid guidPort, out IDebugPort2 ppPort)
        {
            return ((IDebugPortSupplier2)this).GetPort(ref guidPort, out ppPort);
        }

        int IDebugPortSupplier3.GetPortSupplierId(out Guid pguidPortSupplier)
        {
            return ((IDebugPortSupplier2)this).GetPortSupplierId(out pguidPortSupplier);
        }

        int IDebugPortSupplier3.GetPortSupplierName(out string pbstrName)
        {
            return ((IDebugPortSupplier2)this).GetPortSupplierName(out pbstrName);
        }

        int IDebugPortSupplier3.RemovePort(IDebugPort2 pPort)
        {
            return ((IDebugPortSupplier2)this).RemovePort(pPort);
        }
    }
}
