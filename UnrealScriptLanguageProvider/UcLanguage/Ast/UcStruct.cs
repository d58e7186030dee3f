/*
 * Exposes a cached UnrealScript struct as a UcType for completion, data tips and reference search.
 * Name, package, description and location come from the cache entry, and the native name adds an
 * "F" prefix. Member lookups list the struct's own variables and methods, then recurse into the
 * base type. The recursion stops when there is no base or HasCyclicInheritance reports a loop.
 * Equality and hashing follow the wrapped cache entry, and reference search goes through the
 * library held by the global language service.
 */
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcStruct : UcType
    {
        /// <summary>
        /// The constructor only takes a UcCachedStruct, but the field is declared as the general
        /// cached type.
        /// </summary>
        private readonly UcCachedType _cachedType;

        internal UcStruct(UcCachedStruct cachedType)
        {
            _cachedType = cachedType;
        }

        internal override UcCachedType CachedType
        {
            get { return _cachedType; }
        }

        public override UcType BaseType
        {
            get { return FromCache(CachedType.BaseType); }
        }

        public override string DataTipText
        {
            get
            {
                // The "struct " prefix is put in front of the base type's data-tip text, and the
                // description, if any, follows on a new line.
                var text = "struct " + base.DataTipText;
                var description = CachedType.Description;
                if (description != null)
                {
                    text = string.Format("{0}\n{1}", text, description);
                }
                return text;
            }
        }

        public override IconImageIndex Glyph
        {
            get { return IconImageIndex.Struct; }
        }

        public override string InsertText
        {
            get { return CachedType.Name; }
        }

        public override CodeElementLocation Location
        {
            get { return new CodeElementLocation {DefinitionLocation = CachedType.Location}; }
        }

        public override string Name
        {
            get { return CachedType.Name; }
        }

        public override string NativeTypeName
        {
            // A struct named Vector gives "FVector".
            get { return "F" + CachedType.Name; }
        }

        public override string Package
        {
            get { return CachedType.Package; }
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            // Only "." member access yields members; any other operator gives the empty set.
            if (op != ".") return EmptyDeclarations;

            var variables = CachedType.Members.OfType<UcCachedVar>();
            // Static methods are kept here, unlike UcState's "." lookup, which drops them.
            var functions = CachedType.Members.OfType<UcCachedMethod>();

            var baseT = BaseType;
            // HasCyclicInheritance guards the recursive call, so base members are dropped when the
            // inheritance chain loops instead of being walked again.
            var baseMembers = baseT == null || HasCyclicInheritance()
                ? EmptyDeclarations
                : baseT.GetDeclarations(op);

            // Variables come before functions, the reverse of UcState's order, followed by the
            // inherited members.
            return
                variables.Select(@var => (IDeclaration) new UcVar(@var))
                    .Concat(functions.Select(f => (IDeclaration) new UcFunction(f)))
                    .Concat(baseMembers);
        }

        public override IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            var variables = CachedType.Members.OfType<UcCachedVar>();
            var functions = CachedType.Members.OfType<UcCachedMethod>();

            var baseType = BaseType;
            // Each level passes its base's scoped list upward. Global-scope names enter only where
            // the chain ends, either at a struct with no base or at a detected cycle.
            var baseMembers = baseType == null || HasCyclicInheritance()
                ? GlobalScopeDeclarations
                : baseType.GetScopedDeclarations(line, col);

            return
                variables.Select(@var => (IDeclaration) new UcVar(@var))
                    .Concat(functions.Select(f => (IDeclaration) new UcFunction(f)))
                    .Concat(baseMembers);
        }

        public override IEnumerable<IReference> GetReferences()
        {
            var codeSpan = Location.DeclarationLocation ?? Location.DefinitionLocation;
            if (codeSpan == null)
            {
                return base.GetReferences();
            }
            // This uses the same span building as UcState.GetReferences. A hit inside the struct's
            // own span gets the Struct glyph, and any other hit gets the Reference glyph. The span
            // length is the struct name's length.
            return
                   (from r in ((UcLibrary) VSServices.GetGlobalService<UcLanguageService>().LibraryManager.Library).FindAllReferences(CachedType)
                    select new {r, span = new CodeSpan
                                              {
                                                  FileName = r.FileName, 
                                                  Seek = new TextSpan
                                                             {
                                                                 iStartLine = r.Line, 
                                                                 iStartIndex = r.Column, 
                                                                 iEndLine = r.Line, 
                                                                 iEndIndex = r.Column
                                                             }, 
                                                  Span = new TextSpan
                                                             {
                                                                 iStartLine = r.Line, 
                                                                 iStartIndex = r.Column, 
                                                                 iEndLine = r.Line, 
                                                                 iEndIndex = r.Column + InsertText.Length
                                                             }
                                              }}
                    ).Select(a => new AntlrReference(a.span, true){Glyph=(codeSpan.ContainsInclusive(a.r.Line, a.r.Column) ? Glyph : IconImageIndex.Reference)}).Cast<IReference>().ToArray();
        }

        /// <summary>
        /// Only another UcStruct over the same cached entry is equal; a state or class wrapper
        /// never is.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as UcStruct;
            if (other == null)
            {
                return false;
            }
            return CachedType == other.CachedType;
        }

        public override int GetHashCode()
        {
            // A null cache entry hashes to 0, matching Equals for two wrappers with null entries.
            if (CachedType == null)
            {
                return 0;
            }
            return CachedType.GetHashCode();
        }
    }
}
