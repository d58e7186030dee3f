/*
 * Marks a value-type generic constraint; it carries no data.
 */
namespace Pimp.CodeDom
{
    public class ValueTypeConstraint : CodeModelType, IValueTypeConstraint
    {
    }
}
