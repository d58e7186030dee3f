using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Antlr.VisualStudio.Package.Library
{
    /// <summary>
    /// One step of a navigation path: a name and the list type it is found in.
    /// </summary>
    public class SimpleNavInfoNode : IVsNavInfoNode
    {
        public SimpleNavInfoNode(string name, LibraryListType listType)
        {
            Name = name;
            ListType = listType;
        }

        public string Name { get; private set; }

        public LibraryListType ListType { get; private set; }

        int IVsNavInfoNode.get_Name(out string pbstrName)
        {
            pbstrName = Name;
            return VSConstants.S_OK;
        }

        int IVsNavInfoNode.get_Type(out uint pllt)
        {
            pllt = (uint)ListType;
            return VSConstants.S_OK;
        }
    }
}
