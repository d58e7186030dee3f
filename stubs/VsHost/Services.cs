// Stand-ins for the Visual Studio services that UnrealScriptLanguageProviderPackage.Initialize asks its
// site for (see Program.cs): the component manager (idle time), the registry root, the project-type
// registry (where RegisterProjectFactory hands its factory on) and the DTE. Each keeps or answers only
// what the package hands it or asks; none does any of the package's work.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;

namespace UnrealScript.Stubs.VsHost
{
    /// <summary>SOleComponentManager: keeps the components that register for idle time.</summary>
    sealed class ComponentManager : IOleComponentManager
    {
        readonly Dictionary<uint, IOleComponent> _components = new Dictionary<uint, IOleComponent>();
        uint _lastId;

        public int FRegisterComponent(IOleComponent piComponent, OLECRINFO[] pcrinfo, out uint pdwComponentID)
        {
            pdwComponentID = ++_lastId;
            _components[pdwComponentID] = piComponent;
            Console.WriteLine("   (component manager: component {0} registered for idle time every {1} ms)", pdwComponentID, pcrinfo[0].uIdleTimeInterval);
            return 1;
        }

        public int FRevokeComponent(uint dwComponentID)
        {
            return _components.Remove(dwComponentID) ? 1 : 0;
        }

        public void QueryService(ref Guid guidService, ref Guid iid, out IntPtr ppvObj) { ppvObj = IntPtr.Zero; }
        public int FReserved1(uint dwReserved, uint message, IntPtr wParam, IntPtr lParam) { return 0; }
        public int FUpdateComponentRegistration(uint dwComponentID, OLECRINFO[] pcrinfo) { return 0; }
        public int FOnComponentActivate(uint dwComponentID) { return 0; }
        public int FSetTrackingComponent(uint dwComponentID, int fTrack) { return 0; }
        public void OnComponentEnterState(uint dwComponentID, uint uStateID, uint uContext, uint cpicmExclude, IOleComponentManager[] rgpicmExclude, uint dwReserved) { }
        public int FOnComponentExitState(uint dwComponentID, uint uStateID, uint uContext, uint cpicmExclude, IOleComponentManager[] rgpicmExclude) { return 0; }
        public int FInState(uint uStateID, IntPtr pvoid) { return 0; }
        public int FContinueIdle() { return 0; }
        public int FPushMessageLoop(uint dwComponentID, uint uReason, IntPtr pvLoopData) { return 0; }
        public int FCreateSubComponentManager(object piunkOuter, object piunkServProv, ref Guid riid, out IntPtr ppvObj) { ppvObj = IntPtr.Zero; return 0; }
        public int FGetParentComponentManager(out IOleComponentManager ppicm) { ppicm = null; return 0; }
        public int FGetActiveComponent(uint dwgac, out IOleComponent ppic, OLECRINFO[] pcrinfo, uint dwReserved) { ppic = null; return 0; }
    }

    /// <summary>SLocalRegistry: answers the registry root the host was started under.</summary>
    sealed class LocalRegistry : ILocalRegistry2
    {
        readonly string _root;

        public LocalRegistry(string root)
        {
            _root = root;
        }

        public int GetLocalRegistryRoot(out string pbstrRoot)
        {
            pbstrRoot = _root;
            return VSConstants.S_OK;
        }

        public int CreateInstance(Guid clsid, object punkOuter, ref Guid riid, uint dwFlags, out IntPtr ppvObj) { ppvObj = IntPtr.Zero; return VSConstants.E_NOTIMPL; }
        public int GetTypeLibOfClsid(Guid clsid, out System.Runtime.InteropServices.ComTypes.ITypeLib pptLib) { pptLib = null; return VSConstants.E_NOTIMPL; }
        public int GetClassObjectOfClsid(ref Guid clsid, uint dwClsContext, IntPtr lpReserved, ref Guid riid, out IntPtr ppvClassObject) { ppvClassObject = IntPtr.Zero; return VSConstants.E_NOTIMPL; }
        public int GetClassObjectOfClsid(ref Guid clsid, uint dwClsContext, IntPtr lpReserved, ref Guid riid, IntPtr ppvClassObject) { return VSConstants.E_NOTIMPL; }
    }

    /// <summary>SVsRegisterProjectTypes: keeps the project factories by project type, as the host opens projects through them.</summary>
    sealed class ProjectTypes : IVsRegisterProjectTypes
    {
        readonly Dictionary<uint, KeyValuePair<Guid, IVsProjectFactory>> _factories = new Dictionary<uint, KeyValuePair<Guid, IVsProjectFactory>>();
        uint _lastCookie;

        public IVsProjectFactory Find(Guid projectType)
        {
            foreach (var factory in _factories.Values)
                if (factory.Key == projectType)
                    return factory.Value;
            return null;
        }

        public int RegisterProjectType(ref Guid rguidProjType, IVsProjectFactory pVsPF, out uint pdwCookie)
        {
            pdwCookie = ++_lastCookie;
            _factories[pdwCookie] = new KeyValuePair<Guid, IVsProjectFactory>(rguidProjType, pVsPF);
            return VSConstants.S_OK;
        }

        public int UnregisterProjectType(uint dwCookie)
        {
            return _factories.Remove(dwCookie) ? VSConstants.S_OK : VSConstants.E_INVALIDARG;
        }
    }

    /// <summary>
    /// The DTE: the package only asks whether there is one (it runs in design mode without it). The
    /// automation model itself is not stood in for: each member call fails with NotSupportedException.
    /// </summary>
    sealed class Dte : RealProxy
    {
        public Dte() : base(typeof(EnvDTE80.DTE2))
        {
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            return new ReturnMessage(new NotSupportedException("The DTE stand-in has no " + call.MethodName), call);
        }
    }
}
