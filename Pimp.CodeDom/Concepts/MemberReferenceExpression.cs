/*
 * Holds two expressions, a target and a member, as a concept expression. Both can be passed to the
 * constructor or assigned later through the settable properties.
 */
using System;

namespace Pimp.CodeDom.Concepts
{
    public class MemberReferenceExpression : IConceptExpression
    {
        public MemberReferenceExpression()
        {
        }

        public MemberReferenceExpression(IExpression target, IExpression member)
        {
            this.Target = target;
            this.Member = member;
        }

        /// <summary>
        /// Gets the left hand expression.
        /// </summary>
        /// <value>The left.</value>
        public IExpression Target { get; set; }

        /// <summary>
        /// The member is held as a general expression rather than a plain name string.
        /// </summary>
        public IExpression Member { get; set; }

        public ILoweringResult<IExpression> Lower(ILoweringRequest request)
        {
            throw new NotImplementedException();
        }
    }
}
