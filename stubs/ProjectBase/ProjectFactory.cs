// Part of the stand-in for Microsoft's MPF project base (see ProjectNode.cs): the project factory that
// Visual Studio calls to open a project file, and the package that registers it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Flavor;

namespace Microsoft.VisualStudio.Package
{
    public abstract class ProjectFactory : FlavoredProjectFactoryBase
    {
        protected ProjectFactory(Microsoft.VisualStudio.Shell.Package package)
        {
            Package = package;
        }

        public Microsoft.VisualStudio.Shell.Package Package { get; private set; }

        /// <summary>A new, sited project node.</summary>
        protected abstract ProjectNode CreateProject();

        /// <summary>Creates the node, loads the file into it and hands back its <paramref name="projectGuid"/> interface.</summary>
        protected override void CreateProject(string fileName, string location, string name, uint flags, ref Guid projectGuid, out IntPtr project, out int canceled)
        {
            ProjectNode node = CreateProject();
            node.Load(fileName, location, name, flags, ref projectGuid, out canceled);
            IntPtr unknown = Marshal.GetIUnknownForObject(node);
            try
            {
                Marshal.ThrowExceptionForHR(Marshal.QueryInterface(unknown, ref projectGuid, out project));
            }
            finally
            {
                Marshal.Release(unknown);
            }
        }

        /// <summary>The node for the aggregator, which loads it through IVsAggregatableProjectCorrected.InitializeForOuter.</summary>
        protected override object PreCreateForOuter(IntPtr outerProjectIUnknown)
        {
            return CreateProject();
        }

        /// <summary>The project type takes no flavours: its own GUID.</summary>
        protected override string ProjectTypeGuids(string file)
        {
            return GetType().GUID.ToString("B");
        }
    }

    public abstract class ProjectPackage : Microsoft.VisualStudio.Shell.Package
    {
        private readonly ListenerCollection _solutionListeners = new ListenerCollection();

        /// <summary>Listeners added here hear the solution's events until the package is disposed.</summary>
        public IList<SolutionListener> SolutionListeners
        {
            get { return _solutionListeners; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _solutionListeners.Clear();
            base.Dispose(disposing);
        }

        private sealed class ListenerCollection : Collection<SolutionListener>
        {
            protected override void InsertItem(int index, SolutionListener item)
            {
                base.InsertItem(index, item);
                item.Init();
            }

            protected override void SetItem(int index, SolutionListener item)
            {
                this[index].Dispose();
                base.SetItem(index, item);
                item.Init();
            }

            protected override void RemoveItem(int index)
            {
                this[index].Dispose();
                base.RemoveItem(index);
            }

            protected override void ClearItems()
            {
                foreach (SolutionListener listener in this)
                    listener.Dispose();
                base.ClearItems();
            }
        }
    }
}
