namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.CodeDom
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;

    /// <summary>
    /// The CodeDom provider for Unrealscript.
    /// </summary>
    public class UcProvider : CodeDomProvider
    {
        private readonly List<string> _references = new List<string>();

        /// <summary>
        /// Records an assembly the project references; each path is kept once.
        /// </summary>
        public void AddReference(string path)
        {
            if (!_references.Contains(path))
                _references.Add(path);
        }

        public override LanguageOptions LanguageOptions
        {
            get
            {
                // Identifiers are matched without regard to case, so consumers must not treat
                // differently cased names as distinct.
                return LanguageOptions.CaseInsensitive;
            }
        }

        /// <summary>
        /// No code dom compiler is available for Unrealscript.
        /// </summary>
        [System.Obsolete]
        public override ICodeCompiler CreateCompiler()
        {
            // Returns null instead of throwing, so callers must check the result before use.
            return null;
        }

        /// <summary>
        /// No code generator is available for Unrealscript.
        /// </summary>
        [System.Obsolete]
        public override ICodeGenerator CreateGenerator()
        {
            return null;
        }
    }
}
