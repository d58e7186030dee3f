/*
 * Presents a loaded reflection assembly as a read-only IAssembly by reading each value from the
 * wrapped Assembly when asked, with most name-based values coming from a new GetName() call on
 * each read. Every setter throws NotSupportedException except AssemblyManager, which the manager
 * sets. Modules is built once and cached, and Resources and Context both use it, so each reports
 * the first module. Resources and Attributes build fresh arrays on every read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Configuration.Assemblies;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Exposes a reflection Assembly through the model; the setters refuse changes.
    /// </summary>
    public class DotNetAssembly : IAssembly
    {
        /// <summary>
        /// Starts as the manager given to the constructor and can later be replaced through the
        /// AssemblyManager setter.
        /// </summary>
        private IAssemblyManager _assemblyManager;
        /// <summary>
        /// Null until Modules is first read; after that it holds the cached wrapper array that
        /// Context and Resources reuse.
        /// </summary>
        private IModule[] _modules;

        public DotNetAssembly(System.Reflection.Assembly assembly, IAssemblyManager assemblyManager)
        {
            this.Assembly = assembly;
            _assemblyManager = assemblyManager;
        }

        public System.Reflection.Assembly Assembly { get; private set; }

        /// <summary>
        /// Set by the manager whose collection the assembly joins.
        /// </summary>
        public IAssemblyManager AssemblyManager
        {
            get { return _assemblyManager; }
            set { _assemblyManager = value; }
        }

        /// <summary>
        /// Builds a new wrapper on every read, so two reads give separate objects; null when the
        /// assembly has no entry point.
        /// </summary>
        public IMethodDeclaration EntryPoint
        {
            get
            {
                if (this.Assembly.EntryPoint == null)
                    return null;

                return new DotNetMethodDeclaration(this.Assembly.EntryPoint);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public AssemblyHashAlgorithm HashAlgorithm
        {
            get { return this.Assembly.GetName().HashAlgorithm; }
            set { throw new NotSupportedException(); }
        }

        public ICollection<IModule> Modules
        {
            get
            {

                // Built once on first use and cached; resource modules are excluded because false
                // is passed.
                if (_modules == null)
                    _modules = this.Assembly.GetModules(false).Select(module => new DotNetModule(module)).ToArray();

                return _modules;
            }
        }

        public ICollection<IResource> Resources
        {
            // Each manifest resource name becomes a new Resource tied to the first module, or to
            // null when there are no modules, and the array is rebuilt on every read.
            get { return this.Assembly.GetManifestResourceNames().Select(name => (IResource)new Resource { Name = name, Module = Modules.FirstOrDefault() }).ToArray(); }
        }

        public string Status
        {
            // Always null; the wrapper reports no status.
            get { return null; }
        }

        public AssemblyType Type
        {
            // Derived the same way as EntryPoint: an assembly with an entry method counts as an
            // Application, and any other assembly counts as a Library.
            get { return this.Assembly.EntryPoint == null ? AssemblyType.Library : AssemblyType.Application; }
            set { throw new NotSupportedException(); }
        }

        public string Location
        {
            // The reflection location; a setter call throws.
            get { return this.Assembly.Location; }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The assembly resolves to itself.
        /// </summary>
        public IAssembly Resolve()
        {
            return this;
        }

        public IModule Context
        {
            get { return Modules.FirstOrDefault(); }
            set { throw new NotSupportedException(); }
        }

        public string Culture
        {
            get { return this.Assembly.GetName().CultureName; }
            set { throw new NotSupportedException(); }
        }

        public byte[] HashValue
        {
            // Always null, even though HashAlgorithm still reports the algorithm from the assembly
            // name.
            get { return null; }
            set { throw new NotSupportedException(); }
        }

        public string Name
        {
            get { return this.Assembly.GetName().Name; }
            set { throw new NotSupportedException(); }
        }

        public byte[] PublicKey
        {
            get { return this.Assembly.GetName().GetPublicKey(); }
            set { throw new NotSupportedException(); }
        }

        public byte[] PublicKeyToken
        {
            get { return this.Assembly.GetName().GetPublicKeyToken(); }
            set { throw new NotSupportedException(); }
        }

        public bool Retargetable
        {
            // The mask keeps only the Retargetable bit, so other flags set alongside it do not
            // change the result; for example, Retargetable combined with PublicKey still gives
            // true.
            get { return (this.Assembly.GetName().Flags & AssemblyNameFlags.Retargetable) == AssemblyNameFlags.Retargetable; }
            set { throw new NotSupportedException(); }
        }

        public Version Version
        {
            get { return this.Assembly.GetName().Version; }
            set { throw new NotSupportedException(); }
        }

        public int CompareTo(IAssemblyReference other)
        {
            // Orders by name (ignoring case), then version, as AssemblyReference does.
            int result = other == null ? 1 : string.Compare(this.Name, other.Name, StringComparison.OrdinalIgnoreCase);
            // A null other gives 1 here, so other.Version is never read; for example, "Lib" 2.0
            // against "lib" 1.0 ties on name and then returns a positive result from the version
            // compare.
            return result != 0 ? result : Comparer<Version>.Default.Compare(this.Version, other.Version);
        }

        public ICollection<ICustomAttribute> Attributes
        {
            // Passing false leaves out attributes inherited from elsewhere, and each attribute
            // object is wrapped so that only its type's constructor is kept.
            get { return this.Assembly.GetCustomAttributes(false).Select(attr => new DotNetCustomAttribute(attr)).ToArray(); }
        }
    }
}
