/*
 * Feeds Visual Studio's Navigate To search with UnrealScript types and members drawn from UcCache.
 * A background worker walks UcCache.GlobalTypes into a CachingState list of CachedType entries,
 * keeping only types whose source is an existing .uc file. Each search walks that list with a
 * SearchingState cursor, reports matches through the INavigateToCallback, and appends CachedMember
 * entries for types whose member names match. Both loops check the shared _yieldNow flag and
 * re-queue themselves instead of running to the end, so StopSearch and new work can get in between
 * items. A collection-modified exception drops the cache and starts a fresh one, and display
 * details are built only when the UI asks the factory for them.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.QuickSearch
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Antlr.VisualStudio.Package;
    using Microsoft.VisualStudio.Language.Intellisense;
    using Microsoft.VisualStudio.Language.NavigateTo.Implementation;
    using Microsoft.VisualStudio.Language.NavigateTo.Interfaces;
    using Microsoft.VisualStudio.Language.NavigateTo.Implementation.Threading;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

    /// <summary>Provides navigate-to search items from the UnrealScript type cache.</summary>
    public sealed class UcNavigateToItemProvider : ActiveObject, INavigateToItemProvider
    {
        #region Fields

        /// <summary>
        /// One factory instance is handed to every NavigateToItem; it turns the item's tag back
        /// into an AbstractCachedItem to build its display.
        /// </summary>
        private readonly UcNavigateToItemDisplayFactory _displayFactory;
        /// <summary>
        /// May be null; GetIcon then returns null for every glyph.
        /// </summary>
        private readonly IGlyphService _glyphService;

        /// <summary>
        /// The cache that new searches read. CreateNewCache replaces it and marks the previous one
        /// complete, so that cache's pending CacheTypes continuation returns without doing more
        /// work.
        /// </summary>
        private CachingState _currentCache;
        /// <summary>
        /// The search in progress, or null once stopped; StartSearchWorker stops an unfinished one
        /// before replacing it.
        /// </summary>
        private SearchingState _currentSearch;
        /// <summary>
        /// Created on first use by GetIcon and disposed, icon by icon, in DisposeWorker; keyed by
        /// the glyph group and item pair so each combination is converted once.
        /// </summary>
        private Dictionary<Tuple<StandardGlyphGroup, StandardGlyphItem>, Icon> _iconCache;

        /// <summary>
        /// Written from StopSearch on the caller's thread and read by both background loops after
        /// every item; when true, CacheTypes and SearchWorker re-queue themselves and return so
        /// queued work such as StopSearchWorker can run. It is reset to false only when a new
        /// search starts.
        /// </summary>
        private bool _yieldNow;

        #endregion

        #region Constructors

        /// <summary>
        /// The worker runs DisposeWorker on disposal, and cache building starts right away so the
        /// first search often finds items ready.
        /// </summary>
        public UcNavigateToItemProvider(IServiceProvider serviceProvider, IGlyphService glyphService)
            : base(DisposeAction.SynchronousBackground, "Quick Search for Symbol UnrealScript worker")
        {
            _displayFactory = new UcNavigateToItemDisplayFactory();
            _glyphService = glyphService;
            _yieldNow = false;
            AddDisposeAction(DisposeWorker);
            // Queued rather than called here because CreateNewCache requires the background
            // thread.
            TryCallOnBackground(CreateNewCache);
        }

        #endregion

        #region INavigateToItemProvider members

        /// <summary>
        /// Returns at once; the search runs as StartSearchWorker on the background worker and
        /// reports only through the callback.
        /// </summary>
        public void StartSearch(INavigateToCallback callback, string searchValue)
        {
            TryCallOnBackground(() => StartSearchWorker(callback, searchValue));
        }

        public void StopSearch()
        {
            // Set before queueing so a loop already running on the worker breaks out at its next
            // item check and lets StopSearchWorker run, instead of waiting for the whole cache to
            // be walked.
            _yieldNow = true;
            TryCallOnBackground(StopSearchWorker);
        }

        #endregion

        #region Overrides

        /// <summary>
        /// StopSearchHelper(true) calls Done on the current search's callback, so the caller is not
        /// left waiting on a search that will not report again.
        /// </summary>
        protected override void OnUnhandledBackgroundException(Exception ex)
        {
            // If the background thread dies unexpectedly, be sure to gracefully finish the search
            StopSearchHelper(true);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Starts a fresh snapshot of UcCache.GlobalTypes. The old cache is only marked complete,
        /// not invalidated, so a search still holding it can finish over the items it already has;
        /// the build itself is queued rather than run inline.
        /// </summary>
        private void CreateNewCache()
        {
            EnsureOnBackgroundThread();

            if (_currentCache != null)
            {
                _currentCache.Complete();
            }

            // The enumerator is stored in the CachingState and advanced across several queued
            // CacheTypes calls; a collection-modified InvalidOperationException from it is handled
            // in CacheTypes by rebuilding.
            var typeEnumerator = UcCache.GlobalTypes.GetEnumerator();

            var cachingState = new CachingState(typeEnumerator);
            _currentCache = cachingState;
            TryCallOnBackground(() => CacheTypes(cachingState));
        }

        /// <summary>
        /// Adds one CachedType per navigable global type, resuming wherever the enumerator stopped.
        /// A state that is invalid or already complete, including one replaced by CreateNewCache,
        /// makes the call a no-op.
        /// </summary>
        private void CacheTypes(CachingState state)
        {
            EnsureOnBackgroundThread();

            if (!state.IsValid || state.IsComplete)
            {
                return;
            }

            try
            {
                while (state.TypeEnumerator.MoveNext())
                {
                    var type = state.TypeEnumerator.Current;
                    var location = type.Location;

                    // Add in the type to the cache
                    if (IsNavigableLocation(location))
                    {
                        // Types whose location fails the check are skipped for good, and their
                        // members are never offered either, since member scanning starts from
                        // cached types.
                        state.Items.Add(new CachedType(type, location, this));
                    }

                    // If there is any reason to yield, create a continuation and bail out
                    if (_yieldNow)
                    {
                        // The continuation captures the same state, so the enumerator resumes at
                        // the next type; while _yieldNow stays true, each queued call adds at most
                        // one type.
                        TryCallOnBackground(() => CacheTypes(state));
                        return;
                    }
                }

                // All done
                state.Complete();
            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException == Got "Collection was modified" exception. Drop the cache and start over.
                state.Invalidate();
                // Searches built on the invalidated state still hold it; SearchWorker sees IsValid
                // false and invalidates its callback.
                TryCallOnBackground(CreateNewCache);
            }
        }

        /// <summary>
        /// Appends a CachedMember for a member whose location is navigable. The entry goes to the
        /// end of _currentCache.Items, which SearchWorker walks by index, so a search over that
        /// cache reaches it later in the same pass.
        /// </summary>
        private void CacheMember(CachingState cachingState, UcCachedType type, UcCachedElementBase member)
        {
            EnsureOnBackgroundThread();

            var location = member.Location;
            if (!IsNavigableLocation(location))
            {
                return;
            }

            _currentCache.Items.Add(new CachedMember(type, member, this));
        }

        /// <summary>
        /// Looks up or converts the glyph for a group and item pair. A glyph that is not a
        /// BitmapSource yields null and is not stored, so it is requested again on the next call;
        /// items with the same pair share one Icon instance.
        /// </summary>
        private Icon GetIcon(StandardGlyphGroup group, StandardGlyphItem item)
        {
            if (_glyphService != null)
            {
                if (_iconCache == null)
                {
                    _iconCache = new Dictionary<Tuple<StandardGlyphGroup, StandardGlyphItem>, Icon>();
                }

                Icon icon;
                var key = Tuple.Create(group, item);

                if (_iconCache.TryGetValue(key, out icon))
                {
                    return icon;
                }

                var source = _glyphService.GetGlyph(group, item) as BitmapSource;
                if (source != null)
                {
                    icon = Utilities.ConvertBitmapSourceToIcon(source);
                    _iconCache.Add(key, icon);
                    return icon;
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the file checks on the WPF dispatcher thread through Dispatcher.Invoke, which
        /// blocks the calling worker until the check has run, then returns the captured result.
        /// </summary>
        private bool IsNavigableLocation(CodeSpan location)
        {
            bool isNavigable = false;

            Action callback = () =>
            {
                isNavigable = IsNavigableLocation_ForegroundThreadChecks(location);
            };

            Application.Current.Dispatcher.Invoke(callback);

            return isNavigable;
        }

        /// <summary>
        /// A location counts only with a non-empty file name, an extension of .uc in any letter
        /// case (Foo.UC passes, Foo.uci does not), and a file present on disk at the time of the
        /// check.
        /// </summary>
        private bool IsNavigableLocation_ForegroundThreadChecks(CodeSpan location)
        {
            if (location == null || string.IsNullOrEmpty(location.FileName))
            {
                return false;
            }

            if (!string.Equals(".uc", Path.GetExtension(location.FileName), StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (!File.Exists(location.FileName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on the worker during disposal: raises _yieldNow so loops stop at their next check,
        /// ends the search without sending Done, marks the cache complete so pending CacheTypes
        /// calls return, and disposes the cached icons.
        /// </summary>
        private void DisposeWorker()
        {
            EnsureOnBackgroundThread();

            _yieldNow = true;
            StopSearchHelper(false);
            _currentCache.Complete();

            if (_iconCache != null)
            {
                foreach (var icon in _iconCache.Values)
                {
                    if (icon != null)
                    {
                        icon.Dispose();
                    }
                }

                // Cleared so a later GetIcon builds a new dictionary instead of handing out
                // disposed icons.
                _iconCache = null;
            }
        }

        /// <summary>
        /// Order matters: an unfinished search is stopped first so its queued continuation returns,
        /// an invalid cache sends Invalidate so the caller retries, and only then is the text split
        /// and a new SearchingState queued.
        /// </summary>
        private void StartSearchWorker(INavigateToCallback callback, string searchValue)
        {
            EnsureOnBackgroundThread();

            if (_currentSearch != null)
            {
                // this should not happen, its just here for safety to make sure we dont break caches if it does
                if (!_currentSearch.Done)
                {
                    StopSearchWorker();
                }
            }

            if (!_currentCache.IsValid)
            {
                // cache is being rebuilt, but not valid. punt for now and the called can try their search again
                callback.Invalidate();
                return;
            }

            // Both the syllables and the raw string are kept in the state; every match call
            // receives both.
            string[] searchSyllables = TermSplitter.Split(searchValue);

            // If we don't have any terms to search, end the search
            // If the cache is complete, and has no items, just end the search
            // Regardless of the search string, the cache will be completed once the enumeration 
            // is finished, we just may be in the middle of constructing it on the first search.
            if (searchSyllables.Length == 0 || (_currentCache.IsComplete && _currentCache.Items.Count == 0))
            {
                callback.Done();
                return;
            }

            // kick off a new search
            var state = new SearchingState(_currentCache, searchValue, searchSyllables, callback);
            // Cleared before queueing so the new SearchWorker and any CacheTypes continuation run
            // full loops again instead of yielding after each item.
            _yieldNow = false;
            _currentSearch = state;
            TryCallOnBackground(() => SearchWorker(state));
        }

        /// <summary>
        /// Walks the cache from state.CacheIndex, adds a NavigateToItem for each match, and
        /// re-queues itself until the cache is complete and the cursor has passed the last item.
        /// Because a search can outrun CacheTypes, reaching the end early only reports progress and
        /// polls again: with 40 items cached and caching still running, the loop stops at
        /// CacheIndex 40, reports 40 of 40 and re-queues.
        /// </summary>
        private void SearchWorker(SearchingState state)
        {
            // A stopped search's queued continuation lands here and returns, which is how the
            // Finish call in StopSearchHelper takes effect.
            if (state == null || state.Done)
            {
                return;
            }

            // If the cache isn't valid, invalidate the search
            if (!state.Cache.IsValid)
            {
                state.Callback.Invalidate();
                return;
            }

            // populate
            bool yield = false;
            try
            {
                // Count is re-read on every pass, so items appended during the walk, including the
                // members cached below, are visited in this same search.
                while (state.CacheIndex < state.Cache.Items.Count)
                {
                    var currentItem = state.Cache.Items[state.CacheIndex];
                    var match = currentItem.Match(state.OriginalSearch, state.SearchSyllables);

                    if (match != MatchKind.None)
                    {
                        var sorting = currentItem.GetSortingInfo();
                        // The cached entry itself is the tag; the display factory later casts it
                        // back to build the display on demand.
                        state.Callback.AddItem(new NavigateToItem(sorting.Name, sorting.Kind, "UnrealScript", sorting.SecondarySort, currentItem, match, _displayFactory));
                    }

                    var currentType = currentItem as CachedType;
                    if (currentType != null)
                    {
                        // Members are cached at most once per cache: the first search whose text
                        // matches any member name of a type resolves it and appends its members,
                        // and later searches find those members already in the list.
                        if (!state.Cache.TypesWithCachedMembers.Contains(currentType.SymbolicIdentifier))
                        {
                            // MemberNames is the name snapshot taken when the CachedType was
                            // built, so this test needs no lookup in UcCache; the type is resolved
                            // by name only when it passes.
                            if (currentType.MemberNames.Any(name => TermMatcher.Match(name, state.OriginalSearch, state.SearchSyllables) != MatchKind.None))
                            {
                                // Only scan each type once (even if the first scan falls off the end of a yield)
                                state.Cache.TypesWithCachedMembers.Add(currentType.SymbolicIdentifier);

                                // Found at least one relevant member in this type; a type that
                                // has left the cache since is skipped.
                                var resolved = currentType.ResolveType();
                                if (resolved != null)
                                {
                                    // Only UcCachedMember entries are cached; other element kinds
                                    // in Members are left out, and each one still goes through
                                    // CacheMember's location check.
                                    foreach (var member in resolved.Members.OfType<UcCachedMember>())
                                    {
                                        CacheMember(state.Cache, resolved, member);
                                    }
                                }
                            }
                        }
                    }

                    // finished with this item
                    state.CacheIndex++;

                    // Checked after CacheIndex moves on, so the resumed call starts at the next
                    // item instead of repeating this one.
                    if (_yieldNow)
                    {
                        yield = true;
                        break;
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // Got "Collection was modified" exception. Drop the cache, start over and notify consumer of break in search.
                state.Cache.Invalidate();
                // The consumer is told first; CreateNewCache then builds a replacement cache,
                // which searches started afterwards use.
                state.Callback.Invalidate();
                TryCallOnBackground(CreateNewCache);
            }

            // If not done, yield out or continue
            if (!state.Cache.IsComplete || yield)
            {
                // Reached both when yielding and when the cursor has caught up with a cache that
                // is still being built; the total passed here is the current item count, which can
                // still grow.
                state.Callback.ReportProgress(state.CacheIndex, state.Cache.Items.Count);
                TryCallOnBackground(() => SearchWorker(state));
            }
            else
            {
                // Finish marks the state done so any stray queued continuation returns at once.
                state.Finish();
                state.Callback.Done();
            }
        }

        private void StopSearchWorker()
        {
            EnsureOnBackgroundThread();

            StopSearchHelper(false);
        }

        /// <summary>
        /// Finishes and forgets the current search; sendDone decides whether the callback gets
        /// Done, and only the unhandled-exception path passes true.
        /// </summary>
        private void StopSearchHelper(bool sendDone)
        {
            if (_currentSearch != null)
            {
                _currentSearch.Finish();
                if (sendDone)
                {
                    _currentSearch.Callback.Done();
                }

                _currentSearch = null;
            }
        }

        #endregion

        #region Classes

        /// <summary>
        /// Base for cache entries: matching is per subclass, while display and sorting data are
        /// built on first request and then kept. A worker result of null is not kept and is rebuilt
        /// on the next call.
        /// </summary>
        private abstract class AbstractCachedItem
        {
            private readonly UcNavigateToItemProvider _provider;
            private INavigateToItemDisplay _displayItem;
            private SortingInfo _sortingInfo;

            protected AbstractCachedItem(UcNavigateToItemProvider provider)
            {
                _provider = provider;
            }

            public abstract MatchKind Match(string originalString, string[] searchSyllables);

            public INavigateToItemDisplay GetItemDisplay()
            {
                if (_displayItem == null)
                {
                    _displayItem = GetDisplayItemWorker();
                }

                return _displayItem;
            }

            public SortingInfo GetSortingInfo()
            {
                if (_sortingInfo == null)
                {
                    _sortingInfo = GetSortingInfoWorker();
                }

                return _sortingInfo;
            }

            /// <summary>
            /// Goes through the owning provider so every entry shares its icon cache; without a
            /// provider there is no icon.
            /// </summary>
            protected Icon GetIcon(StandardGlyphGroup group, StandardGlyphItem item)
            {
                if (_provider == null)
                {
                    return null;
                }

                return _provider.GetIcon(group, item);
            }

            protected string GetProjectName(CodeSpan location)
            {
                return null;
            }

            protected abstract INavigateToItemDisplay GetDisplayItemWorker();

            protected abstract SortingInfo GetSortingInfoWorker();
        }

        /// <summary>
        /// Cache entry for a global type or state. It stores the lookup name, a snapshot of member
        /// names, the location and the unique name, and resolves the live type from UcCache by name
        /// whenever display or sorting data is needed.
        /// </summary>
        private sealed class CachedType : AbstractCachedItem
        {
            private readonly string _typeName;
            private readonly string[] _memberNames;
            private readonly CodeSpan _location;
            private readonly string _symbolicIdentifier;

            public CachedType(UcCachedType type, CodeSpan location, UcNavigateToItemProvider ucNavigateToItemProvider)
                : base(ucNavigateToItemProvider)
            {
                if (type is UcCachedState)
                {
                    // A state is stored as its owner's name, a dot and the state name (owner Foo
                    // with state Idle gives Foo.Idle); that text is both what is matched and what
                    // UcCache.ResolveType receives.
                    _typeName = ((UcCachedState)type).Global.Name + '.' + ((UcCachedState)type).Name;
                }
                else
                {
                    _typeName = type.Name;
                }

                // Names are copied now, so later changes to the type's members are not seen by
                // SearchWorker's member-name pre-check.
                _memberNames = type.Members.Select(i => i.Name).ToArray();
                _location = location;
                // UniqueName keys TypesWithCachedMembers and also serves as the secondary sort
                // text.
                _symbolicIdentifier = type.UniqueName;
            }

            public IList<string> MemberNames
            {
                get
                {
                    return _memberNames;
                }
            }

            public string SymbolicIdentifier
            {
                get
                {
                    return _symbolicIdentifier;
                }
            }

            public UcCachedType ResolveType()
            {
                return UcCache.ResolveType(_typeName);
            }

            public override MatchKind Match(string originalString, string[] searchSyllables)
            {
                return TermMatcher.Match(_typeName, originalString, searchSyllables);
            }

            /// <summary>
            /// Builds the details pane: Project, File and Line rows, plus Summary when the type has
            /// a description. The Line row shows Start.Line + 1, so a span whose Start.Line is 9
            /// shows 10.
            /// </summary>
            protected override INavigateToItemDisplay GetDisplayItemWorker()
            {
                var type = ResolveType();
                var ucType = UcType.FromCache(type);
                string typeDisplayName = ucType.DropDownText;
                string filePath = _location.FileName;
                string typeImpersonationText;
                string projectName = GetProjectName(_location);

                // States name their owning type in the secondary text; other types use the project
                // name when there is one, otherwise empty text.
                if (type is UcCachedState)
                {
                    typeImpersonationText = string.Format("type {0}", ((UcCachedState)type).Global.Name);
                }
                else if (!string.IsNullOrEmpty(projectName))
                {
                    typeImpersonationText = string.Format("project {0}", projectName);
                }
                else
                {
                    typeImpersonationText = "";
                }

                var descriptionItems = new List<DescriptionItem>
                {
                    new DescriptionItem(new[]
                                        {
                                            new DescriptionRun("Project:", true)
                                        }.ToList().AsReadOnly(),
                                        new[]
                                        {
                                            new DescriptionRun(projectName)
                                        }.ToList().AsReadOnly()),
                    new DescriptionItem(new[]
                                        {
                                            new DescriptionRun("File:", true)
                                        }.ToList().AsReadOnly(),
                                        new[]
                                        {
                                            new DescriptionRun(filePath)
                                        }.ToList().AsReadOnly()),
                    new DescriptionItem(new[]
                                        {
                                            new DescriptionRun("Line:", true)
                                        }.ToList().AsReadOnly(),
                                        new[]
                                        {
                                            new DescriptionRun((_location.Start.Line + 1).ToString())
                                        }.ToList().AsReadOnly())
                };

                if (type.Description != null)
                {
                    descriptionItems.Add(new DescriptionItem(new[]
                                        {
                                            new DescriptionRun("Summary:", true)
                                        }.ToList().AsReadOnly(),
                                        new[]
                                        {
                                            new DescriptionRun(type.Description)
                                        }.ToList().AsReadOnly()));
                }

                return new UcNavigateToItemDisplay(
                    typeDisplayName,
                    typeImpersonationText,
                    descriptionItems.AsReadOnly(),
                    _location,
                    GetIcon(DetermineTypeGlyphGroup(type), DetermineTypeGlyphItem(type)));
            }

            /// <summary>
            /// Sorts by the resolved type's plain name, kind label and unique name; the kind is
            /// derived from the glyph group, so label and icon stay in step.
            /// </summary>
            protected override SortingInfo GetSortingInfoWorker()
            {
                var type = ResolveType();

                var name = type.Name;
                var kind = DetermineTypeKind(type);
                var secondary = type.UniqueName;

                return new SortingInfo(name, kind, secondary);
            }

            /// <summary>
            /// Groups without a label of their own, such as GlyphGroupType and
            /// GlyphCompletionWarning, give an empty string.
            /// </summary>
            private static string DetermineTypeKind(UcCachedType type)
            {
                switch (DetermineTypeGlyphGroup(type))
                {
                    case StandardGlyphGroup.GlyphGroupInterface:
                        return "Interface";

                    case StandardGlyphGroup.GlyphGroupClass:
                        return type is UcCachedState ? "State" : "Class";

                    case StandardGlyphGroup.GlyphGroupStruct:
                        return "Structure";

                    case StandardGlyphGroup.GlyphGroupEnum:
                        return "Enum";

                    default:
                        return string.Empty;
                }
            }

            /// <summary>
            /// Checks run in order, so a UcCachedClass is classified before the struct, enum and
            /// state tests; interfaces are classes with IsInterface set. Any other kind gets the
            /// warning glyph.
            /// </summary>
            private static StandardGlyphGroup DetermineTypeGlyphGroup(UcCachedType type)
            {
                var classType = type as UcCachedClass;
                if (classType != null)
                {
                    return classType.IsInterface ? StandardGlyphGroup.GlyphGroupInterface : StandardGlyphGroup.GlyphGroupClass;
                }
                else if (type is UcCachedStruct)
                {
                    return StandardGlyphGroup.GlyphGroupStruct;
                }
                else if (type is UcCachedEnum)
                {
                    return StandardGlyphGroup.GlyphGroupEnum;
                }
                else if (type is UcCachedState)
                {
                    return StandardGlyphGroup.GlyphGroupType;
                }
                else
                {
                    return StandardGlyphGroup.GlyphCompletionWarning;
                }
            }

            private static StandardGlyphItem DetermineTypeGlyphItem(UcCachedType type)
            {
                return StandardGlyphItem.GlyphItemPublic;
            }
        }

        /// <summary>
        /// Cache entry for a member found by SearchWorker's member scan. It keeps only the owner's
        /// lookup name and the member name, and re-resolves both from UcCache whenever display or
        /// sorting data is needed.
        /// </summary>
        private sealed class CachedMember : AbstractCachedItem
        {
            private readonly string _typeName;
            private readonly string _memberName;

            public CachedMember(UcCachedType type, UcCachedElementBase member, UcNavigateToItemProvider provider)
                : base(provider)
            {
                // A state's type name is "Owner.State", as CachedType stores it.
                _typeName = type is UcCachedState ? ((UcCachedState)type).Global.Name + '.' + type.Name : type.Name;
                _memberName = member.Name;
            }

            public override MatchKind Match(string originalString, string[] searchSyllables)
            {
                // Matches on the bare member name, not on the owner-qualified name.
                return TermMatcher.Match(_memberName, originalString, searchSyllables);
            }

            /// <summary>
            /// Same rows as a type's display, taken from the resolved member: its file, Start.Line
            /// + 1 and its description; the secondary text names the owning type by its drop-down
            /// text.
            /// </summary>
            protected override INavigateToItemDisplay GetDisplayItemWorker()
            {
                var resolvedType = ResolveType();
                var ucType = UcType.FromCache(resolvedType);
                var resolvedMember = ResolveMember();
                var ucMember = UcMember.FromCache(resolvedMember as UcCachedMember);
                string memberDisplayName = ucMember.DropDownText;
                string typeDisplayName = ucType.DropDownText;
                string typeImpersonationText = string.Format("type {0}", typeDisplayName);
                string filePath = resolvedMember.Location.FileName;
                string projectName = GetProjectName(resolvedMember.Location);

                var descriptionItems = new List<DescriptionItem>
                {
                    new DescriptionItem(new[]
                                        {
                                            new DescriptionRun("Project:", true)
                                        }.ToList().AsReadOnly(),
                                        new[]
                                        {
                                            new DescriptionRun(projectName)
                                        }.ToList().AsReadOnly()),
                    new DescriptionItem(new[]
                                        {
                                            new DescriptionRun("File:", true)
                                        }.ToList().AsReadOnly(),
                                        new[]
                                        {
                                            new DescriptionRun(filePath)
                                        }.ToList().AsReadOnly()),
                    new DescriptionItem(new[]
                                        {
                                            new DescriptionRun("Line:", true)
                                        }.ToList().AsReadOnly(),
                                        new[]
                                        {
                                            new DescriptionRun((resolvedMember.Location.Start.Line + 1).ToString())
                                        }.ToList().AsReadOnly())
                };

                if (resolvedMember.Description != null)
                {
                    descriptionItems.Add(new DescriptionItem(new[] {new DescriptionRun("Summary:", true)}.ToList().AsReadOnly(),
                                        new[] {new DescriptionRun(resolvedMember.Description)}.ToList().AsReadOnly()));
                }

                return new UcNavigateToItemDisplay(
                    memberDisplayName,
                    typeImpersonationText,
                    descriptionItems.AsReadOnly(),
                    resolvedMember.Location,
                    GetIcon(DetermineMemberGlyphGroup(resolvedMember), DetermineMemberGlyphItem(resolvedMember)));
            }

            protected override SortingInfo GetSortingInfoWorker()
            {
                var type = ResolveType();
                var member = ResolveMember();

                var name = member.Name;
                var kind = DetermineMemberKind(member);
                var paramCount = 0;
                if(member as UcCachedMethod != null)
                    paramCount = ((UcCachedMethod)member).Parameters.Count;
                // The parameter count is zero-padded to five digits so text ordering follows the
                // number: a method with 2 parameters in a type whose unique name is U gets "00002
                // U", which sorts before "00010 U", whereas an unpadded 2 would sort after 10.
                // Non-methods count as 0.
                string secondaryInfo = string.Format(CultureInfo.CurrentUICulture, "{0:D5} {1}", paramCount, type.UniqueName);

                return new SortingInfo(name, kind, secondaryInfo);
            }

            private UcCachedType ResolveType()
            {
                return UcCache.ResolveType(_typeName);
            }

            /// <summary>
            /// Returns null once the owner can no longer be resolved; the member lookup ignores
            /// letter case.
            /// </summary>
            private UcCachedElementBase ResolveMember()
            {
                var type = ResolveType();
                if (type == null)
                    return null;
                return type.FindMember(_memberName, StringComparison.OrdinalIgnoreCase) as UcCachedElementBase;
            }

            /// <summary>
            /// GlyphExtensionMethod is the group given to methods whose method-type bits equal
            /// Public, so those are labelled Function; warning-glyph members get an empty label.
            /// </summary>
            private static string DetermineMemberKind(UcCachedElementBase member)
            {
                switch (DetermineMemberGlyphGroup(member))
                {
                    case StandardGlyphGroup.GlyphGroupConstant:
                        return "Constant";

                    case StandardGlyphGroup.GlyphGroupEnumMember:
                        return "EnumItem";

                    case StandardGlyphGroup.GlyphGroupEvent:
                        return "Event";

                    case StandardGlyphGroup.GlyphExtensionMethod:
                        return "Function";

                    case StandardGlyphGroup.GlyphGroupDelegate:
                        return "Delegate";

                    case StandardGlyphGroup.GlyphGroupField:
                        return "Var";

                    default:
                        return string.Empty;
                }
            }

            /// <summary>
            /// Methods are split by their method-type flag bits: Event, Public and Delegate each
            /// get their own group, while other method-type values, like unknown member kinds, get
            /// the warning glyph.
            /// </summary>
            private static StandardGlyphGroup DetermineMemberGlyphGroup(UcCachedElementBase member)
            {
                if (member is UcCachedConst)
                {
                    return StandardGlyphGroup.GlyphGroupConstant;
                }
                else if (member is UcCachedEnumMember)
                {
                    return StandardGlyphGroup.GlyphGroupEnumMember;
                }
                else if (member is UcCachedMethod)
                {
                    switch (((UcCachedMethod)member).Flags & UcCachedMember.MemberFlags.MethodTypeMask)
                    {
                        case UcCachedMember.MemberFlags.Event:
                            return StandardGlyphGroup.GlyphGroupEvent;

                        case UcCachedMember.MemberFlags.Public:
                            return StandardGlyphGroup.GlyphExtensionMethod;

                        case UcCachedMember.MemberFlags.Delegate:
                            return StandardGlyphGroup.GlyphGroupDelegate;

                        default:
                            return StandardGlyphGroup.GlyphCompletionWarning;
                    }
                }
                else if (member is UcCachedVar)
                {
                    return StandardGlyphGroup.GlyphGroupField;
                }
                else
                {
                    return StandardGlyphGroup.GlyphCompletionWarning;
                }
            }

            /// <summary>
            /// Access bits choose the overlay: Protected and Private map directly, and any other
            /// access value, or an element that is not a UcCachedMember, is shown as public.
            /// </summary>
            private static StandardGlyphItem DetermineMemberGlyphItem(UcCachedElementBase member)
            {
                var ucMember = member as UcCachedMember;
                if (ucMember != null)
                {
                    switch (ucMember.Flags & UcCachedMember.MemberFlags.AccessMask)
                    {
                        case UcCachedMember.MemberFlags.Protected:
                            return StandardGlyphItem.GlyphItemProtected;

                        case UcCachedMember.MemberFlags.Private:
                            return StandardGlyphItem.GlyphItemPrivate;

                        default:
                            return StandardGlyphItem.GlyphItemPublic;
                    }
                }

                return StandardGlyphItem.GlyphItemPublic;
            }
        }

        /// <summary>
        /// Shared between the builder and every search started on it. Items only grows, Complete
        /// and Invalidate are one-way, and a cache can be both complete and invalid.
        /// </summary>
        private class CachingState
        {
            private readonly IEnumerator<UcCachedType> _typeEnumerator;
            private readonly List<AbstractCachedItem> _items = new List<AbstractCachedItem>();
            /// <summary>
            /// Unique names of types whose members have already been appended; held per cache, so a
            /// rebuilt cache scans each type again.
            /// </summary>
            private readonly HashSet<string> _typesWithCachedMembers = new HashSet<string>();

            private bool _complete;
            private bool _valid;

            public CachingState(IEnumerator<UcCachedType> typeEnumerator)
            {
                _valid = true;
                _typeEnumerator = typeEnumerator;
            }

            public bool IsComplete
            {
                get
                {
                    return _complete;
                }
            }

            public bool IsValid
            {
                get
                {
                    return _valid;
                }
            }

            public List<AbstractCachedItem> Items
            {
                get
                {
                    return _items;
                }
            }

            public IEnumerator<UcCachedType> TypeEnumerator
            {
                get
                {
                    return _typeEnumerator;
                }
            }

            public HashSet<string> TypesWithCachedMembers
            {
                get
                {
                    return _typesWithCachedMembers;
                }
            }

            public void Complete()
            {
                _complete = true;
            }

            public void Invalidate()
            {
                _valid = false;
            }
        }

        /// <summary>
        /// Per-search cursor and inputs carried across queued SearchWorker calls; it keeps the
        /// cache it began on, even after CreateNewCache replaces the provider's current one.
        /// </summary>
        private class SearchingState
        {
            private readonly CachingState _cache;
            private readonly string _originalSearch;
            private readonly string[] _searchSyllables;
            private readonly INavigateToCallback _callback;

            private bool _doneSearching;

            public SearchingState(CachingState cache, string originalSearch, string[] searchSyllables, INavigateToCallback callback)
            {
                _cache = cache;
                _originalSearch = originalSearch;
                _searchSyllables = searchSyllables;
                _callback = callback;
            }

            public void Finish()
            {
                _doneSearching = true;
            }

            public CachingState Cache
            {
                get
                {
                    return _cache;
                }
            }

            /// <summary>
            /// Index of the next cache item to test; it only moves forward, so a yielded search
            /// resumes where it stopped.
            /// </summary>
            public int CacheIndex
            {
                get;
                set;
            }

            public string OriginalSearch
            {
                get
                {
                    return _originalSearch;
                }
            }

            public string[] SearchSyllables
            {
                get
                {
                    return _searchSyllables;
                }
            }

            public INavigateToCallback Callback
            {
                get
                {
                    return _callback;
                }
            }

            public bool Done
            {
                get
                {
                    return _doneSearching;
                }
            }
        }

        /// <summary>
        /// Values passed to NavigateToItem as its name, kind and secondary sort text.
        /// </summary>
        private class SortingInfo
        {
            public readonly string Kind;
            public readonly string Name;
            public readonly string SecondarySort;

            public SortingInfo(string name, string kind, string secondarySort)
            {
                Name = name;
                Kind = kind;
                SecondarySort = secondarySort;
            }
        }

        /// <summary>Singleton instance of navigate to item display factory for all items.</summary>
        private sealed class UcNavigateToItemDisplayFactory : INavigateToItemDisplayFactory
        {
            /// <summary>
            /// Receives items created by SearchWorker, whose tag is the cache entry; a lookup
            /// failure that surfaces as InvalidOperationException leaves the item without a
            /// display.
            /// </summary>
            public INavigateToItemDisplay CreateItemDisplay(NavigateToItem item)
            {
                var cachedItem = item.Tag as AbstractCachedItem;
                try
                {
                    return cachedItem.GetItemDisplay();
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }
        #endregion
    }
}
