/*
 * A declared parameter: its name from ParameterReference, plus its type and its custom attributes,
 * which start as an empty list.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class ParameterDeclaration : ParameterReference, IParameterDeclaration
    {
        private List<ICustomAttribute> _attributes;

        public ParameterDeclaration()
        {
            _attributes = new List<ICustomAttribute>();
        }

        public IType ParameterType { get; set; }

        public ICollection<ICustomAttribute> Attributes { get { return _attributes; } }

        /// <summary>
        /// Overrides the base Resolve, so a declaration resolves to itself.
        /// </summary>
        public override IParameterDeclaration Resolve()
        {
            return this;
        }
    }
}
