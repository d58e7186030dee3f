/*
 * Lists a language's code snippets as managed VsExpansion structs. It asks the manager for an
 * enumeration and allocates one CoTaskMem block per snippet for Next to fill. Each block is copied
 * into a managed struct, and every block is freed in finally. Returns null when the enumeration
 * can't be created; failures after that throw.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Runtime.InteropServices;

namespace Pimp.VisualStudio.Utility.Extensions {
    public static class IVsExpansionManagerExtensions {

        public static VsExpansion[] EnumerateExpansions(this IVsExpansionManager expansionManager, Guid language) {
            return expansionManager.EnumerateExpansions(language, null, false);
        }

        public static VsExpansion[] EnumerateExpansions(this IVsExpansionManager expansionManager, Guid language, string[] snippetTypes, bool shortcutsOnly) {
            // Snippets with no type and duplicates are always left out.
            bool includeNullType = false;
            bool includeDuplicates = false;

            IVsExpansionEnumeration enumerator;
            // When snippetTypes is null, the type filter's length is passed as zero.
            if (ErrorHandler.Succeeded(expansionManager.EnumerateExpansions(language, (shortcutsOnly) ? 1 : 0, snippetTypes, (snippetTypes != null) ? snippetTypes.Length : 0, (includeNullType) ? 1 : 0, (includeDuplicates) ? 1 : 0, out enumerator))) {
                uint count;
                ErrorHandler.ThrowOnFailure(enumerator.GetCount(out count));

                // One pointer per snippet; Next writes into these caller-allocated blocks.
                IntPtr[] buffer = new IntPtr[count];

                try {
                    for (int i = 0; i < buffer.Length; i++) {
                        buffer[i] = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(VsExpansion)));
                    }

                    uint sourceCount;
                    ErrorHandler.ThrowOnFailure(enumerator.Next(count, buffer, out sourceCount));

                    // Sized by what Next returned, which can be below count; an entry whose
                    // pointer is IntPtr.Zero stays default.
                    VsExpansion[] expansions = new VsExpansion[sourceCount];
                    for (int i = 0; i < expansions.Length; i++) {
                        if (buffer[i] != IntPtr.Zero) {
                            expansions[i] = (VsExpansion)Marshal.PtrToStructure(buffer[i], typeof(VsExpansion));
                        }
                    }

                    return expansions;
                }
                finally {
                    // Frees every allocated block, including any beyond sourceCount.
                    foreach (IntPtr iPtr in buffer) {
                        Marshal.FreeCoTaskMem(iPtr);
                    }
                }
            }
            else {
                return null;
            }
        }
    }
}
