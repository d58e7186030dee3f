/*
 * Keeps a process-wide symbol cache for parsed UnrealScript files in static collections, keyed by
 * the hash of lower-cased names or paths: elements, per-file scope lists, file names, referenced
 * names and the ids of global types. A parse creates an instance with Begin and collects elements
 * through AddElement and scopes through AddScope. ApplyUpdate then removes what the file
 * contributed before and publishes the new entries, unless the update was cancelled. While
 * DeferUpdates is true, ApplyUpdate only queues the instance, and ApplyDeferredUpdates replays the
 * queue after the flag is cleared. Lookups such as ResolveType and GetElementScope read the shared
 * collections directly.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Parser;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.IO;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
	internal class UcCache
	{
		#region Shared Members

		/// <summary>
		/// Every published element, keyed by UniqueId (the hash of its lower-cased unique name);
		/// names with equal hashes share one slot, so the later one overwrites the earlier.
		/// </summary>
		private static readonly ConcurrentDictionary<int, ICachedElement> _elements = new ConcurrentDictionary<int, ICachedElement>();
		/// <summary>
		/// File id to the UniqueIds registered as scopes for that file, kept in the order AddScope
		/// received them; GetElementScope depends on that order.
		/// </summary>
		private static readonly Dictionary<int, int[]> _fileScopes = new Dictionary<int, int[]>();
		private static readonly Dictionary<int, string> _filenames = new Dictionary<int, string>();
		/// <summary>
		/// File id to the names that file referenced; GetFilesThatReference searches these.
		/// </summary>
		private static readonly Dictionary<int, StringCollection> _referencedNames = new Dictionary<int, StringCollection>();
		/// <summary>
		/// Ids of published elements that are UcCachedType; RemoveFile turns these into unresolved
		/// placeholders.
		/// </summary>
		private static readonly HashSet<int> _globalTypes = new HashSet<int>();
		/// <summary>
		/// Starts at -1, so the first ApplyUpdate raises it to 0; Reset only bumps it once it is 0
		/// or more.
		/// </summary>
		private static long _revision = -1;
		private static readonly List<string> _referencePackages = new List<string>();
		private static readonly List<UcCache> _deferredUpdates = new List<UcCache>();
		

		/// <summary>
		/// When true, ApplyUpdate queues the instance instead of publishing it; it must be false
		/// again before ApplyDeferredUpdates is called.
		/// </summary>
		public static bool DeferUpdates 
		{ 
			get; 
			set; 
		}

		public static long Revision 
		{ 
			get { return _revision; } 
		}

		internal static IEnumerable<UcCachedType> GlobalTypes
		{
			// Ids whose element was removed or replaced by something other than a type are
			// skipped.
			get
			{
				// copy in the simplest way possible to avoid locking
				foreach (int id in _globalTypes.ToArray())
				{
					ICachedElement e;
					if (_elements.TryGetValue(id, out e) && e is UcCachedType)
						yield return e as UcCachedType;
				}
			}
		}

		internal static List<string> ReferencePackages
		{
			get { return _referencePackages; }
		}

		internal static void ApplyDeferredUpdates()
		{
			if (DeferUpdates)
				throw new InvalidOperationException();
			// Replays queued caches in the order they were queued; each ApplyUpdate now sees
			// DeferUpdates false, so it publishes instead of requeuing, and the queue is emptied
			// afterwards.
			lock (_deferredUpdates)
			{
				_deferredUpdates.ForEach(cache => cache.ApplyUpdate());
				_deferredUpdates.Clear();
			}
		}

		/// <summary>
		/// Returns null when the id is absent or its element is not a UcCachedType.
		/// </summary>
		internal static UcCachedType GetType(int typeid)
		{
			lock (_elements)
			{
				ICachedElement e;
				if (_elements.TryGetValue(typeid, out e))
					return e as UcCachedType;
			}
			return null;
		}

		internal static string GetFileName(int fileId)
		{
			// Takes the same lock that ApplyUpdate holds while writing _filenames; returns null
			// for a file never published.
			lock (_elements)
			{
				string f;
				if (_filenames.TryGetValue(fileId, out f))
					return f;
				return null;
			}
		}
        /// <summary>
        /// retrieves the element scopes associated with the specified fileId.
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        internal static IEnumerable<ICachedElement> GetScopesForFile(int fileId)
        {
        	// Maps the id back to the stored path, so it only finds files that went through
        	// ApplyUpdate.
        	return GetScopesForFile(GetFileName(fileId));
        }

		/// <summary>
		/// retrieves the element scopes associated with the specified file.
		/// </summary>
		/// <param name="filepath"></param>
		/// <returns></returns>
		internal static IEnumerable<ICachedElement> GetScopesForFile(string filepath)
		{
			// Uses the same lower-cased path hash as ApplyUpdate, so path case is ignored; a file
			// with no recorded scopes yields nothing.
			int file = filepath.ToLowerInvariant().GetHashCode();
			int[] scopes;
			if (_fileScopes.TryGetValue(file, out scopes))
				foreach (int scopeId in scopes)
					yield return _elements[scopeId];
		}
		/// <summary>
		/// returns the innermost scope of the specified file element.
		/// </summary>
		/// <param name="address"></param>
		/// <returns></returns>
		internal static ICachedElement GetElementScope(CodeAddress address)
		{
			if (address == null || address.FileName == null)
				return null;
			// Returns the last-added scope that contains the position; if outer scopes are added
			// before inner ones, a position inside both a class and its method yields the method.
			return GetScopesForFile(address.FileName).LastOrDefault(s => s.ContainsLocation(address.Line, address.Column));
		}

		internal static Int32[] GetFilesThatReference(String name)
		{
			// StringCollection.Contains is case-sensitive, so only names stored in lower case can
			// match.
			name = name.ToLowerInvariant();
			return _referencedNames.Where(pair => pair.Value.Contains(name)).Select(pair => pair.Key).ToArray();
		}

		internal static bool IsReferencePackage(string package)
		{
			return _referencePackages.Contains(package, StringComparer.OrdinalIgnoreCase);
		}


		/// <summary>
		/// For "Engine.Actor": the full name is tried first, then "Actor" alone, which is kept only
		/// if its Package equals "Engine" ignoring case; names with more than one dot get no second
		/// attempt.
		/// </summary>
		internal static UcCachedType ResolveType(string type)
		{
			// Try to resolve the type the simplest way first
			UcCachedType result = ResolveType(type, null);

			// If we failed, see if we can resolve it by parsing out a package segment
			if (result == null)
			{
				string[] segments = type.Split('.');
				if (segments.Length == 2)
				{
					result = ResolveType(segments[1], null);
					if (result != null && !string.Equals(result.Package, segments[0], StringComparison.OrdinalIgnoreCase))
						result = null;
				}
			}
			return result;
		}

		internal static UcCachedType ResolveType(string type, ICachedElement context)
		{
			ICachedElement element;
			// Looks up by the lower-cased name hash; an element found there that is not a
			// UcCachedType yields null.
			if (_elements.TryGetValue(type.ToLowerInvariant().GetHashCode(), out element))
				return element as UcCachedType;
			return null;
		}
		/// <summary>
		/// removes all references to the file.
		/// </summary>
		/// <param name="filename"></param>
		internal static void RemoveFile(string filename)
		{
			var unresolved = new List<string>();
			lock (_elements)
			{
				int file = filename.ToLowerInvariant().GetHashCode();
				int[] scope;
				if (_fileScopes.TryGetValue(file, out scope))
				{
					foreach (int scopeId in scope)
					{
						// GetType runs before TryRemove, so the type's name can still be read.
						if (_globalTypes.Contains(scopeId))
						{
							unresolved.Add(GetType(scopeId).Name);
							_globalTypes.Remove(scopeId);
						}
						ICachedElement e;
						_elements.TryRemove(scopeId, out e);
					}
					_fileScopes.Remove(file);

					//Remove Refereneces
					_referencedNames.Remove(file);
				}
				// Placeholders are created only after every removal; made inside the loop, a later
				// TryRemove of the same id would delete them again, and references to the removed
				// types would no longer resolve.
				foreach (string type in unresolved)
					GetUnresolvedType(type);
			}			
		}

		/// <summary>
		/// Clears elements, scopes, references and global types, but leaves _filenames,
		/// _referencePackages and the deferred queue as they are.
		/// </summary>
		internal static void Reset()
		{
			lock (_elements)
			{
				_fileScopes.Clear();
				_referencedNames.Clear();
				_globalTypes.Clear();
				if (_revision >= 0)
					Interlocked.Increment(ref _revision);
				_elements.Clear();
			}
		}
		#endregion

		/// <summary>
		/// Set once a class whose name differs from the file is added; later AddElement and
		/// AddScope calls are then ignored.
		/// </summary>
		private bool _cancelUpdate;
		private readonly List<ICachedElement> _localelements = new List<ICachedElement>();
		private readonly List<int> _localscopes = new List<int>();
		private readonly StringCollection _references = new StringCollection();

		private UcCache(string filename)
		{
			Filename = filename;
		}

		public string Filename
		{
			get; 
			private set;
		}

		public StringCollection References
		{
			get { return _references; }
		}

		internal static UcCachedType GetUnresolvedType(string name)
		{
			// Reuses an existing placeholder for the name; if any other element holds that id, it
			// is replaced by a new placeholder.
			return _elements.AddOrUpdate(name.ToLowerInvariant().GetHashCode(),
			                             key => new UnresolvedType(name),
			                             (key, value) => (value is UnresolvedType) ? value : new UnresolvedType(name)) as UcCachedType;
		}

		internal static UcCache Begin(string filename)
		{
			return new UcCache(filename);
		}

		internal void ApplyUpdate()
		{
			if (DeferUpdates)
			{
				lock (_deferredUpdates)
					_deferredUpdates.Add(this);
				return;
			}
			// Old entries go first, even for a cancelled update, so a cancelled parse leaves the
			// file with no entries in the cache.
			RemoveFile(Filename);
			if (!_cancelUpdate)
				lock (_elements)
				{
					// This simple caching engine is not thread safe.  All
					// parsing operations are expected not to overlap.  This
					// lock will prevent consecutive parse operations from
					// overlapping.
                    foreach (ICachedElement local in _localelements)
					{
                        // Overwrites any element with the same id, including an unresolved
                        // placeholder left by RemoveFile.
                        _elements[local.UniqueId] = local;
                        if (local is UcCachedType)
							_globalTypes.Add(local.UniqueId);
					}
					_fileScopes[Filename.ToLowerInvariant().GetHashCode()] = _localscopes.ToArray();
					// Stores this instance's own collection, not a copy, so later changes to
					// References show up in lookups.
					_referencedNames[Filename.ToLowerInvariant().GetHashCode()] = _references;
					_filenames[Filename.ToLowerInvariant().GetHashCode()] = Filename;
				}
			// Bumped even when the update was cancelled, because the old entries were still
			// removed.
			Interlocked.Increment(ref _revision);
		}

		internal void AddElement(ICachedElement element)
		{
			if (_cancelUpdate)
				return;
			var cls = element as UcCachedClass;
			// The class must match the file name ignoring case, e.g. Pawn in Pawn.uc; any other
			// class cancels the whole update and throws OperationCanceledException.
			if (cls != null && 
			    !cls.Name.Equals(Path.GetFileNameWithoutExtension(Filename), StringComparison.OrdinalIgnoreCase))
			{
				_cancelUpdate = true;
				throw new OperationCanceledException();
			}
			_localelements.Add(element);
		}

		internal void AddScope(ICachedElement element)
		{
			if (_cancelUpdate)
				return;
			// A scope must already have been passed to AddElement on this instance.
			if (!_localelements.Contains(element))
				throw new InvalidOperationException("the specified element is not in the cache for this file.");
			_localscopes.Add(element.UniqueId);
		}

		/// <summary>
		/// A placeholder type with no base type whose IsResolved is false, standing in for a name
		/// that is not in the cache.
		/// </summary>
		private class UnresolvedType : UcCachedType
		{
			public UnresolvedType(string name)
				: base(name, (string)null)
			{
			}

			public override bool IsResolved
			{
				get { return false; }
			}

			public override string ToString()
			{
				return string.Format("Unresolved Type: {0}", Name);
			}
		}
	}
}
