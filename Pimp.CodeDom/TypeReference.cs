/*
 * Refers to a type by Name and Namespace, with an Owner, a value-type flag and generic arguments
 * in a list that starts empty. TypeDeclaration derives from this class and overrides Resolve to
 * return itself.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class TypeReference : CodeModelType, ITypeReference
    {
#region Fields
        private List<IType> _genericArguments;
#endregion

        public TypeReference()
        {
            _genericArguments = new List<IType>();
        }

        public virtual ITypeDeclaration Resolve()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets or sets the generic marked type.
        /// </summary>
        public ITypeReference GenericType { get; set; }

        public string Name { get; set; }

        public string Namespace { get; set; }

        /// <summary>
        /// Owner is an untyped object, so any kind of container can be stored, and nothing here
        /// checks it.
        /// </summary>
        public object Owner { get; set; }

        public bool ValueType { get; set; }

        public ICollection<IType> GenericArguments { get { return _genericArguments; } }

        public int CompareTo(IGenericArgumentProvider other)
        {
            throw new NotImplementedException();
        }
    }
}
