/*
 * Presents the symbols of a DIA symbol enumerator as a read-only IList<Symbol>. The constructor
 * turns the enumerator into an array of raw IDiaSymbol objects once, and Count, the indexer,
 * CopyTo and enumeration all read that array. Each read wraps the raw symbol in a new Symbol bound
 * to the session, so reading one index twice gives two separate wrappers. Members that would
 * change the list throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace VelraVik.UnrealScriptLanguageProvider.Dia.Wrappers
{
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[System.Diagnostics.DebuggerTypeProxy(typeof(DebugView))]
	public class SymbolCollection
		: ComWrapper<IDiaEnumSymbols>, IList<Symbol>
	{
		/// <summary>
		/// Kept only to be exposed through ComObject; items are read from _array.
		/// </summary>
		private readonly IDiaEnumSymbols _symbols;
		private readonly IDiaSymbol[] _array;
		private readonly Session _session;

		public SymbolCollection(IDiaEnumSymbols symbols, Session session)
		{
			if (symbols == null)
			{
				throw new ArgumentNullException("symbols");
			}
			if (session == null)
			{
				throw new ArgumentNullException("session");
			}

			_symbols = symbols;
			_array = _symbols != null ? _symbols.ToArray() : new IDiaSymbol[0];
			_session = session;
		}

		public int Count
		{
			get { return _array.Length; }
		}

		public bool IsReadOnly
		{
			get { return true; }
		}

		public Symbol this[int index]
		{
			get { return new Symbol(_array[index], _session); }
		}

		Symbol IList<Symbol>.this[int index]
		{
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		public override IDiaEnumSymbols ComObject
		{
			get { return _symbols; }
		}

		public int IndexOf(Symbol item)
		{
			throw new NotImplementedException();
		}

		public void Insert(int index, Symbol item)
		{
			throw new NotImplementedException();
		}

		void IList<Symbol>.RemoveAt(int index)
		{
			throw new NotSupportedException();
		}

		public void Add(Symbol item)
		{
			throw new NotSupportedException();
		}

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public bool Contains(Symbol item)
		{
			throw new NotImplementedException();
		}

		public void CopyTo(Symbol[] array, int arrayIndex)
		{
			// Writes Count items starting at arrayIndex; with 3 items and arrayIndex 2 it fills
			// array[2] to array[4], and a too-short array raises IndexOutOfRangeException partway
			// through.
			for (int i = Count, j = 0; j < i; j++)
			{
				array[j + arrayIndex] = this[j];
			}
		}

		public bool Remove(Symbol item)
		{
			throw new NotSupportedException();
		}

		public IEnumerator<Symbol> GetEnumerator()
		{
			int count = Count;
			for (int i = 0; i < count; i++)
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
			private readonly SymbolCollection _collection;

			public DebugView(SymbolCollection collection)
			{
				_collection = collection;
			}

			/// <summary>
			/// RootHidden shows the wrappers directly under the collection in the debugger.
			/// </summary>
			[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
			public Symbol[] Symbols
			{
				get
				{
					if (_collection == null)
						return null;

					return _collection.ToArray();
				}
			}
		}
	}
}
