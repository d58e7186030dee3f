/*
 * Turns a navigation node's HRESULT-returning getters into plain values, giving null for a failed
 * name lookup and zero for a failed type lookup.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  public static class IVsNavInfoNodeExtensions
  {
    public static string GetName(this IVsNavInfoNode node)
    {
      string name;
      if (ErrorHandler.Succeeded(node.get_Name(out name)))
      {
        return name;
      }
      else
      {
        return null;
      }
    }

    public static _LIB_LISTTYPE GetNodeType(this IVsNavInfoNode node)
    {
      uint nodeType;
      if (ErrorHandler.Succeeded(node.get_Type(out nodeType)))
      {
        // The raw uint is cast straight to the enum, so values outside its named members pass
        // through unchanged.
        return (_LIB_LISTTYPE)nodeType;
      }
      else
      {
        return 0;
      }
    }
  }
}
