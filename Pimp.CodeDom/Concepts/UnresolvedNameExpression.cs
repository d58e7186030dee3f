/*
 * A concept expression whose only data is a name string, assigned through the settable Name
 * property.
 */
using System;

namespace Pimp.CodeDom.Concepts
{
    public class UnresolvedNameExpression : IConceptExpression
    {
        public UnresolvedNameExpression()
        {
        }

        public string Name { get; set; }

        public ILoweringResult<IExpression> Lower(ILoweringRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
