/*
 * Expression node for array creation, made of the element type, one size expression per dimension
 * and a block of initializer expressions.
 */
using System;
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public sealed class ArrayCreateExpression : Expression, IArrayCreateExpression
    {
        /// <summary>
        /// Created empty in the constructor and returned by Dimensions for editing in place.
        /// </summary>
        private List<IExpression> _dimensions;

        public ArrayCreateExpression()
        {
            _dimensions = new List<IExpression>();
        }

        public ICollection<IExpression> Dimensions
        {
            get 
            {
                return _dimensions;
            }
        }

        public IBlockExpression Initializer
        {
            get;
            set;
        }

        public IType Type
        {
            get;
            set;
        }
    }
}
