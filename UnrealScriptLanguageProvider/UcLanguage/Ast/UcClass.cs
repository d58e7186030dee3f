/*
 * Presents a cached UnrealScript class or interface to the editor: tooltips, glyphs, insertion
 * text, native name, completion lists and reference search. GetDeclarations answers member-access
 * operators by combining the class's own cached members with those gathered recursively from
 * BaseType. GetScopedDeclarations builds the names visible inside the class body from its members,
 * its base chain and its within-class. Inherited private members are filtered out at each level of
 * the recursion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Pimp.VisualStudio.Utility;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class UcClass
        : UcType
    {
        /// <summary>
        /// Cannot be null, because the constructor rejects null; every other member reads through
        /// this field or through CachedType.
        /// </summary>
        private readonly UcCachedClass _cachedElement;

        internal UcClass(UcCachedClass cachedElement)
        {
            if (cachedElement == null)
                throw new ArgumentNullException("cachedElement");

            _cachedElement = cachedElement;
        }

        internal override UcCachedType CachedType
        {
            get { return _cachedElement; }
        }

        public override UcType BaseType
        {
            get { return FromCache(CachedType.BaseType); }
        }

        public override string DataTipText
        {
            get
            {
                // Prefixes the keyword for the kind of type, so a class gets "class " before the
                // base tooltip. A description is appended on its own line only when it has
                // non-whitespace text.
                var dataTip = (_cachedElement.IsInterface ? "interface " : "class ") + base.DataTipText;
                var description = CachedType.Description;
                if (description != null && description.Trim().Length > 0)
                    dataTip = string.Format("{0}\n{1}", dataTip, description);

                return dataTip;
            }
        }

        public override IconImageIndex Glyph
        {
            get { return _cachedElement.IsInterface ? IconImageIndex.Interface : IconImageIndex.Class; }
        }

        public override string InsertText
        {
            get { return CachedType.Name; }
        }

        public override CodeElementLocation Location
        {
            get
            {
                return new CodeElementLocation
                {
                    DefinitionLocation = CachedType.Location
                };
            }
        }

        public override string NativeTypeName
        {
            get
            {
                // Actor and its subclasses take the A prefix and everything else takes U, so a
                // Pawn derived from Actor becomes "APawn" and Object becomes "UObject".
                if (CachedType.Name.Equals("Actor", StringComparison.OrdinalIgnoreCase) || CachedType.IsDerivedFrom("Actor"))
                    return 'A' + CachedType.Name;
                else
                    return 'U' + CachedType.Name;
            }
        }

        public override string Name
        {
            get { return CachedType.Name; }
        }

        public override string Package
        {
            get { return CachedType.Package; }
        }

        public override IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            switch (op)
            {
            case ".":
				// Own instance members are all variables plus the non-static methods; static
				// methods are reached only through ".static.". The queries are deferred, so
				// Members is read when the caller enumerates the result.
				var localMembers =
					from @var in CachedType.Members.OfType<UcCachedVar>()
						select (IDeclaration)new UcVar(@var);
				localMembers = localMembers.Concat(
					from member in CachedType.Members.OfType<UcCachedMethod>()
						where !member.IsStatic
						select (IDeclaration)new UcFunction(member));

				var baseType = BaseType;
				// Recursing through BaseType gathers the whole chain, because each base also
				// includes its own base. Skipping the base when HasCyclicInheritance reports a
				// cycle keeps a looping hierarchy from recursing forever.
				var baseMembers = baseType == null || HasCyclicInheritance() ? EmptyDeclarations : baseType.GetDeclarations(op);

				// public and protected only
				baseMembers = baseMembers.Where(member => !(member is UcMember) || ((UcMember)member).Access != IconImageIndex.LiteralPrivate);

				// Own members come first and may include private ones; only the inherited members
				// were filtered.
				localMembers = localMembers.Concat(baseMembers);

				return localMembers;

            case "::":
                return CachedType.Members.OfType<UcCachedType>().Select(FromCache).Cast<IDeclaration>();

            case ".static.":
                return from member in CachedType.Members.OfType<UcCachedMethod>()
                    where member.IsStatic
                    select (IDeclaration)new UcFunction(member);

            case ".const.":
                return from member in CachedType.Members.OfType<UcCachedConst>()
                    select (IDeclaration)new UcConst(member);

            default:
                return EmptyDeclarations;
            }
        }

        public override IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            // Own constants, variables, all methods including static ones, and states are listed
            // first, whatever line and col are. The position is only passed on to the base and
            // within types.
            var cachedConstMember = this.CachedType.Members.OfType<UcCachedConst>();
            var cachedVarMembers = this.CachedType.Members.OfType<UcCachedVar>();
            var cachedMethodMembers = this.CachedType.Members.OfType<UcCachedMethod>();
            var cachedStateMembers = this.CachedType.Members.OfType<UcCachedState>();
            var baseType = this.BaseType;

            var declarations =
                from member in cachedConstMember
                    select (IDeclaration)new UcConst(member);
            declarations = declarations.Concat(
                from @var in cachedVarMembers
                    select (IDeclaration)new UcVar(@var));
            declarations = declarations.Concat(
                from member in cachedMethodMembers
                    select (IDeclaration)new UcFunction(member));
            declarations = declarations.Concat(
                from member in cachedStateMembers
                    select (IDeclaration)new UcState(member));

            var baseMembers = baseType == null || HasCyclicInheritance() ? EmptyDeclarations : baseType.GetScopedDeclarations(line, col);
            if (this.CachedType is UcCachedClass)
            {
                var cachedClass = (UcCachedClass)this.CachedType;
                // Members of the within-class are also visible in this scope, so they join the
                // base members and pass through the same private filter.
                var withinType = FromCache(cachedClass.WithinType);
                if (withinType != null)
                    baseMembers = baseMembers.Concat(withinType.GetScopedDeclarations(line, col));
            }

            baseMembers = baseMembers.Where(member => !(member is UcMember) || ((UcMember)member).Access != IconImageIndex.LiteralPrivate);

            declarations = declarations.Concat(baseMembers);
            // Global names are appended only by a class with no base type, so in an inheritance
            // chain they come from its root and follow all inherited names.
            declarations = declarations.Concat(
                (baseType != null) ? EmptyDeclarations : GlobalScopeDeclarations);

            return declarations;
        }

        public override IEnumerable<IReference> GetReferences()
        {
            // A class with neither a declaration location nor a definition location falls back to
            // the base implementation.
            var location = Location.DeclarationLocation ?? Location.DefinitionLocation;
            if (location == null)
                return base.GetReferences();

            var languageService = VSServices.GetGlobalService<UcLanguageService>();
            return (from r in ((UcLibrary)languageService.LibraryManager.Library).FindAllReferences(CachedType)
                    select new
                    {
                        r,
                        span = new CodeSpan
                        {
                            FileName = r.FileName,
                            Seek = new Microsoft.VisualStudio.TextManager.Interop.TextSpan
                            {
                                iStartLine = r.Line,
                                iStartIndex = r.Column,
                                iEndLine = r.Line,
                                iEndIndex = r.Column
                            },
                            Span = new Microsoft.VisualStudio.TextManager.Interop.TextSpan
                            {
                                iStartLine = r.Line,
                                iStartIndex = r.Column,
                                iEndLine = r.Line,
                                iEndIndex = r.Column + Name.Length
                            }
                        }
                    }).Select(a => new AntlrReference(a.span, true)
                    {
                        Glyph = location.ContainsInclusive(a.r.Line, a.r.Column) ? Glyph : IconImageIndex.DegradedLocalReference
                    }).ToArray();
        }

        public override bool Equals(object obj)
        {
            var other = obj as UcClass;
            if (other == null)
                return false;

            // Two wrappers are equal when == holds on their cached types, so separate UcClass
            // objects built for one cache entry match.
            return this.CachedType == other.CachedType;
        }

        public override int GetHashCode()
        {
            if (CachedType == null)
                return 0;

            return CachedType.GetHashCode();
        }
    }
}
