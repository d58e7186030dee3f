/*
 * Describes a library type node to the property browser. Everything comes from TypeNodeProperties
 * except the class-name text, which replaces that base's "Type Properties" label with "Class
 * Properties".
 */
using System.Runtime.InteropServices;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    [ComVisible(true)]
    public class ClassNodeProperties : TypeNodeProperties
    {
        public ClassNodeProperties(UcLibraryTypeNode node)
            : base(node)
        {
        }

        public override string GetClassName()
        {
            return "Class Properties";
        }
    }

}
