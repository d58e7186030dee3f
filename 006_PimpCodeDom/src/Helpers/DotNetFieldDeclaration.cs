using System;
using System.Collections.Generic;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Read-only view of a reflected field. Every member throws NotImplementedException, including
    /// the setters.
    /// </summary>
    public class DotNetFieldDeclaration : IFieldDeclaration
    {
        /// <summary>
        /// Kept for the members of this wrapper. None of the shown getters read it yet.
        /// </summary>
        private FieldInfo _field;

        public DotNetFieldDeclaration(FieldInfo field)
        {
            this._field = field;
        }

        #region IFieldDeclaration Members

        public IExpression Initializer
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool Literal
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool ReadOnly
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool RuntimeSpecialName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool SpecialName
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public bool Static
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public FieldVisibility Visibility
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region IMemberReference Members

        /// <summary>
        /// Throws NotImplementedException rather than returning this, unlike the event, method,
        /// property and parameter wrappers.
        /// </summary>
        public IFieldDeclaration Resolve()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IFieldReference Members

        public IType FieldType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IFieldReference GenericField
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region IMemberDeclaration Members

        public IType DeclaringType
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public string Name
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        public int CompareTo(IMemberReference other)
        {
            throw new NotImplementedException();
        }


        #region ICustomAttributeProvider Members

        public ICollection<ICustomAttribute> Attributes
        {
            get { throw new NotImplementedException(); }
        }

        #endregion

        #region IDocumentationProvider Members

        /// <summary>
        /// Gets or sets the documentation.
        /// </summary>
        /// <value>The documentation.</value>
        public string Documentation
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion
    }
}
