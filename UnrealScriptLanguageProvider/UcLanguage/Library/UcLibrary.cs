/*
 * Provides the UnrealScript symbol library for Visual Studio's browsing features, and finds the
 * references to a cached type or member. FindAllReferences builds a whole-word, case-insensitive
 * regex from the element's name and asks the cache which files mention that name. It passes each
 * file to SearchFile, which loads the source (opening the document if needed), evaluates the
 * expression at every text match and keeps only matches that resolve to the element's unique id.
 * For larger searches a progress dialog runs on another thread and shares a canceled flag with the
 * lazy enumeration. FindCallers groups the references by their enclosing method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using ErrorHandler = Microsoft.VisualStudio.ErrorHandler;
using IServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;
using ParseReason = Microsoft.VisualStudio.Package.ParseReason;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Library
{
    public class UcLibrary : AntlrLibrary
    {
        /// <summary>
        /// Created on the first CreateProjectNode call and then returned for every later project
        /// hierarchy, so all projects share this one node.
        /// </summary>
        UcLibraryProjectNode _projectNode;

        public UcLibrary(UcLanguageService languageService, Guid libraryGuid) : base(languageService, libraryGuid)
        {
            // Adds these capabilities to whatever the base constructor already set, rather than
            // replacing them.
            Capabilities |= LibraryCapabilities.QuickInfoAvailable | LibraryCapabilities.ResolveReferencesService |
                            LibraryCapabilities.CanGetInheritanceInfo | LibraryCapabilities.SourceAvailable |
                            LibraryCapabilities.FindAllReferences;
        }

        public override LibraryClassAccess? SupportedClassAccess
        {
            get { return LibraryClassAccess.Default | LibraryClassAccess.Private | LibraryClassAccess.Protected; }
        }

        /// <summary>
        /// Opens the file through the project system. It returns null when the shell service is
        /// unavailable, and ThrowOnFailure throws when opening fails.
        /// </summary>
        public IVsWindowFrame OpenDocument(string filename)
        {
            IVsUIShellOpenDocument vsUiShellOpenDocument = VSServices.UIShellOpenDocument;
            if (vsUiShellOpenDocument == null)
            {
                return null;
            }
            // An empty logical view asks for the document's primary view.
            Guid logicalView = Guid.Empty;
            IVsWindowFrame windowFrame;
            ErrorHandler.ThrowOnFailure(vsUiShellOpenDocument.OpenDocumentViaProject(filename, ref logicalView, out IServiceProvider _, out IVsUIHierarchy _, out uint _, out windowFrame));
            return windowFrame;
        }

        /// <summary>
        /// A lazy iterator, so the finally block runs when enumeration ends or the caller disposes
        /// it early. It closes a window frame only if this method opened one.
        /// </summary>
        IEnumerable<CodeAddress> SearchFile(int file, UcCachedElementBase cachedElement, bool isMember, Regex searchFilter)
        {
            string filename = UcCache.GetFileName(file);
            var source = Language.GetSource(filename) as UcSource;
            IVsWindowFrame windowFrame = null;
            try
            {
                if (source == null)
                {
                    windowFrame = OpenDocument(filename);
                    source = Language.GetSource(filename) as UcSource;
                }
                if (source != null)
                {
                    string text = source.GetText();
                    foreach (Match match in searchFilter.Matches(text))
                    {
                        // The lookup uses the position one character into the match, and the
                        // column is moved back by one when yielded. For example, a match starting
                        // at column 10 is evaluated at column 11 and reported at column 10.
                        source.GetLineIndexOfPosition(match.Index + 1, out int line, out int col);
                        IExpression expression = source.GetExpression(line, col, true);
                        if (expression == null)
                        {
                            continue;
                        }
                        // Stays 0 when evaluation gives no symbol of the wanted kind, so such
                        // matches fail the id comparison below.
                        int resolvedId = 0;
                        if (isMember)
                        {
                            // Members are compared by the id of their cached element.
                            UcMember resolvedSymbol =
                                expression.Evaluate2(line, col, ParseReason.Goto).OfType<UcMember>().FirstOrDefault();
                            if (resolvedSymbol != null)
                            {
                                resolvedId = resolvedSymbol.CachedElement.UniqueId;
                            }
                        }
                        else
                        {
                            UcType resolvedSymbol =
                                expression.Evaluate2(line, col, ParseReason.Goto).OfType<UcType>().FirstOrDefault();
                            if (resolvedSymbol != null)
                            {
                                // Types are resolved again by name through the cache to get their
                                // id.
                                resolvedId = UcCache.ResolveType(resolvedSymbol.Name).UniqueId;
                            }
                        }
                        if (resolvedId != cachedElement.UniqueId)
                        {
                            continue;
                        }
                        yield return
                            new CodeAddress
                                ()
                                {
                                    FileName = filename,
                                    Line = line,
                                    Column = col - 1
                                };
                    }
                }
            }
            finally
            {
                // Closes the frame opened only for this search; the user is prompted to save if
                // the text was changed.
                windowFrame?.CloseFrame((uint)__FRAMECLOSE.FRAMECLOSE_PromptSave);
            }
        }

        /// <summary>
        /// Shows progress by default.
        /// </summary>
        public IEnumerable<CodeAddress> FindAllReferences(UcCachedElementBase cachedElement)
        {
            return FindAllReferences(cachedElement, true);
        }

        public IEnumerable<CodeAddress> FindAllReferences(UcCachedElementBase cachedElement, bool showProgress)
        {
            string searchText = cachedElement.Name;
            // Matches the name as a whole word in any case. For a name "Health", "health" in
            // "P.health = 0" matches but "MaxHealth" does not.
            Regex searchFilter = new Regex("\\b" + searchText + "\\b", RegexOptions.IgnoreCase | RegexOptions.Compiled);
            bool isMember;
            if (cachedElement is UcCachedMember)
            {
                isMember = true;
            }
            else if (cachedElement is UcCachedType)
            {
                isMember = false;
            }
            else
            {
                // Because this is an iterator, the exception surfaces on the first MoveNext, not
                // when the method is called.
                throw new ArgumentException();
            }
            // Distinct makes a file listed more than once get searched only once.
            int[] filesToSearch = UcCache.GetFilesThatReference(cachedElement.Name).Distinct().ToArray();
            FindReferencesProgressDialog progressDialog = null;
            var canceled = false;
            // The dialog appears only for more than five files: six files show it, five do not.
            if (showProgress && filesToSearch.Length > 5)
            {
                // The event is set once the dialog is shown. The wait is capped at two seconds, so
                // the search starts even if the dialog is slow or never appears.
                using (var mre = new ManualResetEvent(false))
                {
                    Action<IVsUIShell> action = shell =>
                    {
                        try
                        {
                            IntPtr owner = IntPtr.Zero;
                            IWin32Window window = null;
                            if (shell != null)
                            {
                                // Disables the shell's modeless windows while the dialog is up;
                                // the inner finally enables them again.
                                ErrorHandler.ThrowOnFailure(shell.EnableModeless(0));
                                ErrorHandler.ThrowOnFailure(shell.GetDialogOwnerHwnd(out owner));
                                window = new Win32WindowWrapper(owner);
                            }
                            try
                            {
                                progressDialog = new FindReferencesProgressDialog(filesToSearch.Length);
                                // Sets the flag that the loop below checks before each file and
                                // after each yielded address.
                                progressDialog.Canceled += (sender, e) => { canceled = true; };
                                progressDialog.Shown += (sender, e) => mre.Set();
                                progressDialog.ShowDialog(window);
                            }
                            finally
                            {
                                shell?.EnableModeless(1);
                            }
                        }
                        catch
                        {
                        }
                    };
                    // Runs the action asynchronously, so the modal ShowDialog blocks that thread
                    // rather than the one enumerating the results.
                    action.BeginInvoke(VSServices.UIShell, null, null);
                    mre.WaitOne(TimeSpan.FromSeconds(2));
                }
            }

            try
            {
                for (int i = 0; i < filesToSearch.Length; i++)
                {
                    if (canceled)
                    {
                        yield break;
                    }
                    if (progressDialog != null)
                    {
                        // Set to the index of the file about to be searched, which equals the
                        // number of files finished.
                        progressDialog.Progress = i;
                    }

                    int file = filesToSearch[i];
                    foreach (CodeAddress address in SearchFile(file, cachedElement, isMember, searchFilter))
                    {
                        yield return address;
                        if (canceled)
                        {
                            yield break;
                        }
                    }
                }
            }
            finally
            {
                // Runs on normal completion, on cancel, or when the consumer stops enumerating
                // early.
                if (progressDialog != null)
                {
                    progressDialog.Completed = true;
                    // Close is marshalled to the dialog's own thread with Invoke; Completed is set
                    // first.
                    progressDialog.Invoke(new Action(progressDialog.Close));
                }
            }
        }

        /// <summary>
        /// The callers of a method for the call hierarchy: each method that holds a reference to
        /// it, with the places of those references, as the call browser's callers are found.
        /// </summary>
        internal IEnumerable<IGrouping<UcCachedMethod, CodeAddress>> FindCallers(UcCachedMethod method)
        {
            // References that lie outside any method scope are dropped. GroupBy reads the whole
            // enumeration before returning any group.
            return FindAllReferences(method)
                .Select(a => new { Address = a, Scope = UcCache.GetElementScope(a) as UcCachedMethod })
                .Where(a => a.Scope != null)
                .GroupBy(a => a.Scope, a => a.Address);
        }

        protected override LibraryRootNode CreateRootNode()
        {
            return new UcLibraryRootNode(Language);
        }

        protected override LibraryProjectNode CreateProjectNode(IVsHierarchy projectHierarchy)
        {
            return _projectNode ?? (_projectNode = new UcLibraryProjectNode(Language));
        }

        /// <summary>
        /// Wraps the shell's dialog owner handle so the WinForms dialog gets the IDE window as its
        /// parent.
        /// </summary>
        private sealed class Win32WindowWrapper : IWin32Window
        {
            public Win32WindowWrapper(IntPtr handle)
            {
                Handle = handle;
            }

            public IntPtr Handle { get; private set; }
        }
    }
}
