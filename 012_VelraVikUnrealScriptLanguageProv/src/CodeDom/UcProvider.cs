namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeDom
{
    using System.CodeDom;
    using System.CodeDom.Compiler;
    using System.Runtime.Remoting;

    /// <summary>
    /// These CodeDOM Provider classes connect the CodeDom with UnrealScript formated code.
    /// </summary>
    public class UcProvider : CodeDomProvider
    {
        public UcProvider()
        {
        }

        /// <summary>
        /// UnrealScript identifiers are not case-sensitive, so the provider reports
        /// LanguageOptions.CaseInsensitive.
        /// </summary>
        public override LanguageOptions LanguageOptions
        {
            get
            {
                return LanguageOptions.CaseInsensitive;
            }
        }
    }
}
