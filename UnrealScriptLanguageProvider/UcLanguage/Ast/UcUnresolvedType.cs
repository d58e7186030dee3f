/*
 * Stands in for a cached type entry that did not resolve, so it can still show its name and
 * package, with the error glyph. Equality and hashing follow the wrapped cache entry, which lets
 * the HashSet used by the inheritance walk detect repeats among unresolved types. Member lookup
 * yields nothing, but scoped lookup falls back to the global-scope declarations.
 */
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcUnresolvedType : UcType
    {
        internal UcUnresolvedType(UcCachedType element)
        {
            // Rejecting null here means Name, Package, InsertText and GetHashCode can read
            // CachedElement without checks.
            if(element == null)
                throw new ArgumentNullException("element");

            CachedElement = element;
        }

        UcCachedType CachedElement { get; set; }

        public override IconImageIndex Glyph
        {
            get { return IconImageIndex.Error; }
        }

        public override string InsertText
        {
            get { return CachedElement.Name; }
        }

        public override string Name
        {
 	        get { return CachedElement.Name; }
        }

        public override string NativeTypeName
        {
 	        // An unresolved type has no native type name to report.
 	        get { return null; }
        }

        public override string Package
        {
 	        get { return CachedElement.Package; }
        }

        public override int GetHashCode()
        {
            return CachedElement.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as UcUnresolvedType;
            if (other == null)
                return false;
            // Equal only to another unresolved wrapper whose cached entry compares == to this one;
            // any other UcType kind never matches.
            return this.CachedElement == other.CachedElement;
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            yield break;
        }

        public override IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            // Unlike GetDeclarations, scoped lookups return the inherited global-scope
            // declarations instead of nothing.
            return GlobalScopeDeclarations;
        }
    }
}
