/*
 * Refers to a property by its name and owner from MemberReference, its type and its index
 * parameters, whose list starts empty. PropertyDeclaration derives from this class and overrides
 * Resolve to return itself.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class PropertyReference : MemberReference, IPropertyReference
    {
        private List<IParameterDeclaration> _parameters;

        public PropertyReference()
        {
            _parameters = new List<IParameterDeclaration>();
        }

        public virtual IPropertyDeclaration Resolve()
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Gets or sets the generic marked property.
        /// </summary>
        public IPropertyReference GenericProperty { get; set; }

        public ICollection<IParameterDeclaration> Parameters { get { return _parameters; } }

        public IType PropertyType { get; set; }
    }
}
