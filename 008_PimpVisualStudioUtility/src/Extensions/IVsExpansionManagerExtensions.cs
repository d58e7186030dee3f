/*
 * Fetches the code snippet expansions for a language and copies them from unmanaged memory into
 * managed VsExpansion structures. The enumeration is asked for its count, one CoTaskMem block per
 * item is allocated, a single Next call fills them, and each filled block is marshalled to a
 * struct. All blocks are freed in the finally block, including those left unused.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using System.Runtime.InteropServices;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.TextManager.Interop;

  public static class IVsExpansionManagerExtensions
  {
    public static VsExpansion[] EnumerateExpansions(this IVsExpansionManager expansionManager, Guid language)
    {
      return EnumerateExpansions(expansionManager, language, null, false);
    }

    public static VsExpansion[] EnumerateExpansions(this IVsExpansionManager expansionManager, Guid language, string[] snippetTypes, bool shortcutsOnly)
    {
      bool fIncludeNULLType = false;
      bool fIncludeDupKeys = false;

      IVsExpansionEnumeration expansionEnumeration;
      // A failure here returns null instead of throwing, while failures in the later GetCount and
      // Next calls throw.
      if (ErrorHandler.Succeeded(expansionManager.EnumerateExpansions(
        language,
        shortcutsOnly ? 1 : 0,
        snippetTypes,
        snippetTypes != null ? snippetTypes.Length : 0,
        fIncludeNULLType ? 1 : 0,
        fIncludeDupKeys ? 1 : 0,
        out expansionEnumeration)))
      {
        uint count;
        ErrorHandler.ThrowOnFailure(expansionEnumeration.GetCount(out count));

        var pointers = new IntPtr[count];
        try
        {
          for (int i = 0; i < pointers.Length; i++)
          {
            pointers[i] = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(VsExpansion)));
          }

          uint actual;
          ErrorHandler.ThrowOnFailure(expansionEnumeration.Next(count, pointers, out actual));

          // Only the first actual pointers are read, so the array is shorter than count when fewer
          // items come back.
          var expansions = new VsExpansion[actual];
          for (int i = 0; i < expansions.Length; i++)
          {
            // A slot left at zero stays a default-valued struct.
            if (pointers[i] != IntPtr.Zero)
            {
              expansions[i] = (VsExpansion)Marshal.PtrToStructure(pointers[i], typeof(VsExpansion));
            }
          }

          return expansions;
        }
        finally
        {
          foreach (var ptr in pointers)
          {
            Marshal.FreeCoTaskMem(ptr);
          }
        }
      }

      return null;
    }
  }
}
