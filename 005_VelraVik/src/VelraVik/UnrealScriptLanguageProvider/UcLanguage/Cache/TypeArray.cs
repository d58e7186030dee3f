/*
 * Caches an array type named "array<T>" when dynamic or "T[dim]" when fixed. It stores only the
 * element type's unique id, and each read of ElementType looks that id up in the cache again.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    // This instance was created to geneate intellisense listing
    // for the dynamic array type 'array<Type>'
    internal class TypeArray : UcCachedType
    {
        private int _elementTypeId;

        public TypeArray(string elementTypeName)
            : base("array<" + elementTypeName + ">", null, null)
        {
            // The element type is resolved by name first. If that fails, it falls back to
            // UcCache.GetUnresolvedType so that an element id is still recorded.
            UcCachedType elementType = UcCache.ResolveType(elementTypeName);
            if (elementType == null)
            {
                elementType = UcCache.GetUnresolvedType(elementTypeName);
            }
            ElementType = elementType;
        }
        
        public TypeArray(UcCachedType elementType)
            : base("array<" + elementType.Name + ">", null, null)
        {
            ElementType = elementType;
        }

        public TypeArray(UcCachedType elementType, string arrayDim)
            : base(GetTypeName(elementType, arrayDim), null, null)
        {
            ElementType = elementType;
            ArrayDim = arrayDim;
        }

        private static string GetTypeName(UcCachedType elementType, string arrayDim)
        {
            // For element int, "" gives "array<int>", "4" gives "int[4]", and a null dim takes the
            // else branch and gives "int[]".
            if (arrayDim == String.Empty)
                return "array<" + elementType.Name + ">";
            else
                return elementType.Name + "[" + arrayDim + "]";
        }

        public UcCachedType ElementType
        {
            get { return UcCache.GetType(_elementTypeId); }
            private set { _elementTypeId = value.UniqueId; }
        }

        public string ArrayDim { get; private set; }

        public bool IsDynamic
        {
            // The array is dynamic only when ArrayDim is the empty string. A null ArrayDim, as the
            // first two constructors leave it, reports false.
            get { return (ArrayDim != null && ArrayDim.Length == 0); }
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        public override string ToString()
        {
            UcCachedType elementType = ElementType;
            return string.Format("Type array of: {0}", elementType != null ? elementType.ToString() : "<unknown>");
        }
    }
}
