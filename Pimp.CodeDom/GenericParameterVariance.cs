/*
 * Variance of a generic parameter; NonVariant is 0, the enum default.
 */
namespace Pimp.CodeDom
{
    public enum GenericParameterVariance
    {
        NonVariant,
        Covariant,
        Contravariant,
    }
}
