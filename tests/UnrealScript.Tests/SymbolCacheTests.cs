/*
 * Checks the cache of classes, members and locations that the pre-parse builds, against two sample
 * classes where CacheDerived extends CacheBase. PreParse sends one file's text through the same
 * lexer-and-parser path that UcGrammarParserTests uses, and fails on any error that is not a
 * warning. PreParseBoth parses the derived file before its base. The cache is static and shared,
 * so each test parses the files it needs, and the loop test removes its two files in a finally
 * block. Locations are compared with zero-based indices of source lines found by text search.
 */
using System;
using System.IO;
using System.Linq;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using Xunit;
using static UnrealScript.Tests.TestPaths;

namespace UnrealScript.Tests
{
    /// <summary>
    /// UcGrammarWalker filling UcCache, reached as the language service's pre-parse runs it:
    /// UcGrammarLexer, the doc-comment token stream, UcGrammarParser.PreParse. The language
    /// service's own PreParse(path) starts behind the licence check, and its constructor and the
    /// preprocessor ask VSServices (WPF, not here), so the test begins behind them as
    /// UcGrammarParserTests does: the service gets the built-in keyword sets and the doc-comment
    /// stream reads the lexer directly. Completion inside a function asks VSServices too, so the
    /// "self." list is taken from the self node that completion offers there.
    /// </summary>
    public class SymbolCacheTests
    {
        /// <summary>
        /// Both paths resolve from this source file's folder to the repository's
        /// tests/Cache/CacheTest/Classes.
        /// </summary>
        static readonly string BasePath = RepoPath("tests/Cache/CacheTest/Classes/CacheBase.uc");
        static readonly string DerivedPath = RepoPath("tests/Cache/CacheTest/Classes/CacheDerived.uc");

        static void PreParse(string path, string text)
        {
            // The service with the built-in keyword sets, made as UcGrammarParserTests makes it.
            var errors = UcGrammarParserTests.PreParse(UcGrammarParserTests.Language(), path, text);
            // Warnings are allowed. Each error is shown as "line: message", so a failing assert
            // names it.
            Assert.Empty(errors.SortedErrorList().Where(e => !e.isWarn).Select(e => e.line + ": " + e.message));
        }

        static void PreParseBoth()
        {
            // The derived class first: its base is then a placeholder until the base file comes.
            PreParse(DerivedPath, File.ReadAllText(DerivedPath));
            PreParse(BasePath, File.ReadAllText(BasePath));
        }

        static int LineOf(string path, string text)
        {
            // Returns the zero-based index of the first line containing the text, or -1 if there
            // is none. Cache line numbers are compared with it directly, so they are zero-based
            // too.
            return Array.FindIndex(File.ReadAllLines(path), line => line.Contains(text));
        }

        static T Member<T>(UcCachedType type, string name) where T : UcCachedElementBase
        {
            // A member of a kind other than T casts to null and fails the assert.
            var member = type.FindMember(name, StringComparison.OrdinalIgnoreCase, false) as T;
            Assert.NotNull(member);
            return member;
        }

        [Fact]
        public void TwoRelatedFilesAreCachedWithTheirMembersAndLocations()
        {
            PreParseBoth();

            var cacheBase = UcCache.ResolveType("CacheBase") as UcCachedClass;
            var derived = UcCache.ResolveType("CacheDerived") as UcCachedClass;
            Assert.NotNull(cacheBase);
            Assert.NotNull(derived);
            // The derived class, parsed first, now points at the same object that the base file's
            // parse produced.
            Assert.Same(cacheBase, derived.BaseType);
            // The package matches the folder above Classes in the file's path.
            Assert.Equal("CacheTest", derived.Package);
            Assert.Equal("A base class for the symbol cache test.", cacheBase.Description);
            Assert.Equal(LineOf(BasePath, "class CacheBase"), cacheBase.Location.Seek.iStartLine);

            var speed = Member<UcCachedVar>(cacheBase, "Speed");
            Assert.Equal("float", speed.ReturnTypeText);
            Assert.Equal(BasePath, speed.Location.FileName);
            Assert.Equal(LineOf(BasePath, "var float Speed"), speed.Location.Seek.iStartLine);
            Assert.Equal("array<CacheEntry>", Member<UcCachedVar>(cacheBase, "Entries").ReturnTypeText);

            var addEntry = Member<UcCachedMethod>(cacheBase, "AddEntry");
            Assert.Equal("int", addEntry.ReturnTypeText);
            Assert.Equal(new[] { "Label", "Count" }, addEntry.Parameters.Select(p => p.Name));
            Assert.Equal(UcCachedMember.MemberFlags.Optional, ((UcCachedVar)addEntry.Parameters[1]).Flags);
            Assert.Equal(LineOf(BasePath, "function int AddEntry"), addEntry.Location.Span.iStartLine);
            // The method's span ends one line after the line of its return statement, hence the
            // minus one.
            Assert.Equal(LineOf(BasePath, "return Entries.AddItem"), addEntry.Location.Span.iEndLine - 1);

            var idle = Member<UcCachedState>(cacheBase, "Idle");
            // BeginState inside the state is cached as a method flagged Event.
            Assert.Equal(UcCachedMember.MemberFlags.Event, Member<UcCachedMethod>(idle, "BeginState").Flags);
            Assert.Equal(LineOf(BasePath, "state Idle"), idle.Location.Span.iStartLine);

            var entry = Member<UcCachedStruct>(cacheBase, "CacheEntry");
            // A struct declared inside a class also resolves as a type by its name alone.
            Assert.Same(entry, UcCache.ResolveType("CacheEntry"));
            Assert.Equal(new[] { "Count", "Label" }, entry.Members.Select(m => m.Name));

            var mode = Member<UcCachedEnum>(cacheBase, "ECacheMode");
            // Enum members hold their ordinal as text, starting at "0".
            Assert.Equal(new[] { "0", "1" }, mode.Members.Cast<UcCachedEnumMember>().Select(m => m.Value));
            Assert.Equal(LineOf(BasePath, "CM_On"), mode.Members[1].Location.Seek.iStartLine);
            Assert.Equal("8", Member<UcCachedConst>(cacheBase, "MAX_COUNT").Value);

            // The class comes first among the file's scopes, then its parts in the order of the file.
            Assert.Equal(new[] { "CacheDerived", "Mode", "Reset", "Busy", "Reset" }, UcCache.GetScopesForFile(DerivedPath).Select(s => s.Name));
            // Referencing files are recorded by the hash code of their lowercased path, so the
            // derived file's hash must appear for Speed.
            Assert.Contains(DerivedPath.ToLowerInvariant().GetHashCode(), UcCache.GetFilesThatReference("Speed"));
        }

        [Fact]
        public void SelfInTheDerivedClassListsInheritedMembers()
        {
            PreParseBoth();
            var derived = UcCache.ResolveType("CacheDerived");

            // The self node is built from the derived class's Reset, the scope completion would
            // have inside that function. Passing "." lists what may follow "self.".
            var self = UcScopeKeywordNode.CreateSelfNode(Member<UcCachedMethod>(derived, "Reset"));
            var names = self.GetDeclarations(".").Select(d => d.DisplayText).ToList();

            Assert.Contains("Mode", names);
            Assert.Contains("Speed", names);
            // A method's display text holds more than its name, so only the start is matched.
            Assert.Contains(names, name => name.StartsWith("AddEntry"));
            // The base's private variable is not inherited, neither after "self." nor in scope.
            Assert.DoesNotContain("SecretCode", names);
            Assert.DoesNotContain("SecretCode", UcType.FromCache(derived).GetScopedDeclarations(0, 0).Select(d => d.DisplayText));
        }

        [Fact]
        public void ClassesThatExtendEachOtherLookUpTheirMembers()
        {
            // The two classes extend each other. Lookup must still return both for a member
            // declared in one of them and for a name in neither.
            string first = RepoPath("tests/Cache/CacheTest/Classes/LoopFirst.uc"), second = RepoPath("tests/Cache/CacheTest/Classes/LoopSecond.uc");
            try
            {
                PreParse(first, "class LoopFirst extends LoopSecond;\nvar int Own;\n");
                PreParse(second, "class LoopSecond extends LoopFirst;\n");

                var loop = UcCache.ResolveType("LoopFirst");
                Assert.Same(UcCache.ResolveType("LoopSecond"), loop.BaseType);
                Assert.NotNull(loop.FindMember("Own", StringComparison.OrdinalIgnoreCase, true));
                Assert.Null(loop.FindMember("Missing", StringComparison.OrdinalIgnoreCase, true));
            }
            finally
            {
                // Their text is given inline; removing them keeps the cycle out of the shared
                // cache for later tests.
                UcCache.RemoveFile(first);
                UcCache.RemoveFile(second);
            }
        }

        [Fact]
        public void ReparsingAChangedFileReplacesItsEntries()
        {
            PreParseBoth();

            // Renaming Speed to Velocity throughout the base text and parsing again must replace
            // the file's entries. The derived class keeps the same base object, and the file still
            // has exactly one class scope.
            PreParse(BasePath, File.ReadAllText(BasePath).Replace("Speed", "Velocity"));

            var cacheBase = UcCache.ResolveType("CacheBase");
            Assert.Null(cacheBase.FindMember("Speed", StringComparison.OrdinalIgnoreCase));
            Assert.NotNull(cacheBase.FindMember("Velocity", StringComparison.OrdinalIgnoreCase));
            Assert.Same(cacheBase, UcCache.ResolveType("CacheDerived").BaseType);
            Assert.Single(UcCache.GetScopesForFile(BasePath).OfType<UcCachedClass>());
        }

        [Fact]
        public void AClassNotNamedAsItsFileLeavesNothingOfTheFile()
        {
            PreParseBoth();

            // Once the class name no longer matches the file name, nothing of the file is cached:
            // CacheBase is left only as an unresolved placeholder, and Renamed is not cached.
            PreParse(BasePath, File.ReadAllText(BasePath).Replace("class CacheBase", "class Renamed"));

            Assert.Empty(UcCache.GetScopesForFile(BasePath));
            Assert.False(UcCache.ResolveType("CacheBase").IsResolved);
            Assert.Null(UcCache.ResolveType("Renamed"));
        }
    }
}
