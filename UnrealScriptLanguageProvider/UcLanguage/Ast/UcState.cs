/*
 * Exposes a cached UnrealScript state as a UcType for completion, data tips and reference search.
 * Name, package, description and location come straight from the cache entry. Member lookups
 * combine the state's own methods and variables with those of the state it extends, the state it
 * overrides and its global type, recursing through each of them. Private members of the extended
 * and overridden states are filtered out. Two wrappers are equal when they hold the same cached
 * entry, so fresh instances made by FromCache can be compared and hashed.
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
    internal class UcState : UcType
    {
        private readonly UcCachedState _cachedState;

        public UcState(UcCachedState cachedState)
        {
            _cachedState = cachedState;
        }

        internal override UcCachedType CachedType
        {
            get { return _cachedState; }
        }

        internal UcCachedState CachedState
        {
            get { return _cachedState; }
        }

        public override string Name
        {
            get { return CachedType.Name; }
        }

        public override string NativeTypeName
        {
            get { return null; }
        }

        public override string Package
        {
            get { return CachedType.Package; }
        }

        public override UcType BaseType
        {
            get { return FromCache(CachedType.BaseType); }
        }

        /// <summary>
        /// This is null when the base type is missing or is not a state, so only state-to-state
        /// extension is followed here.
        /// </summary>
        public UcState ExtendsState
        {
            get { return BaseType as UcState; }
        }

        /// <summary>
        /// This type qualifies the state's name in the data tip and is the last source of members
        /// in both lookups.
        /// </summary>
        public UcType GlobalType
        {
            get { return FromCache(CachedState.Global); }
        }

        /// <summary>
        /// The as-cast gives null when there is no override entry or when it does not resolve to a
        /// state.
        /// </summary>
        public UcState OverrideState
        {
            get { return FromCache(CachedState.OverrideState) as UcState; }
        }

        public override string DataTipText
        {
            get
            {
                // With a global type named A and a state named B, this gives "state A.B".
                var text = string.Format("state {0}{1}{2}", GlobalType.Name, '.', Name);
                var description = CachedType.Description;
                if (description != null)
                {
                    // The description, when present, goes on a second line under the signature.
                    text = string.Format("{0}\n{1}", text, description);
                }
                return text;
            }
        }

        public override IconImageIndex Glyph
        {
            get { return IconImageIndex.Type; }
        }

        public override string InsertText
        {
            get { return CachedType.Name; }
        }

        public override CodeElementLocation Location
        {
            get { return new CodeElementLocation {DefinitionLocation = CachedType.Location}; }
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            // Only member access with "." yields members; any other operator gives the empty set.
            if (op == ".")
            {
                // Static methods are left out of "." access, while GetScopedDeclarations keeps
                // them.
                var functions =
                    from member in CachedType.Members.OfType<UcCachedMethod>()
                    where !member.IsStatic
                    select member;
                var variables = CachedType.Members.OfType<UcCachedVar>();

                var extendsState = ExtendsState;
                var overrideState = OverrideState;
                var globalType = GlobalType;

                // Each related state answers with its own GetDeclarations, so its own extends,
                // override and global chains are included recursively.
                var extendsMembers = extendsState == null
                    ? EmptyDeclarations
                    : extendsState.GetDeclarations(op);

                var overrideMembers = overrideState == null
                    ? EmptyDeclarations
                    : overrideState.GetDeclarations(op);

                var globalMembers = globalType == null
                    ? EmptyDeclarations
                    : globalType.GetDeclarations(op);

                // The order is own functions, own variables, non-private extended members,
                // non-private overridden members, then the global members unfiltered. The private
                // filter drops only UcMember entries whose Access is Private; other declaration
                // kinds pass through.
                return
                    functions.Select(f => (IDeclaration) new UcFunction(f))
                        .Concat(variables.Select(member => (IDeclaration) new UcVar(member)))
                        .Concat(extendsMembers.Where(member => !(member is UcMember && ((UcMember) member).Access == IconImageIndex.Private)))
                        .Concat(overrideMembers.Where(member => !(member is UcMember && ((UcMember) member).Access == IconImageIndex.Private)))
                        .Concat(globalMembers);
            }
            return EmptyDeclarations;
        }

        public override IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            // Unlike "." access, every method is included here, static ones too.
            var functions = CachedType.Members.OfType<UcCachedMethod>();
            var variables = CachedType.Members.OfType<UcCachedVar>();
            var extendsState = ExtendsState;
            var overrideState = OverrideState;
            var globalType = GlobalType;
            var extendsMembers = extendsState == null
                ? EmptyDeclarations
                : extendsState.GetScopedDeclarations(line, col);

            var overrideMembers = overrideState == null
                ? EmptyDeclarations
                : overrideState.GetScopedDeclarations(line, col);

            var globalMembers = globalType == null
                ? EmptyDeclarations
                : globalType.GetScopedDeclarations(line, col);

            // Global-scope names are added here only when there is no global type. Otherwise the
            // global type's own scoped declarations are the sole further source.
            var outerGlobalMembers = globalType == null
                ? GlobalScopeDeclarations
                : EmptyDeclarations;

            return
                functions.Select(f => (IDeclaration) new UcFunction(f))
                    .Concat(variables.Select(member => (IDeclaration) new UcVar(member)))
                    .Concat(extendsMembers.Where(member => !(member is UcMember && ((UcMember) member).Access == IconImageIndex.Private)))
                    .Concat(overrideMembers.Where(member => !(member is UcMember && ((UcMember) member).Access == IconImageIndex.Private)))
                    .Concat(globalMembers)
                    .Concat(outerGlobalMembers);
        }

        public override IEnumerable<IReference> GetReferences()
        {
            // With no known declaration or definition span, this falls back to the base
            // implementation.
            var codeSpan = Location.DeclarationLocation ?? Location.DefinitionLocation;
            if (codeSpan == null)
            {
                return base.GetReferences();
            }
            // Each library hit becomes a CodeSpan. Seek is a zero-width caret at the hit, and Span
            // covers InsertText.Length characters from there: a hit at column 4 for a state named
            // "Idle" spans columns 4 to 8. Hits inside the state's own span get its Type glyph,
            // and all others get the Reference glyph. ToArray runs the query right away.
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
        /// The global type's types go straight into the caller's set, while the extends and
        /// override chains each collect into a fresh set. Adding this state to both sets fails only
        /// when a chain led back to it. Because &amp;&amp; short-circuits, the override add is
        /// skipped once the extends add fails. The result is true only when every recursive call
        /// and both adds succeeded, so false reports a repeat such as a cycle.
        /// </summary>
        internal override bool GetInheritedTypes(HashSet<UcType> types)
        {
            var state = ExtendsState;
            var overrideState = OverrideState;
            var global = GlobalType;

            var extendsTypes = new HashSet<UcType>();
            var overrideTypes = new HashSet<UcType>();

            var globalFlag = global == null || global.GetInheritedTypes(types);
            var extendsFlag = state == null || state.GetInheritedTypes(extendsTypes);
            var overrideFlag = overrideState == null || overrideState.GetInheritedTypes(overrideTypes);
            var flag = extendsTypes.Add(this) && overrideTypes.Add(this);

            types.UnionWith(extendsTypes);
            types.UnionWith(overrideTypes);

            return globalFlag && extendsFlag && overrideFlag && flag;
        }

        /// <summary>
        /// Comparing cached entries with == means a wrapper subclass, such as a keyword node,
        /// equals the plain UcState over the same entry.
        /// </summary>
        public override bool Equals(object obj)
        {
            var state = obj as UcState;
            if (state == null)
            {
                return false;
            }
            return CachedType == state.CachedType;
        }

        public override int GetHashCode()
        {
            // A null cache entry hashes to 0, consistent with Equals treating two null entries as
            // equal.
            if (CachedType == null)
            {
                return 0;
            }
            return CachedType.GetHashCode();
        }
    }
}
