/*
 * Forms the root of the UnrealScript library tree. It marks the list as browsable and exposes at
 * most one child. It resolves navigation steps of the physical-containers kind to its first
 * registered project. It also ignores a project that is already registered.
 */
using System;
using System.Linq;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class UcLibraryRootNode : LibraryRootNode
    {
        public UcLibraryRootNode(AntlrLanguageService languageService)
            : base(languageService)
        {
            Capabilities |= LibraryListCapabilities.Browsable;
        }

        public override System.Collections.Generic.IEnumerable<AntlrLibraryNode> Children
        {
            get
            {
                // Take(1) trims the base child list to at most one entry, and an empty base list
                // yields none.
                return base.Children.Take(1);
            }
        }

        public override int? LocateNavInfoNode(IVsNavInfoNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            uint type;
            if (ErrorHandler.Succeeded(node.get_Type(out type))
				&& type == (uint)LibraryListType.PhysicalContainers)
            {
                // A physical-containers step maps to index 0 (the first project), or to null when
                // no project is registered yet.
                if (ProjectsList.Count <= 0)
                    return null;

                return 0;
            }

            return base.LocateNavInfoNode(node);
        }

        public override void AddProject(LibraryProjectNode project)
        {
            // Adding the same project a second time is a no-op, so it never appears twice in
            // ProjectsList.
            if (ProjectsList.Contains(project))
                return;

            base.AddProject(project);
        }
    }
}
