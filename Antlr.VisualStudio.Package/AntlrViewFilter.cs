/*
 * Decides which navigation, snippet and evaluation commands the editor shows and enables, and runs
 * three of them itself. QueryCommandStatus pairs each command with a Support property (is it
 * offered at all) and a Can method (is it enabled now) through Status. HandlePreExec starts a
 * parse at the caret for go to reference, find all references and the call browser, then hands the
 * finished request to a handler. The find-references handler turns the scope's references into
 * library nodes and starts an object search. The call-browser handler roots the call browser at
 * the scope's navigation info. Subclasses switch features on by overriding the virtual members.
 */
using System;
using System.Collections.Generic;
using Antlr.VisualStudio.Package.Library;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility.Extensions;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// The view filter of a grammar-based language. The Support properties say which navigation
    /// commands the language offers at all and the Can methods whether they apply now. Go to
    /// reference and find all references parse at the caret and show the references of the scope
    /// through the symbol library; the call browser opens at the scope's class-view location.
    /// </summary>
    public class AntlrViewFilter : ViewFilter
    {
        public AntlrViewFilter(CodeWindowManager mgr, IVsTextView view)
            : base(mgr, view)
        {
        }

        public AntlrLanguageService LanguageService
        {
            // Null when the view has no source or its service is not an AntlrLanguageService; the
            // handlers below then do nothing.
            get { return Source == null ? null : Source.LanguageService as AntlrLanguageService; }
        }

        #region Support properties
        /// <summary>
        /// By default only the three go-to commands are offered. The call browser, find all
        /// references, snippets and statement evaluation stay off unless a subclass overrides them.
        /// </summary>
        public virtual bool SupportGotoDeclaration
        {
            get { return true; }
        }

        public virtual bool SupportGotoDefinition
        {
            get { return true; }
        }

        public virtual bool SupportGotoReference
        {
            get { return true; }
        }

        public virtual bool SupportCallBrowser
        {
            get { return false; }
        }

        public virtual bool SupportFindAllReferences
        {
            get { return false; }
        }

        public virtual bool SupportSnippetInsert
        {
            get { return false; }
        }

        public virtual bool SupportSnippetSurroundWith
        {
            get { return false; }
        }

        public virtual bool SupportEvaluateStatement
        {
            get { return false; }
        }

        /// <summary>
        /// Every Can method returns true, so an offered command is enabled unless a subclass
        /// narrows it.
        /// </summary>
        public virtual bool CanGotoDeclaration()
        {
            return true;
        }

        public virtual bool CanGotoDefinition()
        {
            return true;
        }

        public virtual bool CanShowCallBrowser()
        {
            return true;
        }

        public virtual bool CanFindAllReferences()
        {
            return true;
        }
        #endregion

        #region word extent
        public override int GetWordExtent(int line, int index, uint flags, TextSpan[] span)
        {
            // The find-expression flag asks for an expression extent; without it a declaration
            // extent is asked for.
            WordExtentKind kind = (flags & (uint)WORDEXTFLAGS.WORDEXT_FINDEXPRESSION) != 0 ? WordExtentKind.Expression : WordExtentKind.Declaration;
            // The move-type bits of the flags are cast to WordExtentLocation by their numeric
            // value.
            WordExtentLocation location = (WordExtentLocation)(flags & (uint)WORDEXTFLAGS.WORDEXT_MOVETYPE_MASK);
            TextSpan? extent = GetWordExtent(line, index, kind, location);
            // When the virtual overload gives no extent, the base class computes it.
            if (!extent.HasValue)
                return base.GetWordExtent(line, index, flags, span);
            // The extent is written only into a non-empty array, but S_OK is returned either way.
            if (span != null && span.Length > 0)
                span[0] = extent.Value;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The extent of the word or expression at a position, or null to leave it to the base.
        /// </summary>
        public virtual TextSpan? GetWordExtent(int line, int col, WordExtentKind kind, WordExtentLocation location)
        {
            return null;
        }
        #endregion

        #region commands
        protected override int QueryCommandStatus(ref Guid guidCmdGroup, uint nCmdId)
        {
            if (guidCmdGroup == typeof(VSConstants.VSStd97CmdID).GUID)
            {
                // Only the commands listed here are decided in this method; any other command in
                // either group, and any other group, goes to the base.
                switch ((VSConstants.VSStd97CmdID)nCmdId)
                {
                case VSConstants.VSStd97CmdID.GotoDecl:
                    return Status(SupportGotoDeclaration, CanGotoDeclaration);
                case VSConstants.VSStd97CmdID.GotoDefn:
                    return Status(SupportGotoDefinition, CanGotoDefinition);
                case VSConstants.VSStd97CmdID.GotoRef:
                    return Status(SupportGotoReference, CanFindAllReferences);
                case VSConstants.VSStd97CmdID.FindReferences:
                    return Status(SupportFindAllReferences, CanFindAllReferences);
                case VSConstants.VSStd97CmdID.ShowCallers:
                case VSConstants.VSStd97CmdID.ShowCallees:
                    return Status(SupportCallBrowser, CanShowCallBrowser);
                case VSConstants.VSStd97CmdID.EvaluateStatement:
                    // Commands with no Can method are enabled whenever they are supported.
                    return Status(SupportEvaluateStatement, () => true);
                }
            }
            else if (guidCmdGroup == typeof(VSConstants.VSStd2KCmdID).GUID)
            {
                switch ((VSConstants.VSStd2KCmdID)nCmdId)
                {
                case VSConstants.VSStd2KCmdID.INSERTSNIPPET:
                    return Status(SupportSnippetInsert, () => true);
                case VSConstants.VSStd2KCmdID.SURROUNDWITH:
                    return Status(SupportSnippetSurroundWith, () => true);
                }
            }
            return base.QueryCommandStatus(ref guidCmdGroup, nCmdId);
        }

        private static int Status(bool supported, Func<bool> enabled)
        {
            // enabled is called only for supported commands, so a Can method never runs for a
            // feature that is switched off. Example for ShowCallers: SupportCallBrowser false
            // gives OLECMDERR_E_NOTSUPPORTED. True with CanShowCallBrowser false gives
            // OLECMDF_SUPPORTED alone, and both true give SUPPORTED | ENABLED.
            if (!supported)
                return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
            if (!enabled())
                return (int)OLECMDF.OLECMDF_SUPPORTED;
            return (int)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED);
        }

        public override bool HandlePreExec(ref Guid guidCmdGroup, uint nCmdId, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (guidCmdGroup == typeof(VSConstants.VSStd97CmdID).GUID)
            {
                switch ((VSConstants.VSStd97CmdID)nCmdId)
                {
                case VSConstants.VSStd97CmdID.GotoRef:
                    // Returning true marks the command as handled. An unsupported command breaks
                    // out of the switch and falls through to the base.
                    if (!SupportGotoReference)
                        break;
                    // Go to reference and find all references share one handler, so both end in
                    // the same find-symbol search.
                    BeginParseAtCaret(HandleFindReferencesResponse);
                    return true;
                case VSConstants.VSStd97CmdID.FindReferences:
                    if (!SupportFindAllReferences)
                        break;
                    BeginParseAtCaret(HandleFindReferencesResponse);
                    return true;
                case VSConstants.VSStd97CmdID.ShowCallers:
                case VSConstants.VSStd97CmdID.ShowCallees:
                    if (!SupportCallBrowser)
                        break;
                    // The mode is fixed here and captured by the lambda, because the handler runs
                    // only when the parse completes. ShowCallers gives CBM_CALLSTO and ShowCallees
                    // gives CBM_CALLSFROM.
                    __VSCALLBROWSERMODE mode = (VSConstants.VSStd97CmdID)nCmdId == VSConstants.VSStd97CmdID.ShowCallers ? __VSCALLBROWSERMODE.CBM_CALLSTO : __VSCALLBROWSERMODE.CBM_CALLSFROM;
                    BeginParseAtCaret(req => HandleCallBrowserResponse(req, mode));
                    return true;
                }
            }
            // Go to declaration, go to definition and every other command not handled above reach
            // the base.
            return base.HandlePreExec(ref guidCmdGroup, nCmdId, nCmdexecopt, pvaIn, pvaOut);
        }

        private void BeginParseAtCaret(ParseResultHandler handler)
        {
            int line, col;
            // If the caret position cannot be read, the command silently does nothing.
            if (ErrorHandler.Failed(TextView.GetCaretPos(out line, out col)))
                return;
            // Parses with ParseReason.Goto at the caret line and column and passes the token found
            // there. The handler receives the finished request, whose Line and Col the handlers
            // use.
            Source.BeginParse(line, col, Source.GetTokenInfo(line, col), ParseReason.Goto, TextView, handler);
        }

        /// <summary>
        /// Shows the references of the parsed scope in the find-symbol results through the library.
        /// </summary>
        protected virtual void HandleFindReferencesResponse(ParseRequest req)
        {
            // A scope of another type, or no references, ends the command without showing any
            // results.
            AntlrAuthoringScope scope = req.Scope as AntlrAuthoringScope;
            References references = scope == null ? null : scope.GetReferences(TextView, req.Line, req.Col);
            AntlrLanguageService language = LanguageService;
            if (references == null || language == null || language.LibraryManager == null)
                return;

            AntlrLibrary library = language.LibraryManager.Library;
            List<AntlrLibraryNode> nodes = new List<AntlrLibraryNode>();
            // Adds one node per reference, in the order the References object gives them. Each
            // location serves as both declaration and definition, so navigating to either goes to
            // the reference.
            for (int i = 0; i < references.GetCount(); i++)
            {
                CodeSpan location = references.GetLocation(i);
                LibraryReferenceNode node = new LibraryReferenceNode(language, null, location.FileName, location.Span.iStartLine)
                {
                    DisplayText = references.GetDisplayText(i),
                    Glyph = references.GetGlyph(i),
                    ValidReference = references.IsValidReference(i),
                    Location = new CodeElementLocation { DeclarationLocation = location, DefinitionLocation = location }
                };
                nodes.Add(node);
            }
            // The nodes are stored in the library before DoSearch starts the search.
            library.SetFindReferencesResults(nodes);

            IVsFindSymbol findSymbol = language.GetService(typeof(SVsObjectSearch)) as IVsFindSymbol;
            // Without the object search service the results are stored, but no search is started.
            if (findSymbol != null)
            {
                // The search name is the trimmed text of the whole caret line; for example "
                // expr : term ;" becomes "expr : term ;". dwCustom carries
                // AntlrLibrary.FindReferencesResults, and the options ask for a reference listing.
                findSymbol.DoSearch(new Guid(SymbolScopeGuids80.All), new VSOBSEARCHCRITERIA2
                {
                    dwCustom = AntlrLibrary.FindReferencesResults,
                    eSrchType = VSOBSEARCHTYPE.SO_ENTIREWORD,
                    grfOptions = (uint)_VSOBSEARCHOPTIONS2.VSOBSO_LISTREFERENCES,
                    szName = Source.GetText(req.Line, 0, req.Line, Source.GetLineLength(req.Line)).Trim()
                });
            }
        }

        protected virtual void HandleCallBrowserResponse(ParseRequest req, __VSCALLBROWSERMODE mode)
        {
            AntlrAuthoringScope scope = req.Scope as AntlrAuthoringScope;
            // Needs both navigation info for the caret and the call browser service; if either is
            // missing, the browser is left unchanged.
            IVsNavInfo navInfo = scope == null ? null : scope.GetNavInfo(TextView, req.Line, req.Col);
            IVsCallBrowser callBrowser = LanguageService == null ? null : LanguageService.GetService(typeof(SVsCallBrowser)) as IVsCallBrowser;
            if (navInfo != null && callBrowser != null)
                callBrowser.SetRootAtNavInfo((int)mode, navInfo);
        }
        #endregion
    }
}
