using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using VelraVik.UnrealScriptLanguageProvider;
using VelraVik.UnrealScriptLanguageProvider.Licensing;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;
using Xunit;
using static UnrealScript.Tests.TestPaths;

namespace UnrealScript.Tests
{
    /// <summary>
    /// The object browser's library over the symbol cache, asked through IVsSimpleLibrary2 as Visual
    /// Studio asks it. The cache is filled by pre-parsing the example's classes as
    /// UcGrammarParserTests does (behind the language service's constructor and preprocessor, which
    /// ask VSServices). The language service makes its library manager behind the licence check
    /// (CreateLibraryManager, refused here), so the test makes the manager itself and gives it to
    /// the service.
    /// Not run here: Navigate To (every cached item passes the WPF dispatcher in
    /// UcNavigateToItemProvider.IsNavigableLocation), the call hierarchy's items (they carry a WPF
    /// ImageSource), and whatever resolves references (UcSource.GetExpression, behind the licence
    /// check of feature 23): find-all-references, callers and callees.
    /// </summary>
    public class NavigationTests
    {
        static readonly string MathFile = RepoPath("example/Src/ExampleCore/Classes/ExampleMath.uc");
        static readonly string ScoreFile = RepoPath("example/Src/ExampleGame/Classes/ExampleScore.uc");

        static IVsSimpleLibrary2 CachedLibrary(params string[] more)
        {
            // Every user without an activated licence has a manager that refuses every feature.
            typeof(UnrealScriptLanguageProviderPackage).GetProperty("LicenseManager", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, new LicenseManager(true));
            UcCache.Reset();
            var language = UcGrammarParserTests.Language();
            foreach (string path in new[] { RepoPath("example/Src/ExampleCore/Classes/ExampleCounter.uc"), MathFile, ScoreFile }.Concat(more.Select(path => RepoPath(path))))
                UcGrammarParserTests.PreParse(language, path, File.ReadAllText(path));
            var manager = new UcLibraryManager(language);
            typeof(AntlrLanguageService).GetField("_libraryManager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(language, manager);
            var library = manager.Library;
            library.AddProject(null);
            return library;
        }

        static IVsSimpleObjectList2 Expand(IVsSimpleObjectList2 list, int index, _LIB_LISTTYPE type)
        {
            IVsSimpleObjectList2 children;
            Assert.Equal(VSConstants.S_OK, list.GetList2((uint)index, (uint)type, 0, null, out children));
            return children;
        }

        static int IndexOf(IVsSimpleObjectList2 list, string text)
        {
            uint count;
            list.GetItemCount(out count);
            for (uint i = 0; i < count; i++)
            {
                string itemText;
                list.GetTextWithOwnership(i, VSTREETEXTOPTIONS.TTO_DEFAULT, out itemText);
                if (itemText == text)
                    return (int)i;
            }
            return -1;
        }

        static ushort Glyph(IVsSimpleObjectList2 list, int index)
        {
            var data = new VSTREEDISPLAYDATA[1];
            Assert.Equal(VSConstants.S_OK, list.GetDisplayData((uint)index, data));
            return data[0].Image;
        }

        [Fact]
        public void LibraryListsCachedClassesAndTheirMembersWithGlyphsAndSource()
        {
            var library = CachedLibrary();

            // The browser opens the library's root, then its project, then a class.
            IVsSimpleObjectList2 root;
            Assert.Equal(VSConstants.S_OK, library.GetList2((uint)_LIB_LISTTYPE.LLT_CLASSES, 0, null, out root));
            Assert.Equal(0, IndexOf(root, "UnrealScript Library"));
            var classes = Expand(root, 0, _LIB_LISTTYPE.LLT_CLASSES);
            int math = IndexOf(classes, "ExampleMath");
            int score = IndexOf(classes, "ExampleScore");
            Assert.True(math >= 0 && score >= 0);
            Assert.Equal((ushort)IconImageIndex.Class, Glyph(classes, score));
            int canGo;
            classes.CanGoToSource((uint)math, VSOBJGOTOSRCTYPE.GS_DEFINITION, out canGo);
            Assert.Equal(1, canGo);
            string file;
            uint line;
            Assert.Equal(VSConstants.S_OK, classes.GetSourceContextWithOwnership((uint)math, out file, out line));
            Assert.Equal("ExampleMath.uc", Path.GetFileName(file));

            // Expanding a class lists its own members and the inherited ones that are not private.
            var members = Expand(classes, score, _LIB_LISTTYPE.LLT_MEMBERS);
            Assert.True(IndexOf(members, "AddBonus") >= 0);
            Assert.True(IndexOf(members, "Increment") >= 0);
            int bonus = IndexOf(members, "Bonus");
            Assert.Equal((ushort)IconImageIndex.FieldPublic, Glyph(members, bonus));

            var clamp = Expand(classes, math, _LIB_LISTTYPE.LLT_MEMBERS);
            int index = IndexOf(clamp, "Clamp");
            Assert.Equal((ushort)IconImageIndex.MethodPublic, Glyph(clamp, index));
            clamp.CanGoToSource((uint)index, VSOBJGOTOSRCTYPE.GS_DEFINITION, out canGo);
            Assert.Equal(1, canGo);

            // A search lists the matching members flat, each after its class.
            IVsSimpleObjectList2 found;
            Assert.Equal(VSConstants.S_OK, library.GetList2((uint)_LIB_LISTTYPE.LLT_MEMBERS, (uint)_LIB_LISTFLAGS.LLF_USESEARCHFILTER,
                new[] { new VSOBSEARCHCRITERIA2 { eSrchType = VSOBSEARCHTYPE.SO_SUBSTRING, szName = "Clamp" } }, out found));
            Assert.Equal(0, IndexOf(found, "ExampleMath.Clamp"));

            // A class node whose type left the cache, as when the solution closes, has no members
            // and no source.
            var node = ((AntlrLibrary)library).GetNodeByName("ExampleMath");
            UcCache.Reset();
            Assert.Empty(node.Members);
            Assert.False(node.CanGoToSource(VSOBJGOTOSRCTYPE.GS_DEFINITION));
        }

        [Fact]
        public void AFunctionsNavInfoOpensItsCallBrowserList()
        {
            var library = CachedLibrary();

            // The scope finds the function's node by its unique name and answers its nav info.
            var navInfo = ((AntlrLibrary)library).GetNodeByName("ExampleMath.Clamp").NavInfo;
            Assert.NotNull(navInfo);

            // The call browser hands it back in the criteria of a members list.
            IVsSimpleObjectList2 calls;
            Assert.Equal(VSConstants.S_OK, library.GetList2((uint)_LIB_LISTTYPE.LLT_MEMBERS, (uint)_LIB_LISTFLAGS.LLF_USESEARCHFILTER, new[]
            {
                new VSOBSEARCHCRITERIA2
                {
                    eSrchType = VSOBSEARCHTYPE.SO_ENTIREWORD,
                    grfOptions = (uint)_VSOBSEARCHOPTIONS2.VSOBSO_CALLSTO,
                    szName = "ExampleMath.Clamp",
                    pIVsNavInfo = navInfo
                }
            }, out calls));
            uint count;
            calls.GetItemCount(out count);
            Assert.Equal(1u, count);
            Assert.Equal(0, IndexOf(calls, "Clamp"));
        }

        [Fact]
        public void AFunctionOverridesItsNamesakeInABaseClassAndIsOverriddenByTheOneInADerivedClass()
        {
            var library = (AntlrLibrary)CachedLibrary("example/Src/ExampleGame/Classes/ExampleRound.uc", "example/Src/ExampleBroken/Classes/ExampleBrokenRound.uc");
            Assert.Equal(new[] { "ExampleRound.Start" }, library.GetNodeByName("ExampleBrokenRound.Start").Overrides.Select(node => node.FullName));
            Assert.Equal(new[] { "ExampleBrokenRound.Start" }, library.GetNodeByName("ExampleRound.Start").OverriddenBy.Select(node => node.FullName));
        }

        [Fact]
        public void LibraryListsTheReferencesOfAFunctionByItsName()
        {
            var library = CachedLibrary();

            // An exact, case-sensitive superset search by the full name is a find-references lookup.
            IVsSimpleObjectList2 references;
            Assert.Equal(VSConstants.S_OK, library.GetList2((uint)_LIB_LISTTYPE.LLT_MEMBERS, (uint)_LIB_LISTFLAGS.LLF_USESEARCHFILTER, new[]
            {
                new VSOBSEARCHCRITERIA2
                {
                    eSrchType = VSOBSEARCHTYPE.SO_ENTIREWORD,
                    grfOptions = 0x0002 | (uint)_VSOBSEARCHOPTIONS.VSOBSO_CASESENSITIVE,
                    szName = "ExampleMath.Clamp"
                }
            }, out references));

            uint count;
            references.GetItemCount(out count);
            var places = Enumerable.Range(0, (int)count).Select(i =>
            {
                string file;
                uint line;
                references.GetSourceContextWithOwnership((uint)i, out file, out line);
                return Path.GetFileName(file) + ":" + line;
            }).ToList();
            // The definition comes first; then every line of a referring file that holds the name.
            Assert.Equal("ExampleMath.uc:4", places[0]);
            Assert.Contains("ExampleScore.uc:7", places);
            string text;
            references.GetTextWithOwnership((uint)places.IndexOf("ExampleScore.uc:7"), VSTREETEXTOPTIONS.TTO_DEFAULT, out text);
            Assert.EndsWith("(8): Bonus = class'ExampleMath'.static.Clamp(Bonus + Amount, 0, Limit);", text);
        }
    }
}
