/*
 * Wraps one cached UnrealScript type (class, struct, enum or state) as a library tree node. The
 * node stores only the type's cache id, and most properties look the type up in UcCache again on
 * each read, so they reflect cache updates. The hierarchy-view flag switches the node between two
 * modes: a flat mode that lists base and derived types, and a class-hierarchy mode that shows
 * subclasses as nested children. Members combine the type's own members with its non-private
 * inherited ones, deduplicated by name. Navigation info is built lazily from the type's unique
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class UcLibraryTypeNode : LibraryTypeNode
    {
        /// <summary>
        /// Built on the first NavInfo read and reused afterwards; it is not rebuilt when the cache
        /// revision changes.
        /// </summary>
        IVsNavInfo _navInfo;

        internal UcLibraryTypeNode(AntlrLanguageService languageService, UcCachedType cachedElement)
            : this(languageService, cachedElement, false)
        {
        }

        /// <summary>
        /// When hierarchyView is true, the node sits under the class-hierarchy container. It then
        /// hides base types and shows its direct subclasses as nested types instead of derived
        /// types.
        /// </summary>
        internal UcLibraryTypeNode(AntlrLanguageService languageService, UcCachedType cachedElement, bool hierarchyView)
            : base(languageService, GetDisplayName(cachedElement))
        {
            // Only the id is stored; the properties below resolve it through UcCache each time,
            // and several of them handle the lookup returning null.
            CachedTypeId = cachedElement.UniqueId;
            Location = new CodeElementLocation
            {
                DefinitionLocation = cachedElement.Location
            };

            // The glyph is chosen by runtime type; states get the generic type icon, and any other
            // cached kind gets the error icon.
            if (cachedElement is UcCachedClass)
            {
                Glyph = IconImageIndex.Class;
            }
            else if (cachedElement is UcCachedEnum)
            {
                Glyph = IconImageIndex.Enum;
            }
            else if (cachedElement is UcCachedStruct)
            {
                Glyph = IconImageIndex.Struct;
            }
            else if (cachedElement is UcCachedState)
            {
                Glyph = IconImageIndex.Type;
            }
            else
            {
                Glyph = IconImageIndex.Error;
            }

            // The expanded glyph equals the collapsed one, so opening the node keeps its icon.
            ExpandedGlyph = Glyph;

            HierarchyView = hierarchyView;
        }

        public bool HierarchyView
        {
            get;
            private set;
        }

        int CachedTypeId
        {
            get;
            set;
        }

        UcCachedType CachedType
        {
            get
            {
                return UcCache.GetType(CachedTypeId);
            }
        }

        public UcType Type
        {
            get
            {
                return UcType.FromCache(UcCache.GetType(CachedTypeId));
            }
        }

        public override bool SupportsPropertyBrowsing
        {
            get
            {
                return true;
            }
        }

        public override object PropertyBrowseObject
        {
            get
            {
                UcCachedType cachedType = CachedType;
                // Each cached kind gets its own properties object; a missing or unrecognised type
                // falls back to TypeNodeProperties.
                if (cachedType as UcCachedClass != null)
                    return new ClassNodeProperties(this);
                else if (cachedType as UcCachedStruct != null)
                    return new StructNodeProperties(this);
                else if (cachedType as UcCachedEnum != null)
                    return new EnumNodeProperties(this);
                else if (cachedType as UcCachedState != null)
                    return new StateNodeProperties(this);
                else
                    return new TypeNodeProperties(this);
            }
        }

        public override bool? Expandable
        {
            get
            {
                // Members do not count toward expandability. In hierarchy view only the subclasses
                // count, because BaseTypes and DerivedTypes are both empty there; in flat view the
                // base and derived types count.
                return (BaseTypes.Concat(DerivedTypes).Concat(NestedTypes).Any());
            }
        }

        public override IVsNavInfo NavInfo
        {
            get
            {
                if (_navInfo == null)
                {
                    List<IVsNavInfoNode> result = new List<IVsNavInfoNode>();
                    string separator = Language.LibraryManager.Library.SeparatorString;
                    // The unique name is split at the library separator, with empty pieces
                    // dropped. For example, with separator "." the name "Engine.Actor" gives
                    // "Engine" and "Actor".
                    string[] parts = UniqueName.Split(new string[] { separator },
                        StringSplitOptions.RemoveEmptyEntries);

                    // The path starts with an unnamed physical-containers step, which
                    // UcLibraryRootNode.LocateNavInfoNode resolves to its first project.
                    result.Add(new SimpleNavInfoNode(string.Empty, LibraryListType.PhysicalContainers));
                    if (HierarchyView)
                    {
                        result.Add(new SimpleNavInfoNode(HierarchyViewContainerNode.ClassHierarchyNodeName, LibraryListType.Hierarchy));
                    }

                    // Each further step holds the cumulative prefix of the name, e.g. "Engine"
                    // then "Engine.Actor", giving one step per name part.
                    for (int i = 0; i < parts.Length; i++)
                    {
                        result.Add(new SimpleNavInfoNode(string.Join(separator, parts.Take(i + 1).ToArray()),
                            LibraryListType.None));
                    }

                    // The same step list is passed for both node lists, and an unset ListType
                    // falls back to None.
                    _navInfo = new LibraryNavInfo(Language.LibraryManager.Library,
                        ListType ?? LibraryListType.None,
                        result,
                        result);
                }

                return _navInfo;
            }
        }

        public override IEnumerable<AntlrLibraryNode> BaseTypes
        {
            get
            {
                // Under the hierarchy container a parent is shown by nesting, so no base type is
                // listed.
                if (HierarchyView)
                    yield break;

                var type = UcCache.GetType(CachedTypeId);
                if (type != null)
                {
                    // A cached type has at most one base, so this yields zero or one node in flat
                    // mode.
                    UcCachedType baseType = type.BaseType;
                    if (baseType != null)
                        yield return new UcLibraryTypeNode(Language, baseType);
                }
            }
        }

        public override IEnumerable<AntlrLibraryNode> DerivedTypes
        {
            get
            {
                if (HierarchyView)
                    return Enumerable.Empty<AntlrLibraryNode>();

                return GetDerivedTypeNodes();
            }
        }

        public override IEnumerable<AntlrLibraryNode> NestedTypes
        {
            get
            {
                if (!HierarchyView)
                    return Enumerable.Empty<AntlrLibraryNode>();

                return GetDerivedTypeNodes();
            }
        }

        public override System.Collections.Generic.IEnumerable<AntlrLibraryNode> Decendants
        {
            get
            {
                var type = UcCache.GetType(CachedTypeId);
				if (type == null)
					return Enumerable.Empty<AntlrLibraryNode>();

                // Only the type's own members are listed, unlike Members, which also adds
                // inherited ones.
                return (from member in type.Members.OfType<UcCachedMember>()
                        select new UcLibraryMemberNode(Language, member));
            }
        }

        public override uint UpdateCount
        {
            get
            {
                return (uint)UcCache.Revision;
            }
        }

        public override IEnumerable<AntlrLibraryNode> Members
        {
            get
            {
                var cachedType = UcCache.GetType(CachedTypeId);
                if (cachedType == null)
                    return Enumerable.Empty<AntlrLibraryNode>();

                IEnumerable<AntlrLibraryNode> typeMembers = from member in cachedType.Members.OfType<UcCachedMember>()
                                                            select new UcLibraryMemberNode(Language, member);

                IEnumerable<AntlrLibraryNode> inheritedMembers = from member in cachedType.InheritedMembers.OfType<UcCachedMember>()
                                                                 where (member.MemberAccess != IconImageIndex.Private)
                                                                 select new UcLibraryInheritedMemberNode(Language, member);

                // Own members come first, so Distinct keeps them over inherited members with the
                // same case-insensitive name. For example, an own "Tick" and an inherited "tick"
                // leave only the own node. Two own members with equal names also collapse to one.
                return typeMembers.Concat(inheritedMembers).Distinct(MemberNameComparer.Instance);
            }
        }

        public override string FullName
        {
            get
            {
				var type = UcCache.GetType(CachedTypeId);
				if (type == null)
					return "<Type Error>";

				return type.UniqueName;
            }
        }

        public override LibraryClassType? ClassType
        {
            get
            {
                var cachedType = UcCache.GetType(CachedTypeId);
                if (cachedType is UcCachedClass)
                    return LibraryClassType.Class;
                else if (cachedType is UcCachedEnum)
                    return LibraryClassType.Enum;
                else if (cachedType is UcCachedStruct)
                    return LibraryClassType.Struct;
                else if (cachedType is UcCachedState)
                    return LibraryClassType.Class;
                else
                    return null;
            }
        }

        static string GetDisplayName(UcCachedType cachedType)
        {
            UcCachedState state = cachedType as UcCachedState;
            // A state is named with its Global's name as a qualifier; for example, state "Idle"
            // with Global "Pawn" is shown as "Pawn.Idle".
            if (state != null)
                return state.Global.Name + '.' + state.Name;

            return cachedType.Name;
        }

        public override bool CanGoToSource(VSOBJGOTOSRCTYPE type)
        {
            switch (type)
            {
            case VSOBJGOTOSRCTYPE.GS_DEFINITION:
                UcCachedType definitionType = UcCache.GetType(CachedTypeId);
                // A definition jump is offered only when the type still resolves and has a
                // non-empty file name; declaration and reference jumps are never offered.
                return (definitionType != null && !string.IsNullOrEmpty(definitionType.Filename));

            case VSOBJGOTOSRCTYPE.GS_DECLARATION:
            case VSOBJGOTOSRCTYPE.GS_REFERENCE:
                return false;

            case VSOBJGOTOSRCTYPE.GS_ANY:
            default:
                return base.CanGoToSource(type);
            }
        }

        public override CodeSpan GoToSource(VSOBJGOTOSRCTYPE type)
        {
            // Only definition requests return a location; every other kind gets an empty span.
            if (type == VSOBJGOTOSRCTYPE.GS_DEFINITION)
                return UcCache.GetType(CachedTypeId).Location;

            return CodeSpan.Empty;
        }

        public override LibraryListType GetChildListTypes()
        {
            return LibraryListType.Hierarchy | LibraryListType.Classes | LibraryListType.Members;
        }

        public override string GetTooltip(TreeTooltipType type)
        {
            var cachedType = UcCache.GetType(CachedTypeId);
            string prefix = string.Empty;
            // The prefix names the kind, and an unresolved or unknown type gets none, so the
            // tooltip is then just the node text.
            if (cachedType is UcCachedClass)
                prefix = "class ";
            else if (cachedType is UcCachedEnum)
                prefix = "enum ";
            else if (cachedType is UcCachedStruct)
                prefix = "struct ";
            else if (cachedType is UcCachedState)
                prefix = "state ";

            prefix += GetText(TreeTextOptions.Default);
            return prefix;
        }

        IEnumerable<AntlrLibraryNode> GetDerivedTypeNodes()
        {
            // Scans every global type and keeps those whose direct base has this node's id, so
            // only immediate subclasses appear. Each child inherits this node's view flag, so a
            // subtree stays in one mode. The scan runs on each read.
            return (from a in
                        from type in UcCache.GlobalTypes
                        select new { type, basetype = type.BaseType }
                    where a.basetype != null
                    where a.basetype.UniqueId == CachedTypeId
                    select new UcLibraryTypeNode(Language, a.type, HierarchyView));
        }

        /// <summary>
        /// Compares nodes by display text, ignoring case; Members uses it to collapse same-named
        /// entries.
        /// </summary>
        class MemberNameComparer : IEqualityComparer<AntlrLibraryNode>
        {
            public static readonly MemberNameComparer Instance = new MemberNameComparer();

            public bool Equals(AntlrLibraryNode x, AntlrLibraryNode y)
            {
                return StringComparer.OrdinalIgnoreCase.Equals(x.DisplayText, y.DisplayText);
            }

            public int GetHashCode(AntlrLibraryNode obj)
            {
                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.DisplayText);
            }
        }
    }
}
