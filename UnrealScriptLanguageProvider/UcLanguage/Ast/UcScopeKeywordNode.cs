/*
 * Builds the completion entries for the "super" and "self" keywords inside a method. Both
 * factories start from the cached method's owner. "self" uses that owner and "super" uses what
 * UcExpression.GetSuperType returns for it. The result is wrapped in a private subclass of UcState
 * or UcClass, so member lookups still go through the wrapped state or class while the entry shows
 * the keyword text and icon.
 */
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    internal static class UcScopeKeywordNode
    {
        /// <summary>
        /// The state test runs before the class test. A null super type, or one that is neither a
        /// state nor a class, gives null.
        /// </summary>
        internal static UcType CreateSuperNode(UcCachedMethod element)
        {
            var parent = UcExpression.GetSuperType(UcType.FromCache(element.Parent));

            var state = parent as UcState;
            if (state != null)
            {
                return new StateScopeKeywordNode(state.CachedState, "super");
            }

            var cls = parent as UcClass;
            if (cls != null)
            {
                return new ClassScopeKeywordNode((UcCachedClass) cls.CachedType, "super");
            }

            return null;
        }

        /// <summary>
        /// Works like CreateSuperNode, but wraps the method's own owner rather than its super type.
        /// </summary>
        internal static UcType CreateSelfNode(UcCachedMethod element)
        {
            var parent = UcType.FromCache(element.Parent);

            var state = parent as UcState;
            if (state != null)
            {
                return new StateScopeKeywordNode(state.CachedState, "self");
            }

            var cls = parent as UcClass;
            if (cls != null)
            {
                return new ClassScopeKeywordNode((UcCachedClass) cls.CachedType, "self");
            }

            return null;
        }

        /// <summary>
        /// Only InsertText and Glyph change, so completion lists the keyword with a keyword icon
        /// while everything else comes from the wrapped class.
        /// </summary>
        private class ClassScopeKeywordNode : UcClass
        {
            private readonly string _insertText;

            public ClassScopeKeywordNode(UcCachedClass element, string insertText)
                : base(element)
            {
                _insertText = insertText;
            }

            public override string InsertText
            {
                get { return _insertText; }
            }

            public override IconImageIndex Glyph
            {
                get { return IconImageIndex.Keyword; }
            }
        }

        /// <summary>
        /// The state version of the keyword wrapper. It inherits UcState's equality, so it equals a
        /// plain UcState over the same cached state.
        /// </summary>
        private class StateScopeKeywordNode : UcState
        {
            private readonly string _insertText;

            public StateScopeKeywordNode(UcCachedState cachedState, string insertText)
                : base(cachedState)
            {
                _insertText = insertText;
            }

            public override string InsertText
            {
                get { return _insertText; }
            }

            public override IconImageIndex Glyph
            {
                get { return IconImageIndex.Keyword; }
            }
        }
    }
}
