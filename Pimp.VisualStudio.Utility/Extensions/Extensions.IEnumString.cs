/*
 * Turns a COM IEnumString into a lazy IEnumerable<string>. It calls Next for one string at a time
 * and stops when zero are fetched; a failed HRESULT throws during iteration.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Pimp.VisualStudio.Utility.Extensions {
    public static class IEnumStringExtensions {

        public static IEnumerable<string> AsEnumerable(this IEnumString enumString) {
            // This is an iterator, so the null check runs when enumeration starts, not when
            // AsEnumerable is called.
            if (enumString == null) {
                throw new ArgumentNullException("enumString");
            }

            string[] str = new string[1];
            while (true) {
                uint fetched;
                ErrorHandler.ThrowOnFailure(enumString.Next(1, str, out fetched));
                if (fetched == 0) {
                    yield break;
                }

                yield return str[0];
            }
        }
    }
}
