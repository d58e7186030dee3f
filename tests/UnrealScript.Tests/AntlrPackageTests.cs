using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using UnrealScript.Tests.Antlr;
using Xunit;

namespace UnrealScript.Tests
{
    public class AntlrPackageTests
    {
        const string Text = "type A {\n  f;\n  g\n}\ntype B { }\n# // done";

        /// <summary>
        /// Records what the language service hands the sink.
        /// </summary>
        class Sink : AuthoringSink
        {
            public readonly List<Tuple<string, TextSpan, Severity>> Errors = new List<Tuple<string, TextSpan, Severity>>();
            public readonly List<NewHiddenRegion> Regions = new List<NewHiddenRegion>();
            public readonly List<TextSpan[]> Pairs = new List<TextSpan[]>();

            public Sink(ParseReason reason, int line, int col) : base(reason, line, col, 100) { }

            public override void AddError(string path, string message, TextSpan context, Severity sev, Microsoft.VisualStudio.Shell.TaskCategory category)
            {
                Errors.Add(Tuple.Create(message, context, sev));
            }

            public override void AddHiddenRegion(NewHiddenRegion r) { Regions.Add(r); }

            public override void MatchPair(TextSpan span, TextSpan endContext, int priority) { Pairs.Add(new[] { span, endContext }); }
        }

        /// <summary>
        /// A sited service whose preferences are not read from the registry, which needs WPF here.
        /// </summary>
        static TestLanguageService NewService()
        {
            var service = new TestLanguageService();
            service.SetSite(new Services());
            service.Preferences = new LanguagePreferences(service.Site, typeof(TestLanguageService).GUID, service.Name);
            return service;
        }

        static ParseRequest Request(string text, ParseReason reason, IVsTextView view, int line = 0, int col = 0)
        {
            return new ParseRequest(line, col, new TokenInfo(), text, "a.t", reason, view, new Sink(reason, line, col), false);
        }

        [Fact]
        public void ParseRequestPutsErrorsIntoTheSinkAndTypesMembersRegionsAndBracesIntoTheSource()
        {
            var service = NewService();
            var buffer = new TextBuffer(Text);
            var source = (AntlrSource)service.GetOrCreateSource(buffer.Buffer);
            var request = Request(Text, ParseReason.Check, buffer.View);

            Assert.IsType<AntlrAuthoringScope>(service.ParseSource(request));

            var sink = (Sink)request.Sink;
            Assert.Equal(new[] { 2, 4, 5 }, sink.Errors.Select(e => e.Item2.iStartLine));
            Assert.Equal(new[] { "Error", "Warning", "Error" }, sink.Errors.Select(e => e.Item3.ToString()));
            Assert.Equal("Expected ';'", sink.Errors[0].Item1);
            Assert.Equal(new[] { "A", "B" }, source.Types.Select(t => t.Name));
            Assert.Equal(new[] { "f" }, source.Members.Select(m => m.Name));
            Assert.Equal(2, sink.Regions.Count);
            Assert.Equal(3, sink.Regions[0].tsHiddenText.iEndLine);

            // A later brace request at the '{' of A gets the pair the full parse recorded.
            var braces = Request(Text, ParseReason.HighlightBraces, buffer.View, 0, 7);
            service.ParseSource(braces);
            var pair = ((Sink)braces.Sink).Pairs.Single();
            Assert.Equal(new[] { 0, 7, 3, 0 }, new[] { pair[0].iStartLine, pair[0].iStartIndex, pair[1].iStartLine, pair[1].iStartIndex });
        }

        [Fact]
        public void DropdownBarsSelectTheTypeAndMemberAtTheCaret()
        {
            var service = NewService();
            var buffer = new TextBuffer(Text);
            service.GetOrCreateSource(buffer.Buffer);
            service.ParseSource(Request(Text, ParseReason.Check, buffer.View));
            var bars = new AntlrTypeAndMemberDropdownBars(service);
            var types = new ArrayList();
            var members = new ArrayList();
            int type = -1, member = -1;

            Assert.True(bars.OnSynchronizeDropdowns(service, buffer.View, 1, 3, types, members, ref type, ref member));
            Assert.Equal(new[] { "A", "B" }, types.Cast<DropDownMember>().Select(t => t.Label));
            Assert.Equal(0, type);
            Assert.Equal("f", ((DropDownMember)members[member]).Label);
            Assert.Equal(DROPDOWNFONTATTR.FONTATTR_PLAIN, ((DropDownMember)members[member]).FontAttr);

            Assert.True(bars.OnSynchronizeDropdowns(service, buffer.View, 4, 5, types, members, ref type, ref member));
            Assert.Equal(1, type);
            Assert.Empty(members);
            Assert.Equal(-1, member);
        }

        [Fact]
        public void TokenWalkerStepsOverWhitespaceAndCommentsUnlessAskedNotTo()
        {
            var service = NewService();
            var buffer = new TextBuffer("type A { // c\n  f; }");
            var source = service.GetOrCreateSource(buffer.Buffer);

            var walker = new TokenInfoWalker(source, 0, 7);
            Assert.Equal("{", walker.CurrentText);
            Assert.True(walker.MoveNext());
            Assert.Equal("f", walker.CurrentText);
            Assert.Equal(1, walker.Line);
            Assert.Equal("{", walker.Previous.CurrentText);

            walker.IgnoreComments = false;
            Assert.True(walker.MovePrevious());
            Assert.Equal("// c", walker.CurrentText);
            walker.IgnoreWhitespace = false;
            Assert.True(walker.MovePrevious());
            Assert.Equal(" ", walker.CurrentText);

            // Between tokens there is no current one; a move goes to the nearest on that side.
            var start = new TokenInfoWalker(source, 1, (TokenInfo)null);
            Assert.False(start.IsValid);
            Assert.Equal("f", start.Next.CurrentText);
            Assert.True(start.MovePrevious());
            Assert.Equal("{", start.CurrentText);
            Assert.False(new TokenInfoWalker(source, 0, 0).MovePrevious());
            // The colorizer told the scanner each line before its text.
            Assert.Equal(new[] { "SetLine 1", "SetSource   f; }" }, service.Scanner.Calls.SkipWhile(c => c != "SetLine 1").Take(2));
        }

        [Fact]
        public void DeclarationsAreSortedWithoutNamelessEntriesAndGiveTheirGlyphs()
        {
            var declarations = new AntlrDeclarations(new IDeclaration[]
            {
                new AntlrDeclaration { DisplayText = "beta", Glyph = IconImageIndex.Method },
                new AntlrDeclaration { DisplayText = "", InsertText = "hidden" },
                new AntlrDeclaration { DisplayText = "Alpha", InsertText = "Alpha()", Glyph = IconImageIndex.FieldPublic, Description = "the first" },
                new KeywordDeclaration("gamma")
            });

            Assert.Equal(3, declarations.GetCount());
            Assert.Equal(new[] { "Alpha", "beta", "gamma" }, Enumerable.Range(0, 3).Select(declarations.GetDisplayText));
            Assert.Equal(new[] { "Alpha()", "beta", "gamma" }, Enumerable.Range(0, 3).Select(declarations.GetName));
            Assert.Equal(new[] { 42, 72, 206 }, Enumerable.Range(0, 3).Select(declarations.GetGlyph));
            Assert.Equal("the first", declarations.GetDescription(0));
        }

        [Fact]
        public void ConfigurationColorsFollowTheStandardItemsAndFileFormatsMakeTheDialogFilter()
        {
            var service = new TestLanguageService();
            int count;
            IVsColorableItem item;
            string name;

            service.GetItemCount(out count);
            Assert.Equal(6, count);
            Assert.Equal((TokenColor)6, ((TestConfiguration)service.Configuration).TypeColor);
            service.GetColorableItem(6, out item);
            item.GetDisplayName(out name);
            Assert.Equal("Test Type", name);
            service.GetColorableItem(2, out item);
            item.GetDisplayName(out name);
            Assert.Equal("Comment", name);
            Assert.Equal("Test Files (.t;.ti)\n*.t;*.ti\nAll Files (.*)\n*.*\n", service.GetFormatFilterList());
            Assert.True(new PreprocessorState().GetAsFrozen().IsFrozen);
        }
    }
}
