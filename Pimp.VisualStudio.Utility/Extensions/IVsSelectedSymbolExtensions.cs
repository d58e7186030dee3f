/*
 * Turns IVsSelectedSymbol's HRESULT-returning GetName and GetNavInfo calls into direct return
 * values, giving null whenever the call fails so callers test for null instead of error codes.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;

namespace Pimp.VisualStudio.Utility.Extensions
{
    public static class IVsSelectedSymbolExtensions
    {
        public static string GetName(this IVsSelectedSymbol symbol)
        {
            string name;
            var hr = symbol.GetName(out name);
            return ErrorHandler.Succeeded(hr) ? name : null;
        }

        public static IVsNavInfo GetNavInfo(this IVsSelectedSymbol symbol)
        {
            IVsNavInfo nav;
            var hr = symbol.GetNavInfo(out nav);
            return ErrorHandler.Succeeded(hr) ? nav : null;
        }
    }
}
