// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the service container of
// a hierarchy node, which the host reaches through IVsProject.GetItemContext.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

namespace Microsoft.VisualStudio.Package
{
    public class OleServiceProvider : IOleServiceProvider, IServiceProvider
    {
        private readonly Dictionary<Guid, KeyValuePair<Type, Func<Type, object>>> _creators = new Dictionary<Guid, KeyValuePair<Type, Func<Type, object>>>();
        private readonly Dictionary<Guid, object> _instances = new Dictionary<Guid, object>();

        /// <summary>
        /// Offers <paramref name="serviceType"/>, created by <paramref name="creator"/> on the first request and kept.
        /// Services are local to the node, so <paramref name="promote"/> has no further effect.
        /// </summary>
        public void AddService(Type serviceType, Func<Type, object> creator, bool promote)
        {
            if (serviceType == null)
                throw new ArgumentNullException("serviceType");
            if (creator == null)
                throw new ArgumentNullException("creator");

            _creators[serviceType.GUID] = new KeyValuePair<Type, Func<Type, object>>(serviceType, creator);
            _instances.Remove(serviceType.GUID);
        }

        public object GetService(Type serviceType)
        {
            return serviceType == null ? null : GetService(serviceType.GUID);
        }

        private object GetService(Guid guid)
        {
            object service;
            if (_instances.TryGetValue(guid, out service))
                return service;

            KeyValuePair<Type, Func<Type, object>> creator;
            if (!_creators.TryGetValue(guid, out creator))
                return null;

            service = creator.Value(creator.Key);
            if (service != null)
                _instances[guid] = service;

            return service;
        }

        public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
        {
            ppvObject = IntPtr.Zero;
            object service = GetService(guidService);
            if (service == null)
                return VSConstants.E_NOINTERFACE;

            IntPtr unknown = Marshal.GetIUnknownForObject(service);
            try
            {
                return Marshal.QueryInterface(unknown, ref riid, out ppvObject);
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }
    }
}
