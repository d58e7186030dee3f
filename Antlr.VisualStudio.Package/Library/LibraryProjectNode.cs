/*
 * A library node for one project hierarchy, shown with the library icon and the caption of the
 * hierarchy's root item. It reports itself as a project-type physical container.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Pimp.VisualStudio.Utility;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// A project of the library, shown with the caption of its hierarchy when it has one.
    /// </summary>
    public class LibraryProjectNode : AntlrLibraryNode
    {
        public LibraryProjectNode(AntlrLanguageService languageService, IVsHierarchy project)
            : base(languageService)
        {
            Project = project;
            Glyph = IconImageIndex.Library;
            ExpandedGlyph = IconImageIndex.Library;
            // With a null project the display text is not set here. A null caption becomes an
            // empty string.
            if (project != null)
                DisplayText = new HierarchyItem(project, VSConstants.VSITEMID_ROOT).Caption ?? string.Empty;
        }

        public IVsHierarchy Project { get; private set; }

        public override LibraryListType? ListType
        {
            get { return LibraryListType.PhysicalContainers; }
        }

        /// <summary>
        /// Only the PhysicalContainerType category is answered here; every other category goes to
        /// the base class, whose answer is returned unchanged.
        /// </summary>
        public override int? GetCategoryField(LibraryCategory category)
        {
            if (category == LibraryCategory.PhysicalContainerType)
                return (int)LibraryPhysicalContainerType.Project;
            return base.GetCategoryField(category);
        }
    }
}
