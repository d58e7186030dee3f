/*
 * Builds the root folder node of the class-hierarchy list in the library view. Its children are
 * made lazily from the cache, and its update count follows the cache revision, so the view can see
 * when the hierarchy needs rebuilding.
 */
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class HierarchyViewContainerNode : AntlrLibraryNode
    {
        public static readonly string ClassHierarchyNodeName = "UnrealScript Class Hierarchy";

        public HierarchyViewContainerNode(AntlrLanguageService languageService)
            : base(languageService)
        {
            DisplayText = ClassHierarchyNodeName;

            Glyph = IconImageIndex.ClosedFolder;
            ExpandedGlyph = IconImageIndex.OpenFolder;
        }

        public override LibraryListType? ListType
        {
            get
            {
                return LibraryListType.Hierarchy;
            }
        }

        /// <summary>
        /// Runs again on each enumeration, resolving "object" afresh. It yields one root type node
        /// when the cache knows that type and nothing otherwise, so an empty cache gives an empty
        /// hierarchy.
        /// </summary>
        public override IEnumerable<AntlrLibraryNode> Children
        {
            get
            {
                UcCachedType cachedObject = UcCache.ResolveType("object");
                if (cachedObject != null)
                    yield return new UcLibraryTypeNode(Language, cachedObject, true);
            }
        }

        /// <summary>
        /// Reports the cache revision, so any cache change gives a new count for callers comparing
        /// counts to refresh the list.
        /// </summary>
        public override uint UpdateCount
        {
            get
            {
                return (uint)UcCache.Revision;
            }
        }
    }

}
