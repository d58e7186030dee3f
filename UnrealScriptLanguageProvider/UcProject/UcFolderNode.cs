using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject
{
    /// <summary>
    /// A folder of an UnrealScript project, such as a package's Classes folder.
    /// </summary>
    [ComVisible(true)]
    public class UcFolderNode : FolderNode
    {
        internal UcFolderNode(UcProjectNode root, string relativePath, ProjectElement element)
            : base(root, relativePath, element)
        {
        }
    }
}
