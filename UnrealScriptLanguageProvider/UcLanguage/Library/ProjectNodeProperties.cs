/*
 * Describes the library's project node to the property browser. It gives a fixed component name,
 * an empty class name and an empty DisplayName. It declares no public properties, so the grid gets
 * no rows from it.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    [ComVisible(true)]
    [DisplayName("")]
    public class ProjectNodeProperties : NodeProperties
    {
        readonly UcLibraryProjectNode _node;

        public ProjectNodeProperties(UcLibraryProjectNode node)
        {
            _node = node;
        }

        public override string GetClassName()
        {
            return string.Empty;
        }

        public override string GetComponentName()
        {
            return "UnrealScript Class Library";
        }
    }

}
