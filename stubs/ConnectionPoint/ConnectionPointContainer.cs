// Stand-in for the connection-point container of Microsoft's MPF (Managed Package Framework),
// which no package serves. A small working replacement: an IConnectionPointContainer with one
// connection point per event source; Advise and Unadvise keep cookies and call the source's
// OnSinkAdded and OnSinkRemoved. Compiled into DebugBase, whose DebugPort derives from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.OLE.Interop;
using CONNECTDATA = Microsoft.VisualStudio.OLE.Interop.CONNECTDATA;

namespace DebugBase
{
    [ComVisible(true)]
    public class ConnectionPointContainer : IConnectionPointContainer
    {
        private readonly Dictionary<Guid, IConnectionPoint> _points = new Dictionary<Guid, IConnectionPoint>();

        internal void AddEventSource<SinkType>(IEventSource<SinkType> source) where SinkType : class
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (_points.ContainsKey(typeof(SinkType).GUID))
                throw new ArgumentException("An event source for this interface is already added.");
            _points.Add(typeof(SinkType).GUID, new ConnectionPoint<SinkType>(this, source));
        }

        void IConnectionPointContainer.EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
        {
            ppEnum = new EnumConnectionPoints(_points.Values.ToList());
        }

        void IConnectionPointContainer.FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (!_points.TryGetValue(riid, out ppCP))
                Marshal.ThrowExceptionForHR(ConnectionPointErrors.CONNECT_E_NOCONNECTION);
        }
    }

    internal static class ConnectionPointErrors
    {
        public const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
        public const int CONNECT_E_CANNOTCONNECT = unchecked((int)0x80040202);
    }

    internal class ConnectionPoint<SinkType> : IConnectionPoint where SinkType : class
    {
        private readonly IConnectionPointContainer _container;
        private readonly IEventSource<SinkType> _source;
        private readonly Dictionary<uint, SinkType> _sinks = new Dictionary<uint, SinkType>();
        private uint _nextCookie = 1;

        public ConnectionPoint(IConnectionPointContainer container, IEventSource<SinkType> source)
        {
            _container = container;
            _source = source;
        }

        public void Advise(object pUnkSink, out uint pdwCookie)
        {
            SinkType sink = pUnkSink as SinkType;
            if (sink == null)
                Marshal.ThrowExceptionForHR(ConnectionPointErrors.CONNECT_E_CANNOTCONNECT);
            pdwCookie = _nextCookie++;
            _sinks.Add(pdwCookie, sink);
            _source.OnSinkAdded(sink);
        }

        public void Unadvise(uint dwCookie)
        {
            SinkType sink;
            if (!_sinks.TryGetValue(dwCookie, out sink))
                Marshal.ThrowExceptionForHR(ConnectionPointErrors.CONNECT_E_NOCONNECTION);
            _sinks.Remove(dwCookie);
            _source.OnSinkRemoved(sink);
        }

        public void EnumConnections(out IEnumConnections ppEnum)
        {
            ppEnum = new EnumConnections(_sinks.Select(pair => new CONNECTDATA { punk = pair.Value, dwCookie = pair.Key }).ToList());
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = typeof(SinkType).GUID;
        }

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
        {
            ppCPC = _container;
        }
    }

    /// <summary>
    /// Read position over a fixed list, shared by the two enumerators below.
    /// </summary>
    internal class ListEnumerator<T>
    {
        protected readonly IList<T> Items;
        protected int Index;

        public ListEnumerator(IList<T> items)
        {
            Items = items;
        }

        public int Next(uint celt, T[] rgelt, out uint pcFetched)
        {
            pcFetched = 0;
            while (pcFetched < celt && Index < Items.Count)
                rgelt[pcFetched++] = Items[Index++];
            return (pcFetched == celt) ? 0 : 1;
        }

        public int Skip(uint celt)
        {
            Index = (int)Math.Min(Items.Count, Index + celt);
            return (Index < Items.Count) ? 0 : 1;
        }

        public int Reset()
        {
            Index = 0;
            return 0;
        }
    }

    internal class EnumConnections : ListEnumerator<CONNECTDATA>, IEnumConnections
    {
        public EnumConnections(IList<CONNECTDATA> items) : base(items) { }

        public void Clone(out IEnumConnections ppEnum)
        {
            ppEnum = new EnumConnections(Items) { Index = Index };
        }
    }

    internal class EnumConnectionPoints : ListEnumerator<IConnectionPoint>, IEnumConnectionPoints
    {
        public EnumConnectionPoints(IList<IConnectionPoint> items) : base(items) { }

        public void Clone(out IEnumConnectionPoints ppEnum)
        {
            ppEnum = new EnumConnectionPoints(Items) { Index = Index };
        }
    }
}
