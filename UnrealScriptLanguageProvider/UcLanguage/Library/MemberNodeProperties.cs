/*
 * Base property-browser object for library member nodes. It keeps the node and exposes File, taken
 * from the cached element's filename, and FullName, taken from the display text, as grid rows.
 * Subclasses use the protected Node accessor to reach the node and add their own rows.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    [ComVisible(true)]
    public class MemberNodeProperties : NodeProperties
    {
        readonly UcLibraryMemberNode _node;

        /// <summary>
        /// A null node is not rejected here; it shows up as a NullReferenceException on the first
        /// property or name read.
        /// </summary>
        public MemberNodeProperties(UcLibraryMemberNode node)
        {
            _node = node;
        }

        public string File
        {
            get
            {
                return _node.CachedElement.Filename;
            }
        }

        public string FullName
        {
            get
            {
                return _node.DisplayText;
            }
        }

        /// <summary>
        /// Hidden from the grid so that subclasses can reach the node without it showing as a row.
        /// </summary>
        [Browsable(false)]
        protected UcLibraryMemberNode Node
        {
            get
            {
                return _node;
            }
        }

        public override string GetComponentName()
        {
            return _node.DisplayText;
        }

        public override string GetClassName()
        {
            return "Member Properties";
        }
    }

}
