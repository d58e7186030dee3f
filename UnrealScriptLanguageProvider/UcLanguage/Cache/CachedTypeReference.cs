/*
 * Refers to a cached type by its unique id, and looks it up in UcCache on every Resolve call.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal struct CachedTypeReference
    {
        private int _id;

        public CachedTypeReference(int id)
        {
            _id = id;
        }

        public CachedTypeReference(UcCachedType type)
            : this(type.UniqueId)
        {
        }

        public UcCachedType Resolve()
        {
            // Zero, which is also the default struct's id, means no type.
            if (_id != 0)
                return UcCache.GetType(_id);

            return null;
        }
    }
}
