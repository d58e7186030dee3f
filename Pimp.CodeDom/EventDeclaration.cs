/*
 * Full declaration of an event. It extends the event reference with custom attributes, the add,
 * remove and invoke method references, special-name flags and documentation text. The attribute
 * list is created empty at construction and edited in place through Attributes.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class EventDeclaration : EventReference, IEventDeclaration
    {
        private List<ICustomAttribute> _attributes;

        public EventDeclaration()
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

        public IMethodReference AddMethod
        {
            get;
            set;
        }

        public IMethodReference InvokeMethod
        {
            get;
            set;
        }

        public IMethodReference RemoveMethod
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

        public string Documentation
        {
            get;
            set;
        }

        /// <summary>
        /// A declaration is its own resolved form, so this returns the same instance without any
        /// lookup.
        /// </summary>
        public override IEventDeclaration Resolve()
        {
            return this;
        }
    }
}
