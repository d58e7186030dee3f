using System;
using System.Collections.Generic;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Read-only wrapper around a reflected Module. Only Resolve is implemented. Every other getter
    /// throws NotImplementedException, and every setter throws NotSupportedException.
    /// </summary>
    public class DotNetModule : IModule
    {
        /// <summary>
        /// Assigned once in the constructor. No shown member reads it yet.
        /// </summary>
        private System.Reflection.Module _module;

        public DotNetModule(System.Reflection.Module module)
        {
            this._module = module;
        }

        #region IModule Members

        public IAssembly Assembly
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<IAssemblyReference> AssemblyReferences
        {
            get { throw new NotImplementedException(); }
        }

        public int FileAlignment
        {
            get
            {
                throw new NotImplementedException();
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
                throw new NotImplementedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<IModuleReference> ModuleReferences
        {
            get { throw new NotImplementedException(); }
        }

        public string TargetRuntimeVersion
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public ICollection<ITypeDeclaration> Types
        {
            get { throw new NotImplementedException(); }
        }

        public ICollection<IUnmanagedResource> UnmanagedResources
        {
            get { throw new NotImplementedException(); }
        }

        public Guid Version
        {
            get
            {
                throw new NotImplementedException();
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
                throw new NotImplementedException();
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
                throw new NotImplementedException();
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
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
