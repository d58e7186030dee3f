/*
 * Presents a reflection PropertyInfo as a read-only IPropertyDeclaration. Accessors are wrapped in
 * new DotNetMethodDeclaration instances on each read, and types are wrapped through
 * DotNetTypeDeclaration.FromType. Index parameters are built once into DotNetParameterDeclaration
 * wrappers and cached. Setters that have a body throw NotSupportedException, and Resolve returns
 * the instance itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    public class DotNetPropertyDeclaration : IPropertyDeclaration
    {
        private PropertyInfo _property;
        /// <summary>
        /// Lazily filled by Parameters; null until the first read.
        /// </summary>
        private IParameterDeclaration[] _parameters;

        public DotNetPropertyDeclaration(PropertyInfo property)
        {
            this._property = property;
        }

        #region IPropertyDeclaration Members

        public IMethodReference GetMethod
        {
            get
            {
                // The parameterless GetGetMethod finds only a public getter. A property with a
                // private get therefore reports a null GetMethod.
                if (this._property.GetGetMethod() != null)
                    return new DotNetMethodDeclaration(this._property.GetGetMethod());
                else
                    return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool HasThis
        {
            get
            {
                // Passing true includes non-public accessors, so a property whose only accessor is
                // private is still examined. The setter is used only when there is no getter. For
                // example, a property with just a private static getter reads false.
                return !(this._property.GetGetMethod(true) ?? this._property.GetSetMethod(true)).IsStatic;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IExpression Initializer
        {
            get
            {
                // A constant null: a reflected property never reports an initializer expression.
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool RuntimeSpecialName
        {
            // True only when the RTSpecialName bit is present in the property's attributes.
            get { return (this._property.Attributes & PropertyAttributes.RTSpecialName) == PropertyAttributes.RTSpecialName; }
            set { throw new NotSupportedException(); }
        }

        public IMethodReference SetMethod
        {
            get
            {
                // Only a public setter is returned. For a property declared with a private set,
                // this yields null even though the setter exists.
                var r = this._property.GetSetMethod();
                if (r != null)
                    return new DotNetMethodDeclaration(r);
                else
                    return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool SpecialName
        {
            get { return this._property.IsSpecialName; }
            set { throw new NotSupportedException(); }
        }

        #endregion

        #region IMemberDeclaration Members

        public IType DeclaringType
        {
            get { return DotNetTypeDeclaration.FromType(this._property.DeclaringType); }
            set { throw new NotSupportedException(); }
        }

        public string Name
        {
            get
            {
                return this._property.Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region System.IComparable<IMemberReference> Members

        public int CompareTo(IMemberReference other)
        {
            // Orders by ordinal name comparison, with a null other treated as a null name that
            // sorts first.
            return string.CompareOrdinal(this.Name, other == null ? null : other.Name);
        }

        #endregion

        #region ICustomAttributeProvider Members

        public ICollection<ICustomAttribute> Attributes
        {
            // Rebuilt on each read from attributes declared directly on the property, not
            // inherited ones.
            get { return this._property.GetCustomAttributes(false).Select(attr => new DotNetCustomAttribute(attr)).ToArray(); }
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
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IMemberReference Members


        public IPropertyDeclaration Resolve()
        {
            return this;
        }

        #endregion

        #region IPropertyReference Members

        public IPropertyReference GenericProperty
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

        public ICollection<IParameterDeclaration> Parameters
        {
            get
            {
                if (this._parameters == null)
                {
                    // Empty for an ordinary property. An indexer such as this[int i] produces one
                    // wrapper, and the array is cached for later reads.
                    this._parameters = (from p in this._property.GetIndexParameters()
                                        select new DotNetParameterDeclaration(p)).ToArray();
                }
                return this._parameters;
            }
        }

        public IType PropertyType
        {
            get
            {
                // The declared property type, wrapped anew on each read through the shared type
                // factory.
                return DotNetTypeDeclaration.FromType(this._property.PropertyType);
            }
            set
            {
                throw new NotSupportedException();
            }
        }


        #endregion
    }
}
