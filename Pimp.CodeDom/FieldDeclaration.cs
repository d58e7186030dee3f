/*
 * Full declaration of a field. It extends the field reference with custom attributes, an
 * initializer expression, literal, read-only, static and special-name flags, a visibility and
 * documentation text. The attribute list is created empty in the constructor and changed in place
 * through Attributes.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class FieldDeclaration : FieldReference, IFieldDeclaration
    {
        private List<ICustomAttribute> _attributes;

        public FieldDeclaration()
        {
            _attributes = new List<ICustomAttribute>();
        }

        public ICollection<ICustomAttribute> Attributes
        {
            get 
            {
                return _attributes;
            }
        }

        public IExpression Initializer
        {
            get;
            set;
        }

        public bool Literal
        {
            get;
            set;
        }

        public bool ReadOnly
        {
            get;
            set;
        }

        public bool RuntimeSpecialName
        {
            get;
            set;
        }

        public bool SpecialName
        {
            get;
            set;
        }

        public bool Static
        {
            get;
            set;
        }

        public FieldVisibility Visibility
        {
            get;
            set;
        }

        /// <summary>
        /// Being a declaration already, the field resolves to itself without searching.
        /// </summary>
        public override IFieldDeclaration Resolve()
        {
            return this;
        }

        public string Documentation
        {
            get;
            set;
        }
    }
}
