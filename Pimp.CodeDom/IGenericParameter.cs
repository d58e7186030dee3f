/*
 * Generic parameter: a generic argument with a name, variance, type constraints and custom
 * attributes.
 */
namespace Pimp.CodeDom
{
    public interface IGenericParameter : IGenericArgument, ICustomAttributeProvider
    {
        System.Collections.Generic.ICollection<IType> Constraints { get; }
        string Name { get; set; }
        GenericParameterVariance Variance { get; set; }
    }
}
