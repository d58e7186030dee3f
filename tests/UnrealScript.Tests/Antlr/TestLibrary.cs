/*
 * Builds a fixed object-browser tree for the library tests. CreateProjectNode answers any
 * hierarchy, null included, with a new TestProjectNode. That node holds two type nodes, Actor and
 * Pawn, whose function members are created through TestTypeNode.Add. The one call relation, Pawn's
 * TakeDamage called by Actor's Tick, is wired through the public Callers list and handed out by
 * CallsTo as CallBrowserNode wrappers. A member's FullName is its type's FullName, a dot and its
 * own DisplayText, which is what lets the tests look members up by dotted names such as
 * Actor.Tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio.Shell.Interop;

namespace UnrealScript.Tests.Antlr
{
    /// <summary>
    /// A library over a fixed tree, joined as a language's library joins it: its project node
    /// gives types, and the types give members.
    /// </summary>
    class TestLibrary : AntlrLibrary
    {
        public TestLibrary(AntlrLanguageService language) : base(language, Guid.NewGuid())
        {
            // Adds call-browser and find-all-references to whatever capabilities the base
            // constructor set; only the call-browser bit shows up in the library flags the enum
            // test checks.
            Capabilities |= LibraryCapabilities.CallBrowser | LibraryCapabilities.FindAllReferences;
        }

        /// <summary>
        /// The hierarchy is never read, which is why the tests can call AddProject(null) and still
        /// get the full Pkg tree.
        /// </summary>
        protected override LibraryProjectNode CreateProjectNode(IVsHierarchy projectHierarchy)
        {
            return new TestProjectNode(Language, this);
        }
    }

    class TestProjectNode : LibraryProjectNode
    {
        readonly AntlrLibraryNode[] _types;

        public TestProjectNode(AntlrLanguageService language, AntlrLibrary library) : base(language, null)
        {
            DisplayText = "Pkg";
            var actor = new TestTypeNode(language, library, "Actor");
            var pawn = new TestTypeNode(language, library, "Pawn");
            // Tick is kept so it can become TakeDamage's caller; touch is lower-case, so a
            // case-sensitive search for T leaves it out.
            var tick = actor.Add("Tick");
            actor.Add("touch");
            pawn.Add("TakeDamage").Callers.Add(tick);
            _types = new AntlrLibraryNode[] { actor, pawn };
        }

        public override IEnumerable<AntlrLibraryNode> Children { get { return _types; } }
    }

    class TestTypeNode : LibraryTypeNode
    {
        readonly AntlrLibrary _library;
        readonly List<AntlrLibraryNode> _members = new List<AntlrLibraryNode>();

        public TestTypeNode(AntlrLanguageService language, AntlrLibrary library, string name) : base(language, name)
        {
            _library = library;
        }

        public TestMemberNode Add(string name)
        {
            var member = new TestMemberNode(Language, this, name);
            _members.Add(member);
            return member;
        }

        public override IEnumerable<AntlrLibraryNode> Members { get { return _members; } }

        public override LibraryClassType? ClassType { get { return LibraryClassType.Class; } }

        public override IVsNavInfo NavInfo
        {
            get
            {
                // The same node list is passed as both arguments of LibraryNavInfo with Classes as
                // its type, and the search test reads that type back through GetSymbolType.
                var nodes = new List<IVsNavInfoNode> { new SimpleNavInfoNode(string.Empty, LibraryListType.PhysicalContainers), new SimpleNavInfoNode(FullName, LibraryListType.None) };
                return new LibraryNavInfo(_library, LibraryListType.Classes, nodes, nodes);
            }
        }
    }

    class TestMemberNode : LibraryMemberNode
    {
        readonly TestTypeNode _type;
        /// <summary>
        /// Public and mutable so TestProjectNode can wire callers after construction; an empty list
        /// yields an empty CallsTo.
        /// </summary>
        public readonly List<AntlrLibraryNode> Callers = new List<AntlrLibraryNode>();

        public TestMemberNode(AntlrLanguageService language, TestTypeNode type, string name) : base(language, name)
        {
            _type = type;
        }

        /// <summary>
        /// For Tick under a type whose FullName is Actor this gives Actor.Tick, the name
        /// GetNodeByName is called with.
        /// </summary>
        public override string FullName { get { return _type.FullName + "." + DisplayText; } }

        public override LibraryMemberType? MemberType { get { return LibraryMemberType.Function; } }

        public override bool SupportsCallsTo { get { return true; } }

        /// <summary>
        /// Select runs lazily, so every read of CallsTo builds fresh CallBrowserNode wrappers
        /// around the same caller nodes.
        /// </summary>
        public override IEnumerable<AntlrLibraryNode> CallsTo { get { return Callers.Select(caller => new CallBrowserNode(Language, caller)); } }
    }
}
