/*
 * Type node without members that stands for a default-constructor constraint.
 */
namespace Pimp.CodeDom
{
    public class DefaultConstructorConstraint : CodeModelType, IDefaultConstructorConstraint
    {
    }
}
