/*
 * Keeps a process-wide static index of parsed UnrealScript declarations. Its keys are integer ids
 * taken from the hash of lowercased names. It also keeps, per file, the scope ids, the referenced
 * names and the original path. A parse of one file goes through an instance: Begin creates it,
 * AddElement and AddScope stage elements locally, and ApplyUpdate removes the file's old entries,
 * publishes the staged ones and advances Revision. While DeferUpdates is set, ApplyUpdate only
 * queues the instance, and ApplyDeferredUpdates replays the queue later. Names missing from the
 * index are represented by UnresolvedType entries.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using Antlr.VisualStudio.Package;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache
{
    internal class UcCache
    {
        /// <summary>
        /// Ids of staged scope elements, kept in the order AddScope received them; GetElementScope
        /// depends on that order because it takes the last matching scope.
        /// </summary>
        private readonly List<int> _localscopes = new List<int>();

        /// <summary>
        /// After ApplyUpdate this same collection is stored in _referencedNames.
        /// GetFilesThatReference lowercases its query and StringCollection.Contains compares
        /// exactly, so names must be added in lower case to be found.
        /// </summary>
        private readonly StringCollection _references = new StringCollection();
        /// <summary>
        /// Nothing staged here is visible to lookups until ApplyUpdate copies it into _elements.
        /// </summary>
        private readonly List<ICachedElement> _localelements = new List<ICachedElement>();

        /// <summary>
        /// Holds every published element under its UniqueId, plus UnresolvedType entries created on
        /// demand.
        /// </summary>
        private static readonly ConcurrentDictionary<int, ICachedElement> _elements =
            new ConcurrentDictionary<int, ICachedElement>();

        /// <summary>
        /// Keyed by the hash of the lowercased path, the same value UcCachedElementBase computes as
        /// FileId.
        /// </summary>
        private static readonly Dictionary<int, int[]> _fileScopes = new Dictionary<int, int[]>();
        /// <summary>
        /// Lets GetFileName turn a FileId back into the path with its original casing.
        /// </summary>
        private static readonly Dictionary<int, string> _filenames = new Dictionary<int, string>();
        private static readonly Dictionary<int, StringCollection> _referencedNames = new Dictionary<int, StringCollection>();

        /// <summary>
        /// RemoveFile uses this set to tell which removed ids were types that must become
        /// unresolved.
        /// </summary>
        private static readonly HashSet<int> _globalTypes = new HashSet<int>();
        /// <summary>
        /// Starts at -1, and Reset only advances it once it is 0 or more, that is after at least
        /// one ApplyUpdate.
        /// </summary>
        private static long _revision = -1L;
        /// <summary>
        /// Once set, AddElement and AddScope ignore input, and ApplyUpdate only removes the file's
        /// old entries.
        /// </summary>
        private bool _cancelUpdate;
        private static readonly List<string> _referencePackages = new List<string>();
        private static readonly List<UcCache> _deferredUpdates = new List<UcCache>();

        private UcCache(string filename)
        {
            Filename = filename;
        }

        /// <summary>
        /// While true, ApplyUpdate queues the instance instead of publishing; it must be false
        /// again before ApplyDeferredUpdates runs.
        /// </summary>
        public static bool DeferUpdates { get; set; }

        public string Filename { get; private set; }

        public static long Revision
        {
            get { return _revision; }
        }

        public StringCollection References
        {
            get { return _references; }
        }

        /// <summary>
        /// Walks a snapshot array of ids so concurrent changes cannot break the enumeration. Ids
        /// whose element is gone or is not a UcCachedType are skipped.
        /// </summary>
        internal static IEnumerable<UcCachedType> GlobalTypes
        {
            get
            {
                foreach (int id in _globalTypes.ToArray())
                {
                    ICachedElement element;
                    if (_elements.TryGetValue(id, out element) && element is UcCachedType)
                    {
                        yield return element as UcCachedType;
                    }
                }
            }
        }

        internal static List<string> ReferencePackages
        {
            get { return _referencePackages; }
        }

        /// <summary>
        /// The DeferUpdates check matters: while the flag is set, each queued ApplyUpdate would add
        /// itself back into the list being walked.
        /// </summary>
        internal static void ApplyDeferredUpdates()
        {
            if (DeferUpdates)
            {
                throw new InvalidOperationException();
            }

            lock (_deferredUpdates)
            {
                // Queued caches run in order, and each one first removes its file, so if one file
                // was queued twice the later parse wins.
                _deferredUpdates.ForEach(cache => cache.ApplyUpdate());
                _deferredUpdates.Clear();
            }
        }

        /// <summary>
        /// Returns null both when the id is unknown and when the element stored under it is not a
        /// type.
        /// </summary>
        internal static UcCachedType GetType(int typeid)
        {
            lock (_elements)
            {
                ICachedElement element;
                if (_elements.TryGetValue(typeid, out element))
                {
                    return element as UcCachedType;
                }
            }

            return null;
        }

        internal static string GetFileName(int fileId)
        {
            lock (_elements)
            {
                string filename;
                if (_filenames.TryGetValue(fileId, out filename))
                {
                    return filename;
                }
            }

            return null;
        }

        internal static IEnumerable<ICachedElement> GetScopesForFile(int fileId)
        {
            return GetScopesForFile(GetFileName(fileId));
        }

        /// <summary>
        /// The path is lowercased before hashing, so the lookup ignores case. A file that has never
        /// been published yields nothing.
        /// </summary>
        internal static IEnumerable<ICachedElement> GetScopesForFile(string filepath)
        {
            int[] ids;
            if (!_fileScopes.TryGetValue(filepath.ToLowerInvariant().GetHashCode(), out ids))
            {
                yield break;
            }

            foreach (var id in ids)
            {
                yield return _elements[id];
            }
        }

        /// <summary>
        /// Picks the last scope, in registration order, that contains the line and column. When
        /// nested scopes are added after their container, this selects the innermost one.
        /// </summary>
        internal static ICachedElement GetElementScope(CodeAddress address)
        {
            if (address == null || address.FileName == null)
            {
                return null;
            }

            return GetScopesForFile(address.FileName)
                .LastOrDefault(s => s.ContainsLocation(address.Line, address.Column));
        }

        /// <summary>
        /// Returns file ids (the hash keys), which GetFileName maps back to paths.
        /// </summary>
        internal static int[] GetFilesThatReference(string name)
        {
            name = name.ToLowerInvariant();
            return _referencedNames.Where(pair => pair.Value.Contains(name))
                .Select(pair => pair.Key)
                .ToArray();
        }

        internal static bool IsReferencePackage(string package)
        {
            return _referencePackages.Contains(package, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Tries the whole string first. Failing that, a name with exactly one dot, such as
        /// "MyPkg.MyType", looks up "MyType" and keeps it only if its Package equals "MyPkg"
        /// ignoring case. Names with more dots give null.
        /// </summary>
        internal static UcCachedType ResolveType(string type)
        {
            UcCachedType resolvedType = ResolveType(type, null);
            if (resolvedType == null)
            {
                var parts = type.Split('.');
                if (parts.Length == 2)
                {
                    resolvedType = ResolveType(parts[1], null);
                    if (resolvedType != null && !string.Equals(resolvedType.Package, parts[0], StringComparison.OrdinalIgnoreCase))
                    {
                        // qualified type is not in this package.
                        resolvedType = null;
                    }
                }
            }

            return resolvedType;
        }

        /// <summary>
        /// The context argument is not consulted. The lookup only hashes the lowercased name, and
        /// it returns null when the entry is absent or not a type.
        /// </summary>
        internal static UcCachedType ResolveType(string type, ICachedElement context)
        {
            ICachedElement element;
            if (_elements.TryGetValue(type.ToLowerInvariant().GetHashCode(), out element))
            {
                return element as UcCachedType;
            }

            return null;
        }

        /// <summary>
        /// Under the _elements lock, removes the elements listed as the file's scopes and the
        /// file's reference list. Each removed global type is re-entered as an UnresolvedType under
        /// its name, so ids held elsewhere, such as a within-class or return-type id, still find an
        /// element whose IsResolved is false.
        /// </summary>
        internal static void RemoveFile(string filename)
        {
            var unresolved = new List<string>();
            lock (_elements)
            {
                int fileId = filename.ToLowerInvariant().GetHashCode();
                int[] scopeIds;
                if (_fileScopes.TryGetValue(fileId, out scopeIds))
                {
                    foreach (int id in scopeIds)
                    {
                        if (_globalTypes.Contains(id))
                        {
                            // The name is read through GetType here because the element is taken
                            // out of _elements just below.
                            unresolved.Add(GetType(id).Name);
                            _globalTypes.Remove(id);
                        }

                        ICachedElement element;
                        _elements.TryRemove(id, out element);
                    }

                    // The _filenames entry is left in place, so GetFileName still answers for this
                    // file id.
                    _fileScopes.Remove(fileId);
                    _referencedNames.Remove(fileId);
                }

                foreach (string type in unresolved)
                {
                    // force a type to now be unresolved
                    GetUnresolvedType(type);
                }
            }
        }

        /// <summary>
        /// Clears the index maps but leaves _filenames and _referencePackages untouched.
        /// </summary>
        internal static void Reset()
        {
            lock (_elements)
            {
                _fileScopes.Clear();
                _referencedNames.Clear();
                _globalTypes.Clear();
                if (Revision >= 0)
                {
                    Interlocked.Increment(ref _revision);
                }
                _elements.Clear();
            }
        }

        /// <summary>
        /// AddOrUpdate works atomically. A missing id gets a new UnresolvedType, a real element
        /// stored under that id is replaced by one, and an existing UnresolvedType is returned
        /// unchanged.
        /// </summary>
        internal static UcCachedType GetUnresolvedType(string name)
        {
            return (UcCachedType)_elements.AddOrUpdate(name.ToLowerInvariant().GetHashCode(),
                key => new UnresolvedType(name), (key, value) =>
                {
                    // we're already tracking this as an unresolved type
                    if (!(value is UnresolvedType))
                    {
                        ICachedElement element = new UnresolvedType(name);

                        return element;
                    }

                    return value;
                });
        }

        /// <summary>
        /// Shared state is untouched until ApplyUpdate is called on the returned instance.
        /// </summary>
        internal static UcCache Begin(string filename)
        {
            return new UcCache(filename);
        }

        /// <summary>
        /// RemoveFile runs first so elements from the previous parse of this file disappear. Staged
        /// elements then overwrite any entry with the same UniqueId. Revision advances even when
        /// the update was cancelled, so the removal is still observable.
        /// </summary>
        internal void ApplyUpdate()
        {
            if (DeferUpdates)
            {
                lock (_deferredUpdates)
                    _deferredUpdates.Add(this);
                return;
            }
            RemoveFile(Filename);
            if (!_cancelUpdate)
            {
                lock (_elements)
                {
                    foreach (ICachedElement element in _localelements)
                    {
                        _elements[element.UniqueId] = element;
                        if (element is UcCachedType)
                        {
                            _globalTypes.Add(element.UniqueId);
                        }
                    }

                    // All three maps use the same key, the hash of the lowercased path.
                    _fileScopes[Filename.ToLowerInvariant().GetHashCode()] = _localscopes.ToArray();
                    _referencedNames[Filename.ToLowerInvariant().GetHashCode()] = _references;
                    _filenames[Filename.ToLowerInvariant().GetHashCode()] = Filename;
                }
            }
            Interlocked.Increment(ref _revision);
        }

        /// <summary>
        /// A class must share its file's name without extension, ignoring case; for example, class
        /// foo in Foo.uc is accepted. Any other class cancels the whole update and throws
        /// OperationCanceledException to stop the caller. After that, later calls return silently.
        /// </summary>
        internal void AddElement(ICachedElement element)
        {
            if (_cancelUpdate)
            {
                return;
            }

            var cachedClass = element as UcCachedClass;
            if (cachedClass != null &&
                !cachedClass.Name.Equals(System.IO.Path.GetFileNameWithoutExtension(Filename), StringComparison.OrdinalIgnoreCase))
            {
                _cancelUpdate = true;

                throw new OperationCanceledException();
            }

            _localelements.Add(element);
        }

        /// <summary>
        /// The element must already be staged through AddElement in this instance, otherwise this
        /// throws.
        /// </summary>
        internal void AddScope(ICachedElement element)
        {
            if (_cancelUpdate)
            {
                return;
            }

            if (!_localelements.Contains(element))
            {
                throw new InvalidOperationException("the specified element is not in the cache for this file.");
            }

            _localscopes.Add(element.UniqueId);
        }

        #region UnresolvedType Nested type

        /// <summary>
        /// Stands for a type name the index cannot find. Its base is built with null as the second
        /// argument, and IsResolved returns false so callers can tell it apart.
        /// </summary>
        private class UnresolvedType : UcCachedType
        {
            public UnresolvedType(string name)
                : base(name, null)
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

        #endregion
    }
}
