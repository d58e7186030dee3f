/*
 * Produces the methods a type can override, as OverrideDeclaration entries. For a class being
 * extended, it takes the type's own members followed by the inherited ones. Otherwise it takes the
 * inherited members, minus those that CachedElementNameEqualityComparer matches to the type's own
 * members. Only non-static, non-final methods are kept, with one method per UniqueId, so when
 * extending, a type's own method wins over an inherited one with the same id. The query runs when
 * the result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using KVP = System.Collections.Generic.KeyValuePair<string, VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache.UcCachedElementBase>;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public class OverrideExpression : IExpression
    {
        private readonly UcType _type;
        private readonly TextSpan _span;
        private readonly bool _extending;


        public OverrideExpression(UcType type, TextSpan span)
            : this(type, span, false)
        {
        }

        public OverrideExpression(UcType type, TextSpan span, bool extendingClass)
        {
            _type = type;
            _span = span;
            _extending = extendingClass;
        }

        public TextSpan Span
        {
            get { return _span; }
        }

        public IEnumerable<IDeclaration> Evaluate()
        {
            UcCachedType cachedType = _type.CachedType;

            IEnumerable<UcCachedElementBase> members = null;
            if (_extending)
            {
                members = cachedType.Members.Concat(cachedType.InheritedMembers);
            }
            else
            {
                members = cachedType.InheritedMembers.Except(cachedType.Members, new CachedElementNameEqualityComparer());
            }

            return (from member in members
                    let match = new 
                    {
                        method = member as UcCachedMethod,
                    }
                    where 
                         match.method != null && !match.method.IsStatic && !match.method.IsFinal
                    select match.method)
                   .DistinctBy(method => method.UniqueId)
                   .Select(method => (IDeclaration)new OverrideDeclaration(method));
        }

        #region IExpression Members

        /// <summary>
        /// Line, column and parse reason do not affect the result.
        /// </summary>
        IEnumerable<IDeclaration> IExpression.Evaluate2(int line, int col, ParseReason reason)
        {
            return Evaluate();
        }

        #endregion
    }
}
