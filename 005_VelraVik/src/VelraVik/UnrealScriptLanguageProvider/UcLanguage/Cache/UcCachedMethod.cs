/*
 * Caches a function, event or delegate under the unique name Type.Name in the file of its
 * declaring type, keeping its parameters and locals for member lookup. The return type is stored
 * either as an id or as text. ReturnType resolves it lazily through UcCache, remembers the id it
 * finds and otherwise falls back to an unresolved placeholder. The flag properties test bits of
 * Flags from the base member class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	internal class UcCachedMethod : UcCachedMember
	{
		private int _returnTypeId = 0;
		private string _returnType;
		private readonly string _name;

		/// <summary>
		/// Records the return type only by id; the return type text stays null.
		/// </summary>
		public UcCachedMethod(string name, UcCachedType type, UcCachedType returnType)
			: base((type.UniqueName + "." + name), type.FileId)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException("invalid method name", "name");
			if (type == null)
				throw new ArgumentNullException("type");
			if (returnType == null)
				throw new ArgumentNullException("returnType");
			_name = name;
			Parent = type;
			_returnTypeId = returnType.UniqueId;
			Parameters = new List<ICachedElement>();
			Locals = new List<ICachedElement>();
		}
		public UcCachedMethod(string name,
			UcCachedType type,
			string returnType)
			: base((type.UniqueName + "." + name), type.FileId)
		{
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException("invalid method name", "name");
			if (type == null)
				throw new ArgumentNullException("type");
			// A missing return type text becomes the empty string.
			if (returnType == null)
				returnType = string.Empty;
			_name = name;
			Parent = type;
			_returnType = returnType;
			Parameters = new List<ICachedElement>();
			Locals = new List<ICachedElement>();
		}


		public override string Name
		{
			get { return _name; }
		}
		public UcCachedType Parent { get; private set; }
		public UcCachedType ReturnType
		{
			get
			{
				// For text "int": on the first call the id is 0, so it resolves by name and caches
				// the id it finds; later calls use GetType, and they resolve by text again if that
				// id has been removed.
				UcCachedType type = null;
				if (_returnTypeId != 0)
					type = UcCache.GetType(_returnTypeId);
				if (type == null)
					type = UcCache.ResolveType(_returnType, this);
				if (type != null)
					_returnTypeId = type.UniqueId;
				else
					type = UcCache.GetUnresolvedType(_returnType);
				return type;
			}
		}
		public string ReturnTypeText
		{
			get { return _returnType; }
		}
		public IList<ICachedElement> Parameters { get; set; }
		public IList<ICachedElement> Locals { get; set; }

		public IconImageIndex MethodType
		{
			get
			{
				// Only the method-type bits count; Public and any value not listed give the plain
				// function icon.
				switch (Flags & MemberFlags.MethodTypeMask)
				{
					case MemberFlags.Event:
						return IconImageIndex.Event;
					case MemberFlags.Delegate:
						return IconImageIndex.Delegate;
					case MemberFlags.Public:
					default:
						return IconImageIndex.Function;
				}
			}
		}
		public bool IsStatic
		{
			// These three require every bit of the flag, and the checks below any overlapping bit;
			// for single-bit flags the two tests agree.
			get { return ((Flags & MemberFlags.Static) == MemberFlags.Static); }
		}
		public bool IsFinal
		{
			get { return ((Flags & MemberFlags.Final) == MemberFlags.Final); }
		}
		public bool IsSimulated
		{
			get { return ((Flags & MemberFlags.Simulated) == MemberFlags.Simulated); }
		}
		public bool IsServer
		{
			get { return ((Flags & MemberFlags.Server) != 0); }
		}
		public bool IsClient
		{
			get { return ((Flags & MemberFlags.Client) != 0); }
		}
		public bool IsExec
		{
			get { return ((Flags & MemberFlags.Exec) != 0); }
		}
		public bool IsReliable
		{
			get { return ((Flags & MemberFlags.Reliable) != 0); }
		}
		public bool IsLatent
		{
			get { return ((Flags & MemberFlags.Latent) != 0); }
		}


		public override ICachedElement FindMember(string memberName, StringComparison comparisonType, bool includeInherited)
		{
			// Returns the first match, searching locals before parameters.
			return (from UcCachedElementBase p in (Locals.Concat(Parameters))
			        where p.Name.Equals(memberName, comparisonType)
			        select p).FirstOrDefault();
		}

		public override Microsoft.VisualStudio.TextManager.Interop.TextSpan GetLocation(Microsoft.VisualStudio.VSConstants.VSStd97CmdID cmd)
		{
			switch (cmd)
			{
				case Microsoft.VisualStudio.VSConstants.VSStd97CmdID.GotoDefn:
					// Unlike the base version, this returns Seek even when Location is empty.
					return Location.Seek;
				default:
					break;
			}
			return base.GetLocation(cmd);
		}

		public override string ToString()
		{
			return string.Format("Cached Method: {0}", UniqueName);
		}
	}
}
