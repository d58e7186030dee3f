using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Configuration.Assemblies;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Exposes a reflection Assembly through the model; most members throw, and the setters refuse
    /// changes.
    /// </summary>
    public class DotNetAssembly : IAssembly
    {
        private IAssemblyManager _assemblyManager;
        private IModule[] _modules;

        public DotNetAssembly(System.Reflection.Assembly assembly, IAssemblyManager assemblyManager)
        {
            this.Assembly = assembly;
            _assemblyManager = assemblyManager;
        }

        public System.Reflection.Assembly Assembly { get; private set; }

        public IAssemblyManager AssemblyManager
        {
            get { return _assemblyManager; }
            set { throw new NotSupportedException(); }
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
            get { throw new NotImplementedException(); }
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
            get { throw new NotImplementedException(); }
        }

        public string Status
        {
            get { throw new NotImplementedException(); }
        }

        public AssemblyType Type
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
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
            get { throw new NotImplementedException(); }
            set { throw new NotSupportedException(); }
        }

        public string Culture
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public byte[] HashValue
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public string Name
        {
            get { throw new NotImplementedException(); }
            set { throw new NotSupportedException(); }
        }

        public byte[] PublicKey
        {
            get { throw new NotImplementedException(); }
            set { throw new NotSupportedException(); }
        }

        public byte[] PublicKeyToken
        {
            get { throw new NotImplementedException(); }
            set { throw new NotSupportedException(); }
        }

        public bool Retargetable
        {
            get { throw new NotImplementedException(); }
            set { throw new NotSupportedException(); }
        }

        public Version Version
        {
            get { throw new NotImplementedException(); }
            set { throw new NotSupportedException(); }
        }

        public int CompareTo(IAssemblyReference other)
        {
            throw new NotImplementedException();
        }

        public ICollection<ICustomAttribute> Attributes
        {
            get { throw new NotImplementedException(); }
        }
    }
}
