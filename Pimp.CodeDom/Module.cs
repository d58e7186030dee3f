/*
 * Holds one module of the model: the assembly it belongs to, the assemblies and modules it
 * references, its type declarations, unmanaged resources and custom attributes. Each collection is
 * created empty in the constructor and returned directly rather than copied, so callers fill the
 * module by adding to them. As a declaration, the module resolves to itself.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class Module : ModuleReference, IModule
    {
        private IAssembly _assembly;
        private List<IAssemblyReference> _assemblyReferences;
        private List<IModuleReference> _moduleReferences;
        private List<ITypeDeclaration> _typeDeclarations;
        private List<IUnmanagedResource> _unmanagedResources;
        private List<ICustomAttribute> _attributes;

        public Module()
        {
            _assemblyReferences = new List<IAssemblyReference>();
            _moduleReferences = new List<IModuleReference>();
            _typeDeclarations = new List<ITypeDeclaration>();
            _unmanagedResources = new List<IUnmanagedResource>();
            _attributes = new List<ICustomAttribute>();
        }

        public IAssembly Assembly
        {
            get
            {
                return _assembly;
            }
            set
            {
                // Assigning the current assembly again changes nothing. In either case the setter
                // only stores the reference and does not add this module to the assembly.
                if (_assembly == value)
                    return;

                _assembly = value;
            }
        }

        public ICollection<IAssemblyReference> AssemblyReferences { get { return _assemblyReferences; } }

        public int FileAlignment { get; set; }

        public string Location { get; set; }
        
        public ICollection<IModuleReference> ModuleReferences { get { return _moduleReferences; } }

        public string TargetRuntimeVersion { get; set; }

        public ICollection<ITypeDeclaration> Types { get { return _typeDeclarations; } }

        public ICollection<IUnmanagedResource> UnmanagedResources { get { return _unmanagedResources; } }

        public Guid Version { get; set; }

        /// <summary>
        /// Overrides the base Resolve, so a module used where a reference is expected resolves to
        /// itself without a lookup.
        /// </summary>
        public override IModule Resolve()
        {
            return this;
        }

        public ICollection<ICustomAttribute> Attributes { get { return _attributes; } }
    }
}
