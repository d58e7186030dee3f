using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Single shared instance that loads assemblies by file and remembers every loaded one.
    /// </summary>
    public class DotNetAssemblyManager : IAssemblyManager
    {
        private List<IAssembly> _assemblies;

        public static DotNetAssemblyManager Instance { get; private set; }

        /// <summary>
        /// Created in the static constructor, so Instance is never null and only one exists.
        /// </summary>
        static DotNetAssemblyManager()
        {
            DotNetAssemblyManager.Instance = new DotNetAssemblyManager();
        }

        private DotNetAssemblyManager()
        {
            _assemblies = new List<IAssembly>();
        }

        public IAssembly Load(IAssemblyReference value, string localPath)
        {
            throw new NotImplementedException();
        }

        public IAssembly LoadFile(string location)
        {
            // Loaded reflection-only, so it can be inspected but its code cannot run.
            DotNetAssembly assembly = new DotNetAssembly(
                System.Reflection.Assembly.ReflectionOnlyLoadFrom(location),
                this
            );

            // Loading the same file twice adds two entries; nothing removes them, since Unload
            // throws.
            _assemblies.Add(assembly);

            return assembly;
        }

        public void SaveFile(IAssembly value, string location)
        {
            throw new NotImplementedException();
        }

        public void Unload(IAssembly value)
        {
            throw new NotImplementedException();
        }

        public ICollection<IAssembly> Assemblies
        {
            // A read-only wrapper over the live list, so later loads show through it and callers
            // cannot add or remove entries.
            get { return new ReadOnlyCollection<IAssembly>(_assemblies); }
        }

        public IAssemblyComparer Comparer
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public IAssemblyResolver Resolver
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public bool Symbols
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Occurs after an assembly has been loaded.
        /// </summary>
        public event EventHandler AssemblyLoaded;

        /// <summary>
        /// Occurs after an assembly has been unloaded.
        /// </summary>
        public event EventHandler AssemblyUnloaded;
    }
}
