/*
 * Base property-browser object for library type nodes. It gives the node's display text as the
 * component name and a class-name label that subclasses replace. It declares no public properties,
 * so on its own it adds no grid rows.
 */
using System;
using System.Runtime.InteropServices;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{

    [ComVisible(true)]
    public class TypeNodeProperties : NodeProperties
    {
        readonly UcLibraryTypeNode _node;

        /// <summary>
        /// Rejects a null node at once, so that GetComponentName can read the display text later
        /// without a check.
        /// </summary>
        public TypeNodeProperties(UcLibraryTypeNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            _node = node;
        }

        public override string GetComponentName()
        {
            return _node.DisplayText;
        }

        public override string GetClassName()
        {
            return "Type Properties";
        }
    }

}
