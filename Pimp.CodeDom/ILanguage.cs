/*
 * Output language: name, file extension, Translate flag, and a factory for writers bound to a
 * formatter and configuration.
 */
namespace Pimp.CodeDom
{
    public interface ILanguage
    {
        string FileExtension { get; }
        string Name { get; }
        bool Translate { get; }
        ILanguageWriter GetWriter(IFormatter formatter, ILanguageWriterConfiguration configuration);
    }
}
