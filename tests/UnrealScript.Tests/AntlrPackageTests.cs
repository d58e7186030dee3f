using System;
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
        }
    }
}
