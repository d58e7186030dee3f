/*
 * Connects a lexer and parser built with ANTLR to the editor's language service. Subclasses supply
 * the lexer and parser factories and, optionally, a configuration and file formats. The factories
 * here build the source, colorizer, dropdown bars, view filter and authoring scope from this
 * package's own types. For each request, ParseSource builds a fresh lexer, token stream and
 * parser, reports the errors sorted by position, stores the parser's findings on the source and
 * then answers brace queries from the stored braces. Initialize subscribes to solution events, so
 * each opened project, including those already open, can be registered with the library manager
 * and pre-parsed on a background scheduler.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Antlr.Runtime;
using Antlr.VisualStudio.Package.Extensions;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility.Extensions;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// Language service for a grammar made with ANTLR. A parse request runs the language's lexer,
    /// token stream and parser over the request's text; the errors go to the request's sink and
    /// the types, members, regions and braces the grammar actions found go to the source. When the
    /// configuration asks for it, the files of each opened project are pre-parsed in the
    /// background.
    /// </summary>
    public abstract class AntlrLanguageService : LanguageService, IVsSolutionEvents
    {
        private LanguagePreferences _preferences;
        private AntlrLibraryManager _libraryManager;
        /// <summary>
        /// This is the cookie from AdviseSolutionEvents. Zero means not subscribed, which Dispose
        /// checks before unsubscribing.
        /// </summary>
        private uint _solutionEventsCookie;
        private IVsOutputWindowPane _outputPane;
        /// <summary>
        /// Guards the one-time setup in Initialize, which can be called repeatedly.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// With a null configuration the language keeps the base colorable items and gets no
        /// case-insensitive lookahead, pre-parsing or library.
        /// </summary>
        public virtual AntlrConfiguration Configuration
        {
            get { return null; }
        }

        /// <summary>
        /// When true, background parses (ParseReason.Check) and pre-parsing are skipped.
        /// </summary>
        protected virtual bool DisableBackgroundFeatures
        {
            get { return false; }
        }

        public virtual bool ShowParserTiming
        {
            get { return false; }
        }

        /// <summary>
        /// Drives both the filter list for opening files and which project files are pre-parsed.
        /// </summary>
        public virtual IEnumerable<IFileFormat> FileFormats
        {
            get { return Enumerable.Empty<IFileFormat>(); }
        }

        public AntlrLibraryManager LibraryManager
        {
            get { return _libraryManager; }
        }

        #region factories
        /// <summary>
        /// A null lexer gives no token stream, which makes CreateParser return no parser. The parse
        /// then reports nothing but still yields an authoring scope.
        /// </summary>
        public virtual ITokenStream CreateTokenStream(ILexer lexer)
        {
            if (lexer == null)
                return null;
            return new AntlrTokenStream(lexer);
        }

        public virtual AuthoringScope CreateAuthoringScope(AntlrSource source, ParseRequest request)
        {
            return new AntlrAuthoringScope();
        }

        /// <summary>
        /// The manager of the symbol library, or null for a language without one.
        /// </summary>
        public virtual AntlrLibraryManager CreateLibraryManager()
        {
            return null;
        }

        protected abstract ILexer CreateLexer(ICharStream text, IAntlrErrorHandler errorHandler);

        protected abstract IParser CreateParser(ITokenStream input, IAntlrErrorHandler errorHandler);

        public override Source CreateSource(IVsTextLines buffer)
        {
            return new AntlrSource(this, buffer, GetColorizer(buffer));
        }

        public override Colorizer GetColorizer(IVsTextLines buffer)
        {
            // A new colorizer is built on every call, so each source created here gets its own.
            return new AntlrColorizer(this, buffer, GetScanner(buffer));
        }

        public override TypeAndMemberDropdownBars CreateDropDownHelper(IVsTextView forView)
        {
            return new AntlrTypeAndMemberDropdownBars(this);
        }

        public override ViewFilter CreateViewFilter(CodeWindowManager mgr, IVsTextView newView)
        {
            return new AntlrViewFilter(mgr, newView);
        }
        #endregion

        public override LanguagePreferences GetLanguagePreferences()
        {
            // The preferences are created and initialized on first use, keyed by the GUID of the
            // concrete service type, and reused after that.
            if (_preferences == null)
            {
                _preferences = new LanguagePreferences(Site, GetType().GUID, Name);
                _preferences.Init();
            }
            return _preferences;
        }

        /// <summary>
        /// One entry for each file format, as "text\npatterns\n", where the patterns are the
        /// format's extensions as wildcards, for example "Grammar Files (.g)\n*.g\n".
        /// </summary>
        public override string GetFormatFilterList()
        {
            // Only the part of a format's name before the first '|' is shown, and each
            // ';'-separated extension gets a leading '*'. For example, an extension of ".g;.g3"
            // yields the patterns "*.g;*.g3".
            return string.Concat(FileFormats.Select(format =>
                string.Format("{0}\n{1}\n", format.Name.Split('|')[0],
                    string.Join(";", format.Extension.Split(';').Select(extension => "*" + extension).ToArray()))).ToArray());
        }

        #region colorable items
        public override int GetItemCount(out int count)
        {
            // Without a configuration the base items are used.
            if (Configuration == null)
                return base.GetItemCount(out count);
            count = Configuration.ColorableItems.Count;
            return VSConstants.S_OK;
        }

        public override int GetColorableItem(int index, out IVsColorableItem item)
        {
            if (Configuration == null)
                return base.GetColorableItem(index, out item);
            // Items are numbered from 1, as the TokenColor values that refer to them.
            if (index < 1 || index > Configuration.ColorableItems.Count)
            {
                item = null;
                return VSConstants.E_INVALIDARG;
            }
            // With the five default items, index 1 returns Keyword and index 5 returns Number,
            // while 0 or 6 return E_INVALIDARG.
            item = Configuration.ColorableItems[index - 1];
            return VSConstants.S_OK;
        }
        #endregion

        #region parsing
        public override AuthoringScope ParseSource(ParseRequest req)
        {
            if (req == null)
                return null;
            // When background features are off, background checks are dropped entirely and the
            // caller gets no scope.
            if (req.Reason == ParseReason.Check && DisableBackgroundFeatures)
                return null;

            // The view's source is preferred, with the source for the file name as the fallback. A
            // source of another type leaves this null, which skips storing results and matching
            // braces.
            AntlrSource source = (req.View != null ? GetSource(req.View) : GetSource(req.FileName)) as AntlrSource;
            AntlrErrorHandler errorHandler = new AntlrErrorHandler();
            // A null text is parsed as empty. Each request gets a fresh error handler, so errors
            // never carry over between parses.
            IParser parser = CreateParser(req.Text ?? string.Empty, req.FileName, errorHandler);
            if (parser != null)
            {
                Stopwatch watch = Stopwatch.StartNew();
                // Initialize runs before Parse, and the stopwatch measures both.
                parser.Initialize(this, req);
                bool parsed = parser.Parse(this, req);
                if (ShowParserTiming)
                    OutputLine(string.Format("{0}: {1} parse took {2} ms", req.FileName, req.Reason, watch.ElapsedMilliseconds));

                foreach (ParseError error in errorHandler.SortedErrorList())
                {
                    int line = Math.Max(error.line - 1, 0);
                    TextSpan span = new TextSpan { iStartLine = line, iStartIndex = error.column, iEndLine = line, iEndIndex = error.column + error.length };
                    req.Sink.AddError(req.FileName, error.message, span, error.isWarn ? Severity.Warning : Severity.Error);
                }

                AntlrParser antlrParser = parser as AntlrParser;
                // The stored results are replaced only after a successful parse by an AntlrParser.
                // Otherwise the previous types, members, regions and braces stay in place.
                if (parsed && antlrParser != null)
                {
                    if (source != null)
                    {
                        source.Types = antlrParser.Types.ToList();
                        source.Members = antlrParser.Members.ToList();
                        source.Regions = antlrParser.Regions.ToList();
                        // The brace map is copied into a new dictionary instead of keeping the
                        // parser's own.
                        source.Braces = new Dictionary<TextSpan[], int>(antlrParser.Braces);
                    }
                    // Outlining is replaced only by the requests that ask for hidden regions.
                    if (req.Sink.HiddenRegions)
                    {
                        req.Sink.ProcessHiddenRegions = true;
                        foreach (NewHiddenRegion region in antlrParser.Regions)
                            req.Sink.AddHiddenRegion(region);
                    }
                }
            }
            // Brace matching also runs when this parse failed or made no parser, using the braces
            // stored by the last successful parse.
            if (source != null && source.Braces != null)
                MatchBraces(req, source.Braces);
            return CreateAuthoringScope(source, req);
        }

        /// <summary>
        /// For the brace requests, hands the sink each recorded pair of which one brace is at the
        /// caret.
        /// </summary>
        private static void MatchBraces(ParseRequest req, IDictionary<TextSpan[], int> braces)
        {
            // Any reason other than these three leaves the sink untouched.
            switch (req.Reason)
            {
            case ParseReason.HighlightBraces:
            case ParseReason.MatchBraces:
            case ParseReason.MemberSelectAndHighlightBraces:
                foreach (KeyValuePair<TextSpan[], int> pair in braces)
                {
                    // Each key holds the two spans of a pair. A caret on either span, edges
                    // included, adds the pair along with its stored value.
                    if (pair.Key.Any(span => TextSpanHelper.ContainsInclusive(span, req.Line, req.Col)))
                        req.Sink.MatchPair(pair.Key[0], pair.Key[1], pair.Value);
                }
                break;
            }
        }

        /// <summary>
        /// Pre-parses one file of a project with a new lexer and parser.
        /// </summary>
        public virtual bool PreParse(string path)
        {
            // A missing file returns false. Otherwise the whole file is read and parsed by a fresh
            // lexer and parser whose errors are discarded.
            if (!File.Exists(path))
                return false;
            IParser parser = CreateParser(File.ReadAllText(path), path, new AntlrErrorHandler());
            return parser != null && parser.PreParse(this, path);
        }

        /// <summary>
        /// The language's lexer, token stream and parser over a text, or null when the language
        /// gives none of them.
        /// </summary>
        private IParser CreateParser(string text, string fileName, IAntlrErrorHandler errorHandler)
        {
            // Case-insensitive lookahead is taken from the configuration and applied to the char
            // stream the lexer reads.
            bool caseInsensitive = Configuration != null && Configuration.CaseInsensitiveLookahead;
            ILexer lexer = CreateLexer(new MutableStringStream(text, 0, caseInsensitive, fileName), errorHandler);
            ITokenStream tokens = CreateTokenStream(lexer);
            // A null token stream gives no parser rather than an exception.
            return tokens == null ? null : CreateParser(tokens, errorHandler);
        }

        /// <summary>
        /// The files of the project whose extensions are among the file formats.
        /// </summary>
        protected virtual IEnumerable<string> GetProjectFiles(IVsHierarchy hierarchy)
        {
            // Extensions inside format groups are flattened in, and matching ignores case, so
            // "Grammar.G" matches ".g". Items without a canonical name are skipped.
            HashSet<string> extensions = new HashSet<string>(GetExtensions(FileFormats), StringComparer.OrdinalIgnoreCase);
            return hierarchy.GetHierarchyItems()
                .Select(item => item.CanonicalName)
                .Where(path => !string.IsNullOrEmpty(path) && extensions.Contains(Path.GetExtension(path) ?? string.Empty));
        }

        private static IEnumerable<string> GetExtensions(IEnumerable<IFileFormat> formats)
        {
            foreach (IFileFormat format in formats)
            {
                FileFormatGroup group = format as FileFormatGroup;
                // Recurses into groups, so a group of groups contributes all of its leaf
                // extensions.
                IEnumerable<string> extensions = group != null ? GetExtensions(group.Formats) : new[] { format.Extension };
                foreach (string extension in extensions)
                    yield return extension;
            }
        }

        private void PreParseProject(IVsHierarchy hierarchy)
        {
            // The file list is built on the calling thread before the task starts. Only the
            // parsing runs on the background scheduler, one file after another.
            string[] files = GetProjectFiles(hierarchy).ToArray();
            Task task = new Task(() =>
            {
                foreach (string file in files)
                    PreParse(file);
            }).HandleNonCriticalExceptions();
            task.Start(BackgroundParserTaskScheduler.Default);
        }
        #endregion

        #region output window
        /// <summary>
        /// Writes a line to the language's pane of the output window.
        /// </summary>
        public virtual void OutputLine(string message)
        {
            // Without a pane, because there is no site or no output window service, the line goes
            // to the trace listeners instead.
            IVsOutputWindowPane pane = GetOutputPane();
            if (pane == null)
                Trace.WriteLine(message);
            else
                pane.OutputStringThreadSafe(message + Environment.NewLine);
        }

        /// <summary>
        /// Writes an error in the form the output window can navigate from, with a 1-based line and
        /// column.
        /// </summary>
        public virtual void OutputErrorLine(string path, int line, int column, string message)
        {
            OutputLine(string.Format("{0}({1},{2}): error: {3}", path, line, column, message));
        }

        private IVsOutputWindowPane GetOutputPane()
        {
            // The pane is looked up once and cached. It is keyed by the GUID of the service type
            // and, if it does not exist yet, created under the language name, visible and cleared
            // with the solution.
            if (_outputPane == null && Site != null)
            {
                IVsOutputWindow outputWindow = Site.GetService(typeof(SVsOutputWindow)) as IVsOutputWindow;
                if (outputWindow != null)
                {
                    Guid paneGuid = GetType().GUID;
                    IVsOutputWindowPane pane;
                    if (ErrorHandler.Failed(outputWindow.GetPane(ref paneGuid, out pane)) || pane == null)
                    {
                        outputWindow.CreatePane(ref paneGuid, Name, 1, 1);
                        outputWindow.GetPane(ref paneGuid, out pane);
                    }
                    _outputPane = pane;
                }
            }
            return _outputPane;
        }
        #endregion

        #region lifetime
        /// <summary>
        /// Runs each time a code window opens; the solution events and the library are set up on
        /// the first run only.
        /// </summary>
        public override void Initialize()
        {
            // base.Initialize runs on every call, and only what follows is guarded.
            base.Initialize();
            if (_initialized)
                return;
            _initialized = true;
            IVsSolution solution = Site == null ? null : Site.GetService(typeof(SVsSolution)) as IVsSolution;
            if (solution != null)
                solution.AdviseSolutionEvents(this, out _solutionEventsCookie);
            // The library manager exists only when the configuration asks for symbol browsing.
            // Otherwise LibraryManager stays null and projects are not registered with a library.
            if (Configuration != null && Configuration.SupportsSymbolBrowsingTools)
                _libraryManager = CreateLibraryManager();

            // The service is made when the first code window opens; the projects already open by
            // then get no OnAfterOpenProject, so they are taken in here.
            IEnumHierarchies projects;
            Guid any = Guid.Empty;
            if (solution == null || ErrorHandler.Failed(solution.GetProjectEnum((uint)__VSENUMPROJFLAGS.EPF_LOADEDINSOLUTION, ref any, out projects)) || projects == null)
                return;
            IVsHierarchy[] project = new IVsHierarchy[1];
            uint fetched;
            // Projects are fetched one at a time until the enumerator stops returning exactly one.
            while (projects.Next(1, project, out fetched) == VSConstants.S_OK && fetched == 1)
                OnAfterOpenProject(project[0], 0);
        }

        public override void Dispose()
        {
            try
            {
                // Unsubscribes only when a cookie was obtained. The finally block ensures the base
                // disposal runs even if this cleanup throws.
                IVsSolution solution = Site == null || _solutionEventsCookie == 0 ? null : Site.GetService(typeof(SVsSolution)) as IVsSolution;
                if (solution != null)
                    solution.UnadviseSolutionEvents(_solutionEventsCookie);
                _solutionEventsCookie = 0;
                if (_libraryManager != null)
                    _libraryManager.Dispose();
                _libraryManager = null;
            }
            finally
            {
                base.Dispose();
            }
        }
        #endregion

        #region IVsSolutionEvents Members
        public virtual int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            // Each opened project is registered with the library if one exists. Its files are also
            // parsed in the background if pre-parsing is on and background features are enabled.
            if (LibraryManager != null)
                LibraryManager.AddProject(pHierarchy);
            if (Configuration != null && Configuration.SupportsPreParsing && !DisableBackgroundFeatures)
                PreParseProject(pHierarchy);
            return VSConstants.S_OK;
        }

        public virtual int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            // This and the remaining solution events need no action. They return S_OK and never
            // cancel a close or an unload.
            return VSConstants.S_OK;
        }

        public virtual int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnBeforeCloseSolution(object pUnkReserved)
        {
            return VSConstants.S_OK;
        }

        public virtual int OnAfterCloseSolution(object pUnkReserved)
        {
            return VSConstants.S_OK;
        }
        #endregion
    }
}
