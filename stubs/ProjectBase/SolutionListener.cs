// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): a sink of the solution's
// events, advised on the host's IVsSolution while it is in ProjectPackage.SolutionListeners.
using System;
using Microsoft.VisualStudio.Shell.Interop;

namespace Microsoft.VisualStudio.Package
{
    public abstract class SolutionListener : IVsSolutionEvents, IVsSolutionEvents3, IDisposable
    {
        private readonly IServiceProvider _serviceProvider;
        private IVsSolution _solution;
        private uint _cookie;

        protected SolutionListener(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        internal void Init()
        {
            // With no service provider, or no IVsSolution service, this stub returns and never
            // subscribes to solution events, whereas MPF's SolutionListener throws from its
            // constructor in those cases.
            if (_solution != null || _serviceProvider == null)
                return;

            _solution = _serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
            if (_solution != null)
                ErrorHandler.ThrowOnFailure(_solution.AdviseSolutionEvents(this, out _cookie));
        }

        public void Dispose()
        {
            if (_solution != null)
                _solution.UnadviseSolutionEvents(_cookie);
            _solution = null;
        }

        public virtual int OnAfterOpenProject(IVsHierarchy hierarchy, int added) { return VSConstants.S_OK; }
        public virtual int OnQueryCloseProject(IVsHierarchy hierarchy, int removing, ref int cancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeCloseProject(IVsHierarchy hierarchy, int removed) { return VSConstants.S_OK; }
        public virtual int OnAfterLoadProject(IVsHierarchy stubHierarchy, IVsHierarchy realHierarchy) { return VSConstants.S_OK; }
        public virtual int OnQueryUnloadProject(IVsHierarchy realHierarchy, ref int cancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeUnloadProject(IVsHierarchy realHierarchy, IVsHierarchy stubHierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterOpenSolution(object pUnkReserved, int newSolution) { return VSConstants.S_OK; }
        public virtual int OnQueryCloseSolution(object pUnkReserved, ref int cancel) { return VSConstants.S_OK; }
        public virtual int OnBeforeCloseSolution(object pUnkReserved) { return VSConstants.S_OK; }
        public virtual int OnAfterCloseSolution(object pUnkReserved) { return VSConstants.S_OK; }
        public virtual int OnAfterMergeSolution(object pUnkReserved) { return VSConstants.S_OK; }
        public virtual int OnBeforeOpeningChildren(IVsHierarchy hierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterOpeningChildren(IVsHierarchy hierarchy) { return VSConstants.S_OK; }
        public virtual int OnBeforeClosingChildren(IVsHierarchy hierarchy) { return VSConstants.S_OK; }
        public virtual int OnAfterClosingChildren(IVsHierarchy hierarchy) { return VSConstants.S_OK; }
    }
}
