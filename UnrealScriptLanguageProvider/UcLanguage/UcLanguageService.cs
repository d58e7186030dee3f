/*
 * Plugs UnrealScript into the Antlr-based Visual Studio language service. It supplies the file
 * formats, a per-instance keyword configuration, and factories for the source, scanner, lexer,
 * parser, token stream, authoring scope, library manager, view filter and drop-down bars. Several
 * factories first ask the package's LicenseManager to enable a feature. When it refuses, they
 * return null or the base behaviour, which switches that feature off. Tokens reach the parser
 * through UcPreprocessor wrapped in a DocCommentTokenStream. Solution close resets the shared
 * UcCache.
 */
using System.Collections.Generic;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;
using FileFormat = Antlr.VisualStudio.Package.FileFormat;
using TextSpan = Microsoft.VisualStudio.TextManager.Interop.TextSpan;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("21FEEFB5-ACE1-4461-BA7C-6F66457445FD")]
    public class UcLanguageService : AntlrLanguageService
    {
        private static readonly IFileFormat[] _formats;

        /// <summary>
        /// Builds the format list once for all instances: one group holding the .uc and .uci
        /// formats, followed by the all-files entry.
        /// </summary>
        static UcLanguageService()
        {
            FileFormat sourceFileFormat = new FileFormat("UnrealScript Source", ".uc");
            FileFormat includeFileFormat = new FileFormat("UnrealScript Include", ".uci");
            FileFormatGroup group = new FileFormatGroup("UnrealScript Files", new[] { sourceFileFormat, includeFileFormat });
            _formats = new IFileFormat[] { group, FileFormat.AllFiles };
        }

        private UcConfiguration _configuration = new UcConfiguration();
        /// <summary>
        /// Created per service instance; its properties are read by the other Uc components through
        /// the Keywords property.
        /// </summary>
        private UcKeywordConfig _keywords;

        public UcLanguageService()
        {
            // UnrealScriptLanguageProviderPackage.Instance must be non-null here. The keyword
            // config adds its reload listener to the package's SolutionListeners and loads
            // keywords at once.
            _keywords = new UcKeywordConfig(UnrealScriptLanguageProviderPackage.Instance);
        }

        public override AntlrConfiguration Configuration
        {
            get
            {
                return _configuration;
            }
        }

        protected override bool DisableBackgroundFeatures
        {
            get
            {
                // When the compiler feature is not enabled, background features stay disabled
                // whatever the base class would answer.
                if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(MockedLicensing.GeneralFeatureCompiler))
                    return true;

                return base.DisableBackgroundFeatures;
            }
        }

        public override string Name
        {
            get
            {
                return "UnrealScript";
            }
        }

        public override bool ShowParserTiming
        {
            get
            {
                // Returns false unless the site is this package and its general options page
                // exists.
                UnrealScriptLanguageProviderPackage package = Site as UnrealScriptLanguageProviderPackage;
                if (package == null || package.UcOptionsPageGeneral == null)
                    return false;

                return package.UcOptionsPageGeneral.ShowParserTiming;
            }
        }

        public UcKeywordConfig Keywords
        {
            get
            {
                return _keywords;
            }
        }

        public override IEnumerable<IFileFormat> FileFormats
        {
            get
            {
                return _formats;
            }
        }

        /// <summary>
        /// A null lexer yields no stream. Otherwise tokens pass through the preprocessor, which
        /// handles includes and merges identifier runs, and then through the doc-comment stream.
        /// The lexer's own error handler also receives preprocessor errors.
        /// </summary>
        public override ITokenStream CreateTokenStream(ILexer lexer)
        {
            if (lexer == null)
                return null;

            return new DocCommentTokenStream(new UcPreprocessor(lexer, lexer.ErrorHandler));
        }

        public override Microsoft.VisualStudio.Package.Source CreateSource(IVsTextLines buffer)
        {
            // The colorizer for this buffer comes from the base service, so the source and the
            // editor colouring share it.
            return new UcSource(this, buffer, GetColorizer(buffer));
        }

        public override Microsoft.VisualStudio.Package.TypeAndMemberDropdownBars CreateDropDownHelper(IVsTextView forView)
        {
            // Returning null gives the editor no type and member drop-down bars.
            if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(MockedLicensing.GeneralFeatureNavigationBar))
                return null;

            return base.CreateDropDownHelper(forView);
        }

        public override Microsoft.VisualStudio.Package.IScanner GetScanner(IVsTextLines buffer)
        {
            return new UcColorizerScanner(this, buffer);
        }

        public override Microsoft.VisualStudio.Package.AuthoringScope CreateAuthoringScope(AntlrSource source, Microsoft.VisualStudio.Package.ParseRequest request)
        {
            return new UcAuthoringScope(this, source as UcSource, request);
        }

        public override AntlrLibraryManager CreateLibraryManager()
        {
            // Without the compiler feature no library manager is created, so symbol browsing has
            // no UnrealScript data.
            if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(MockedLicensing.GeneralFeatureCompiler))
                return null;

            return new UcLibraryManager(this);
        }

        public override Microsoft.VisualStudio.Package.ViewFilter CreateViewFilter(Microsoft.VisualStudio.Package.CodeWindowManager mgr, IVsTextView newView)
        {
            // Unlike the other gated factories, this one falls back to the base view filter
            // instead of returning null.
            if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(MockedLicensing.GeneralFeatureSourceHelper))
                return base.CreateViewFilter(mgr, newView);

            return new UcViewFilter(mgr, newView);
        }

        public override int ValidateBreakpointLocation(IVsTextBuffer buffer, int line, int col, TextSpan[] pCodeSpan)
        {
            // it has to be on a valid line to be valid
            if (pCodeSpan == null || pCodeSpan.Length == 0)
                throw new System.ArgumentException();

            // The returned span always runs from column 0 to the line's length, ignoring col. A
            // failing GetLengthOfLine throws instead of returning a code.
            pCodeSpan[0].iStartLine = line;
            pCodeSpan[0].iStartIndex = 0;
            pCodeSpan[0].iEndLine = line;
            ErrorHandler.ThrowOnFailure(buffer.GetLengthOfLine(line, out pCodeSpan[0].iEndIndex));

            // anywhere on the line is valid
            return VSConstants.S_OK;
        }

        public override int OnBeforeCloseSolution(object pUnkReserved)
        {
            // The cache is reset before the base handler runs, so parse data from the closing
            // solution cannot leak into the next one.
            UcCache.Reset();
            return base.OnBeforeCloseSolution(pUnkReserved);
        }

        public override Microsoft.VisualStudio.Package.AuthoringScope ParseSource(Microsoft.VisualStudio.Package.ParseRequest req)
        {
            if (req != null)
            {
                // A UcSource with Enabled false gets no parse and no authoring scope. Requests
                // whose view has no UcSource still go to the base parser.
                UcSource source = GetSource(req.View) as UcSource;
                if (source != null && !source.Enabled)
                    return null;
            }

            return base.ParseSource(req);
        }

        protected override ILexer CreateLexer(ICharStream text, IAntlrErrorHandler errorHandler)
        {
            // A null lexer also makes CreateTokenStream return null, so no parsing happens without
            // the compiler feature.
            if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(MockedLicensing.GeneralFeatureCompiler))
                return null;

            return new UcGrammarLexer(text, errorHandler);
        }

        protected override IParser CreateParser(ITokenStream input, IAntlrErrorHandler errorHandler)
        {
            // Gated on the same compiler feature as the lexer.
            if (!UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(MockedLicensing.GeneralFeatureCompiler))
                return null;

            return new UcGrammarParser(input, errorHandler);
        }
    }
}
