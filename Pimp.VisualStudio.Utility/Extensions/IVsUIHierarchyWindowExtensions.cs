/*
 * Reports the items selected in a hierarchy window as VSITEMSELECTION entries. A multiple
 * selection is read through IVsMultiItemSelect; otherwise the single hierarchy pointer and item id
 * are wrapped in a one-element array. The hierarchy IUnknown returned by the window is released in
 * the finally block, and a failed call ends in an empty sequence instead of an exception.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;
  using Microsoft.VisualStudio.TextManager.Interop;

  public static class IVsUIHierarchyWindowExtensions
  {
    public static IEnumerable<VSITEMSELECTION> GetCurrentSelection(this IVsUIHierarchyWindow window)
    {
      IntPtr ppHier = IntPtr.Zero;
      try
      {
        uint pitemid, itemcount;
        int hascuritem;
        IVsMultiItemSelect ms;
        if (ErrorHandler.Succeeded(window.GetCurrentSelection(out ppHier, out pitemid, out ms)))
        {
          // A failing GetSelectionInfo also sends control to the single-item branch.
          if (ms != null && ErrorHandler.Succeeded(ms.GetSelectionInfo(out itemcount, out hascuritem)))
          {
            __VSGSIFLAGS flags = 0;
            var selection = new VSITEMSELECTION[itemcount];
            // If GetSelectedItems fails, control falls through to the empty result.
            if (ErrorHandler.Succeeded(ms.GetSelectedItems((uint)flags, itemcount, selection)))
            {
              return selection;
            }
          }
          else
          {
            // GetObjectForIUnknown returns a runtime wrapper holding its own reference, so
            // releasing the raw pointer below leaves the returned hierarchy usable.
            var hier = ppHier != IntPtr.Zero ? Marshal.GetObjectForIUnknown(ppHier) as IVsHierarchy : null;
            if (hier != null)
            {
              return new[] 
              { 
                new VSITEMSELECTION() 
                { 
                  pHier = hier, 
                  itemid = pitemid 
                } 
              };
            }
          }
        }
      }
      finally
      {
        // Release the IUnknown pointer, since we aren't giving it to anybody.
        if (ppHier != IntPtr.Zero)
        {
          Marshal.Release(ppHier);
        }
      }

      return Enumerable.Empty<VSITEMSELECTION>();
    }
  }
}
