/*
 * Exercises the Antlr language package against test doubles. A TestLanguageService sited on fake
 * Services parses small texts through ParseRequest objects whose Sink subclass records errors,
 * hidden regions and brace pairs. The brace-highlighting and dropdown checks read what a full
 * Check parse stored on the source, so those tests run that parse first. Further tests cover the
 * token walker, completion declarations, colorable items and the open-file filter, project opening
 * against a fake hierarchy, solution and object manager, and the object-browser library built by
 * TestLibrary, queried through GetList2 with different search criteria.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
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
            /// <summary>
            /// Holds message, span and severity of each AddError call in call order; the path and
            /// task category are dropped.
            /// </summary>
            public readonly List<Tuple<string, TextSpan, Severity>> Errors = new List<Tuple<string, TextSpan, Severity>>();
            public readonly List<NewHiddenRegion> Regions = new List<NewHiddenRegion>();
            /// <summary>
            /// Each entry is a two-element array: the span of one brace and the end context it
            /// matches.
            /// </summary>
            public readonly List<TextSpan[]> Pairs = new List<TextSpan[]>();

            /// <summary>
            /// The reason and caret position are forwarded so the sink belongs to the request built
            /// around it.
            /// </summary>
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
            // Replaces the preferences with a fresh LanguagePreferences keyed by the service GUID
            // and name; it must follow SetSite because it reads service.Site.
            service.Preferences = new LanguagePreferences(service.Site, typeof(TestLanguageService).GUID, service.Name);
            return service;
        }

        static ParseRequest Request(string text, ParseReason reason, IVsTextView view, int line = 0, int col = 0)
        {
            // A new Sink per request keeps the recordings of separate parses apart; the tests cast
            // request.Sink back to Sink to read them.
            return new ParseRequest(line, col, new TokenInfo(), text, "a.t", reason, view, new Sink(reason, line, col), false);
        }

        [Fact]
        public void ParseRequestPutsErrorsIntoTheSinkAndTypesMembersRegionsAndBracesIntoTheSource()
        {
            var service = NewService();
            var buffer = new TextBuffer(Text);
            // The parse stores its types and members on this source object, so the same instance
            // is checked after ParseSource.
            var source = (AntlrSource)service.GetOrCreateSource(buffer.Buffer);
            var request = Request(Text, ParseReason.Check, buffer.View);

            Assert.IsType<AntlrAuthoringScope>(service.ParseSource(request));

            var sink = (Sink)request.Sink;
            // Errors keep the order AddError was called in; lines are zero-based, so 2 is the g
            // line that lacks its ';'.
            Assert.Equal(new[] { 2, 4, 5 }, sink.Errors.Select(e => e.Item2.iStartLine));
            Assert.Equal(new[] { "Error", "Warning", "Error" }, sink.Errors.Select(e => e.Item3.ToString()));
            Assert.Equal("Expected ';'", sink.Errors[0].Item1);
            Assert.Equal(new[] { "A", "B" }, source.Types.Select(t => t.Name));
            // Members lists only f, although A also contains g, the line that raised Expected ';'.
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
            // Both indexes start at -1 and are set through ref by OnSynchronizeDropdowns.
            int type = -1, member = -1;

            Assert.True(bars.OnSynchronizeDropdowns(service, buffer.View, 1, 3, types, members, ref type, ref member));
            Assert.Equal(new[] { "A", "B" }, types.Cast<DropDownMember>().Select(t => t.Label));
            Assert.Equal(0, type);
            Assert.Equal("f", ((DropDownMember)members[member]).Label);
            // The member under the caret is drawn in plain font.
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

            // With comment skipping off, MovePrevious from f stops at "// c"; turning whitespace
            // skipping off as well then exposes the single space between '{' and the comment.
            walker.IgnoreComments = false;
            Assert.True(walker.MovePrevious());
            Assert.Equal("// c", walker.CurrentText);
            walker.IgnoreWhitespace = false;
            Assert.True(walker.MovePrevious());
            Assert.Equal(" ", walker.CurrentText);

            // Between tokens there is no current one; a move goes to the nearest on that side.
            var start = new TokenInfoWalker(source, 1, (TokenInfo)null);
            // A walker built with a null token sits between tokens, so it has no current token.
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
            // The entry with no display text is dropped, so three remain, in the order Alpha,
            // beta, gamma.
            var declarations = new AntlrDeclarations(new IDeclaration[]
            {
                new AntlrDeclaration { DisplayText = "beta", Glyph = IconImageIndex.Method },
                new AntlrDeclaration { DisplayText = "", InsertText = "hidden" },
                new AntlrDeclaration { DisplayText = "Alpha", InsertText = "Alpha()", Glyph = IconImageIndex.FieldPublic, Description = "the first" },
                new KeywordDeclaration("gamma")
            });

            Assert.Equal(3, declarations.GetCount());
            Assert.Equal(new[] { "Alpha", "beta", "gamma" }, Enumerable.Range(0, 3).Select(declarations.GetDisplayText));
            // GetName gives the InsertText where one was set, Alpha() here, and otherwise the
            // display text, as for beta and gamma.
            Assert.Equal(new[] { "Alpha()", "beta", "gamma" }, Enumerable.Range(0, 3).Select(declarations.GetName));
            // Glyphs follow the sorted order; the keyword declaration gets IconImageIndex.Keyword
            // without one being set.
            Assert.Equal(new[] { (int)IconImageIndex.FieldPublic, (int)IconImageIndex.Method, (int)IconImageIndex.Keyword }, Enumerable.Range(0, 3).Select(declarations.GetGlyph));
            // Index 0 is Alpha after sorting, so its description comes back.
            Assert.Equal("the first", declarations.GetDescription(0));
        }

        [Fact]
        public void ConfigurationColorsFollowTheStandardItemsAndFileFormatsMakeTheDialogFilter()
        {
            // Left unsited: item counts, colorable items and the filter list are read without any
            // services.
            var service = new TestLanguageService();
            int count;
            IVsColorableItem item;
            string name;

            service.GetItemCount(out count);
            Assert.Equal(6, count);
            // The test configuration's type color is token color 6, the same index at which
            // GetColorableItem returns Test Type, while index 2 is the Comment item.
            Assert.Equal((TokenColor)6, ((TestConfiguration)service.Configuration).TypeColor);
            service.GetColorableItem(6, out item);
            item.GetDisplayName(out name);
            Assert.Equal("Test Type", name);
            service.GetColorableItem(2, out item);
            item.GetDisplayName(out name);
            Assert.Equal("Comment", name);
            // The filter is description and pattern pairs, each line ended by '\n': one pair for
            // the .t and .ti files and one for all files.
            Assert.Equal("Test Files (.t;.ti)\n*.t;*.ti\nAll Files (.*)\n*.*\n", service.GetFormatFilterList());
            // Apart from the dialog filter: a frozen copy of a fresh PreprocessorState reports
            // IsFrozen.
            Assert.True(new PreprocessorState().GetAsFrozen().IsFrozen);
        }

        [Fact]
        public void OpeningAProjectPreParsesItsFilesAndHandsItToTheRegisteredLibrary()
        {
            var services = new Services();
            var registered = new List<object>();
            var objectManager = services.Fakes[typeof(SVsObjectManager)] = new Fake(typeof(IVsObjectManager2));
            // Handlers answer interface calls by name with the call's arguments as an array;
            // writing a[1] fills the out cookie, 7 here and 3 for the solution advise.
            objectManager.Handlers["RegisterSimpleLibrary"] = a => { registered.Add(a[0]); a[1] = 7u; return VSConstants.S_OK; };
            var advised = new List<object>();
            services.Fakes[typeof(SVsSolution)] = new Fake(typeof(IVsSolution));
            services.Fakes[typeof(SVsSolution)].Handlers["AdviseSolutionEvents"] = a => { advised.Add(a[0]); a[1] = 3u; return VSConstants.S_OK; };
            var service = new TestLanguageService();
            service.SetSite(services);
            // Visual Studio initializes the service for each code window it opens.
            service.Initialize();
            // The second Initialize must neither advise nor register again, so each list holds
            // exactly one entry.
            service.Initialize();
            Assert.Equal(new object[] { service }, advised);
            Assert.Equal(new object[] { service.LibraryManager.Library }, registered);
            // A directory named by a new GUID keeps these files apart from anything else in the
            // temp path.
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString());
            System.IO.Directory.CreateDirectory(dir);
            var files = new[] { System.IO.Path.Combine(dir, "a.t"), System.IO.Path.Combine(dir, "b.txt") };
            System.IO.File.WriteAllText(files[0], "type P { q; }");
            System.IO.File.WriteAllText(files[1], "type X { }");
            // The project's root holds the two files, as items 1 and 2.
            var hierarchy = new Fake(typeof(IVsHierarchy));
            // Only FirstChild and NextSibling are answered, giving root -> 1 -> 2 -> NIL; any
            // other property returns S_OK with its out slot left as it was.
            hierarchy.Handlers["GetProperty"] = a =>
            {
                uint item = (uint)a[0];
                int property = (int)a[1];
                if (property == (int)__VSHPROPID.VSHPROPID_FirstChild)
                    a[2] = item == VSConstants.VSITEMID_ROOT ? 1u : VSConstants.VSITEMID_NIL;
                else if (property == (int)__VSHPROPID.VSHPROPID_NextSibling)
                    a[2] = item == 1u ? 2u : VSConstants.VSITEMID_NIL;
                return VSConstants.S_OK;
            };
            // Ids 1 and 2 map to a.t and b.txt; any id above 2, the root id included, has no
            // canonical name.
            hierarchy.Handlers["GetCanonicalName"] = a => { a[1] = (uint)a[0] <= 2u ? files[(int)(uint)a[0] - 1] : null; return VSConstants.S_OK; };

            service.OnAfterOpenProject(Fake.Of<IVsHierarchy>(hierarchy), 1);

            // Opening the project adds one project node under the library root.
            Assert.Equal(1, service.LibraryManager.Library.RootNode.Children.Count());
            string[] types = null;
            // Pre-parsing does not finish within the call, so this polls up to 100 times at 50 ms,
            // about five seconds, for a.t's entry.
            for (int i = 0; i < 100 && !TestParser.PreParsed.TryGetValue(files[0], out types); i++)
                System.Threading.Thread.Sleep(50);
            Assert.Equal(new[] { "P" }, types);
            // b.txt has neither the .t nor the .ti extension and gets no pre-parse entry.
            Assert.False(TestParser.PreParsed.ContainsKey(files[1]));
            System.IO.Directory.Delete(dir, true);
        }

        /// <summary>
        /// Fails the test unless GetList2 returns S_OK; the criteria go in the one-element array
        /// the interface takes.
        /// </summary>
        static IVsSimpleObjectList2 GetList(IVsSimpleLibrary2 library, _LIB_LISTTYPE type, _LIB_LISTFLAGS flags, VSOBSEARCHCRITERIA2 criteria)
        {
            IVsSimpleObjectList2 list;
            Assert.Equal(VSConstants.S_OK, library.GetList2((uint)type, (uint)flags, new[] { criteria }, out list));
            return list;
        }

        /// <summary>
        /// Reads the default text of items 0 to count-1, in list order.
        /// </summary>
        static string[] Texts(IVsSimpleObjectList2 list)
        {
            uint count;
            list.GetItemCount(out count);
            return Enumerable.Range(0, (int)count).Select(i =>
            {
                string text;
                list.GetTextWithOwnership((uint)i, VSTREETEXTOPTIONS.TTO_DEFAULT, out text);
                return text;
            }).ToArray();
        }

        [Fact]
        public void LibrarySearchFiltersClassesBySubstringAndCaseAndGivesTheirCategoriesAndNavigation()
        {
            var library = new TestLibrary(new TestLanguageService());
            // A null hierarchy works because TestLibrary builds its fixed tree regardless.
            library.AddProject(null);
            var search = new VSOBSEARCHCRITERIA2 { eSrchType = VSOBSEARCHTYPE.SO_SUBSTRING, szName = "aw" };

            var classes = GetList(library, _LIB_LISTTYPE.LLT_CLASSES, _LIB_LISTFLAGS.LLF_USESEARCHFILTER, search);
            // Substring aw matches Pawn but not Actor.
            Assert.Equal(new[] { "Pawn" }, Texts(classes));
            uint field;
            Assert.Equal(VSConstants.S_OK, classes.GetCategoryField2(0, (int)LIB_CATEGORY.LC_CLASSTYPE, out field));
            Assert.Equal((uint)_LIBCAT_CLASSTYPE.LCCT_CLASS, field);
            classes.GetCategoryField2(0, (int)LIB_CATEGORY.LC_LISTTYPE, out field);
            // A class's list-type category names the list its children form, here members.
            Assert.Equal((uint)_LIB_LISTTYPE.LLT_MEMBERS, field);
            IVsNavInfo navInfo;
            Assert.Equal(VSConstants.S_OK, classes.GetNavInfo(0, out navInfo));
            uint symbolType;
            navInfo.GetSymbolType(out symbolType);
            Assert.Equal((uint)_LIB_LISTTYPE.LLT_CLASSES, symbolType);
            // Child 0 of the root is the Pkg project and its child 1 is Pawn, the second type;
            // lookup by name yields the very same node.
            Assert.Same(library.RootNode.GetChild(0).GetChild(1), library.GetNodeByName("Pawn"));

            search.szName = "T";
            // Without a case option T matches Tick, touch and TakeDamage in tree order; with
            // VSOBSO_CASESENSITIVE touch drops out, and the prefix search for t then matches only
            // touch.
            Assert.Equal(new[] { "Tick", "touch", "TakeDamage" }, Texts(GetList(library, _LIB_LISTTYPE.LLT_MEMBERS, _LIB_LISTFLAGS.LLF_USESEARCHFILTER, search)));
            search.grfOptions = (uint)_VSOBSEARCHOPTIONS.VSOBSO_CASESENSITIVE;
            Assert.Equal(new[] { "Tick", "TakeDamage" }, Texts(GetList(library, _LIB_LISTTYPE.LLT_MEMBERS, _LIB_LISTFLAGS.LLF_USESEARCHFILTER, search)));
            search.eSrchType = VSOBSEARCHTYPE.SO_PRESTRING;
            search.szName = "t";
            Assert.Equal(new[] { "touch" }, Texts(GetList(library, _LIB_LISTTYPE.LLT_MEMBERS, _LIB_LISTFLAGS.LLF_USESEARCHFILTER, search)));

            // Without the search filter the whole tree comes back, projects first.
            Assert.Equal(new[] { "Pkg" }, Texts(GetList(library, _LIB_LISTTYPE.LLT_CLASSES, 0, search)));
        }

        [Fact]
        public void LibraryListsFindReferencesResultsAndCallers()
        {
            var library = new TestLibrary(new TestLanguageService());
            library.AddProject(null);
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllLines(file, new[] { "one", "  Tick();" });
            var member = library.GetNodeByName("Actor.Tick");
            library.SetFindReferencesResults(new[] { new LibraryReferenceNode(library.Language, member, file, 1) { ValidReference = true } });

            // dwCustom set to FindReferencesResults returns the stored results rather than running
            // a name search.
            var references = GetList(library, _LIB_LISTTYPE.LLT_MEMBERS, _LIB_LISTFLAGS.LLF_USESEARCHFILTER, new VSOBSEARCHCRITERIA2 { dwCustom = AntlrLibrary.FindReferencesResults });
            // The text shows the line one-based, (2), followed by the line trimmed of its leading
            // spaces, while the source context gives back the zero-based 1.
            Assert.Equal(new[] { file + "(2): Tick();" }, Texts(references));
            string fileName;
            uint line;
            Assert.Equal(VSConstants.S_OK, references.GetSourceContextWithOwnership(0, out fileName, out line));
            Assert.Equal(1u, line);
            System.IO.File.Delete(file);

            // VSOBSO_CALLSTO together with a members NavInfo for Pawn.TakeDamage asks for a call
            // tree rooted at that member.
            var calls = new VSOBSEARCHCRITERIA2
            {
                grfOptions = (uint)_VSOBSEARCHOPTIONS2.VSOBSO_CALLSTO,
                szName = "Pawn.TakeDamage",
                pIVsNavInfo = new LibraryNavInfo(library, LibraryListType.Members, new IVsNavInfoNode[] { new SimpleNavInfoNode("Pawn.TakeDamage", LibraryListType.Members) }, null)
            };
            var root = GetList(library, _LIB_LISTTYPE.LLT_MEMBERS, _LIB_LISTFLAGS.LLF_USESEARCHFILTER, calls);
            Assert.Equal(new[] { "TakeDamage" }, Texts(root));
            IVsSimpleObjectList2 callers;
            // Expanding item 0 with the same criteria lists its callers, here Tick, which reach
            // the list through the CallBrowserNode wrappers from CallsTo.
            Assert.Equal(VSConstants.S_OK, root.GetList2(0, (uint)_LIB_LISTTYPE.LLT_MEMBERS, 0, new[] { calls }, out callers));
            Assert.Equal(new[] { "Tick" }, Texts(callers));
        }

        [Fact]
        public void LibraryEnumsCarryTheInteropValuesAndOwnCapabilitiesStayOutOfTheLibraryFlags()
        {
            // Each library enum must carry the interop value exactly, because values are cast
            // straight across.
            Assert.Equal((int)_LIB_LISTTYPE.LLT_PHYSICALCONTAINERS, (int)LibraryListType.PhysicalContainers);
            Assert.Equal((int)_LIB_CATEGORY2.LC_SEARCHMATCHTYPE, (int)LibraryCategory.SearchMatchType);
            Assert.Equal((int)_LIBCAT_MEMBERTYPE.LCMT_ENUMITEM, (int)LibraryMemberType.EnumMember);
            Assert.Equal((int)_LIBCAT_SEARCHMATCHTYPE.LSMT_SUBSTRING, (int)LibrarySearchMatchType.Substring);
            Assert.Equal((int)VSTREETEXTOPTIONS.TTO_SEARCHTEXT, (int)TreeTextOptions.SearchText);
            Assert.Equal(0, (int)IconImageIndex.ClassPublic);
            Assert.Equal(208, (int)IconImageIndex.Reference);

            IVsSimpleLibrary2 library = new TestLibrary(new TestLanguageService());
            uint flags;
            library.GetLibFlags2(out flags);
            // FindAllReferences, added in TestLibrary's constructor, has no bit here; CallBrowser
            // shows as LF_SUPPORTSCALLBROWSER next to LF_PROJECT and LF_SUPPORTSALWAYSUPDATE.
            Assert.Equal((uint)(_LIB_FLAGS2.LF_SUPPORTSALWAYSUPDATE | _LIB_FLAGS2.LF_SUPPORTSCALLBROWSER) | (uint)_LIB_FLAGS.LF_PROJECT, flags);
        }
    }
}
