/*
 * Exposes a reflected Module as an IModule. Names, location, version id and types come straight
 * from reflection, while the owning assembly wrapper is looked up in the shared
 * DotNetAssemblyManager. Types are wrapped through DotNetTypeDeclaration.FromType, so the same
 * Type always maps to the same declaration object. Lists that reflection cannot fill come back as
 * empty arrays, and the module acts as its own context for the references it builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Read-only wrapper around a reflected Module. Every setter throws NotSupportedException, as
    /// does FileAlignment, which reflection does not give.
    /// </summary>
    public class DotNetModule : IModule
    {
        /// <summary>
        /// Assigned once in the constructor.
        /// </summary>
        private System.Reflection.Module _module;

        public DotNetModule(System.Reflection.Module module)
        {
            this._module = module;
        }

        #region IModule Members

        public IAssembly Assembly
        {
            // Scans the manager's list on every read. The result is null when no loaded
            // DotNetAssembly wraps this module's assembly.
            get
            {
                // The wrapper the shared manager made when it loaded the assembly, if it did.
                return DotNetAssemblyManager.Instance.Assemblies.OfType<DotNetAssembly>().FirstOrDefault(a => a.Assembly == this._module.Assembly);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<IAssemblyReference> AssemblyReferences
        {
            // References are taken from the whole assembly, not only this module, and each read
            // builds new AssemblyReference objects. Each one's Context points back to this
            // wrapper.
            get { return this._module.Assembly.GetReferencedAssemblies().Select(name => (IAssemblyReference)new AssemblyReference { Name = name.Name, Version = name.Version, Culture = name.CultureName, PublicKeyToken = name.GetPublicKeyToken(), Context = this }).ToArray(); }
        }

        public int FileAlignment
        {
            get
            {
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string Location
        {
            get
            {
                // The full path of the module file, whereas Name gives only the file name.
                return this._module.FullyQualifiedName;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<IModuleReference> ModuleReferences
        {
            get { // Reflection does not list module references.
return new IModuleReference[0]; }
        }

        public string TargetRuntimeVersion
        {
            get
            {
                // Read from the assembly's image, so every module of one assembly reports the same
                // runtime version string.
                return this._module.Assembly.ImageRuntimeVersion;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<ITypeDeclaration> Types
        {
            // GetTypes lists every type in the module, public or not. If some cannot be loaded, it
            // throws ReflectionTypeLoadException, which passes straight to the caller here.
            get { return this._module.GetTypes().Select(t => (ITypeDeclaration)DotNetTypeDeclaration.FromType(t)).ToArray(); }
        }

        public ICollection<IUnmanagedResource> UnmanagedResources
        {
            get { // Reflection does not read native resources.
return new IUnmanagedResource[0]; }
        }

        public Guid Version
        {
            get
            {
                // The module version id, a GUID that tells one build of the module from another.
                return this._module.ModuleVersionId;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IModuleReference Members

        /// <summary>
        /// Resolving a module that is already loaded gives back this same wrapper.
        /// </summary>
        public IModule Resolve()
        {
            return this;
        }

        #endregion

        #region IModuleScope Members

        public IModule Context
        {
            get
            {
                // A module is its own scope, so references created above name this wrapper as
                // their context.
                return this;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region INamable Members

        public string Name
        {
            get
            {
                return this._module.Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region ICustomAttributeProvider Members

        public ICollection<ICustomAttribute> Attributes
        {
            // Passing false leaves out inherited attributes, and a new array is built on each
            // read.
            get { return this._module.GetCustomAttributes(false).Select(attr => new DotNetCustomAttribute(attr)).ToArray(); }
        }

        #endregion
    }
}
