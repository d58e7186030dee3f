using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage;
using Xunit;
using static UnrealScript.Tests.TestPaths;

namespace UnrealScript.Tests
{
    /// <summary>
    /// The UnrealScript parser as the language service's pre-parse joins it: UcGrammarLexer, the
    /// doc-comment token stream, UcGrammarParser.PreParse.
    /// The language service's own PreParse starts behind the licence check, so the test makes the
    /// same three objects itself. The language service's constructor asks Visual Studio for its
    /// solution events, and the preprocessor looks for its implicit includes in the solution
    /// (VSServices, WPF, not here), so the test begins behind both: the service gets the built-in
    /// keyword sets, as that constructor's first Reload does when no solution is open, and the
    /// doc-comment stream reads the lexer directly (the test files use no preprocessor directive).
    /// </summary>
    public class UcGrammarParserTests
    {
        internal static UcLanguageService Language()
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var keywords = LanguageCoreTests.Keywords();
            var language = (UcLanguageService)FormatterServices.GetUninitializedObject(typeof(UcLanguageService));
            typeof(UcLanguageService).GetField("_keywords", flags).SetValue(language, keywords);
            return language;
        }

        static AntlrErrorHandler PreParse(string path)
        {
            return PreParse(Language(), path, File.ReadAllText(path));
        }

        /// <summary>
        /// Pre-parses the text as the file at path, through the lexer, doc-comment stream and parser
        /// joined as the language service's pre-parse joins them; the errors both reported.
        /// </summary>
        internal static AntlrErrorHandler PreParse(UcLanguageService language, string path, string text)
        {
            var errors = new AntlrErrorHandler();
            var lexer = new UcGrammarLexer(new MutableStringStream(text, 0, true, path), errors);
            var parser = new UcGrammarParser(new DocCommentTokenStream(lexer), errors);
            Assert.True(parser.PreParse(language, path));
            return errors;
        }

        [Fact]
        public void EveryRuleParsesWithoutError()
        {
            var errors = PreParse(RepoPath("tests/Parser/ParserCoverage.uc"));

            Assert.Empty(errors.SortedErrorList().Where(e => !e.isWarn).Select(e => e.line + ": " + e.message));
        }

        [Fact]
        public void BrokenCopyReportsTheErrorAtItsLine()
        {
            string path = RepoPath("tests/Parser/Broken/ParserCoverage.uc");
            int brokenLine = Array.FindIndex(File.ReadAllLines(path), line => line.EndsWith("// BROKEN")) + 1;

            var errors = PreParse(path).SortedErrorList().Where(e => !e.isWarn).ToList();

            Assert.NotEmpty(errors);
            Assert.Equal(brokenLine, errors[0].line);
        }

        [Fact]
        public void HalfTypedCodeReportsAnErrorAtEachBrokenLineAndParsesOn()
        {
            string path = RepoPath("tests/Parser/Broken/HalfTyped.uc");
            var lines = File.ReadAllLines(path);
            var brokenLines = Enumerable.Range(1, lines.Length).Where(line => lines[line - 1].EndsWith("// BROKEN"));

            var errorLines = PreParse(path).SortedErrorList().Where(e => !e.isWarn).Select(e => e.line);

            Assert.Subset(new HashSet<int>(errorLines), new HashSet<int>(brokenLines));
        }

        [Fact]
        public void ExampleClassesParseClean()
        {
            foreach (string path in Directory.GetFiles(RepoPath("example/Src"), "*.uc", SearchOption.AllDirectories).Where(p => !p.Contains("ExampleBroken")))
                Assert.Empty(PreParse(path).SortedErrorList().Where(e => !e.isWarn).Select(e => path + "(" + e.line + "): " + e.message));
        }
    }
}
