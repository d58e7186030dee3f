namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  /// <summary>
  /// Helper extensions for <see cref="IVsFontAndColorCacheManager"/> instances.
  /// </summary>
  public static class IVsFontAndColorCacheManagerExtensions
  {
    /// <summary>Clears the cache for the specified category guid.</summary>
    /// <param name="cacheManager">The <see cref="IVsFontAndColorCacheManager"/> instance to clear the cache for.</param>
    /// <param name="categoryGuid">The category guid to clear the cache for.</param>
    /// <returns>True if the operation succeeded; Otherwise, false.</returns>
    public static bool ClearCache(this IVsFontAndColorCacheManager cacheManager, string categoryGuid)
    {
      // The string must be in a valid GUID format, otherwise the Guid constructor throws before
      // the cache is touched.
      var category = new Guid(categoryGuid);
      return ErrorHandler.Succeeded(cacheManager.ClearCache(ref category));
    }
  }
}
