/*
 * Cached constant declared inside another element, keeping its value text and its container. Its
 * unique name is the container's unique name plus "." and the constant name, and it shares the
 * container's file id.
 */
using System.Windows.Forms;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCachedConst : UcCachedMember
    {
        private string _name;

        public UcCachedConst(string name, string value, UcCachedElementBase containingElement)
            : base(containingElement.UniqueName + "." + name, containingElement.FileId)
        {
            _name = name;

            Value = value;
            Parent = containingElement;
        }

        public override string Name
        {
            get { return _name; }
        }

        public string Value { get; private set; }

        public UcCachedElementBase Parent { get; private set; }

        /// <summary>
        /// For Go To Definition this returns Location.Seek even when Location is empty, unlike the
        /// base, which then gives an empty span.
        /// </summary>
        public override Microsoft.VisualStudio.TextManager.Interop.TextSpan GetLocation(VSConstants.VSStd97CmdID cmd)
        {
            if (cmd == VSConstants.VSStd97CmdID.GotoDefn)
            {
                return Location.Seek;
            }

            return base.GetLocation(cmd);
        }

        public override string ToString()
        {
            return string.Format("Cached Const: {0}", UniqueName);
        }
    }
}
