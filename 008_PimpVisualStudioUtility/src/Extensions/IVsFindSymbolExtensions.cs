/*
 * Runs a symbol search for one criterion, wrapped in the one-element array that DoSearch expects;
 * a null service or a failed HRESULT throws.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  public static class IVsFindSymbolExtensions
  {
    public static void DoSearch(this IVsFindSymbol findSymbol, Guid symbolScope, VSOBSEARCHCRITERIA2 criteria)
    {
      if (findSymbol == null)
      {
        throw new ArgumentNullException("findSymbol");
      }

      var searchCriteria = new VSOBSEARCHCRITERIA2[] { criteria };
      ErrorHandler.ThrowOnFailure(findSymbol.DoSearch(ref symbolScope, searchCriteria));
    }
  }
}
