/*
 * Describes UnrealScript to the code-model host: its display name, the .uc file extension, and a
 * factory for the writer that renders code.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using Pimp.CodeDom;

    public class UnrealScriptLanguage : ILanguage
    {
        #region ILanguage Members

        /// <summary>
        /// Each call builds a fresh writer with its own handlers.
        /// </summary>
        public ILanguageWriter GetWriter(IFormatter formatter, ILanguageWriterConfiguration configuration)
        {
            return new UnrealScriptLanguageWriter(formatter, configuration);
        }
        public string FileExtension
        {
            get { return ".uc"; }
        }
        public string Name
        {
            get { return "UnrealScript"; }
        }
        public bool Translate
        {
            get { return false; }
        }

        #endregion
    }
}
