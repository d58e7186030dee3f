/*
 * Clears the font-and-colors cache for a category given as a GUID string. The string is parsed by
 * the Guid constructor, and a failed clear returns false instead of throwing.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Pimp.VisualStudio.Utility.Extensions {

    public static class IVsFontAndColorCacheManagerExtensions {

        public static bool ClearCache(this IVsFontAndColorCacheManager cacheManager, string categoryGuid) {
            Guid catGuid = new Guid(categoryGuid);
            return ErrorHandler.Succeeded(cacheManager.ClearCache(ref catGuid));
        }
    }
}
