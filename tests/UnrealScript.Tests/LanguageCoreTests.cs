using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;
using Antlr.Runtime;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using UnrealScript.Tests.Antlr;
using VelraVik.UnrealScriptLanguageProvider;
using VelraVik.UnrealScriptLanguageProvider.Licensing;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using Xunit;
using static UnrealScript.Tests.TestPaths;

namespace UnrealScript.Tests
{
    /// <summary>
    /// The UnrealScript language core as the language service joins it: the keyword sets, the
    /// colorizer's scanner, the preprocessor, smart indent, the quick-info evaluator and the package
    /// scanner.
    /// The service's and the keyword config's constructors ask Visual Studio for its solution
    /// (VSServices, WPF, not here), and the scanner's constructor reads the package's IntelliSense
    /// options page (a DialogPage, whose constructor needs WPF) and the licence gate, which refuses
    /// syntax highlighting. So the tests begin behind those points: the keyword sets are loaded from
    /// the built-in XML as the config's first reload does when no solution is open, the service gets
    /// its base construction, and the scanner is given what its constructor sets, with highlighting
    /// on and semantics off. The source's GetExpression is behind the licence check too, so the
    /// evaluator test parses the expression and makes the UcExpression as it does.
    /// </summary>
    [Collection("UpdateSettings")]
    public class LanguageCoreTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        static void Set(object target, string property, object value)
        {
            target.GetType().GetProperty(property, Private).SetValue(target, value);
        }

        internal static UcKeywordConfig Keywords(XmlDocument solutionModifiers = null)
        {
            var keywords = (UcKeywordConfig)FormatterServices.GetUninitializedObject(typeof(UcKeywordConfig));
            typeof(UcKeywordConfig).GetField("_keywords", Private).SetValue(keywords, new Dictionary<string, HashSet<string>>());
            var modifiers = new XmlDocument();
            modifiers.LoadXml(VelraVik.UnrealScriptLanguageProvider.Resources.ScriptModifiers);
            typeof(UcKeywordConfig).GetMethod("ReloadModifiers", Private).Invoke(keywords, new object[] { modifiers, solutionModifiers });
            return keywords;
        }

        static UcLanguageService Language()
        {
            var language = (UcLanguageService)FormatterServices.GetUninitializedObject(typeof(UcLanguageService));
            typeof(AntlrLanguageService).GetConstructor(Private | BindingFlags.Public, null, Type.EmptyTypes, null).Invoke(language, null);
            typeof(UcLanguageService).GetField("_configuration", Private).SetValue(language, new UcConfiguration());
            typeof(UcLanguageService).GetField("_keywords", Private).SetValue(language, Keywords());
            language.SetSite(new Services());
            // Preferences that don't read the registry, which only the package's site reaches.
            language.Preferences = new LanguagePreferences(language.Site, typeof(UcLanguageService).GUID, language.Name) { InsertTabs = false, IndentSize = 4 };
            return language;
        }

        static Colorizer Colorizer(UcLanguageService language, IVsTextLines buffer)
        {
            var config = (UcConfiguration)language.Configuration;
            var scanner = (UcColorizerScanner)FormatterServices.GetUninitializedObject(typeof(UcColorizerScanner));
            Set(scanner, "Enabled", true);
            Set(scanner, "Language", language);
            Set(scanner, "Buffer", buffer);
            Set(scanner, "DocCommentColor", config.DocCommentColor);
            Set(scanner, "DocCommandColor", config.DocCommandColor);
            Set(scanner, "DocCommandErrorColor", config.DocCommandErrorColor);
            Set(scanner, "PreprocessorColor", config.PreprocessorColor);
            return new AntlrColorizer(language, buffer, scanner);
        }

        /// <summary>
        /// Each token of a line as "text:colour", whitespace left out.
        /// </summary>
        static string[] Tokens(Colorizer colorizer, TextBuffer buffer, int line)
        {
            var state = Fake.Of<IVsTextColorState>(new Fake(typeof(IVsTextColorState)));
            return colorizer.GetLineInfo(buffer.Buffer, line, state).Where(t => t.Type != TokenType.WhiteSpace)
                .Select(t => buffer.Lines[line].Substring(t.StartIndex, t.EndIndex - t.StartIndex + 1) + ":" + t.Color).ToArray();
        }

        [Fact]
        public void ScannerColoursKeywordsCommentsStringsNamesAndDocCommentTags()
        {
            var language = Language();
            var config = (UcConfiguration)language.Configuration;
            var buffer = new TextBuffer("/** Adds. @param Amount how much, @param */\nvar name Tag; // the tag\nfunction Reset() { Tag = 'Foo'; Title = \"Bar\"; }\nTag = 'O\\'Neil'; Go;");
            var colorizer = Colorizer(language, buffer.Buffer);
            string doc = ":" + config.DocCommentColor, command = ":" + config.DocCommandColor, error = ":" + config.DocCommandErrorColor;

            Assert.Equal(new[] { "/** Adds. " + doc, "@param" + command, " Amount how much, " + doc, "@param" + error, " */" + doc }, Tokens(colorizer, buffer, 0));
            Assert.Equal(new[] { "var:Keyword", "name:Keyword", "Tag:Identifier", ";:Text", "// the tag:Comment" }, Tokens(colorizer, buffer, 1));
            Assert.Equal(new[] { "function:Keyword", "Reset:Identifier", "(:Text", "):Text", "{:Text", "Tag:Identifier", "=:Text", "':String", "Foo:String", "':String", ";:Text",
                "Title:Identifier", "=:Text", "\"Bar\":String", ";:Text", "}:Text" }, Tokens(colorizer, buffer, 2));
            // An escaped quote in a name is coloured with its backslash, and the tokens after it keep
            // their places.
            Assert.Equal(new[] { "Tag:Identifier", "=:Text", "':String", "O:String", "\\':String", "Neil:String", "':String", ";:Text", "Go:Identifier", ";:Text" }, Tokens(colorizer, buffer, 3));
        }

        /// <summary>
        /// A source without a method-tip window, which only a sited package could create.
        /// </summary>
        class TestUcSource : UcSource
        {
            public TestUcSource(AntlrLanguageService service, IVsTextLines textLines, Colorizer colorizer) : base(service, textLines, colorizer) { }

            public override MethodData CreateMethodData() { return null; }
        }

        [Fact]
        public void SmartIndentNestsTheLineAfterAnOpeningBrace()
        {
            // The source asks the licence gate, which refuses every feature without an activated licence.
            typeof(UnrealScriptLanguageProviderPackage).GetProperty("LicenseManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new LicenseManager(true));
            var language = Language();
            var buffer = new TextBuffer("function Tick()\n{\n    if (Ready)\n    {\n");
            buffer.ViewFake.Handlers["GetCaretPos"] = a => { a[0] = 4; a[1] = 0; return VSConstants.S_OK; };
            buffer.ViewFake.Handlers["FindConnectionPoint"] = buffer.BufferFake.Handlers["FindConnectionPoint"];
            var source = new TestUcSource(language, buffer.Buffer, Colorizer(language, buffer.Buffer));
            var manager = new CodeWindowManager(language, Fake.Of<IVsCodeWindow>(new Fake(typeof(IVsCodeWindow))), source);
            var filter = new UcViewFilter(manager, buffer.View);

            Assert.Equal("        ", new SmartIndent(filter) { StringComparison = StringComparison.OrdinalIgnoreCase }.GetIndent());

            // A line inside a block comment that starts with "//" can still close the comment.
            var commented = new TextBuffer("/*\n// old */ {\n\n");
            Assert.Equal(1, new BraceLevelTracker(commented.Buffer, '{', '}').GetBraceLevelAtStartOfLine(2));
        }

        [Fact]
        public void ABeginObjectWithoutItsClassTakesTheClassItsNameWasDeclaredWith()
        {
            var language = Language();
            string directory = Path.Combine(Path.GetTempPath(), "LanguageCore");
            string text = "class NamedHolder extends Object;\ndefaultproperties\n{\n\tBegin Object Class=NamedPart Name=Part0\n\tEnd Object\n\tBegin Object Name=Part0\n\t\t\n\tEnd Object\n\tBegin Object Name=Other\n\t\t\n\tEnd Object\n}";
            foreach (var file in new[] { Tuple.Create("NamedPart.uc", "class NamedPart extends Object;\nvar int Size;"), Tuple.Create("NamedHolder.uc", text) })
            {
                string path = Path.Combine(directory, file.Item1);
                var lexer = new UcGrammarLexer(new MutableStringStream(file.Item2, 0, true, path), new AntlrErrorHandler());
                Assert.True(new UcGrammarParser(new DocCommentTokenStream(lexer), new AntlrErrorHandler()).PreParse(language, path));
            }
            typeof(UnrealScriptLanguageProviderPackage).GetProperty("LicenseManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new LicenseManager(true));
            var buffer = new TextBuffer(text);
            buffer.BufferFake.Handlers["GetCurFile"] = a => { a[0] = Path.Combine(directory, "NamedHolder.uc"); return VSConstants.S_OK; };
            // The scanner's state at the start of each line inside the defaultproperties block.
            int inDefaultProperties = new UcColorizerScanner.ScannerState { InDefaultProperties = true }.State;
            buffer.BufferFake.Handlers["GetColorStateAtStartOfLine"] = a => { a[1] = (int)a[0] > 2 ? inDefaultProperties : 0; return VSConstants.S_OK; };
            var source = new TestUcSource(language, buffer.Buffer, Colorizer(language, buffer.Buffer));

            var context = Assert.IsType<UcDefaultProperties>(source.GetContext2(6, 2));
            Assert.Equal("NamedPart", context.Parent.Name);
            // A name declared without its class (in a base class) leaves no context here.
            Assert.Null(source.GetContext2(9, 2));
        }

        [Fact]
        public void ExpressionNamesTheDeclarationItReachesFromItsClass()
        {
            var language = Language();
            foreach (string name in new[] { "ExampleCore/Classes/ExampleCounter.uc", "ExampleCore/Classes/ExampleMath.uc", "ExampleGame/Classes/ExampleScore.uc" })
            {
                string path = RepoPath("example/Src/" + name);
                UcGrammarParserTests.PreParse(language, path, File.ReadAllText(path));
            }
            // A class context: a function's scope also asks the text manager for its locals (VSServices).
            var context = UcType.FromCache(UcCache.ResolveType("ExampleScore"));

            Func<string, string[]> quickInfo = text =>
            {
                // The expression's text parsed as the source parses it before evaluating.
                var tree = new UcGrammarParser(new AntlrTokenStream(new UcGrammarLexer(new MutableStringStream(text, 0, true)))).standaloneExpression().Tree;
                return new UcExpression(tree, context, new TextSpan()).Evaluate2(0, 0, ParseReason.QuickInfo).Select(d => d.DataTipText).ToArray();
            };
            Assert.Equal(new[] { "int ExampleScore.Bonus" }, quickInfo("Bonus"));
            Assert.Equal(new[] { "int ExampleCounter.Limit" }, quickInfo("Limit"));
            Assert.Equal(new[] { "int ExampleMath.Clamp(int Value,int Low,int High)" }, quickInfo("class'ExampleMath'.static.Clamp"));
        }

        [Fact]
        public void KeywordSetsComeFromTheBuiltInListAndTheSolutionsListOnlyAddsToThem()
        {
            var keywords = Keywords();
            Assert.Contains("simulated", keywords.FunctionModifiers);
            Assert.Contains("Config", keywords.VarModifiers);
            Assert.Contains("while", keywords.FunctionKeywords);
            Assert.Contains("defaultproperties", keywords.BaseKeywords);
            Assert.DoesNotContain("while", keywords.BaseKeywords);
            Assert.Contains("ifdef", keywords.AllCppKeywords);

            var solution = new XmlDocument();
            solution.LoadXml("<Keywords><Category Name=\"function\"><Keyword>netmulticast</Keyword></Category></Keywords>");
            keywords = Keywords(solution);
            Assert.Contains("netmulticast", keywords.FunctionModifiers);
            Assert.Contains("simulated", keywords.FunctionModifiers);
            Assert.Contains("netmulticast", keywords.BaseKeywords);
        }

        [Fact]
        public void PreprocessorExpandsDefinesFromTheImplicitIncludeAndKeepsTheTrueBranch()
        {
            string path = RepoPath("tests/Preprocessor/Defines.uc");
            var lexer = new UcGrammarLexer(new MutableStringStream(File.ReadAllText(path), 0, true, path), new AntlrErrorHandler());
            var tokens = (AntlrTokenStream)Language().CreateTokenStream(lexer);

            string text = string.Join(" ", tokens.Where(t => t.Channel == TokenChannels.Default && t.Type != UcGrammarParser.NEWLINE).Select(t => t.Text));
            Assert.Equal("class Defines extends Object ; var int Slots [ 16 ] ; var int DebugLevel ;", text);

            // Once a branch of a chain is taken, later `elseif and `else branches stay hidden, and
            // a true block inside a hidden one stays hidden too.
            lexer = new UcGrammarLexer(new MutableStringStream("class Chains;\n`if(1)\nvar int A;\n`elseif(1)\nvar int B;\n`else\nvar int C;\n`endif\n`if()\n`if(1)\nvar int D;\n`endif\n`endif\n", 0, true, path), new AntlrErrorHandler());
            tokens = (AntlrTokenStream)Language().CreateTokenStream(lexer);
            text = string.Join(" ", tokens.Where(t => t.Channel == TokenChannels.Default && t.Type != UcGrammarParser.NEWLINE).Select(t => t.Text));
            Assert.Equal("class Chains ; var int A ;", text);

            // A missing `include file is looked for in the open solution (here none, as the shell
            // answers through VSServices' cache), then warned of over its whole directive.
            var services = (Dictionary<Type, WeakReference>)typeof(VSServices).GetField("_globalServiceCache", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            object solution = new Fake(typeof(IVsSolution)).GetTransparentProxy();
            services[typeof(SVsSolution)] = new WeakReference(solution);
            var errors = new AntlrErrorHandler();
            try
            {
                lexer = new UcGrammarLexer(new MutableStringStream("class Defines;\n\t`include(NoSuchFile.uci)\n", 0, true, path), errors);
                Assert.NotEmpty(((AntlrTokenStream)Language().CreateTokenStream(lexer)).ToList());
            }
            finally
            {
                services.Remove(typeof(SVsSolution));
                GC.KeepAlive(solution);
            }
            var warning = Assert.Single(errors.SortedErrorList());
            Assert.Equal(new object[] { true, 2, 1, "`include(NoSuchFile.uci)".Length }, new object[] { warning.isWarn, warning.line, warning.column, warning.length });
        }

        [Fact]
        public void PackageScannerFindsPublicExportsOfPackagesFromTheEngineVersionOn()
        {
            string directory = Path.Combine(Path.GetTempPath(), "PackageScanner" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                // The licensee's version stands in the high word; only the engine version (low word) counts.
                WritePackage(Path.Combine(directory, "Current.u"), (3 << 16) | 584, "CurrentCounter");
                WritePackage(Path.Combine(directory, "Old.u"), (3 << 16) | 500, "OldCounter");
                using (var scanner = new PackageScanner(new[] { directory }, new[] { ".u" }))
                {
                    scanner.RescanPackages();
                    Assert.Equal(new[] { "Current.CurrentCounter" }, scanner.GetExportsOfType("class").Select(e => e.FullName));
                }
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        /// <summary>
        /// A package with one public export of class Core.Class, laid out as PackageScanner reads it.
        /// </summary>
        static void WritePackage(string path, int fileVersion, string exportName)
        {
            var names = new[] { "Core", "Class", exportName };
            var body = new MemoryStream();
            var writer = new BinaryWriter(body);
            Action<string> writeString = value => { writer.Write(value.Length + 1); writer.Write(System.Text.Encoding.ASCII.GetBytes(value + "\0")); };
            // tag, version, header size, the name "Pkg", flags, then three counts with their offsets
            const int summarySize = 4 * 3 + 8 + 4 + 4 * 6;
            int nameOffset = summarySize;
            foreach (string name in names)
            {
                writeString(name);
                writer.Write(0L);
            }
            int importOffset = summarySize + (int)body.Length;
            foreach (int field in new[] { 0, 0, 1, 0, 0, 1, 0 })
                writer.Write(field);
            int exportOffset = summarySize + (int)body.Length;
            foreach (int field in new[] { -1, 0, 0, 2, 0, 0 })
                writer.Write(field);
            writer.Write(0x0000000400000000L);
            foreach (int field in new[] { 0, 0, 0, 0 })
                writer.Write(field);
            writer.Write(new byte[16]);
            writer.Write(0);

            using (var file = new BinaryWriter(File.Create(path)))
            {
                file.Write(unchecked((int)0x9E2A83C1));
                file.Write(fileVersion);
                file.Write(0);
                file.Write(4);
                file.Write(System.Text.Encoding.ASCII.GetBytes("Pkg\0"));
                file.Write(0);
                foreach (int field in new[] { names.Length, nameOffset, 1, exportOffset, 1, importOffset })
                    file.Write(field);
                file.Write(body.ToArray());
            }
        }
    }
}
