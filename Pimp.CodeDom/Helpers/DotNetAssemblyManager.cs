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

        /// <summary>
        /// Asks the Resolver when there is one, else loads the assembly by its name
        /// reflection-only; raises AssemblyLoaded.
        /// </summary>
        public IAssembly Load(IAssemblyReference value, string localPath)
        {
            if (this.Resolver != null)
                return this.Resolver.Resolve(value, localPath);

            AssemblyName name = new AssemblyName(value.Name) { Version = value.Version, CultureName = value.Culture };
            name.SetPublicKeyToken(value.PublicKeyToken);
            return Add(new DotNetAssembly(System.Reflection.Assembly.ReflectionOnlyLoad(name.FullName), this));
        }

        public IAssembly LoadFile(string location)
        {
            // Loaded reflection-only, so it can be inspected but its code cannot run.
            return Add(new DotNetAssembly(System.Reflection.Assembly.ReflectionOnlyLoadFrom(location), this));
        }

        /// <summary>
        /// Loading the same file twice adds two entries.
        /// </summary>
        private IAssembly Add(IAssembly assembly)
        {
            _assemblies.Add(assembly);
            EventHandler handler = AssemblyLoaded;
            if (handler != null)
                handler(this, EventArgs.Empty);
            return assembly;
        }

        /// <summary>
        /// A reflection-only assembly is read, never written.
        /// </summary>
        public void SaveFile(IAssembly value, string location)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Forgets the assembly (the runtime keeps it loaded); raises AssemblyUnloaded when it was
        /// known.
        /// </summary>
        public void Unload(IAssembly value)
        {
            EventHandler handler = AssemblyUnloaded;
            if (_assemblies.Remove(value) && handler != null)
                handler(this, EventArgs.Empty);
        }

        public ICollection<IAssembly> Assemblies
        {
            // A read-only wrapper over the live list, so later loads show through it and callers
            // cannot add or remove entries.
            get { return new ReadOnlyCollection<IAssembly>(_assemblies); }
        }

        public IAssemblyComparer Comparer { get; set; }

        public IAssemblyResolver Resolver { get; set; }

        public bool Symbols { get; set; }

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
