namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Marks a language that is embedded in another one.
    /// </summary>
    public interface IChildLanguage
    {
    }
}
