/*
 * Holds a lower and an upper bound as plain integers, stored without any range check.
 */
namespace Pimp.CodeDom
{
    public class ArrayDimension : IArrayDimension
    {
        public int LowerBound
        {
            get;
            set;
        }

        public int UpperBound
        {
            get;
            set;
        }
    }
}
