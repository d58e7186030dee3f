/*
 * Looks up a library by GUID in the object manager and returns null instead of throwing when the
 * lookup reports failure. The IVsObjectManager overload reaches the same FindLibrary call through
 * an as conversion to IVsObjectManager2.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  /// <summary>
  /// Helper extensions for <see cref="IVsObjectManager2"/>s.
  /// </summary>
  public static class IVsObjectManagerExtensions
  {
    public static IVsLibrary2 FindLibrary(this IVsObjectManager objectManager, Guid libraryGuid)
    {
      IVsLibrary2 library;
      if (ErrorHandler.Succeeded((objectManager as IVsObjectManager2).FindLibrary(ref libraryGuid, out library)))
      {
        return library;
      }
      else
      {
        return null;
      }
    }

    public static IVsLibrary2 FindLibrary(this IVsObjectManager2 objectManager, Guid libraryGuid)
    {
      IVsLibrary2 library;
      if (ErrorHandler.Succeeded(objectManager.FindLibrary(ref libraryGuid, out library)))
      {
        return library;
      }
      else
      {
        return null;
      }
    }
  }
}
