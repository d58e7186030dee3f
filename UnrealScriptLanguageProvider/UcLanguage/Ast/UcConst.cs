/*
 * Wraps a cached constant so it can appear in completion lists and tooltips, with the constant
 * glyph, its name as insertion text and its definition location. A constant has no members, so no
 * operator yields declarations from it.
 */
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcConst : UcMember
    {
        private UcCachedConst _cachedElement;

        internal UcConst(UcCachedConst cachedElement)
        {
            if (cachedElement == null)
                throw new ArgumentNullException("cachedElement");

            _cachedElement = cachedElement;
        }

        internal override UcCachedMember CachedElement
        {
            get { return _cachedElement; }
        }

        public override IconImageIndex Glyph
        {
            get { return IconImageIndex.Constant; }
        }

        public override string DataTipText
        {
            get
            {
                var s = CachedElement.UniqueName;
                var description = CachedElement.Description;
                // Unlike UcClass, any non-null description is appended, even an empty one, which
                // leaves a trailing newline.
                if (description != null)
                    s = string.Format("{0}\n{1}", s, description);

                return s;
            }
        }

        public override string InsertText
        {
            get { return CachedElement.Name; }
        }

        public override CodeElementLocation Location
        {
            get { return new CodeElementLocation { DefinitionLocation = CachedElement.Location }; }
        }

        public override UcType Parent
        {
            get
            {
                // The cached parent is passed on only if it is a UcCachedType; otherwise FromCache
                // receives null.
                var parent = _cachedElement.Parent as UcCachedType;
                return UcType.FromCache(parent);
            }
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            return EmptyDeclarations;
        }
    }
}
