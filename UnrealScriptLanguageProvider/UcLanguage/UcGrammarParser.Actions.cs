/*
 * Parser actions for an UnrealScript grammar. They split a flat list of modifier trees into
 * modifiers, a name and a type or return type, and replace some identifier modifiers with AST
 * nodes. They build doc-comment nodes from a DocCommentTokenStream and report problems to
 * ErrorHandler as warnings or hints. Function signatures become text with a visibility glyph for
 * the member list, and call names and parameter-list delimiters go to the request sink. Parse
 * either scans tokens up to the caret for the sink, or runs program(), updates UcCache and
 * rebuilds the source's span lists from the cached scopes, then drops errors according to the
 * general options page.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Antlr.Runtime;
    using Antlr.Runtime.Tree;
    using Antlr.VisualStudio.Package;
    using Antlr.VisualStudio.Package.Extensions;

    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.OptionsPages;

    using ParseReason = Microsoft.VisualStudio.Package.ParseReason;
    using ParseRequest = Microsoft.VisualStudio.Package.ParseRequest;
    using Severity = Microsoft.VisualStudio.Package.Severity;
    using TextSpan = Microsoft.VisualStudio.TextManager.Interop.TextSpan;
    using TextSpanHelper = Microsoft.VisualStudio.Package.TextSpanHelper;

    public partial class UcGrammarParser
    {
        /// <summary>
        /// Merges leadingModifiers in front of modifiers, then peels off the name (last element)
        /// and possibly a return type (next-to-last). Example: [static, int, Foo] gives name Foo,
        /// returnType int and modifiers [static]. Entries that remain are checked and some are
        /// rewritten in place. modifiers is created only when there are leading modifiers to add.
        /// </summary>
        private void ProcessFunctionModifiers(IList<CommonTree> leadingModifiers, ref List<CommonTree> modifiers, out CommonTree name, out CommonTree returnType)
        {
            name = null;
            returnType = null;

            if (leadingModifiers != null && leadingModifiers.Count > 0)
            {
                modifiers = modifiers ?? new List<CommonTree>();
                // Inserting at index 0 from the last leading element backwards keeps their
                // original order: leading [a, b] before [c] gives [a, b, c].
                for (int i = leadingModifiers.Count - 1; i >= 0; i--)
                    modifiers.Insert(0, leadingModifiers[i]);
            }

            // With no leading modifiers and a null list, name and returnType stay null and no
            // warnings are issued.
            if (modifiers == null)
                return;

            UnwrapQids(modifiers);

            if (modifiers.Count > 0)
            {
                // The name is always taken from the end. A null entry there is left in place and
                // skipped by the loop below.
                name = modifiers[modifiers.Count - 1];
                if (name != null)
                    modifiers.RemoveAt(modifiers.Count - 1);
            }

            // A return type is only peeled off when no element satisfies IsReturnTypeMarker;
            // otherwise every remaining element stays a modifier.
            if (modifiers.Count > 0 && !modifiers.OfType<CommonTree>().Any(IsReturnTypeMarker))
            {
                CommonTree last = modifiers[modifiers.Count - 1];
                // If the element before the name is itself a function modifier, such as static in
                // [static, Foo], it is kept as a modifier and returnType stays null.
                if (last != null && !IsFunctionModifier(last.Token))
                {
                    returnType = last;
                    modifiers.RemoveAt(modifiers.Count - 1);
                }
            }

            for (int i = 0; i < modifiers.Count; i++)
            {
                CommonTree modifier = modifiers[i];
                if (modifier == null)
                    continue;

                // Keywords that give the function kind are not modifiers. They are skipped without
                // a warning and stay in the list.
                switch (modifier.Token.Type)
                {
                case AST_OPERATOR:
                case UK_DELEGATE:
                case UK_EVENT:
                case UK_FUNCTION:
                case UK_OPERATOR:
                case UK_POSTOPERATOR:
                case UK_PREOPERATOR:
                    continue;
                }

                // An unknown modifier is only warned about; it remains in the list and processing
                // goes on.
                if (!IsFunctionModifier(modifier.Token))
                {
                    string message = string.Format("Unknown function modifier '{0}'.", modifier.Token.Text);
                    ErrorHandler.AddError(message, modifier.Token.Line, modifier.Token.CharPositionInLine, modifier.Token.Text.Length, Severity.Warning, false);
                }

                // Identifier spellings of final and protected, in any case, are replaced by
                // AST_FINAL and AST_PROTECTED nodes on the same token. GetVisibility can then
                // match protected by token type.
                if (modifier.Token.Type == IDENTIFIER)
                {
                    switch (modifier.Token.Text.ToLowerInvariant())
                    {
                    case "final":
                        modifiers[i] = (CommonTree)TreeAdaptor.Create(AST_FINAL, modifier.Token);
                        break;

                    case "protected":
                        modifiers[i] = (CommonTree)TreeAdaptor.Create(AST_PROTECTED, modifier.Token);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme for a parameter: the last element is the name, the one before it is the
        /// type, and the rest are modifiers. Example: [out, int, X] gives name X, type int and
        /// modifiers [out]. modifiers must not be null, since its Count is read.
        /// </summary>
        private void ProcessParameterModifiers(IList<CommonTree> modifiers, out CommonTree type, out CommonTree name)
        {
            type = null;
            name = null;

            UnwrapQids(modifiers);

            if (modifiers.Count > 0)
            {
                name = modifiers[modifiers.Count - 1];
                if (name != null)
                    modifiers.RemoveAt(modifiers.Count - 1);
            }

            if (modifiers.Count > 0)
            {
                // With a single element only name is set and type stays null.
                type = modifiers[modifiers.Count - 1];
                if (type != null)
                    modifiers.RemoveAt(modifiers.Count - 1);
            }

            for (int i = 0; i < modifiers.Count; i++)
            {
                CommonTree modifier = modifiers[i];
                if (modifier == null)
                    continue;

                // An unknown parameter modifier gives a warning but is kept.
                if (!IsParameterModifier(modifier.Token))
                {
                    string message = string.Format("Unknown parameter modifier '{0}'.", modifier.Token.Text);
                    ErrorHandler.AddError(message, modifier.Token.Line, modifier.Token.CharPositionInLine, modifier.Token.Text.Length, Severity.Warning, false);
                }

                // Only protected is rewritten here; other identifier modifiers such as out or
                // optional stay identifier tokens, which GetParameterText relies on.
                if (modifier.Token.Type == IDENTIFIER)
                {
                    string text = modifier.Token.Text.ToLowerInvariant();
                    if (text == "protected")
                        modifiers[i] = (CommonTree)TreeAdaptor.Create(AST_PROTECTED, modifier.Token);
                }
            }
        }

        /// <summary>
        /// Returns a DOC_COMMENT node carrying the summary of the stream's current doc comment.
        /// When the input is not a DocCommentTokenStream or has no doc comment, the node is still
        /// created, with null text.
        /// </summary>
        private ITree GetDocCommentSummary()
        {
            string summary = null;
            DocCommentTokenStream stream = input as DocCommentTokenStream;
            if (stream != null && stream.DocComment != null)
                summary = stream.DocComment.Summary;

            return (ITree)TreeAdaptor.Create(DOC_COMMENT, summary);
        }

        /// <summary>
        /// Like GetDocCommentSummary, but the node's text is the doc comment's entry for the named
        /// parameter, or null when there is none to read.
        /// </summary>
        private ITree GetDocCommentForParam(string name)
        {
            string parameterDoc = null;
            DocCommentTokenStream stream = input as DocCommentTokenStream;
            if (stream != null && stream.DocComment != null)
                parameterDoc = stream.DocComment.GetParameter(name);

            return (ITree)TreeAdaptor.Create(DOC_COMMENT, parameterDoc);
        }

        /// <summary>
        /// Compares the current doc comment with the function tree and reports three kinds of
        /// hints: documented parameters that the function does not have, parameters documented more
        /// than once, and invalid keywords. Nothing is reported without child nodes or without a
        /// doc comment.
        /// </summary>
        private void CheckFunctionDocCommentUsage(CommonTree tree)
        {
            if (tree == null || tree.Children == null)
                return;

            DocCommentTokenStream stream = input as DocCommentTokenStream;
            if (stream == null || stream.DocComment == null)
                return;

            // Parameter names are collected from the tree's direct children; the lookup below
            // ignores case, so a doc entry for foo matches a parameter Foo.
            string[] parameterNames = tree.Children
                .OfType<CommonTree>()
                .Where(IsParameterNode)
                .Select(ToParameterNameEntry)
                .Where(HasParameterName)
                .Select(GetParameterNameFromEntry)
                .ToArray();

            foreach (KeyValuePair<string, TextSpan> parameter in stream.DocComment.GetParameters())
            {
                // Entries whose span TextSpanHelper does not judge positive are skipped, so
                // documented names that have no usable location are never reported.
                if (TextSpanHelper.IsPositive(parameter.Value) && !parameterNames.Contains(parameter.Key, StringComparer.OrdinalIgnoreCase))
                {
                    string message = string.Format("Unknown parameter '{0}'.", parameter.Key);
                    // TextSpan lines are zero-based, so one is added for AddError. The length
                    // counts both end columns and uses columns only: columns 4 to 8 give length 5.
                    int line = parameter.Value.iStartLine + 1;
                    int column = parameter.Value.iStartIndex;
                    int length = parameter.Value.iEndIndex - parameter.Value.iStartIndex + 1;
                    ErrorHandler.AddError(message, line, column, length, Severity.Hint, false);
                }
            }

            foreach (KeyValuePair<string, TextSpan> parameter in stream.DocComment.GetExtraParameters())
            {
                if (TextSpanHelper.IsPositive(parameter.Value))
                {
                    string message = "Multiply-documented parameter.";
                    // The generic message is used when the extra entry has no name.
                    if (!string.IsNullOrEmpty(parameter.Key))
                        message = string.Format("Multiply-documented parameter '{0}'.", parameter.Key);

                    int line = parameter.Value.iStartLine + 1;
                    int column = parameter.Value.iStartIndex;
                    int length = parameter.Value.iEndIndex - parameter.Value.iStartIndex + 1;
                    ErrorHandler.AddError(message, line, column, length, Severity.Hint, false);
                }
            }

            foreach (KeyValuePair<string, TextSpan> keyword in stream.DocComment.GetInvalidKeywords())
            {
                if (TextSpanHelper.IsPositive(keyword.Value))
                {
                    string message = "Unknown documentation keyword.";
                    if (!string.IsNullOrEmpty(keyword.Key))
                        message = string.Format("Invalid documentation keyword '{0}'.", keyword.Key);

                    int line = keyword.Value.iStartLine + 1;
                    int column = keyword.Value.iStartIndex;
                    int length = keyword.Value.iEndIndex - keyword.Value.iStartIndex + 1;
                    ErrorHandler.AddError(message, line, column, length, Severity.Hint, false);
                }
            }
        }

        private TextSpan GetDocumentSpan(IToken end)
        {
            // Without an end token, LT is asked for Count - Index - 1 tokens ahead of the current
            // position; for example at Index 3 with Count 10 it reads LT(6).
            if (end == null)
                end = input.LT(input.Count - input.Index - 1);

            TextSpan endSpan = end.ToTextSpan();
            return new TextSpan()
            {
                iStartLine = 0,
                iStartIndex = 0,
                iEndLine = endSpan.iEndLine,
                iEndIndex = endSpan.iEndIndex
            };
        }

        /// <summary>
        /// Picks a glyph from the function-kind token and adds visibility flags from the modifiers.
        /// It then adds a member named with the signature text, e.g. Foo with parameters out int A
        /// and float B becomes "Foo(out int A,float B)". Kinds not listed keep
        /// IconImageIndex.Error.
        /// </summary>
        private void AddFunction(IToken functype, IToken fname, IList<CommonTree> modifiers, object tree, IToken start, IToken end)
        {
            IconImageIndex glyph = IconImageIndex.Error;
            switch (functype.Type)
            {
            case UK_FUNCTION:
                glyph = IconImageIndex.Method;
                break;

            case UK_EVENT:
                glyph = IconImageIndex.Event;
                break;

            case UK_DELEGATE:
                glyph = IconImageIndex.Delegate;
                break;

            case AST_OPERATOR:
            case UK_OPERATOR:
            case UK_POSTOPERATOR:
            case UK_PREOPERATOR:
                glyph = IconImageIndex.Operator;
                break;
            }

            glyph |= GetVisibility(modifiers);
            AddMember(fname.Text + GetParameterListText(tree as CommonTree), start, end, glyph);
        }

        /// <summary>
        /// Overload that ORs the visibility from modifiers into glyph before calling the
        /// four-argument AddMember.
        /// </summary>
        private void AddMember(string name, IToken start, IToken end, IconImageIndex glyph, IList<CommonTree> modifiers)
        {
            glyph |= GetVisibility(modifiers);
            AddMember(name, start, end, glyph);
        }

        /// <summary>
        /// The first modifier that decides visibility wins. Example: [static, protected] gives
        /// Protected. A null or empty list, a list with no deciding modifier, and an identifier
        /// spelled public all give Public.
        /// </summary>
        private static IconImageIndex GetVisibility(IList<CommonTree> modifiers)
        {
            if (modifiers == null || modifiers.Count == 0)
                return IconImageIndex.Public;

            foreach (CommonTree modifier in modifiers.OfType<CommonTree>())
            {
                // Entries without a token are passed over.
                if (modifier.Token == null)
                    continue;

                switch (modifier.Token.Type)
                {
                case AST_PROTECTED:
                    return IconImageIndex.Protected;

                case IDENTIFIER:
                    // Identifier forms are matched without regard to case, so protected is found
                    // whether or not ProcessFunctionModifiers rewrote it to AST_PROTECTED.
                    if (modifier.Token.Text.Equals("protected", StringComparison.OrdinalIgnoreCase))
                        return IconImageIndex.Protected;
                    if (modifier.Token.Text.Equals("public", StringComparison.OrdinalIgnoreCase))
                        return IconImageIndex.Public;
                    break;

                case UK_PRIVATE:
                    return IconImageIndex.Private;
                }
            }

            return IconImageIndex.Public;
        }

        /// <summary>
        /// These four helpers forward a span to the request sink only when a request exists and the
        /// sink asks for names or method parameters; otherwise they do nothing.
        /// </summary>
        private void StartFunctionCall(IToken id)
        {
            if (Request != null && Request.Sink.FindNames)
                Request.Sink.StartName(id.ToTextSpan(), id.Text);
        }

        private void StartParameters(IToken lparen)
        {
            if (Request != null && Request.Sink.MethodParameters)
                Request.Sink.StartParameters(lparen.ToTextSpan());
        }

        private void NextParameter(IToken id)
        {
            if (Request != null && Request.Sink.MethodParameters)
                Request.Sink.NextParameter(id.ToTextSpan());
        }

        private void EndParameters(IToken rparen)
        {
            if (Request != null && Request.Sink.MethodParameters)
                Request.Sink.EndParameters(rparen.ToTextSpan());
        }

        /// <summary>
        /// Builds "(p1,p2,...)" from an AST_PARAMS tree, with each child rendered by
        /// GetParameterText. Unexpected trees yield placeholder text in double angle brackets
        /// instead of an exception. An empty list gives "()".
        /// </summary>
        private string GetParameterListText(CommonTree tree)
        {
            if (tree == null || tree.Token == null)
                return "<<null parameter list tree>>";

            if (tree.Token.Type != AST_PARAMS)
                return "<<expected AST_PARAMS>>";

            if (tree.ChildCount == 0)
                return "()";

            string parameters = string.Join(",", tree.Children.Cast<CommonTree>().Select(child => GetParameterText(child)).ToArray());
            return "(" + parameters + ")";
        }

        /// <summary>
        /// A parameter tree has the name at child 0. With four children, the type is child 2 and
        /// the modifiers child 3. With three children there is no type, the modifiers are child 2
        /// and a warning is added. Example: name X, type int, modifiers [optional] gives "optional
        /// int X"; without a type it gives "optional ? X".
        /// </summary>
        private string GetParameterText(CommonTree tree)
        {
            if (tree == null || tree.Token == null)
                return "<<null parameter tree>>";

            // Any other child count is shown as a placeholder and gives no warning.
            if (tree.ChildCount != 3 && tree.ChildCount != 4)
                return "<<unknown parameter tree format>>";

            bool missingType = tree.ChildCount == 3;
            CommonTree nameTree = tree.Children[0] as CommonTree;
            CommonTree typeTree = missingType ? null : tree.Children[2] as CommonTree;
            CommonTree modifiersTree = tree.Children[missingType ? 2 : 3] as CommonTree;

            if (missingType)
            {
                string message = string.Format("Missing type for parameter '{0}'.", nameTree.Token.Text);
                // The warning is added on every call, so rendering the same parameter list twice
                // reports it twice.
                ErrorHandler.AddError(message, nameTree.Token.Line, nameTree.Token.CharPositionInLine, nameTree.Token.Text.Length, Severity.Warning, false);
            }

            string name = nameTree.Text;
            string type = missingType ? "?" : GetTypeText(typeTree);
            string modifiers = "";

            // A modifiers node with no children has null Children, which falls back to an empty
            // sequence.
            IEnumerable<ITree> modifierChildren = modifiersTree.Children;
            foreach (CommonTree modifier in modifierChildren ?? Enumerable.Empty<ITree>())
            {
                switch (modifier.Token.Type)
                {
                // Only out and optional among identifier modifiers appear in the text; any other
                // identifier modifier is dropped from the signature.
                case IDENTIFIER:
                    string text = modifier.Token.Text.ToLowerInvariant();
                    if (text == "out" || text == "optional")
                        modifiers = modifiers + modifier.Token.Text.ToLowerInvariant() + " ";
                    break;

                case UK_COERCE:
                case UK_CONST:
                    // Each kept modifier is lowercased and followed by a space, so the type
                    // follows directly.
                    modifiers = modifiers + modifier.Token.Text.ToLowerInvariant() + " ";
                    break;
                }
            }

            return modifiers + type + " " + name;
        }

        private string GetTypeText(CommonTree tree)
        {
            // A null type gives empty text and a node without a token falls back to its string
            // tree form.
            if (tree == null)
                return string.Empty;

            if (tree.Token == null)
                return tree.ToStringTree();

            // Arrays and delegates take their element type from child 1 and classes from child 0.
            // AST_QID joins its children with dots. Any other type falls back to the tree's string
            // form.
            switch (tree.Type)
            {
            case AST_DYNARRAY:
                return "array<" + GetTypeText(tree.Children[1] as CommonTree) + ">";

            case AST_CLASSTYPE:
                return "class<" + GetTypeText(tree.Children[0] as CommonTree) + ">";

            case UK_DELEGATE:
                return "delegate<" + GetTypeText(tree.Children[1] as CommonTree) + ">";

            case AST_QID:
                // Each part of a qualified id is rendered by GetNodeText and joined with dots,
                // e.g. two parts Pkg and Actor give "Pkg.Actor".
                return string.Join(".", tree.Children.Cast<CommonTree>().Select(GetNodeText).ToArray());

            default:
                return tree.ToStringTree();
            }
        }

        /// <summary>
        /// Only identifier tokens can name a class special block; the lowercased text is looked up
        /// in ClassCppText, so the match ignores case.
        /// </summary>
        private bool IsClassSpecialBlock(IToken token)
        {
            if (token.Type == IDENTIFIER)
            {
                string text = token.Text.ToLowerInvariant();
                return Language.Keywords.ClassCppText.Contains(text);
            }

            return false;
        }

        /// <summary>
        /// Same check as IsClassSpecialBlock against the StructCppText set.
        /// </summary>
        private bool IsStructSpecialBlock(IToken token)
        {
            if (token.Type == IDENTIFIER)
            {
                string text = token.Text.ToLowerInvariant();
                return Language.Keywords.StructCppText.Contains(text);
            }

            return false;
        }

        /// <summary>
        /// The native, private and static keyword tokens always count; identifier modifiers are
        /// looked up in lowercase, and every other token type is rejected.
        /// </summary>
        private bool IsFunctionModifier(IToken token)
        {
            switch (token.Type)
            {
            case UK_NATIVE:
            case UK_PRIVATE:
            case UK_STATIC:
                return true;

            case IDENTIFIER:
                return Language.Keywords.FunctionModifiers.Contains(token.Text.ToLowerInvariant());

            default:
                return false;
            }
        }

        /// <summary>
        /// States take no keyword-token modifiers here, only identifiers found in StateModifiers.
        /// </summary>
        private bool IsStateModifier(IToken token)
        {
            return token.Type == IDENTIFIER && Language.Keywords.StateModifiers.Contains(token.Text.ToLowerInvariant());
        }

        /// <summary>
        /// For structs only the native keyword token counts directly; identifiers go through
        /// StructModifiers.
        /// </summary>
        private bool IsStructModifier(IToken token)
        {
            switch (token.Type)
            {
            case UK_NATIVE:
                return true;

            case IDENTIFIER:
                return Language.Keywords.StructModifiers.Contains(token.Text.ToLowerInvariant());

            default:
                return false;
            }
        }

        /// <summary>
        /// const, native and private keyword tokens count directly; identifiers go through
        /// VarModifiers.
        /// </summary>
        private bool IsVarModifier(IToken token)
        {
            switch (token.Type)
            {
            case UK_CONST:
            case UK_NATIVE:
            case UK_PRIVATE:
                return true;

            case IDENTIFIER:
                return Language.Keywords.VarModifiers.Contains(token.Text.ToLowerInvariant());

            default:
                return false;
            }
        }

        /// <summary>
        /// coerce and const keyword tokens count directly; identifiers such as out or optional are
        /// accepted only if ParameterModifiers lists them.
        /// </summary>
        private bool IsParameterModifier(IToken token)
        {
            switch (token.Type)
            {
            case UK_COERCE:
            case UK_CONST:
                return true;

            case IDENTIFIER:
                return Language.Keywords.ParameterModifiers.Contains(token.Text.ToLowerInvariant());

            default:
                return false;
            }
        }

        public override void Initialize(AntlrLanguageService languageService, ParseRequest request)
        {
            base.Initialize(languageService, request);
            // The cast throws InvalidCastException for any service that is not a
            // UcLanguageService.
            UcLanguageService ucLanguageService = (UcLanguageService)languageService;
        }

        /// <summary>
        /// Synchronous requests are refused with false. Caret-related reasons scan tokens for the
        /// sink and also return false. Every other reason fully parses .uc files and returns true;
        /// files with another extension get their errors cleared and return false.
        /// </summary>
        public override bool Parse(AntlrLanguageService languageService, ParseRequest request)
        {
            if (request.IsSynchronous)
                return false;

            switch (request.Reason)
            {
            case ParseReason.MemberSelect:
            case ParseReason.HighlightBraces:
            case ParseReason.MemberSelectAndHighlightBraces:
            case ParseReason.MatchBraces:
            case ParseReason.CompleteWord:
            case ParseReason.DisplayMemberList:
            case ParseReason.QuickInfo:
            case ParseReason.MethodTip:
            case ParseReason.Autos:
            case ParseReason.CodeSpan:
            case ParseReason.Goto:
                // When the sink wants neither names nor method parameters, no tokens are read.
                if (request.Sink.FindNames || request.Sink.MethodParameters)
                {
                    TextSpan caret = new TextSpan()
                    {
                        iStartLine = request.Line,
                        iStartIndex = request.Col,
                        iEndLine = request.Line,
                        iEndIndex = request.Col
                    };

                    // Tokens are consumed up to the caret, which is an empty span at the request's
                    // line and column. Identifiers, the parameter-list delimiters and separators
                    // go to the sink, so name lookup and parameter help work without a full parse.
                    // The loop also stops at end of input, token type EOF.
                    for (IToken token = TokenStream.LT(1); TextSpanHelper.EndsBeforeEndOf(token.ToTextSpan(), caret); token = TokenStream.LT(1))
                    {
                        // The span test alone does not guarantee the loop ends, so EOF is checked
                        // before any sink call.
                        if (token.Type == EOF)
                            break;

                        switch (token.Type)
                        {
                        case IDENTIFIER:
                            Request.Sink.StartName(token.ToTextSpan(), token.Text);
                            break;

                        case LPAREN:
                            Request.Sink.StartParameters(token.ToTextSpan());
                            break;

                        case RPAREN:
                            Request.Sink.EndParameters(token.ToTextSpan());
                            break;

                        case COMMA:
                            Request.Sink.NextParameter(token.ToTextSpan());
                            break;
                        }

                        // Consume moves LT(1) to the next token; without it the loop would keep
                        // seeing the same token.
                        TokenStream.Consume();
                    }
                }

                return false;

            default:
                AntlrErrorHandler errorHandler = (AntlrErrorHandler)ErrorHandler;
                // GetExtension can return null, which is replaced by an empty string before the
                // comparison; ".UC" matches as well, since case is ignored.
                if (!(Path.GetExtension(request.FileName) ?? string.Empty).Equals(".uc", StringComparison.OrdinalIgnoreCase))
                {
                    errorHandler.Clear();
                    return false;
                }

                try
                {
                    IAstRuleReturnScope<CommonTree> result = program();
                    // The cache is updated before GetScopesForFile is read below, so the span
                    // lists reflect this parse.
                    UpdateCache(result, languageService, request.FileName, true);

                    UcSource source = languageService.GetSource(request.View) as UcSource;
                    if (source != null)
                    {
                        ICachedElement[] scopes = UcCache.GetScopesForFile(request.FileName).ToArray();

                        // Each list is cleared before it is refilled so spans from an earlier
                        // parse do not remain; states, structs and enums share SubtypeSpans.
                        source.SubtypeSpans.Clear();
                        source.SubtypeSpans.AddRange(scopes.OfType<UcCachedState>().Select(GetStateSpanMapping));
                        source.SubtypeSpans.AddRange(scopes.OfType<UcCachedStruct>().Select(GetStructSpanMapping));
                        source.SubtypeSpans.AddRange(scopes.OfType<UcCachedEnum>().Select(GetEnumSpanMapping));

                        source.FunctionSpans.Clear();
                        source.FunctionSpans.AddRange(scopes.OfType<UcCachedMethod>().Select(GetMethodSpanMapping));

                        source.VarSpans.Clear();
                        source.VarSpans.AddRange(scopes.OfType<UcCachedVar>().Select(GetVarSpanMapping));
                    }
                }
                catch (RewriteCardinalityException ex)
                {
                    string message = string.Format("Parser: Threw {0}: {1}", ex.GetType().Name, ex.Message);
                    ErrorHandler.AddError(message, 0, 0, 0, Severity.Warning, false);
                }

                // The filter runs after the catch, so it also applies to the exception warning.
                // None drops everything, CurrentErrors drops warnings and keeps errors, and
                // CurrentWarnings and ProjectErrors keep all entries.
                switch (((UnrealScriptLanguageProviderPackage)Language.Site).UcOptionsPageGeneral.ShowDocumentErrors)
                {
                case OptionsPageGeneral.DocumentErrorVerbosity.None:
                    errorHandler.Clear();
                    break;

                case OptionsPageGeneral.DocumentErrorVerbosity.CurrentErrors:
                    errorHandler.Warnings.Clear();
                    break;

                case OptionsPageGeneral.DocumentErrorVerbosity.CurrentWarnings:
                case OptionsPageGeneral.DocumentErrorVerbosity.ProjectErrors:
                    break;
                }

                return true;
            }
        }
    }
}
