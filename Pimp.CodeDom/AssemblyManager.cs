/*
 * Keeps a collection of assembly models, unloads them with a notification, and writes an
 * assembly's modules through Reflection.Emit. The collection is built with this manager as its
 * owner. SaveFile copies the model's name and hash algorithm onto an AssemblyName and defines a
 * dynamic assembly for saving. It then defines one dynamic module per model module and adds that
 * module's unmanaged resources.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.SymbolStore;
using System.Reflection;
using System.Reflection.Emit;
using Pimp.CodeDom.Collections;

namespace Pimp.CodeDom
{
    public partial class AssemblyManager : IAssemblyManager
    {
        private AssemblyManagerAssembliesCollection _assemblies;

        public AssemblyManager()
        {
            _assemblies = new AssemblyManagerAssembliesCollection(this);
        }

        public void SaveFile(IAssembly value, string location)
        {
            AssemblyName name = new AssemblyName(value.Name);
            name.HashAlgorithm = value.HashAlgorithm;

            AssemblyBuilder builder = System.AppDomain.CurrentDomain.DefineDynamicAssembly(
                name, AssemblyBuilderAccess.Save);

            foreach (IModule module in value.Modules)
            {
                // The module name is also used as the file name of the emitted module.
                ModuleBuilder mb = builder.DefineDynamicModule(module.Name, module.Name);

                foreach (IUnmanagedResource unmanagedResource in module.UnmanagedResources)
                {
                    mb.DefineUnmanagedResource(unmanagedResource.Value);
                }
            }
        }

        public void Unload(IAssembly value)
        {
            // Remove returns false for an assembly that is not in the collection, and in that case
            // no event is raised.
            if (Assemblies.Remove(value))
            {
                OnAssemblyUnloaded(EventArgs.Empty);
            }
        }

        public ICollection<IAssembly> Assemblies
        {
            get { return _assemblies; }
        }

        public IAssemblyComparer Comparer { get; set; }

        public event EventHandler AssemblyLoaded;
        public event EventHandler AssemblyUnloaded;

        protected virtual void OnAssemblyLoaded(EventArgs e)
        {
            // Copying the delegate to a local keeps the null check and the call on the same value,
            // even if a listener is removed between them.
            EventHandler handler = AssemblyLoaded;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnAssemblyUnloaded(EventArgs e)
        {
            EventHandler handler = AssemblyUnloaded;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        public IAssemblyResolver Resolver { get; set; }

        public bool Symbols { get; set; }
    }
}
