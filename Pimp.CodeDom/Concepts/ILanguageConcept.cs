namespace Pimp.CodeDom.Concepts
{
    /// <summary>
    /// Marker for a concept a lowerable language provides.
    /// </summary>
    public interface ILanguageConcept
    {
    }
}
