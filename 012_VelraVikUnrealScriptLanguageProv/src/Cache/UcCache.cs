/*
 * Small building blocks for the cache. A comparer matches cached elements by name regardless of
 * case. A type reference keeps only an integer id and looks the type up through UcCache when
 * resolved. A name is an integer key into one static table shared by every instance, and
 * NamedObject is a plain pair of name and type strings.
 */
using System;
using System.Collections.Generic;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	public struct CachedElementNameEqualityComparer : IEqualityComparer<UcCachedElementBase>
	{
		#region IEqualityComparer<CachedElementBase> Members

		public bool Equals(UcCachedElementBase x, UcCachedElementBase y)
		{
			return x.Name.Equals(y.Name, StringComparison.OrdinalIgnoreCase);
		}

		public int GetHashCode(UcCachedElementBase obj)
		{
			// Upper-casing first gives names that differ only in case, such as "Pawn" and "PAWN",
			// the same hash, matching what Equals treats as equal.
			return obj.Name.ToUpperInvariant().GetHashCode();
		}

		#endregion
	}

	struct CachedTypeReference
	{
		private int _id;

		public CachedTypeReference(int id)
		{
			this._id = id;
		}
		public CachedTypeReference(UcCachedType type)
			: this(type.UniqueId)
		{ }

		public UcCachedType Resolve()
		{
			// Id 0 stands for no type, so Resolve returns null without a lookup.
			if (_id == 0)
				return null;

			return UcCache.GetType(_id);
		}
	}

	public struct Name
	{
		private int _id;
		private static Dictionary<int, string> _names = new Dictionary<int, string>();

		public Name(int id)
		{
			this._id = id;
		}

		public Name(string name)
		{
			this._id = Add(name);
		}

		public static Name Empty
		{
			get { return new Name(0); }
		}

		public bool IsEmpty
		{
			get { return _id == 0; }
		}

		public override string ToString()
		{
			return GetText(_id);
		}

		private static void Reset()
		{
			_names = new Dictionary<int, string>();
		}

		private static int Add(string name)
		{
			// The id is the text's hash code, so adding the same text again yields the same id and
			// rewrites the entry with equal text.
			var hash = name.GetHashCode();

			lock (_names)
			{
				_names[hash] = name;
			}

			return hash;
		}

		private static string GetText(int id)
		{
			lock (_names)
			{
				string text;

				// An id that was never added gives null rather than throwing.
				if (_names.TryGetValue(id, out text))
				{
					return text;
				}
				else
				{
					return null;
				}
			}
		}

	}

	public class NamedObject
	{
		private string _type;
		private string _name;

		public NamedObject(string name, string type)
		{
			this._type = type;
			this._name = name;
		}

		public string Name
		{
			get { return _name; }
		}

		public string Type
		{
			get { return _type; }
		}
	}
}
