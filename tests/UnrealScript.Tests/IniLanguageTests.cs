using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using UnrealScript.Tests.Antlr;
using VelraVik.UnrealScriptLanguageProvider.IniLanguage;
using Xunit;
using static UnrealScript.Tests.TestPaths;

namespace UnrealScript.Tests
{
    /// <summary>
    /// The INI language service as Visual Studio drives it: the colorizer over each line, and a
    /// background parse that fills the regions and the navigation bar. Nothing here reaches the
    /// package or its licence manager; only the source's method-tip window, which the sited
    /// package creates, is left out.
    /// </summary>
    public class IniLanguageTests
    {
        static readonly string Text = File.ReadAllText(RepoPath("tests/Ini/Game.ini"));

        /// <summary>
        /// A source without a method-tip window, which only a sited package could create.
        /// </summary>
        class TestIniSource : IniSource
        {
            public TestIniSource(AntlrLanguageService service, IVsTextLines textLines, Colorizer colorizer) : base(service, textLines, colorizer) { }

            public override MethodData CreateMethodData() { return null; }
        }

        class TestIniLanguageService : IniLanguageService
        {
            public override Source CreateSource(IVsTextLines buffer) { return new TestIniSource(this, buffer, GetColorizer(buffer)); }
        }

        static IniLanguageService Service()
        {
            var service = new TestIniLanguageService();
            service.SetSite(new Services());
            // Preferences that don't read the registry, which only the package's site reaches.
            service.Preferences = new LanguagePreferences(service.Site, typeof(IniLanguageService).GUID, service.Name);
            return service;
        }

        static uint[] Colorize(Colorizer colorizer, string line)
        {
            var attrs = new uint[line.Length + 1];
            var ptr = Marshal.StringToHGlobalUni(line);
            try
            {
                colorizer.ColorizeLine(0, line.Length, ptr, 0, attrs);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            // The colour index is in the low word; the high bits are the colorizer's text flags.
            return attrs.Take(line.Length).Select(a => a & 0xFFFF).ToArray();
        }

        static uint[] Colors(params object[] runs)
        {
            return Enumerable.Range(0, runs.Length / 2)
                .SelectMany(i => Enumerable.Repeat((uint)(TokenColor)runs[2 * i + 1], (int)runs[2 * i])).ToArray();
        }

        [Fact]
        public void ColorizerColoursSectionsKeysCommentsAndStringsAndMatchesBrackets()
        {
            var service = Service();
            var buffer = new TextBuffer(Text);
            var colorizer = service.GetColorizer(buffer.Buffer);
            var config = (IniConfiguration)service.Configuration;
            TokenColor section = config.ConfigSectionColor, key = config.ConfigKeyColor;

            string[] lines = Text.Split('\n');
            Assert.Equal(Colors(17, section), Colorize(colorizer, lines[0]));
            Assert.Equal(Colors(10, key, 1, TokenColor.Text, 2, TokenColor.Text), Colorize(colorizer, lines[1]));
            Assert.Equal(Colors(35, TokenColor.Comment), Colorize(colorizer, lines[2]));
            Assert.Equal(Colors(10, key, 1, TokenColor.Text, 11, TokenColor.String), Colorize(colorizer, lines[3]));

            // Typing a bracket asks for its match.
            var infos = colorizer.GetLineInfo(buffer.Buffer, 0, Fake.Of<IVsTextColorState>(new Fake(typeof(IVsTextColorState))));
            Assert.Equal(new[] { 0, 16 }, infos.Where(i => (i.Trigger & TokenTriggers.MatchBraces) != 0).Select(i => i.StartIndex));
        }

        [Fact]
        public void ParseGivesARegionAndADropdownEntryForEachSection()
        {
            var service = Service();
            var buffer = new TextBuffer(Text);
            var source = (IniSource)service.GetOrCreateSource(buffer.Buffer);
            var request = new ParseRequest(0, 0, new TokenInfo(), Text, "Game.ini", ParseReason.Check, buffer.View, new AuthoringSink(ParseReason.Check, 0, 0, 100), false);

            Assert.IsType<IniAuthoringScope>(service.ParseSource(request));
            Assert.Equal(new[] { 0, 5 }, source.Regions.Select(r => r.tsHiddenText.iStartLine));
            Assert.Equal(new[] { 3, 6 }, source.Regions.Select(r => r.tsHiddenText.iEndLine));

            var bars = service.CreateDropDownHelper(buffer.View);
            ArrayList types = new ArrayList(), members = new ArrayList();
            int selectedType = -1, selectedMember = -1;
            Assert.True(bars.OnSynchronizeDropdowns(service, buffer.View, 6, 3, types, members, ref selectedType, ref selectedMember));
            Assert.Equal(new[] { "Engine.AccessControl", "Engine.GameInfo" }, types.Cast<DropDownMember>().Select(t => t.Label));
            Assert.Equal(0, selectedType);
            Assert.Equal(new[] { "AdminPassword" }, members.Cast<DropDownMember>().Select(m => m.Label));
        }
    }
}
