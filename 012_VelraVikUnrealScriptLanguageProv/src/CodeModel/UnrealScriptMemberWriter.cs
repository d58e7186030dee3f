namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeModel
{
    using Pimp.CodeDom.Analysis;
    using Pimp.CodeDom;

    /// <summary>
    /// Member handler bound to an UnrealScript writer; adds no overrides of its own.
    /// </summary>
    public class UnrealScriptMemberWriter : MemberHandler
    {
        public UnrealScriptMemberWriter(UnrealScriptLanguageWriter languageWriter)
        {
            Writer = languageWriter;
        }
        private UnrealScriptLanguageWriter Writer { get; set; }
        private IFormatter Formatter { get { return Writer.Formatter; } }
        private Pimp.CodeDom.ILanguageWriterConfiguration Configuration { get { return Writer.Configuration; } }
    }
}
