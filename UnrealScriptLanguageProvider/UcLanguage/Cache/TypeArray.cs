/*
 * Represents an array type whose element type is stored as a unique id and looked up through
 * UcCache each time ElementType is read. The name comes from GetTypeName or from the element name.
 * No base type or file is passed to the base class, so the type has no base and an empty package.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    /// <summary>
    /// The type representation of an Unrealscript array
    /// </summary>
    internal class TypeArray : UcCachedType
    {
        private int _elementTypeId;

        public TypeArray(string elementTypeName)
            : base("array<" + elementTypeName + ">", null, null)
        {
            // If UcCache cannot resolve the element name, GetUnresolvedType supplies a
            // placeholder, so the setter always receives a type to take the id from.
            var type = UcCache.ResolveType(elementTypeName);
            if (type == null)
                type = UcCache.GetUnresolvedType(elementTypeName);

            this.ElementType = type;
        }

        public TypeArray(UcCachedType elementType)
            : base("array<" + elementType.Name + ">", null, null)
        {
            this.ElementType = elementType;
        }

        public TypeArray(UcCachedType elementType, string arrayDim)
            : base(GetTypeName(elementType, arrayDim), null, null)
        {
            this.ElementType = elementType;
            this.ArrayDim = arrayDim;
        }

        private static string GetTypeName(UcCachedType elementType, string arrayDim)
        {
            // An empty dimension names a dynamic array, so int with "" gives "array<int>", while
            // int with "5" gives "int[5]".
            if (arrayDim == string.Empty)
                return "array<" + elementType.Name + ">";
            return elementType.Name + "[" + arrayDim + "]";
        }

        public UcCachedType ElementType
        {
            get
            {
                return UcCache.GetType(this._elementTypeId);
            }

            private set
            {
                this._elementTypeId = value.UniqueId;
            }
        }

        public string ArrayDim
        {
            get;

            private set;
        }

        public bool IsDynamic
        {
            get
            {
                // True only for an ArrayDim that is empty and not null. The one-argument
                // constructors leave ArrayDim null, so their arrays report false.
                return this.ArrayDim != null && this.ArrayDim.Length == 0;
            }
        }

        public override string ToString()
        {
            var elementType = this.ElementType;
            return string.Format("Type array of: {0}", elementType != null ? elementType.ToString() : "<unknown>");
        }
    }
}
