/*
 * Treats two cached elements as equal when their names match ignoring case, so sets and lookups
 * built with it hold one element per name.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    using System;
    using System.Collections.Generic;

    public struct CachedElementNameEqualityComparer : IEqualityComparer<UcCachedElementBase>
    {
        public bool Equals(UcCachedElementBase x, UcCachedElementBase y)
        {
            return x.Name.Equals(y.Name, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(UcCachedElementBase obj)
        {
             // Upper-casing before hashing gives names that differ only in case, such as "Actor"
             // and "ACTOR", the same hash, as Equals requires.
             return obj.Name.ToUpperInvariant()
                             .GetHashCode();
        }
    }
}
