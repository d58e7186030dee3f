/*
 * Presents a class's DefaultProperties block as a completion declaration tied to the cached type
 * that owns it. Member lookup after an operator gives nothing. Scoped lookup instead collects the
 * owning type's variables and delegate functions, then every global enum and its members. For a
 * block that is not nested, it also adds the begin/end object phrases and a fixed keyword list
 * when the IntelliSense options allow. Equality and hashing both use the owner's UniqueId.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using TextSpan = Microsoft.VisualStudio.TextManager.Interop.TextSpan;
using u = System.Collections.Generic.KeyValuePair<Antlr.VisualStudio.Package.CodeAddress, Antlr.VisualStudio.Package.CodeSpan>;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;
using Color = System.Drawing.Color;
using Pimp.VisualStudio.Utility;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcDefaultProperties : UcMember, IDeclaration, IDeclarationProvider, IScopedDeclarationProvider
    {
        /// <summary>
        /// Appended after the named-object phrases only for a non-nested block whose completion
        /// options permit keywords.
        /// </summary>
        static readonly KeywordDeclarations Keywords = new KeywordDeclarations(new[]
        {
            "class", "delegate", "array", "bool", "byte", "int", "float", "string", "name",
            "none", "true", "false",
            "local", "return", "if", "else", "do", "until", "while", "new", "for", "foreach", "switch", "filtereditoronly",
            "case", "default", "break"
        });

        static readonly KeywordDeclarations NamedObjectDeclarations = new KeywordDeclarations(new[]
        {
            "begin object", "end object"
        });

        /// <summary>
        /// Owning cached type. It may be null, and GetHashCode turns that case into 0.
        /// </summary>
        UcCachedType _cachedElement;
        /// <summary>
        /// When true, GetScopedDeclarations returns before any keyword is added.
        /// </summary>
        bool _nested;
        internal UcDefaultProperties(UcCachedType cachedElement, bool nested) { _cachedElement = cachedElement; _nested = nested; }

        /// <summary>
        /// The block has no cached member entry of its own, so its identity comes from
        /// _cachedElement instead.
        /// </summary>
        internal override UcCachedMember CachedElement { get { return null; } }
        public override UcType Parent { get { return UcType.FromCache(_cachedElement); } }

        public override IconImageIndex Glyph { get { return IconImageIndex.Constant; } }
        public override string InsertText { get { return "DefaultProperties"; } }

        /// <summary>
        /// Every instance with a null owner hashes to 0, so all such instances compare equal to
        /// each other.
        /// </summary>
        public override int GetHashCode() { return (_cachedElement == null) ? 0 : _cachedElement.UniqueId; }
        public override bool Equals(object obj)
        {
            var that = obj as UcDefaultProperties;
            if (that == null) return false;
            // Only the hash codes are compared, so two blocks are equal whenever their owners
            // share a UniqueId.
            return GetHashCode() == that.GetHashCode();
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op) { return EmptyDeclarations; }
        public IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            // Only variables and delegate functions pass the filter, so plain functions and other
            // members reached through "." are left out.
            var declarations = Parent.GetDeclarations(".").Where(decl => decl is UcVar ||
                (decl is UcFunction && ((UcFunction)decl).IsDelegate));

            // Only enum types are taken from the global types. When GlobalTypes is null, this step
            // is skipped entirely.
            var global = UcCache.GlobalTypes;
            if (global != null)
                declarations = declarations.Concat(global.OfType<UcCachedEnum>().SelectMany(cachedEnum => GetGlobalDeclarations(cachedEnum)));

            if (_nested) return declarations;

            var package = UnrealScriptLanguageProviderPackage.Instance;
            // Keywords are added only when the package and its options exist and at least one of
            // the two options is on.
            if (package == null || package.IntelliSenseOptions == null ||
                (!package.IntelliSenseOptions.ShowCompletionAfterTypedChar &&
                 !package.IntelliSenseOptions.KeywordsInCompletionLists))
            {
                return declarations;
            }

            return declarations.Concat(NamedObjectDeclarations.Keywords).Concat(Keywords.Keywords);
        }
    }
}
