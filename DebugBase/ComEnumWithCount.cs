/*
 * Wraps a sequence of elements as a cursor-style enumerator that returns Visual Studio HRESULT
 * codes. The items are held as a list so that the count and indexed reads are direct. A shared
 * Index moves forward through Next and Skip, and Reset sets it back to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Debugger.Interop;

namespace DebugBase {
    public class ComEnumWithCount<ElementType> {
        public ComEnumWithCount(IEnumerable<ElementType> items) {
            // A sequence that is already a list is used as is, and any other sequence is copied
            // once into an array. A null argument leaves Items null.
            Items = items as IList<ElementType>;

            if (Items == null && items != null) {
                Items = items.ToArray(); // Convert to IList<>
            }
        }

        protected int Index { get; set; }
        protected IList<ElementType> Items { get; private set; }
        private int Count { get { return Items.Count; } }

        // IEnumerate
        public int GetCount(out uint pcelt) {
            pcelt = (uint)Count;
            return VSConstants.S_OK;
        }

        // IEnumerate
        public int Next(uint celt, ElementType[] rgelt, ref uint pceltFetched) {
            if (rgelt == null || rgelt.Length < celt) {
                throw new ArgumentException();
            }

            pceltFetched = 0;
            uint remaining = celt;

            // The loop stops when celt items have been copied or the list runs out. For example,
            // with 5 items, Index 3 and celt 4, it copies 2 items and returns S_FALSE.
            while ((remaining > 0) && (Index < Count)) {
                rgelt[pceltFetched] = Items[Index];
                ++pceltFetched;
                --remaining;
                ++Index;
            }

            return (pceltFetched == celt) ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        // IEnumerate
        public int Reset() {
            Index = 0;
            return VSConstants.S_OK;
        }

        // IEnumerate
        public int Skip(uint celt) {
            // Skipping past the end clamps Index to Count and reports S_FALSE. For example, with
            // Count 3 and Index 2, Skip(4) leaves Index at 3.
            Index += (int)celt;
            if (Index > Count) {
                Index = Count;
                return VSConstants.S_FALSE;
            }
            return VSConstants.S_OK;
        }
    }
}
