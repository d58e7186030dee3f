/*
 * Describes a library member node to the property browser. It inherits the File and FullName rows
 * from MemberNodeProperties and only overrides the class-name text, replacing "Member Properties"
 * with "Enum Member Properties".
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
    public class EnumMemberNodeProperties : MemberNodeProperties
    {
        public EnumMemberNodeProperties(UcLibraryMemberNode node)
            : base(node)
        {
        }

        public override string GetClassName()
        {
            return "Enum Member Properties";
        }
    }

}
