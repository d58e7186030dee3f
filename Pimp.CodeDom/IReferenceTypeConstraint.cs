namespace Pimp.CodeDom
{
    /// <summary>
    /// Carries no state of its own; only the constraint kind matters.
    /// </summary>
    public interface IReferenceTypeConstraint : IType, System.IComparable<IType>
    {
    }
}
