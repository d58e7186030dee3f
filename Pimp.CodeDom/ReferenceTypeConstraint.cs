/*
 * Marks a reference-type generic constraint; it carries no data.
 */
namespace Pimp.CodeDom
{
    public class ReferenceTypeConstraint : CodeModelType, IReferenceTypeConstraint
    {
    }
}
