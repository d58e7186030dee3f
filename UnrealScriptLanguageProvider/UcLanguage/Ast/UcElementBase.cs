/*
 * Serves as the common base for every AST element offered to the editor as a declaration. The text
 * properties chain into one another, so a subclass that defines only InsertText gets matching
 * drop-down, display, data-tip and description text. The class supplies an empty location, empty
 * colours, shared empty sequences, and an enumeration of the global types taken from the cache.
 * Subclasses must define their own Equals and GetHashCode, and == relies on them after its null
 * checks.
 */
using System;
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
    public abstract class UcElementBase : IDeclaration
    {
        public abstract IconImageIndex Glyph { get; }
        public abstract string InsertText { get; }

        public static readonly IEnumerable<IDeclaration> EmptyDeclarations = Enumerable.Empty<IDeclaration>();
        public static readonly IExpression EmptyExpression = new EmptyExpressionType();
        /// <summary>
        /// Yields the type first, then one UcEnumMember for each member if the type is an enum. For
        /// example, an enum with 3 members yields 4 declarations, while any other type yields 1.
        /// </summary>
        internal static IEnumerable<IDeclaration> GetGlobalDeclarations(UcCachedType global)
        {
            yield return UcType.FromCache(global);
            if (global is UcCachedEnum)
                foreach (UcCachedEnumMember member in (global as UcCachedEnum).Members)
                    yield return new UcEnumMember(member);
        }

        /// <summary>
        /// The sequence is built lazily over all global types and is empty while the cache's
        /// GlobalTypes is null.
        /// </summary>
        public virtual IEnumerable<IDeclaration> GlobalScopeDeclarations
        {
            get
            {
                var global = UcCache.GlobalTypes;
                if (global == null) return EmptyDeclarations;
                return global.SelectMany(type => GetGlobalDeclarations(type));
            }
        }

        public virtual CodeElementLocation Location { get { return CodeElementLocation.Empty; } }
        /// <summary>
        /// Each of these defaults falls through to the next, ending at InsertText.
        /// </summary>
        public virtual string DropDownText { get { return InsertText; } }
        public virtual string DisplayText { get { return InsertText; } }
        public virtual string DataTipText { get { return InsertText; } }
        public virtual string Description { get { return DataTipText; } }
        /// <summary>
        /// Both colours are Color.Empty and are not virtual, so subclasses cannot change them.
        /// </summary>
        public Color ForegroundColor { get { return Color.Empty; } }
        public Color BackgroundColor { get { return Color.Empty; } }

        public abstract override int GetHashCode();
        public abstract override bool Equals(object obj);
        /// <summary>
        /// Two references to the same object, or two nulls, are equal. A single null is unequal to
        /// anything else. Otherwise the result comes from x's Equals, so y's Equals is never
        /// consulted.
        /// </summary>
        public static bool operator ==(UcElementBase x, UcElementBase y)
        {
            if (object.ReferenceEquals(x, y)) return true;
            if (object.ReferenceEquals(x, null)) return object.ReferenceEquals(y, null);
            if (object.ReferenceEquals(y, null)) return false;
            return x.Equals(y);
        }
        public static bool operator !=(UcElementBase x, UcElementBase y) { return !(x == y); }
        /// <summary>
        /// For example, an enum element named EFoo prints as "UcEnum Enum: EFoo".
        /// </summary>
        public override string ToString() { return string.Format("{0} {1}: {2}", GetType().Name, Glyph, DisplayText); }

        /// <summary>
        /// Stands for an expression that yields nothing: its span is a default TextSpan, and both
        /// evaluate methods return the shared empty sequence.
        /// </summary>
        private class EmptyExpressionType : IExpression
        {
            public Microsoft.VisualStudio.TextManager.Interop.TextSpan Span
            {
                get { return new Microsoft.VisualStudio.TextManager.Interop.TextSpan(); }
            }
            public IEnumerable<IDeclaration> Evaluate(int line, int col, Microsoft.VisualStudio.Package.ParseReason reason)
            {
                return UcElementBase.EmptyDeclarations;
            }
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "method")]
            public IEnumerable<IDeclaration> Evaluate2(int line, int col, Microsoft.VisualStudio.Package.ParseReason reason)
            {
                return UcElementBase.EmptyDeclarations;
            }
        }
    }
}
