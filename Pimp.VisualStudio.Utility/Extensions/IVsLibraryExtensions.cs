/*
 * Reads a library's separator string through a pointer slot allocated by the caller and copies the
 * returned Unicode text into a managed string.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using System.Runtime.InteropServices;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  public static class IVsLibraryExtensions
  {
    public static string GetSeparatorString(this IVsLibrary2 library)
    {
      if (library == null)
      {
        throw new ArgumentNullException("library");
      }

      // The slot is zeroed first, so if the call leaves it unset the read gives a null pointer and
      // PtrToStringUni returns null.
      IntPtr pSep = Marshal.AllocHGlobal(IntPtr.Size);
      Marshal.WriteIntPtr(pSep, IntPtr.Zero);
      try
      {
        ErrorHandler.ThrowOnFailure(library.GetSeparatorString(pSep));
        return Marshal.PtrToStringUni(Marshal.ReadIntPtr(pSep));
      }
      finally
      {
        // Free the memory if this is a CoTaskMemFreeMyStrings library
        var coTaskMem = library as IVsCoTaskMemFreeMyStrings;
        // The native string is freed only for libraries implementing IVsCoTaskMemFreeMyStrings;
        // the slot itself is released afterwards.
        if (coTaskMem != null)
        {
          Marshal.FreeCoTaskMem(Marshal.ReadIntPtr(pSep));
        }

        Marshal.FreeHGlobal(pSep);
      }
    }
  }
}
