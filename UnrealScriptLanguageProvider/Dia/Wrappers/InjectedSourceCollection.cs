/*
 * Turns an IDiaEnumInjectedSources enumerator into a read-only IList of InjectedSource wrappers.
 * The constructor rejects null arguments and copies the enumerator's items into an array once.
 * Count, the indexer, CopyTo and enumeration all read that array, and each one wraps an element in
 * a new InjectedSource tied to the collection's Session. Members that would search or change the
 * list throw NotSupportedException, and IsReadOnly reports true to match.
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
    public class InjectedSourceCollection : ComWrapper<IDiaEnumInjectedSources>, IList<InjectedSource>
    {
        /// <summary>
        /// The enumerator as passed in; only ComObject returns it after construction.
        /// </summary>
        private readonly IDiaEnumInjectedSources _injectedSources;
        private readonly IDiaInjectedSource[] _array;
        private readonly Session _session;

        public InjectedSourceCollection(IDiaEnumInjectedSources injectedSources, Session session)
        {
            if (injectedSources == null)
            {
                throw new ArgumentNullException("injectedSources");
            }

            if (session == null)
            {
                throw new ArgumentNullException("session");
            }

            _injectedSources = injectedSources;
            // After this line the array is the only source of elements, and its length fixes
            // Count.
            _array = _injectedSources != null ? _injectedSources.ToArray() : new IDiaInjectedSource[0];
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

        public InjectedSource this[Int32 index]
        {
            // Each call allocates a new InjectedSource over the stored interface, so results
            // cannot be compared by reference. An index below 0 or at or above Count throws
            // IndexOutOfRangeException.
            get { return new InjectedSource(_array[index], _session); }
        }

        InjectedSource IList<InjectedSource>.this[Int32 index]
        {
            get { return this[index]; }
            // The public indexer has no setter; this explicit one exists only to satisfy IList and
            // always throws.
            set { throw new NotSupportedException(); }
        }

        public override IDiaEnumInjectedSources ComObject
        {
            get { return _injectedSources; }
        }

        public Int32 IndexOf(InjectedSource item)
        {
            throw new NotSupportedException();
        }

        public void Insert(Int32 index, InjectedSource item)
        {
            throw new NotSupportedException();
        }

        void IList<InjectedSource>.RemoveAt(Int32 index)
        {
            throw new NotSupportedException();
        }

        public void Add(InjectedSource item)
        {
            throw new NotSupportedException();
        }

        public void Clear()
        {
            throw new NotSupportedException();
        }

        public Boolean Contains(InjectedSource item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Writes Count wrappers starting at arrayIndex with no checks. For example, Count 2 and
        /// arrayIndex 4 write slots 4 and 5, so a target shorter than 6 throws midway.
        /// </summary>
        public void CopyTo(InjectedSource[] array, Int32 arrayIndex)
        {
            var count = Count;

            for (int i = 0; i < count; ++i)
            {
                array[i + arrayIndex] = this[i];
            }
        }

        public Boolean Remove(InjectedSource item)
        {
            throw new NotSupportedException();
        }

        public IEnumerator<InjectedSource> GetEnumerator()
        {
            // Count is read once before iteration starts, and each yielded element is a freshly
            // built wrapper.
            var count = Count;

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
            private readonly InjectedSourceCollection _collection;

            public DebugView(InjectedSourceCollection collection)
            {
                _collection = collection;
            }

            /// <summary>
            /// RootHidden makes the debugger list the array elements directly instead of a nested
            /// InjectedSources node.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
            public InjectedSource[] InjectedSources
            {
                get
                {
                    if (_collection == null)
                    {
                        return null;
                    }

                    // Produces a new array of wrappers on each evaluation, one per stored
                    // interface.
                    return _collection.ToArray();
                }
            }

        }
    }
}
