/*
 * Wraps a cached enum so the editor can show, complete and locate it. Name, package, location and
 * description all come straight from the cached type. Members are wrapped in new UcEnumMember
 * objects each time they are enumerated. Scoped lookup combines those members with the scoped
 * declarations of the class whose name matches the enum's file name. References come from the
 * language service's library and are turned into name-length spans, with a warning glyph on any
 * that fall outside the enum's own location.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Package;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;
using TextSpan = Microsoft.VisualStudio.TextManager.Interop.TextSpan;
using u = System.Collections.Generic.KeyValuePair<Antlr.VisualStudio.Package.CodeAddress, Antlr.VisualStudio.Package.CodeSpan>;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcEnum : UcType
    {
        private readonly UcCachedType _cachedType;
        internal UcEnum(UcCachedEnum cachedType) { _cachedType = cachedType; }
        internal override UcCachedType CachedType { get { return _cachedType; } }

        public override string DataTipText
        {
            get
            {
                // When the cache holds a description, it follows the base text on a new line, as
                // in "enum …\nsummary".
                string text = "enum " + base.DataTipText;
                string summary = CachedType.Description;
                if (summary != null) text = string.Format("{0}\n{1}", text, summary);
                return text;
            }
        }
        public override IconImageIndex Glyph { get { return IconImageIndex.Enum; } }
        public override string InsertText { get { return CachedType.Name; } }
        public override CodeElementLocation Location { get { return new CodeElementLocation { DefinitionLocation = CachedType.Location }; } }
        /// <summary>
        /// Each cached member must be a UcCachedEnumMember. Otherwise the as-cast yields null and
        /// the UcEnumMember constructor throws ArgumentNullException.
        /// </summary>
        public IEnumerable<UcEnumMember> Members
        { get { return CachedType.Members.Select(member => new UcEnumMember(member as UcCachedEnumMember)); } }
        public override string Name { get { return CachedType.Name; } }
        public override string NativeTypeName { get { return CachedType.Name; } }
        public override string Package { get { return CachedType.Package; } }
        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            // Only the "." operator exposes members; every other operator yields nothing.
            if (op == ".") return Members.Cast<IDeclaration>();
            return UcElementBase.EmptyDeclarations;
        }

        public override IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            // The file name without its extension is resolved as a class; for example, "Pawn.uc"
            // looks up "Pawn". If that type does not resolve, only the enum's members are
            // returned.
            var className = Path.GetFileNameWithoutExtension(CachedType.Filename);
            var type = UcType.FromCache(UcCache.ResolveType(className));
            var classDeclarations = type != null ? type.GetScopedDeclarations(line, col) :
                UcElementBase.EmptyDeclarations;

            return Members.Cast<IDeclaration>().Concat(classDeclarations);
        }

        public override IEnumerable<IReference> GetReferences()
        {
            // The declaration location is preferred over the definition location. With neither,
            // the base implementation supplies the references.
            var address = Location.DeclarationLocation ?? Location.DefinitionLocation;
            if (address == null) return base.GetReferences();

            // This cast requires the language service's library to be a UcLibrary.
            var library = (UcLibrary)VSServices.GetGlobalService<UcLanguageService>().LibraryManager.Library;
            // Seek is a zero-width point at the start of each reference, and Span covers the
            // name's length. For example, "EColor" found at column 4 spans columns 4 to 10.
            // References outside the enum's own address get a warning glyph. The result is
            // materialised with ToArray.
            return library.FindAllReferences(CachedType).Select(r => new u(r, new CodeSpan
            {
                FileName = r.FileName,
                Seek = new TextSpan
                {
                    iStartLine = r.Line, iStartIndex = r.Column,
                    iEndLine = r.Line, iEndIndex = r.Column
                },
                Span = new TextSpan
                {
                    iStartLine = r.Line, iStartIndex = r.Column,
                    iEndLine = r.Line, iEndIndex = r.Column + Name.Length
                }
            })).Select(a => new AntlrReference(a.Value, true)
            {
                Glyph = address.ContainsInclusive(a.Key.Line, a.Key.Column) ? Glyph : IconImageIndex.Warning
            }).Cast<IReference>().ToArray();
        }

        public override bool Equals(object obj)
        {
            var that = obj as UcEnum;
            if (that == null) return false;
            // Two wrappers are equal only when they hold the same cached type object.
            return (object)CachedType == (object)that.CachedType;
        }

        public override int GetHashCode() { return ((CachedType == null) ? 0 : CachedType.GetHashCode()); }
    }
}
