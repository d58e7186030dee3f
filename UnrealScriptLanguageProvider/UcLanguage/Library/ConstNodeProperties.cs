/*
 * Describes a library member node to the property browser. The File and FullName rows come from
 * MemberNodeProperties; only the class-name text changes, from "Member Properties" to "Const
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
    public class ConstNodeProperties : MemberNodeProperties
    {
        public ConstNodeProperties(UcLibraryMemberNode node)
            : base(node)
        {
        }

        public override string GetClassName()
        {
            return "Const Properties";
        }
    }

}
