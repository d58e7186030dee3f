/*
 * Serves as the property-browser object for variable member nodes; it reuses the member properties
 * and only reports its own class name.
 */
using System.Runtime.InteropServices;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    [ComVisible(true)]
    public class VarNodeProperties : MemberNodeProperties
    {
        public VarNodeProperties(UcLibraryMemberNode node)
            : base(node)
        {
        }

        public override string GetClassName()
        {
            return "Var Properties";
        }
    }
}
