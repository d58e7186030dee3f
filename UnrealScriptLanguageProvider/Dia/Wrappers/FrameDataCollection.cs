/*
 * Presents the records of an IDiaEnumFrameData enumerator as a read-only IList of FrameData. The
 * constructor fills an array from the enumerator once, and Count and the indexer read only that
 * array afterwards. Each index read wraps the stored interface in a new FrameData that shares the
 * collection's Session. IndexOf, Insert, RemoveAt, Add, Clear, Contains, Remove and the interface
 * indexer setter all throw NotSupportedException. Count, IsReadOnly, the indexer getter, CopyTo,
 * enumeration and ComObject work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using VelraVik.UnrealScriptLanguageProvider.Dia.Runtime;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
    /// <summary>
    /// The collapsed row shows Count, and DebugView lists the elements directly beneath it.
    /// </summary>
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof(DebugView))]
    public class FrameDataCollection : ComWrapper<IDiaEnumFrameData>, IList<FrameData>
    {
        private readonly IDiaEnumFrameData _frames;
        private readonly IDiaFrameData[] _array;
        private readonly Session _session;

        public FrameDataCollection(IDiaEnumFrameData frames, Session session)
        {
            if (frames == null)
            {
                throw new ArgumentNullException("frames");
            }

            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _frames = frames;
            // Filled once here; the enumerator is not consulted again by Count or the indexer.
            _array = _frames != null ? _frames.ToArray() : new IDiaFrameData[0];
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

        public FrameData this[Int32 index]
        {
            // Creates a new FrameData on every access, so two reads of one index are never the
            // same object. An out-of-range index throws IndexOutOfRangeException from the array
            // access.
            get { return new FrameData(_array[index], _session); }
        }

        FrameData IList<FrameData>.this[Int32 index]
        {
            get { return this[index]; }
            set { throw new NotSupportedException(); }
        }

        public override IDiaEnumFrameData ComObject
        {
            get { return _frames; }
        }

        public Int32 IndexOf(FrameData item)
        {
            throw new NotSupportedException();
        }

        public void Insert(Int32 index, FrameData item)
        {
            throw new NotSupportedException();
        }

        void IList<FrameData>.RemoveAt(Int32 index)
        {
            throw new NotSupportedException();
        }

        public void Add(FrameData item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public Boolean Contains(FrameData item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// There are no bounds or null checks. With Count 3 and arrayIndex 2 it writes slots 2, 3
        /// and 4, so the target needs a length of at least 5, or the array access throws after some
        /// slots are written.
        /// </summary>
        public void CopyTo(FrameData[] array, Int32 arrayIndex)
        {
            var count = Count;

            for (int i = 0; i < count; ++i)
            {
                array[i + arrayIndex] = this[i];
            }
        }

        public Boolean Remove(FrameData item)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<FrameData> GetEnumerator()
        {
            // Count is read once, and the iterator is lazy, so wrappers are created only as the
            // caller advances.
            var count = Count;

            for (var i = 0; i < count; i++)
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
            private readonly FrameDataCollection _collection;

            public DebugView(FrameDataCollection collection)
            {
                _collection = collection;
            }

            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public FrameData[] Frames
            {
                get
                {
                    // The debugger passes the collection in; this guard returns null rather than
                    // throwing if none was given.
                    if (_collection == null)
                    {
                        return null;
                    }

                    // LINQ ToArray builds a wrapper for every element each time the debugger
                    // evaluates this property.
                    return _collection.ToArray();
                }
            }

        }
    }
}
