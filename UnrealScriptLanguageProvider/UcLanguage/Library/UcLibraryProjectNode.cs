/*
 * Supplies the single project node of the UnrealScript library tree, whose children are a
 * class-hierarchy container followed by one type node per cached global type. The child list is
 * built again from UcCache on every read, and the cache revision serves as the update count, so
 * the tree follows the current cache contents.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class UcLibraryProjectNode : LibraryProjectNode
    {
        public UcLibraryProjectNode(AntlrLanguageService languageService)
            : base(languageService, null)
        {
            DisplayText = "UnrealScript Library";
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
                return new ProjectNodeProperties(this);
            }
        }

        public override IEnumerable<AntlrLibraryNode> Children
        {
            get
            {
                HierarchyViewContainerNode classHierarchyContainer = new HierarchyViewContainerNode(Language);
                IEnumerable<AntlrLibraryNode> globalTypeNodes =
                    UcCache.GlobalTypes.Select(cachedType => new UcLibraryTypeNode(Language, cachedType)).Cast<AntlrLibraryNode>();
                // The hierarchy container always comes first, then the global types in the order
                // the cache enumerates them.
                return Enumerable.Repeat(classHierarchyContainer, 1).Concat(globalTypeNodes);
            }
        }

        public override uint UpdateCount
        {
            get
            {
                // The cache revision is reported as the update count, so a change of revision
                // marks this node's contents as changed.
                return (uint)UcCache.Revision;
            }
        }
    }
}
