/*
 * Wraps one cached enum member for the editor. The constructor rejects null, the data tip shows
 * the unique name followed by any description, the insert text is the short name, and Parent
 * resolves the owning type from the cached member.
 */
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using TextSpan = Microsoft.VisualStudio.TextManager.Interop.TextSpan;
using u = System.Collections.Generic.KeyValuePair<Antlr.VisualStudio.Package.CodeAddress, Antlr.VisualStudio.Package.CodeSpan>;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;
using Microsoft.VisualStudio.Package;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcEnumMember : UcMember
    {
        private UcCachedEnumMember _cachedElement;
        internal UcEnumMember(UcCachedEnumMember cachedElement)
        {
            if (cachedElement == null) throw new ArgumentNullException("cachedElement");
            _cachedElement = cachedElement;
        }
        internal override UcCachedMember CachedElement { get { return _cachedElement; } }

        public override string DataTipText
        {
            get
            {
                // The unique name is shown here, while InsertText uses the plain Name.
                string text = CachedElement.UniqueName;
                string summary = CachedElement.Description;
                if (summary != null) text = string.Format("{0}\n{1}", text, summary);
                return text;
            }
        }

        public override IconImageIndex Glyph { get { return IconImageIndex.EnumValue; } }

        public override string InsertText { get { return CachedElement.Name; } }
        public override CodeElementLocation Location
        {
            get { return new CodeElementLocation { DefinitionLocation = CachedElement.Location }; }
        }

        /// <summary>
        /// The parent is looked up through the cache again on each access.
        /// </summary>
        public override UcType Parent { get { return UcType.FromCache(_cachedElement.Parent); } }
    }
}
