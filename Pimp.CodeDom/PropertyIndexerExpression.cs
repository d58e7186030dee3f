/*
 * Indexed access on a property. Target names the property, and Indices holds the index expressions
 * in order, starting as an empty list.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class PropertyIndexerExpression : Expression, IPropertyIndexerExpression
    {
        private List<IExpression> _indices;

        public PropertyIndexerExpression()
        {
            _indices = new List<IExpression>();
        }

        public ICollection<IExpression> Indices
        {
            get { return _indices; }
        }

        public IPropertyReferenceExpression Target { get; set; }
    }
}
