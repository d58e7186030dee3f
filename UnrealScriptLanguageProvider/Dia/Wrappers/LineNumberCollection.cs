/*
 * Wraps an IDiaEnumLineNumbers enumerator as a read-only IList of LineNumber objects. The
 * constructor rejects null arguments and reads the enumerator into an array once. Count, the
 * indexer, CopyTo and the enumerator all work on that array. Every element read yields a new
 * LineNumber that shares the collection's Session. Every searching or mutating IList member throws
 * NotSupportedException, and IsReadOnly returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using VelraVik.UnrealScriptLanguageProvider.Dia.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof(DebugView))]
    public class LineNumberCollection : ComWrapper<IDiaEnumLineNumbers>, IList<LineNumber>
    {
        /// <summary>
        /// Holds the IDiaEnumLineNumbers received as lineNumbers; ComObject returns it unchanged.
        /// </summary>
        private readonly IDiaEnumLineNumbers _sourceFiles;
        private readonly IDiaLineNumber[] _array;
        private readonly Session _session;

        public LineNumberCollection(IDiaEnumLineNumbers lineNumbers, Session session)
        {
            if (lineNumbers == null)
            {
                throw new ArgumentNullException("lineNumbers");
            }

            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _sourceFiles = lineNumbers;
            // The array is built once here, and Count is its length from then on.
            _array = _sourceFiles != null ? lineNumbers.ToArray() : new IDiaLineNumber[0];
            _session = session;
        }

        public Int32 Count
        {
            get { return _array.Length; }
        }

        public Boolean IsReadOnly
        {
            get { return true; }
        }

        public LineNumber this[Int32 index]
        {
            // Allocates a new LineNumber per access, so repeated reads of one index give distinct
            // objects. An out-of-range index throws IndexOutOfRangeException.
            get { return new LineNumber(_array[index], _session); }
        }

        LineNumber IList<LineNumber>.this[Int32 index]
        {
            get { return this[index]; }
            // Writing through the IList view is refused, consistent with IsReadOnly being true.
            set { throw new NotSupportedException(); }
        }

        public override IDiaEnumLineNumbers ComObject
        {
            get { return _sourceFiles; }
        }

        public Int32 IndexOf(LineNumber item)
        {
            throw new NotSupportedException();
        }

        public void Insert(Int32 index, LineNumber item)
        {
            throw new NotSupportedException();
        }

        void IList<LineNumber>.RemoveAt(Int32 index)
        {
            throw new NotSupportedException();
        }

        public void Add(LineNumber item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public Boolean Contains(LineNumber item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// No bounds or null checks are made. With Count 4 and arrayIndex 1 it fills slots 1 to 4,
        /// so the target needs a length of at least 5.
        /// </summary>
        public void CopyTo(LineNumber[] array, Int32 arrayIndex)
        {
            var count = Count;

            for (int i = 0; i < count; ++i)
            {
                array[i + arrayIndex] = this[i];
            }
        }

        public Boolean Remove(LineNumber item)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<LineNumber> GetEnumerator()
        {
            var count = Count;

            // The loop runs lazily to the Count captured above, creating each wrapper only when
            // the caller moves to it.
            for (Int32 i = 0; i < count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal class DebugView
        {
            private readonly LineNumberCollection _collection;

            public DebugView(LineNumberCollection collection)
            {
                _collection = collection;
            }

            /// <summary>
            /// RootHidden flattens the array so each LineNumber shows directly under the collection
            /// in the debugger.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public LineNumber[] Symbols
            {
                get
                {
                    if (_collection == null)
                    {
                        return null;
                    }

                    // Builds wrappers for every stored element each time the debugger evaluates
                    // this property.
                    return _collection.ToArray();
                }
            }

        }
    }
}
