/*
 * Writer settings: string values looked up by name, plus visibility settings.
 */
namespace Pimp.CodeDom
{
    public interface ILanguageWriterConfiguration
    {
        string this[string name] { get; }
        IVisibilityConfiguration Visibility { get; }
    }
}
