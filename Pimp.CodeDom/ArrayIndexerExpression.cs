/*
 * Expression node that indexes a target with a list of index expressions. It can be built empty,
 * from a params list, or from any sequence.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class ArrayIndexerExpression : Expression, IArrayIndexerExpression
    {
        private List<IExpression> _indices;

        public ArrayIndexerExpression()
        {
            _indices = new List<IExpression>();
        }

        /// <summary>
        /// The cast to IEnumerable selects the other constructor, because without it the call would
        /// bind back to this params overload. Example: new ArrayIndexerExpression(a, i, j) gives
        /// Indices [i, j].
        /// </summary>
        public ArrayIndexerExpression(
            IExpression target, params IExpression[] indices) :
            this(target, (IEnumerable<IExpression>)indices)
        {
        }

        public ArrayIndexerExpression(
            IExpression target, IEnumerable<IExpression> indices)
        {
            Target = target;
            // Copies the sequence into a fresh list, so later changes to the caller's sequence do
            // not reach Indices. A null sequence makes the List constructor throw.
            _indices = new List<IExpression>(indices);
        }

        public IExpression Target
        {
            get;
            set;
        }

        public ICollection<IExpression> Indices
        {
            get 
            {
                return _indices;
            }
        }
    }
}
