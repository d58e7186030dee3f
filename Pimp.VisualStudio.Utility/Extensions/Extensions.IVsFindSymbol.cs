/*
 * Runs a symbol search for one criteria record, wrapping it in the array DoSearch expects and
 * throwing on a failed HRESULT. symbolScope is passed by ref from the method's own copy.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Pimp.VisualStudio.Utility.Extensions {
    public static class IVsFindSymbolExtensions {

        public static void DoSearch(this IVsFindSymbol findSymbol, Guid symbolScope, VSOBSEARCHCRITERIA2 criteria) {
            if (findSymbol == null) {
                throw new ArgumentNullException("findSymbol");
            }

            var search = new[] { criteria };
            ErrorHandler.ThrowOnFailure(findSymbol.DoSearch(ref symbolScope, search));
        }
    }
}
