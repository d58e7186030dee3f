/*
 * Adapts an UnrealScript editor view to Visual Studio commands by overriding the ANTLR-based view
 * filter, resolving caret positions through the UcSource parse data and colorizer state. Goto
 * commands resolve the expression at the caret to a declaration, and when none is found inside C++
 * text they fall back to an object-browser symbol search for NativeType.identifier. Tab presses
 * can expand snippets or insert spaces instead of hard tabs, and typed characters trigger
 * post-edit work: experimental reformatting after ';' or '}', closing of block comments, and smart
 * indentation. Most handlers read the caret first, then the colorizer state at the start of that
 * line, which tells whether the line begins inside a block comment, defaultproperties, C++ text or
 * a struct. HandlePostExec lets the base filter process the keystroke before any reformatting or
 * re-indenting runs, so every edit works on text that already holds the typed character.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Antlr.VisualStudio.Package;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// View filter for one text view; the Source and LanguageService properties below narrow the
    /// base members to the UnrealScript types the rest of the class relies on.
    /// </summary>
    public class UcViewFilter : AntlrViewFilter
    {
        /// <summary>
        /// Shared indenter used by HandleSmartIndent for its default indent; GetStatementSpan
        /// builds its own separate SmartIndent instead of reusing this one.
        /// </summary>
        private readonly SmartIndent _smartIndent;

        public UcViewFilter(CodeWindowManager mgr, IVsTextView view)
            : base(mgr, view)
        {
            // The indenter compares keyword text with OrdinalIgnoreCase, so tokens such as "IF"
            // and "if" match the same rule.
            _smartIndent = new SmartIndent(this) { StringComparison = StringComparison.OrdinalIgnoreCase };
        }

        #region Support Properties

        /// <summary>
        /// These Support* overrides return true unconditionally, so the base filter offers every
        /// one of these editor features for UnrealScript views.
        /// </summary>
        public override bool SupportGotoDeclaration
        {
            get { return true; }
        }

        public override bool SupportGotoDefinition
        {
            get { return true; }
        }

        public override bool SupportCallBrowser
        {
            get { return true; }
        }

        public override bool SupportFindAllReferences
        {
            get { return true; }
        }

        public override bool SupportSnippetInsert
        {
            get { return true; }
        }

        public override bool SupportSnippetSurroundWith
        {
            get { return true; }
        }

        public override bool SupportEvaluateStatement
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Resolves the caret to a declaration: reads the caret, asks the source for the expression
        /// covering it, and evaluates that expression for a Goto. Returns null when the caret can't
        /// be read, no source exists, no expression covers the caret or evaluation yields nothing.
        /// </summary>
        private IDeclaration GetDeclarationAtCursor()
        {
            int line, col;

            if (ErrorHandler.Failed(TextView.GetCaretPos(out line, out col)))
                return null;

            UcSource source = Source;
            if (source == null)
                return null;

            var expression = source.GetExpression(line, col);
            if (expression != null)
            {
                // Evaluation may produce several candidate declarations; only the first is
                // returned, and an empty result gives null through FirstOrDefault.
                IEnumerable<IDeclaration> resolution = expression.Evaluate2(line, col, ParseReason.Goto);
                if (resolution != null)
                    return resolution.FirstOrDefault();
            }

            return null;
        }

        #region Command Status Methods

        /// <summary>
        /// Reports availability without checking the caret; HandleGoto performs the real lookup and
        /// shows a message box when nothing can be found.
        /// </summary>
        public override bool CanGotoDeclaration()
        {
            return true;
        }

        public override bool CanGotoDefinition()
        {
            return true;
        }

        /// <summary>
        /// Reformatting is offered only when the experimental general formatting option is on; a
        /// missing options object or missing General section counts as off.
        /// </summary>
        public override bool CanReformat()
        {
            var formatting = UnrealScriptLanguageProviderPackage.Instance.FormattingOptions;
            if (formatting == null || formatting.General == null || !formatting.General.Experimental)
                return false;

            return base.CanReformat();
        }

        public override bool CanShowCallBrowser()
        {
            return true;
        }

        public override bool CanFindAllReferences()
        {
            return true;
        }

        /// <summary>
        /// Returns the text span the base filter should treat as the word or expression at a
        /// position, or null when the kind is unsupported or nothing suitable lies there.
        /// </summary>
        public override TextSpan? GetWordExtent(int line, int col, WordExtentKind kind, WordExtentLocation location)
        {
            switch (kind)
            {
            case WordExtentKind.Expression:
                UcSource source = Source;
                if (source != null)
                {
                    // The lookup uses the column one past col, so a request at column 4 asks the
                    // source for the expression covering column 5.
                    var expression = source.GetExpression(line, col + 1);
                    if (expression != null)
                        return expression.Span;
                }

                break;

            case WordExtentKind.Declaration:
                // For declarations only a single identifier token counts; keywords, literals and
                // punctuation at the position give null.
                var info = new TokenInfoWalker(Source, line, col);
                if (info.IsValid)
                {
                    switch (info.Current.Token)
                    {
                    // The lexer has one identifier token; there is no second kind to test.
                    case UcColorableLexer.IDENTIFIER:
                        return info.CurrentSpan;
                    }
                }

                break;
            }

            return null;
        }

        #endregion

        #region Command Handlers

        /// <summary>
        /// Navigates to the declaration under the caret; for the ConfigTarget command it first
        /// insists that the declaration is a config variable. When nothing resolves, it tries a C++
        /// text fallback that searches the object browser for NativeType.identifier, and otherwise
        /// reports that the cursor is not on a symbol.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public override void HandleGoto(VSConstants.VSStd97CmdID cmd)
        {
            var declaration = GetDeclarationAtCursor();
            if (declaration != null)
            {
                // ConfigTarget is a package command id that HandlePreExec casts into VSStd97CmdID
                // before calling here, so it is compared back as an integer.
                if ((int)cmd == (int)UcOleCommand.ConfigTarget)
                {
                    UcVar var = declaration as UcVar;
                    // Both a declaration that is not a UcVar and a variable whose cached data is
                    // not marked config end the command with an error box, without navigating.
                    if (var == null || !var.CachedVar.IsConfig)
                    {
                        VSServices.UIShell.ShowMessageBox("Cannot navigate to configuration. The cursor is not on a config var.", null, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }

                // Every other resolved declaration, including a config variable under
                // ConfigTarget, is handed to the base Goto handling.
                base.HandleGoto(cmd);
                return;
            }

            int line, col;
            if (ErrorHandler.Failed(TextView.GetCaretPos(out line, out col)))
                return;

            UcSource source = Source;

            // The colorizer state at the start of the caret line tells whether that line begins
            // inside a C++ text block; only then is the native-symbol fallback attempted.
            int state;
            if (ErrorHandler.Succeeded(Source.ColorState.GetColorStateAtStartOfLine(line, out state)))
            {
                UcColorizerScanner.ScannerState scannerState = new UcColorizerScanner.ScannerState { State = state };
                if (scannerState.InCppText)
                {
                    // Only an identifier token at the caret inside C++ text is looked up; any
                    // other token falls through to the error message.
                    TokenInfo info = Source.GetTokenInfo(line, col);
                    if (info.Type == TokenType.Identifier)
                    {
                        var dte2 = VSServices.DTE2;
                        if (dte2 == null)
                            return;

                        // The enclosing type's native name becomes the prefix of the symbol
                        // searched for.
                        UcType type = source.GetContext2(line, col) as UcType;
                        string nativeType = type.NativeTypeName;

                        // TokenInfo.EndIndex is inclusive while GetText takes an exclusive end,
                        // hence the +1; a native type named UFoo and the identifier Bar give the
                        // symbol name UFoo.Bar.
                        string symbolName = string.Format(
                            "{0}.{1}",
                            nativeType,
                            Source.GetText(line, info.StartIndex, line, info.EndIndex + 1));

                        uint position;
                        // FindSymbol reports the matching list and the item's position in it; a
                        // null list means no match, and control reaches the error message.
                        IVsObjectList2 objectList = UcAuthoringScope.FindSymbol(dte2, symbolName, out position);
                        if (objectList != null)
                        {
                            // Bring the source into view
                            objectList.GoToSource(position, VSOBJGOTOSRCTYPE.GS_DEFINITION);
                            return;
                        }
                    }
                }
            }

            // Reached when no declaration resolved and the C++ text fallback did not navigate, or
            // when the caret or color state could not be read.
            string message = "Cannot navigate to definition. The cursor is not on a symbol.";
            VSServices.UIShell.ShowMessageBox(message, null, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Synchronizes Class View with the caret by building a path of symbol description nodes
        /// from the library package down to the class and member, then asking the navigation tool
        /// to select it.
        /// </summary>
        public void HandleSyncClassView()
        {
            var source = Source;

            int line, col;
            if (ErrorHandler.Failed(TextView.GetCaretPos(out line, out col)))
                return;

            IDeclaration context = source.GetContext2(line, col);
            if (context != null)
            {
                IVsNavigationTool navigationTool = VSServices.ClassView;
                UcMember member = context as UcMember;
                // A member's class is its Parent; when the context is a type itself, that type is
                // used and no member node is added.
                UcType node = member != null ? member.Parent : context as UcType;
                Guid libraryGuid = UcConstants.UnrealScriptLibraryGuid;

                // Node order goes from outermost to innermost: for a caret inside member M of
                // class C the path is the library package, then C, then M's InsertText.
                List<SYMBOL_DESCRIPTION_NODE> nodes = new List<SYMBOL_DESCRIPTION_NODE>();
                nodes.Add(new SYMBOL_DESCRIPTION_NODE { pszName = "UnrealScript Library", dwType = (uint)_LIB_LISTTYPE.LLT_PACKAGE });
                if (node != null)
                    nodes.Add(new SYMBOL_DESCRIPTION_NODE { pszName = node.Name, dwType = (uint)_LIB_LISTTYPE.LLT_CLASSES });
                if (member != null)
                    nodes.Add(new SYMBOL_DESCRIPTION_NODE { pszName = member.InsertText, dwType = (uint)_LIB_LISTTYPE.LLT_MEMBERS });

                // The count passed must match the array length, so both come from the same list.
                navigationTool.NavigateToSymbol(ref libraryGuid, nodes.ToArray(), (uint)nodes.Count);
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Narrows the base source; the cast throws if the view was opened on a source of another
        /// type.
        /// </summary>
        public UcSource Source
        {
            get { return (UcSource)base.Source; }
        }

        /// <summary>
        /// Hides the base property with a typed version so preferences and UnrealScript-specific
        /// members can be reached without casts.
        /// </summary>
        public new UcLanguageService LanguageService
        {
            get { return (UcLanguageService)base.LanguageService; }
        }

        #endregion

        /// <summary>
        /// Enables the Sync Class View and ConfigTarget commands unconditionally for this view;
        /// every other command status comes from the base filter.
        /// </summary>
        protected override int QueryCommandStatus(ref Guid guidCmdGroup, uint nCmdId)
        {
            if (guidCmdGroup == VsMenus.guidStandardCommandSet97)
            {
                switch (nCmdId)
                {
                case (uint)VSConstants.VSStd97CmdID.SyncClassView:
                    // Always enabled when there is an open buffer.
                    return (int)(OLECMDF.OLECMDF_ENABLED | OLECMDF.OLECMDF_SUPPORTED);
                }
            }
            else if (guidCmdGroup == GuidList.guidUnrealScriptLanguageProviderCmdSet)
            {
                switch (nCmdId)
                {
                case (int)UcOleCommand.ConfigTarget:
                    // Always enabled when there is an open buffer.
                    return (int)(OLECMDF.OLECMDF_ENABLED | OLECMDF.OLECMDF_SUPPORTED);
                }
            }

            return base.QueryCommandStatus(ref guidCmdGroup, nCmdId);
        }

        /// <summary>
        /// Intercepts commands before the editor runs them; returning true marks the command as
        /// handled here, while falling through lets the base filter decide.
        /// </summary>
        public override bool HandlePreExec(ref Guid guidCmdGroup, uint nCmdId, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            if (guidCmdGroup == VsMenus.guidStandardCommandSet97)
            {
                VSConstants.VSStd97CmdID cmd = (VSConstants.VSStd97CmdID)nCmdId;
                switch (cmd)
                {
                case VSConstants.VSStd97CmdID.SyncClassView:
                    HandleSyncClassView();
                    return true;
                }
            }
            else if (guidCmdGroup == typeof(VSConstants.VSStd2KCmdID).GUID)
            {
                switch ((VSConstants.VSStd2KCmdID)nCmdId)
                {
                // Tab is intercepted only when no completion session is active, nothing is
                // selected and the caret lies within the line's length.
                case VSConstants.VSStd2KCmdID.TAB:
                    // Check for expansions
                    if (!Source.IsCompletorActive && TextSpanHelper.IsEmpty(TextView.GetSelectionSpan()))
                    {
                        int line, col;
                        if (ErrorHandler.Succeeded(TextView.GetCaretPos(out line, out col)) && Source.GetLineLength(line) >= col)
                        {
                            ExpansionProvider expansion = Source.GetExpansionProvider();
                            // Snippet expansion is skipped while a snippet is already being
                            // edited, so Tab can move between its fields.
                            if (expansion != null && !expansion.InTemplateEditingMode)
                            {
                                TokenInfoWalker info = new TokenInfoWalker(Source, line, col);
                                if (info.Current != null && !string.IsNullOrEmpty(info.CurrentText))
                                {
                                    TokenColor color = info.Current.Color;
                                    // Only keyword or identifier tokens are tried as snippet
                                    // shortcuts; S_OK inserts the snippet over the token, S_FALSE
                                    // returns false so the tab-to-spaces step is skipped, and
                                    // other results continue to it.
                                    if (color == TokenColor.Keyword || color == TokenColor.Identifier)
                                    {
                                        string expansionPath;
                                        string title;
                                        switch (expansion.FindExpansionByShortcut(TextView, info.CurrentText, info.CurrentSpan, true, out expansionPath, out title))
                                        {
                                        case VSConstants.S_OK:
                                            return expansion.InsertNamedExpansion(TextView, expansionPath, title, info.CurrentSpan, false);

                                        case VSConstants.S_FALSE:
                                            return false;
                                        }
                                    }
                                }
                            }

                            // Hard-tab avoidance applies only when tabs are being inserted and the
                            // package's AvoidHardTabsWithinText option is on.
                            if (LanguageService.Preferences.InsertTabs && UnrealScriptLanguageProviderPackage.Instance.AdvancedOptions.AvoidHardTabsWithinText)
                            {
                                // Only a caret past the first non-whitespace character is handled
                                // here; in the leading indentation the normal Tab behavior is
                                // kept.
                                if (Source.ScanToNonWhitespaceChar(line) < col)
                                {
                                    int indentSize = LanguageService.Preferences.TabSize;
                                    int visibleColumns = Source.ColumnToVisiblePosition(line, col);
                                    // Pads to the next tab stop: with tab size 4 and visible
                                    // column 6 the stop is (6/4+1)*4 = 8, so 2 spaces are
                                    // inserted; at column 8 the stop is 12 and 4 spaces are
                                    // inserted.
                                    int fullIndentSize = (visibleColumns / indentSize + 1) * indentSize;

                                    // The compound action groups the insertion into a single undo
                                    // unit named TabToSpaces.
                                    using (new CompoundViewAction(TextView, "TabToSpaces"))
                                    {
                                        var tabsAsSpaces = new string(' ', fullIndentSize - visibleColumns);
                                        // If the insertion fails, the command is not marked
                                        // handled and falls through to the base filter.
                                        if (ErrorHandler.Succeeded(TextView.ReplaceTextOnLine(line, col, 0, tabsAsSpaces, fullIndentSize - visibleColumns)))
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    break;
                }
            }
            else if (guidCmdGroup == GuidList.guidUnrealScriptLanguageProviderCmdSet)
            {
                switch (nCmdId)
                {
                case (int)UcOleCommand.ConfigTarget:
                    // Routes the package's ConfigTarget command through HandleGoto by casting its
                    // id, and marks it handled even when navigation shows an error.
                    HandleGoto((VSConstants.VSStd97CmdID)(int)nCmdId);
                    return true;
                }
            }

            return base.HandlePreExec(ref guidCmdGroup, nCmdId, nCmdexecopt, pvaIn, pvaOut);
        }

        /// <summary>
        /// Runs after a command has executed; the base call comes first so the typed character is
        /// already in the buffer before any reformat or re-indent.
        /// </summary>
        public override void HandlePostExec(ref Guid guidCmdGroup, uint nCmdId, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut, bool bufferWasChanged)
        {
            base.HandlePostExec(ref guidCmdGroup, nCmdId, nCmdexecopt, pvaIn, pvaOut, bufferWasChanged);

            if (guidCmdGroup == typeof(VSConstants.VSStd2KCmdID).GUID)
            {
                switch ((VSConstants.VSStd2KCmdID)nCmdId)
                {
                case VSConstants.VSStd2KCmdID.TYPECHAR:
                    if (pvaIn != IntPtr.Zero)
                    {
                        // For TYPECHAR the typed character arrives as a VARIANT behind pvaIn,
                        // which is checked for zero first.
                        char typedChar = Variant.ToVariant(pvaIn).ToChar();
                        var generalOptions = UnrealScriptLanguageProviderPackage.Instance.FormattingOptions.General;

                        bool reformatText = false;
                        // A ';' reformats the statement just finished and a '}' reformats the
                        // block it closes, each only with the experimental option and its own
                        // auto-format switch on.
                        if (generalOptions.Experimental && typedChar == ';' && UnrealScriptLanguageProviderPackage.Instance.FormattingOptions.General.AutoFormatOnSemi)
                        {
                            // GetStatementSpan returns an empty span when the statement does not
                            // qualify, and ReformatSpan then does nothing.
                            TextSpan statementSpan = GetStatementSpan();
                            ReformatSpan(statementSpan);

                            reformatText = true;
                        }
                        else if (generalOptions.Experimental && typedChar == '}' && UnrealScriptLanguageProviderPackage.Instance.FormattingOptions.General.AutoFormatOnCloseBrace)
                        {
                            TextSpan blockSpan = GetBlockSpan();
                            ReformatSpan(blockSpan);

                            reformatText = true;
                        }

                        // Keystroke-driven indentation happens only when the editor's indent style
                        // is Smart.
                        if (LanguageService.Preferences.IndentStyle == IndentingStyle.Smart)
                        {
                            if (!reformatText || generalOptions.Experimental)
                            {
                                // check for auto-closing block comments
                                if (typedChar == '/')
                                {
                                    // Typing '/' only tries to close a block comment and then
                                    // returns, so no other indentation runs for that keystroke.
                                    TryCloseBlockComment();
                                    return;
                                }

                                // if the user just typed the beginning or end of a statement block,
                                // indent or unindent appropriately if the current line is not a comment.
                                if (typedChar == '{' || typedChar == '}')
                                {
                                    int line, col;
                                    if (ErrorHandler.Succeeded(TextView.GetCaretPos(out line, out col)))
                                    {
                                        // Indentation is adjusted only when the brace is the first
                                        // non-blank character of the line, so a brace typed after
                                        // code leaves the line alone.
                                        string content = Source.GetLine(line).Trim();
                                        if (content[0] == '{' || content[0] == '}')
                                        {
                                            int state;
                                            if (ErrorHandler.Succeeded(Source.ColorState.GetColorStateAtStartOfLine(line, out state)))
                                            {
                                                UcColorizerScanner.ScannerState scannerState = new UcColorizerScanner.ScannerState(state);
                                                // Lines that begin inside a block comment or the
                                                // defaultproperties section are not re-indented on
                                                // brace keystrokes.
                                                if (!scannerState.InBlockComment && !scannerState.InDefaultProperties)
                                                {
                                                    HandleSmartIndent();
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (typedChar == ':')
                                {
                                    // if the user just typed the end of a case statement or labeled line,
                                    // indent or unindent the new line appropriately
                                    int line, col;
                                    int state;
                                    // The pattern matches a trimmed line that starts with the word
                                    // case, or with an identifier directly followed by a colon,
                                    // such as "case 3:" or "Begin:", and only such lines are
                                    // re-indented.
                                    if (ErrorHandler.Succeeded(TextView.GetCaretPos(out line, out col))
                                        && Regex.IsMatch(Source.GetLine(line).Trim(), "^(?:case\\b|[\\p{L}_][\\w]*\\s*:)")
                                        && ErrorHandler.Succeeded(Source.ColorState.GetColorStateAtStartOfLine(line, out state)))
                                    {
                                        UcColorizerScanner.ScannerState scannerState = new UcColorizerScanner.ScannerState(state);
                                        if (!scannerState.InBlockComment && !scannerState.InDefaultProperties)
                                        {
                                            HandleSmartIndent();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Finds the span of the statement just ended by ';' for reformatting, or an empty span
        /// when the caret is not at the end of its line, when the following line's color state
        /// can't be read, or when the line starts inside parentheses.
        /// </summary>
        private TextSpan GetStatementSpan()
        {
            int currentLine;
            int currentColumn;
            if (ErrorHandler.Failed(TextView.GetCaretPos(out currentLine, out currentColumn)))
                return new TextSpan();

            if (Source.GetLineLength(currentLine) != currentColumn)
                return new TextSpan();

            // Despite its name, braceLevel comes from the parenthesis tracker, so a ';' inside an
            // unclosed parenthesis, such as a for header, gives no span.
            int braceLevel = Source.ParenthesisLevelTracker.GetBraceLevelAtStartOfLine(currentLine);
            UcColorizerScanner.ScannerState lineState;
            if (!GetScannerStateAtStartOfLine(currentLine + 1, out lineState) || braceLevel > 0)
                return new TextSpan();

            return GetStatementSpan(currentLine, currentColumn);
        }

        /// <summary>
        /// Walks backward from the start of Line to the nearest block start, block end, statement
        /// end or case label, then forward to the first token of the current statement; the span
        /// runs from that token to (Line, column).
        /// </summary>
        private TextSpan GetStatementSpan(int Line, int column)
        {
            StringComparison comparison = StringComparison.InvariantCultureIgnoreCase;

            SmartIndent indenter = new SmartIndent(this);
            var blockEnd = indenter.BlockEnd;
            var blockStart = indenter.BlockStart;
            var statementEnd = indenter.StatementEnd;

            TokenInfoWalker walker = new TokenInfoWalker(Source, Line, null);
            if (!walker.MovePrevious())
                return new TextSpan();

            // Lines holding a code label are collected here so that a boundary just before a label
            // does not end the search and the forward walk skips those lines.
            List<int> ignoreLines = null;
            string[] search = blockStart.Concat(blockEnd).Concat(statementEnd).ToArray();
            // The predicate accepts a token that matches one of the SmartIndent boundary keywords
            // or a case label, unless the token that follows it lies on a recorded label line.
            if (SmartIndent.WalkToPrevious(walker, w =>
                {
                    if (w.CurrentText == null)
                        return false;

                    if (search.Any(item => w.CurrentText.Equals(item, comparison)))
                    {
                        if (ignoreLines == null || !ignoreLines.Contains(w.Next.Line))
                        {
                            return true;
                        }
                    }

                    if (w.CurrentText == ":")
                    {
                        switch (indenter.GetCodeLabelType(w))
                        {
                        case SmartIndent.CodeLabelType.Case:
                            if (ignoreLines == null || !ignoreLines.Contains(w.Next.Line))
                                return true;
                            else
                                break;

                        case SmartIndent.CodeLabelType.Label:
                            if (ignoreLines == null)
                                ignoreLines = new List<int>();
                            // A plain code label is never a boundary; its line is remembered and
                            // the backward search carries on.
                            ignoreLines.Add(w.Line);
                            return false;

                        default:
                            return false;
                        }
                    }

                    return false;
                }))
            {
                // The empty do-while below advances at least one token past the boundary and keeps
                // going while the walker sits on a label line.
                int foundLine = walker.Line;

                // find first token that's not located on an ignored line
                do
                {
                    // keep going until we find an interesting token,
                    // then move it forward until the token isn't on an ignored line
                } while (walker.MoveNext() && ignoreLines != null && ignoreLines.Contains(walker.Line));

                // The start is adjusted only when the first statement token lies on a line before
                // Line; otherwise the span starts wherever the walker stopped.
                if (walker.IsValid && walker.Line < Line)
                {
                    foundLine = walker.Line;
                    if (!indenter.StatementClosed)
                    {
                        // handle keywords with optional statements (especially for, while, and if)
                        int parenthesisLevel = 0;

                        // With comparison set to InvariantCultureIgnoreCase, the lowercase branch
                        // is not taken and the text is used as written, so these cases match only
                        // lowercase keywords.
                        switch (walker.CurrentText == null ? string.Empty : (comparison == StringComparison.OrdinalIgnoreCase ? walker.CurrentText.ToLowerInvariant() : walker.CurrentText))
                        {
                        case "while":
                        case "for":
                        case "if":
                            // make sure the statement doesn't end at the end of the line
                            if (walker.MoveNext() && walker.Line < Line)
                            {
                                // Counting starts at 1 on the token after the keyword; for "if
                                // (a(b)) x" the count goes 1, 2 on the inner '(', back to 1 and
                                // then 0 on the two ')', and the loop stops on x.
                                parenthesisLevel = 1;
                                while (walker.MoveNext() && walker.Line < Line)
                                {
                                    if (walker.CurrentText == ")")
                                    {
                                        parenthesisLevel--;
                                        continue;
                                    }

                                    if (parenthesisLevel == 0)
                                        break;

                                    if (walker.CurrentText == "(")
                                        parenthesisLevel++;
                                }
                            }

                            // If the walker ends before Line, the statement start moves to the
                            // token after the condition, so only the controlled statement is
                            // reformatted.
                            if (walker.Line < Line)
                            {
                                // the first token after the closing ')' may be on a following line
                                foundLine = walker.Line;
                            }

                            break;

                        // For do and else the start moves to the next token when that token is on
                        // an earlier line than Line.
                        case "do":
                        case "else":
                            // make sure the statement doesn't end on the same line
                            if (walker.MoveNext() && walker.Line < Line)
                                foundLine = walker.Line;

                            break;
                        }
                    }
                }

                // The span begins at the walker's current token and is stretched to end at the
                // caret position passed in.
                TextSpan span = walker.CurrentSpan;
                span.iEndLine = Line;
                span.iEndIndex = column;
                return span;
            }

            return new TextSpan();
        }

        /// <summary>
        /// Finds the span of the block closed by the '}' just typed: the matching '{' is located,
        /// then the scan continues backward over a parenthesized header to a likely starting
        /// keyword or literal.
        /// </summary>
        private TextSpan GetBlockSpan()
        {
            int currentLine;
            int currentColumn;
            if (ErrorHandler.Failed(TextView.GetCaretPos(out currentLine, out currentColumn)))
                return new TextSpan();

            TokenInfoWalker walker = new TokenInfoWalker(Source, currentLine, currentColumn);
            // When no token ends exactly at the caret, the walker steps back one token to reach
            // the brace just typed.
            if (!walker.IsValid || walker.CurrentSpan.iEndLine != currentLine || walker.CurrentSpan.iEndIndex != currentColumn)
            {
                if (!walker.MovePrevious())
                    return new TextSpan();
            }

            if (walker.Current.Token != UcColorableLexer.RBRACE)
                return new TextSpan();

            // get region of the block in which the brace resides
            TextSpan initialCloseBraceSpan = walker.CurrentSpan;

            // A brace whose brace level is zero or less is not inside any block, so no span is
            // produced.
            if (Source.BraceLevelTracker.GetBraceLevelAtPosition(initialCloseBraceSpan.iStartLine, initialCloseBraceSpan.iStartIndex) <= 0)
                return new TextSpan();

            TextSpan lastCloseBraceSpan = walker.CurrentSpan;
            // If no matching '{' is found before the start of the buffer, the block can't be
            // delimited and an empty span is returned.
            if (!MoveToOpeningBrace(walker))
                return new TextSpan();

            TextSpan blockStartSpan = walker.CurrentSpan;

            // Walking backward, ')' opens a nesting level and '(' closes one; for "if (x) {" the
            // scan passes ')' to level 1, x, '(' back to 0, and stops on if, which becomes the
            // start.
            int parenthesisLevel = 0;
            bool done;
            do
            {
                if (!walker.MovePrevious())
                    break;

                done = false;

                switch (walker.Current.Token)
                {
                    // found the beginning of the block
                case UcColorableLexer.LBRACE:
                // A '}', ';' or unmatched '(' also stops the scan, leaving the block start at the
                // opening brace itself.
                case UcColorableLexer.RBRACE:
                case UcColorableLexer.SEMI:
                    done = true;
                    break;

                case UcColorableLexer.RPAREN:
                    parenthesisLevel++;
                    break;

                case UcColorableLexer.LPAREN:
                    if (parenthesisLevel > 0)
                    {
                        parenthesisLevel--;
                    }
                    else
                    {
                        // found the beginning of the block
                        done = true;
                    }

                    break;

                // This lexer has no token of its own for break, vector, rotator or a static const
                // array, so those do not start a block line here.
                case UcColorableLexer.UK_IF:
                case UcColorableLexer.UK_FOR:
                case UcColorableLexer.UK_ELSE:
                case UcColorableLexer.UK_DO:
                case UcColorableLexer.UK_CASE:
                case UcColorableLexer.UK_RETURN:
                case UcColorableLexer.UK_BYTE:
                case UcColorableLexer.UK_INT:
                case UcColorableLexer.UK_FLOAT:
                case UcColorableLexer.UK_ENUM:
                case UcColorableLexer.UK_STRING:
                case UcColorableLexer.UK_STRUCT:
                case UcColorableLexer.UK_REPLICATION:
                case UcColorableLexer.INTEGER:
                case UcColorableLexer.STRING:
                case UcColorableLexer.REAL:
                    // Keywords and literals inside parentheses are skipped, so only one at level 0
                    // can become the start of the block line.
                    if (parenthesisLevel == 0)
                    {
                        done = true;

                        // most likely start of block line
                        blockStartSpan = walker.CurrentSpan;
                    }

                    break;
                }
            } while (!done);

            // The resulting span covers everything from the chosen start token through the closing
            // brace.
            return TextSpanHelper.Merge(blockStartSpan, lastCloseBraceSpan);
        }

        /// <summary>
        /// Reformats a span through the source's formatter, collecting the edits in an EditArray
        /// and applying them together; empty or reversed spans are ignored.
        /// </summary>
        private void ReformatSpan(TextSpan span)
        {
            if (!TextSpanHelper.IsPositive(span))
                return;

            using (EditArray mgr = new EditArray(Source, TextView, true, "Format Span"))
            {
                Source.ReformatSpan(mgr, span);
                mgr.ApplyEdits();
            }
        }

        /// <summary>
        /// Moves the walker backward to the '{' that matches the brace it started from, calling
        /// itself on each nested '}'; for "{ a { b } c }" from the last brace, the inner pair is
        /// skipped and the walker stops on the first '{'.
        /// </summary>
        private static bool MoveToOpeningBrace(TokenInfoWalker walker)
        {
            while (walker.MovePrevious())
            {
                switch (walker.Current.Token)
                {
                case UcColorableLexer.LBRACE:
                    return true;

                case UcColorableLexer.RBRACE:
                    if (!MoveToOpeningBrace(walker))
                        return false;

                    break;
                }
            }

            // Reaching the start of the buffer without a match returns false, and each enclosing
            // recursive call then returns false as well.
            return false;
        }

        private void TryCloseBlockComment()
        {
            // make sure there isn't a selection
            if (!TextSpanHelper.IsEmpty(TextView.GetSelectionSpan()))
                return;

            int line, col;
            if (ErrorHandler.Failed(TextView.GetCaretPos(out line, out col)))
                return;

            // make sure that the text on this line is "* /"
            string content = Source.GetLine(line);
            if (content == null || content.Length != col)
                return;

            if (!content.TrimStart().Equals("* /"))
                return;

            UcColorizerScanner.ScannerState scannerState;
            if (!GetScannerStateAtStartOfLine(line, out scannerState) || !scannerState.InBlockComment)
                return;

            using (new CompoundViewAction(TextView, "CloseBlockComment"))
            {
                // remove the space between the * and the /
                TextView.ReplaceTextOnLine(line, col - 2, 2, "/", 1);
            }
        }

        /// <summary>
        /// Converts the colorizer's integer state at the start of a line into a ScannerState; on
        /// failure it returns false with a default state.
        /// </summary>
        internal bool GetScannerStateAtStartOfLine(int line, out UcColorizerScanner.ScannerState scannerState)
        {
            int state;
            if (ErrorHandler.Failed(Source.ColorState.GetColorStateAtStartOfLine(line, out state)))
            {
                scannerState = new UcColorizerScanner.ScannerState();
                return false;
            }

            scannerState = new UcColorizerScanner.ScannerState(state);
            return true;
        }

        private string GetNonEmptyLineAtOrBefore(int startLine, out int foundLine)
        {
            int lines = Source.GetLineCount();
            if (startLine >= lines)
                startLine = lines - 1;

            foundLine = startLine;
            while (foundLine >= 0)
            {
                string value = Source.GetLine(foundLine);
                if (value.Trim().Length > 0)
                    return value;

                foundLine--;
            }

            foundLine = -1;
            return null;
        }

        /// <summary>
        /// Sets the indentation of the caret line: comment lines copy the previous line's comment
        /// prefix, defaultproperties lines use object level plus brace depth, and a line after a
        /// top-level ')' gets a fixed indent. Every other line gets the shared indenter's result;
        /// whitespace-only lines are cleared and the caret is placed at the indent column.
        /// </summary>
        public override bool HandleSmartIndent()
        {
            int line;
            int col;
            if (ErrorHandler.Failed(TextView.GetCaretPos(out line, out col)))
                return false;

            UcColorizerScanner.ScannerState lineState;
            if (!GetScannerStateAtStartOfLine(line, out lineState))
                return false;

            // get the nesting level
            int braceDepth = Source.BraceLevelTracker.GetBraceLevelAtStartOfLine(line);
            int parenthesisDepth = Source.ParenthesisLevelTracker.GetBraceLevelAtStartOfLine(line);

            string previousLine = line > 0 ? Source.GetLine(line - 1) : null;
            string content = Source.GetLine(line);
            string previousContent = previousLine != null ? previousLine.Trim() : string.Empty;
            string currentContent = content.Trim();

            int lastNonEmptyLine;
            GetNonEmptyLineAtOrBefore(line, out lastNonEmptyLine);

            bool inBlockComment = lineState.InBlockComment;

            // This flag is true only when both the previous and current trimmed lines have text;
            // together with a previous line starting with "//" it continues a line comment.
            bool inLineCommentOnly = previousContent.Length > 0 && currentContent.Length > 0;
            bool inComment = previousContent.StartsWith("//");
            bool inDefaultProperties = lineState.InDefaultProperties;

            string indent;

            if (inBlockComment || (inLineCommentOnly && inComment))
            {
                // update all lines
                indent = string.Empty;

                // get the indent level for the current line
                if (inBlockComment)
                {
                    if (previousContent.StartsWith("/*"))
                    {
                        // opening block comment
                        indent = Regex.Match(previousLine, "\\s*/\\**\\s*").Value;

                        // remove * from the opening comment block indentation
                        if (previousContent.StartsWith("/**"))
                            indent = indent.Replace("/**", " * ");
                        else
                            indent = indent.Replace('/', ' ');
                    }
                    else
                    {
                        // Inside a comment body the prefix is leading whitespace plus an optional
                        // '*' and its spaces, so "   * text" yields "   * ".
                        indent = Regex.Match(previousLine, "\\s*(\\*\\s*)?").Value;
                    }

                    // A bare '*' prefix gets a trailing space, so typed text does not touch the
                    // star.
                    if (indent.EndsWith("*"))
                        indent += " ";
                }
                else
                {
                    // A line comment continues with the previous line's whitespace and "//" plus
                    // spacing, so "  // note" yields "  // ".
                    indent = Regex.Match(previousLine, "\\s*//\\s*").Value;
                }

                // The unanchored pattern still matches at position 0, giving the length of the
                // leading whitespace; the line is rewritten only when that whitespace differs from
                // the computed prefix.
                int currentIndent = Regex.Match(content, "\\s*").Length;
                if (content.Substring(0, currentIndent) != indent)
                {
                    using (new CompoundViewAction(TextView, "AutoIndent"))
                    {
                        TextView.ReplaceTextOnLine(line, 0, currentIndent, indent, indent.Length);
                        TextView.SetCaretPos(line, indent.Length);
                    }
                }

                return true;
            }

            string newIndent = null;

            if (inDefaultProperties)
            {
                // Example: object level 1 and brace depth 1 give 2 units, that is 8 spaces with
                // tab size 4 or 2 tabs; at object level 0 a line starting with a brace at depth 1
                // gets 0 units.
                int namedObjectLevel = lineState.NamedObjectLevel;
                int relativeIndent = namedObjectLevel + braceDepth;
                if (namedObjectLevel == 0 && !string.IsNullOrEmpty(currentContent))
                {
                    if (currentContent[0] == '{' || currentContent[0] == '}')
                        relativeIndent = braceDepth - 1;
                }

                if (relativeIndent == 0)
                {
                    newIndent = string.Empty;
                }
                else
                {
                    char indentChar = LanguageService.Preferences.InsertTabs ? '\t' : ' ';
                    int indentSize = LanguageService.Preferences.InsertTabs ? 1 : LanguageService.Preferences.TabSize;
                    newIndent = new string(
                        indentChar,
                        relativeIndent * indentSize);
                }
            }

            // avoid indenting anything if we're already given an indent value
            if (newIndent == null)
            {
                // if we're inside of parentheses, don't do any special handling
                if (parenthesisDepth == 0)
                {
                    // At top level, or directly inside a struct, a line whose preceding token is
                    // ')' gets no indent at depth 0 and one indent unit at depth 1, bypassing the
                    // general indenter.
                    if (braceDepth == 0 || (braceDepth == 1 && lineState.InStructDeclaration))
                    {
                        // check if the current line starts a new parenthesized block
                        TokenInfoWalker walker = new TokenInfoWalker(Source, line, 0);
                        if (walker.MovePrevious() && walker.CurrentText == ")")
                        {
                            if (braceDepth == 0)
                                newIndent = string.Empty;
                            else if (LanguageService.Preferences.InsertTabs)
                                newIndent = "\t";
                            else
                                newIndent = new string(' ', LanguageService.Preferences.IndentSize);
                        }
                    }
                }
            }

            // default handling
            if (newIndent == null)
            {
                newIndent = _smartIndent.GetIndent();
            }

            // A whitespace-only line has its whitespace removed, and the caret is then placed at
            // the column the new indent would reach.
            if (string.IsNullOrEmpty(currentContent))
            {
                // always update whitespace-only lines
                if (!string.IsNullOrEmpty(content))
                {
                    string newContent = string.Empty;
                    int currentIndent = content.Length;
                    if (content != newContent)
                    {
                        using (new CompoundViewAction(TextView, "AutoIndent"))
                        {
                            TextView.ReplaceTextOnLine(line, 0, currentIndent, newContent, newContent.Length);
                        }
                    }
                }

                // move the caret to the end of the new indent range
                int newColumn = 0;
                // Tabs advance to the next multiple of IndentSize; with size 4 the indent "\t  "
                // puts the caret at 4, then 5, then 6.
                int tabSize = LanguageService.Preferences.IndentSize;
                foreach (char ch in newIndent)
                {
                    if (ch == '\t')
                        newColumn = tabSize * ((newColumn + tabSize) / tabSize);
                    else
                        newColumn++;
                }

                TextView.SetCaretPos(line, newColumn);
                return true;
            }
            else
            {
                // the current line has content
                string newContent = newIndent;
                // For a line with text only the leading whitespace is replaced; with an old indent
                // of 8, a new indent of 4 and the caret at 10 the caret moves to 6, while a caret
                // inside the old indent goes to 4.
                int currentIndent = Regex.Match(content, "^\\s*").Length;
                if (content.Substring(0, currentIndent) != newContent)
                {
                    using (new CompoundViewAction(TextView, "AutoIndent"))
                    {
                        TextView.ReplaceTextOnLine(line, 0, currentIndent, newContent, newContent.Length);

                        int newColumn = newContent.Length;
                        if (col > currentIndent)
                            newColumn = col - currentIndent + newContent.Length;

                        TextView.SetCaretPos(line, newColumn);
                    }
                }

                return true;
            }
        }
    }
}
