/*
 * One array dimension, described by integer lower and upper bounds.
 */
namespace Pimp.CodeDom
{
    public interface IArrayDimension
    {
        int LowerBound { get; set; }
        int UpperBound { get; set; }
    }
}
