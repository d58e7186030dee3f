/*
 * Wraps one FieldInfo as an IFieldDeclaration for the code model, reading every flag, the name and
 * any constant value from reflection on each call instead of keeping copies. Type-valued
 * properties go through DotNetTypeDeclaration.FromType, so a field's type and declaring type share
 * the per-Type wrapper cache with the rest of the model. Nothing is cached here, so each read
 * reflects the FieldInfo at the time of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Pimp.CodeDom.Helpers
{
    /// <summary>
    /// Read-only view of a reflected field. Every setter throws NotSupportedException.
    /// </summary>
    public class DotNetFieldDeclaration : IFieldDeclaration
    {
        /// <summary>
        /// The only state. Getters read it afresh on each call, so two reads of Attributes or
        /// Initializer return distinct objects.
        /// </summary>
        private FieldInfo _field;

        public DotNetFieldDeclaration(FieldInfo field)
        {
            this._field = field;
        }

        #region IFieldDeclaration Members

        /// <summary>
        /// Each read builds a new LiteralExpression. For a const of an enum type,
        /// GetRawConstantValue gives the underlying integer, not an enum value. A static readonly
        /// field gives null, because its value is set at run time.
        /// </summary>
        public IExpression Initializer
        {
            get
            {
                // Only a literal field has a value that reflection can read.
                return this._field.IsLiteral ? new LiteralExpression(this._field.GetRawConstantValue()) : null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool Literal
        {
            get
            {
                return this._field.IsLiteral;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool ReadOnly
        {
            get
            {
                // True for readonly fields, which are assigned only in a constructor. A const
                // field is not init-only and reports through Literal instead.
                return this._field.IsInitOnly;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool RuntimeSpecialName
        {
            get
            {
                return (this._field.Attributes & FieldAttributes.RTSpecialName) == FieldAttributes.RTSpecialName;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool SpecialName
        {
            get
            {
                return this._field.IsSpecialName;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public bool Static
        {
            get
            {
                return this._field.IsStatic;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public FieldVisibility Visibility
        {
            // Example: a public field has access bits 6, so the cast yields the FieldVisibility
            // member whose value is 6. The cast takes the number as it is, without a range check.
            get
            {
                // FieldAccessMask values 0 to 6 are in the order of FieldVisibility.
                return (FieldVisibility)(int)(this._field.Attributes & FieldAttributes.FieldAccessMask);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IMemberReference Members

        /// <summary>
        /// The reflected field is already fully known, so it resolves to itself.
        /// </summary>
        public IFieldDeclaration Resolve()
        {
            return this;
        }

        #endregion

        #region IFieldReference Members

        public IType FieldType
        {
            get
            {
                return DotNetTypeDeclaration.FromType(this._field.FieldType);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IFieldReference GenericField
        {
            get
            {
                // A reflected field gives no link back to a generic definition, so this getter
                // returns null.
                return null;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region IMemberDeclaration Members

        public IType DeclaringType
        {
            get
            {
                return DotNetTypeDeclaration.FromType(this._field.DeclaringType);
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public string Name
        {
            get
            {
                return this._field.Name;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        /// <summary>
        /// Compares by name only, so fields of different types with the same name compare as 0. A
        /// null other is compared as a null name, which CompareOrdinal orders before any string, so
        /// the result is positive.
        /// </summary>
        public int CompareTo(IMemberReference other)
        {
            return string.CompareOrdinal(this.Name, other == null ? null : other.Name);
        }


        #region ICustomAttributeProvider Members

        public ICollection<ICustomAttribute> Attributes
        {
            // Passing false leaves out attributes inherited from base members. Each read builds a
            // new array of new wrappers.
            get { return this._field.GetCustomAttributes(false).Select(attr => new DotNetCustomAttribute(attr)).ToArray(); }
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
    }
}
