/*
 * Base for the AST wrappers around cached type entries. FromCache picks the wrapper by checking
 * resolution first and then the cached kind. Subclasses supply names and BaseType, and the
 * inheritance walk follows BaseType upward, collecting types in a shared set. The default member
 * lookups yield nothing, and the default reference lookup throws.
 */
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public abstract class UcType : UcElementBase, IDeclarationProvider, IScopedDeclarationProvider, IReferenceProvider
    {
        internal static UcType FromCache(UcCachedType element)
        {
            if (element == null)
                return null;

            // Resolution is checked before kind, so an unresolved class entry still becomes
            // UcUnresolvedType rather than UcClass.
            if (!element.IsResolved) return new UcUnresolvedType(element);
            if (element as UcCachedClass != null) return new UcClass(element as UcCachedClass);
            if (element as UcCachedStruct != null) return new UcStruct(element as UcCachedStruct);
            if (element as UcCachedEnum != null) return new UcEnum(element as UcCachedEnum);
            if (element as UcCachedState != null) return new UcState(element as UcCachedState);
            if (element as TypeArray != null) return new UcArray(element as TypeArray);
            // Any cached kind not listed above throws.
            throw new NotSupportedException();
        }

        public abstract string NativeTypeName { get; }
        public abstract string Name { get; }
        public abstract string Package { get; }

        public virtual UcType BaseType
        {
            get { return null; }
        }

        internal virtual UcCachedType CachedType
        {
            get { return null; }
        }

        internal virtual bool HasCyclicInheritance()
        {
            // A cycle is reported when the walk meets a repeat. Example: A's base is B and B's
            // base is A. From A the walk adds B, then from B it adds A, then from A the add of B
            // fails with a non-null base, so it returns false and this returns true.
            return !GetInheritedTypes(new HashSet<UcType>());
        }

        /// <summary>
        /// Adds each base to types while walking upward. It returns true only when the chain ends
        /// at a null base, and false as soon as a base is already in the set. The starting type
        /// itself is not added.
        /// </summary>
        internal virtual bool GetInheritedTypes(HashSet<UcType> types)
        {
            var baseType = this.BaseType;
            if (baseType != null && types.Add(baseType))
                return baseType.GetInheritedTypes(types);
            return baseType == null;
        }

        public virtual IEnumerable<IDeclaration> GetDeclarations(string op)
        {
            yield break;
        }

        public virtual IEnumerable<IDeclaration> GetScopedDeclarations(int line, int col)
        {
            yield break;
        }

        public virtual IEnumerable<IReference> GetReferences()
        {
            throw new NotSupportedException();
        }
    }
}
