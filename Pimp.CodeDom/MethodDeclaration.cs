/*
 * Full declaration of a method. It extends the method reference with a body and modifier flags
 * (abstract, final, virtual, static, new slot, hide by signature, special names). It also holds a
 * visibility, documentation text, custom attributes and the methods it overrides. Both lists are
 * created empty in the constructor and handed out directly by Overrides and Attributes.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class MethodDeclaration : MethodReference, IMethodDeclaration
    {
        /// <summary>
        /// Method references listed as overridden by this method. The list stays empty until
        /// callers add to it.
        /// </summary>
        private List<IMethodReference> _overrides;
        private List<ICustomAttribute> _attributes;

        public MethodDeclaration()
        {
            _overrides = new List<IMethodReference>();
            _attributes = new List<ICustomAttribute>();
        }

        public bool Abstract
        {
            get;
            set;
        }

        public IMethodBody Body
        {
            get;
            set;
        }

        public bool Final
        {
            get;
            set;
        }

        public bool HideBySignature
        {
            get;
            set;
        }

        public bool NewSlot
        {
            get;
            set;
        }

        public ICollection<IMethodReference> Overrides
        {
            get 
            {
                return _overrides;
            }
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

        public bool Virtual
        {
            get;
            set;
        }

        public MethodVisibility Visibility
        {
            get;
            set;
        }

        public ICollection<ICustomAttribute> Attributes
        {
            get 
            { 
                return _attributes; 
            }
        }

        public string Documentation
        {
            get;
            set;
        }

        /// <summary>
        /// A declaration is its own resolved form, so Resolve returns this instance without any
        /// lookup.
        /// </summary>
        public override IMethodDeclaration Resolve()
        {
            return this;
        }
    }
}
