/*
 * Caches a constant under its container's unique name followed by "." and its own name, keeping
 * the short name, the value text and the parent. Go-to-definition lands on the recorded seek
 * location.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedConst : UcCachedMember
    {
        private string _name;

        /// <summary>
        /// For example, MaxCount in an element whose unique name is "Foo" gets the unique name
        /// "Foo.MaxCount" while Name stays "MaxCount". The file id comes from the container.
        /// </summary>
        public UcCachedConst(string name, string value, UcCachedElementBase containingElement)
            : base(containingElement.UniqueName + "." + name, containingElement.FileId)
        {
            _name = name;
            Value = value;
            Parent = containingElement;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public override string Name
        {
            get { return _name; }
        }

        public string Value { get; private set; }
        public UcCachedElementBase Parent { get; private set; }

        public override TextSpan GetLocation(VSConstants.VSStd97CmdID cmd)
        {
            if (cmd == VSConstants.VSStd97CmdID.GotoDefn)
            {
                return Location.Seek;
            }
            return base.GetLocation(cmd);
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Cached Const: {0}", UniqueName);
        }
    }
}
