/*
 * A declared property: the reference data from PropertyReference plus getter and setter method
 * references, an initializer, flags, documentation text and custom attributes in a list that
 * starts empty. It overrides Resolve to return itself.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class PropertyDeclaration : PropertyReference, IPropertyDeclaration
    {
        private List<ICustomAttribute> _attributes;

        public PropertyDeclaration()
        {
            _attributes = new List<ICustomAttribute>();
        }

        public IMethodReference GetMethod { get; set; }

        public bool HasThis { get; set; }

        public IExpression Initializer { get; set; }

        public bool RuntimeSpecialName { get; set; }

        public IMethodReference SetMethod { get; set; }

        public bool SpecialName { get; set; }

        public ICollection<ICustomAttribute> Attributes { get { return _attributes; } }

        public string Documentation { get; set; }

        public override IPropertyDeclaration Resolve()
        {
            return this;
        }
    }
}
