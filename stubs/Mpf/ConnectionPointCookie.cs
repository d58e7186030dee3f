// Stand-in for the connection-point cookie of Microsoft's MPF language service, which is internal
// there and served by no package. A small working replacement: it finds the sink interface's
// connection point on the source's IConnectionPointContainer, advises the sink, and unadvises it
// on Dispose. Compiled into the main assembly (UnrealScriptLanguageProvider).
using System;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Package
{
    internal sealed class ConnectionPointCookie : IDisposable
    {
        private IConnectionPoint _connectionPoint;
        private uint _cookie;

        public ConnectionPointCookie(object source, object sink, Type eventInterface)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (sink == null)
                throw new ArgumentNullException("sink");
            if (eventInterface == null)
                throw new ArgumentNullException("eventInterface");

            IConnectionPointContainer container = source as IConnectionPointContainer;
            if (container == null)
                throw new ArgumentException("The source is no connection point container.", "source");
            if (!eventInterface.IsInstanceOfType(sink))
                throw new InvalidCastException("The sink does not implement " + eventInterface.FullName + ".");

            Guid iid = eventInterface.GUID;
            IConnectionPoint connectionPoint;
            container.FindConnectionPoint(ref iid, out connectionPoint);
            if (connectionPoint == null)
                throw new ArgumentException("The source has no connection point for " + eventInterface.FullName + ".", "eventInterface");

            connectionPoint.Advise(sink, out _cookie);
            _connectionPoint = connectionPoint;
        }

        public void Dispose()
        {
            IConnectionPoint connectionPoint = _connectionPoint;
            if (connectionPoint == null)
                return;

            _connectionPoint = null;
            connectionPoint.Unadvise(_cookie);
        }
    }
}
