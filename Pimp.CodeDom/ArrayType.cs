/*
 * Type node for an array, made of an element type and a list of dimensions, each with its own
 * bounds. The list is created empty and filled through Dimensions.
 */
using System.Collections.Generic;

namespace Pimp.CodeDom
{
    public class ArrayType : CodeModelType, IArrayType
    {
        private List<IArrayDimension> _dimensions;

        public ArrayType()
        {
            _dimensions = new List<IArrayDimension>();
        }

        public ICollection<IArrayDimension> Dimensions
        {
            get 
            {
                return _dimensions;
            }
        }

        public IType ElementType
        {
            get;
            set;
        }
    }
}
