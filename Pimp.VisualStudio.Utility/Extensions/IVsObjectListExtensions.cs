/*
 * Reads an object-list item's text as a managed string through IVsObjectList2_Corrected, whose
 * GetText returns a raw pointer. The IVsObjectList2 overload only casts and delegates, so an
 * object lacking the corrected interface throws InvalidCastException. The native text is freed
 * after copying only when the list implements IVsCoTaskMemFreeMyStrings.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using System.Runtime.InteropServices;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  public static class IVsObjectListExtensions
  {
    public static string GetText(this IVsObjectList2 objectList, uint index, VSTREETEXTOPTIONS options)
    {
      return GetText((IVsObjectList2_Corrected)objectList, index, options);
    }

    public static string GetText(this IVsObjectList2_Corrected objectList, uint index, VSTREETEXTOPTIONS options)
    {
      if (objectList == null)
      {
        throw new ArgumentNullException("objectList");
      }

      // Starting at zero means the finally frees nothing when GetText throws before writing the
      // pointer.
      IntPtr text = IntPtr.Zero;
      try
      {
        ErrorHandler.ThrowOnFailure(objectList.GetText(index, options, out text));
        if (text == IntPtr.Zero)
        {
          return null;
        }

        return Marshal.PtrToStringUni(text);
      }
      finally
      {
        // Free the memory if this is a CoTaskMemFreeMyStrings library
        var coTaskMem = objectList as IVsCoTaskMemFreeMyStrings;
        // The string has already been copied by PtrToStringUni, so freeing the native buffer does
        // not affect the value returned.
        if (coTaskMem != null)
        {
          Marshal.FreeCoTaskMem(text);
        }
      }
    }
  }
}
