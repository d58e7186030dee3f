/*
 * In-memory model of an assembly. It extends the location and reference data with its manager,
 * entry point, hash algorithm, type, modules, resources and custom attributes. All three
 * collections are created in the constructor and exposed directly, so callers edit them in place.
 * The modules collection is given this assembly when it is built.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Assemblies;
using Pimp.CodeDom.Collections;

namespace Pimp.CodeDom
{
    public partial class Assembly : AssemblyLocation, IAssembly
    {
        private IAssemblyManager _assemblyManager;
        private AssemblyModulesCollection _modules;
        private List<ICustomAttribute> _attributes;
        private List<IResource> _resources;

        public Assembly()
        {
            _modules = new AssemblyModulesCollection(this);
            _attributes = new List<ICustomAttribute>();
            _resources = new List<IResource>();
        }

        public IAssemblyManager AssemblyManager
        {
            get
            {
                return _assemblyManager;
            }
            set
            {
                // Setting the same manager instance again does nothing. Any other value, null
                // included, replaces the stored one.
                if (_assemblyManager == value)
                {
                    return;
                }

                _assemblyManager = value;
            }
        }

        public IMethodDeclaration EntryPoint
        {
            get;
            set;
        }

        public AssemblyHashAlgorithm HashAlgorithm
        {
            get;
            set;
        }

        public ICollection<IModule> Modules
        {
            get
            {
                return _modules;
            }
        }

        public ICollection<IResource> Resources
        {
            get 
            {
                return _resources;
            }
        }

        public AssemblyType Type
        {
            get;
            set;
        }

        public ICollection<ICustomAttribute> Attributes
        {
            get { return _attributes; }
        }
    }
}
