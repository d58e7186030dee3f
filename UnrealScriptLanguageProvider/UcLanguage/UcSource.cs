/*
 * Tracks an UnrealScript editor buffer and answers caret-based questions about it: which code
 * element encloses a position, and which expression lies under it. Line ranges for subtypes,
 * functions and vars are kept in lists that OnChangeLineText shifts on every line-count change,
 * and GetContext2 uses them to choose a cached scope. Inside default properties, GetContext2
 * instead rebuilds a stack of nested begin object and property-value contexts from the tokens
 * before the caret, and then resolves the innermost one against the type cache. GetExpression
 * classifies the token at the caret, walks the tokens to find the expression's span, parses that
 * text on its own and pairs the tree with the context from GetContext2.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using Antlr.VisualStudio.Package;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Microsoft.VisualStudio;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    /// <summary>
    /// Implementation of Source for UnrealScript files.
    /// </summary>
    public class UcSource : AntlrSource
    {
        /// <summary>
        /// One named line range. GetContext2 compares _functionName case-insensitively against
        /// cached scope or member names. _startLine and _endLine are inclusive, so a line L is
        /// inside when _startLine &lt;= L &lt;= _endLine. Instances are shared by reference, so
        /// OnChangeLineText changes them in place.
        /// </summary>
        public class ElementSpanMapping
        {
            public string _functionName;
            public int _startLine;
            public int _endLine;
        }

        /// <summary>
        /// These are plain fields behind the properties because Dispose passes them by ref to
        /// Disposable.TryDisposeObject, and a property cannot be passed by ref.
        /// </summary>
        private BraceLevelTracker _braceLevelTracker;
        private BraceLevelTracker _parenthesisLevelTracker;
        private CodeElementTracker _updatedElementTracker;

        internal UcSource(AntlrLanguageService service, IVsTextLines textLines, Colorizer colorizer)
            : base(service, textLines, colorizer)
        {
            // Enabled gates GetExpression, which returns null for every position while this is
            // false.
            this.Enabled = UnrealScriptLanguageProviderPackage.LicenseManager.TryEnableUserFeature(23);
            this.SubtypeSpans = new List<ElementSpanMapping>();
            this.FunctionSpans = new List<ElementSpanMapping>();
            this.VarSpans = new List<ElementSpanMapping>();

            // When the colorizer's scanner is a UcColorizerScanner, this source shares its brace
            // and parenthesis trackers, so both see one nesting state per buffer. The
            // null-coalescing assignments below create standalone trackers only when the scanner
            // supplied none.
            var scanner = colorizer.Scanner as UcColorizerScanner;
            if (scanner != null)
            {
                this.BraceLevelTracker = scanner.BraceLevelTracker;
                this.ParenthesisLevelTracker = scanner.ParenthesisLevelTracker;
            }

            this.BraceLevelTracker = this.BraceLevelTracker ?? new BraceLevelTracker(textLines, '{', '}');
            this.ParenthesisLevelTracker = this.ParenthesisLevelTracker ?? new BraceLevelTracker(textLines, '(', ')');

            this.UpdatedElementTracker = new CodeElementTracker(this);

            // Initialize runs last so the scanner receives a source whose trackers and element
            // tracker are already assigned.
            if (scanner != null)
                scanner.Initialize(this);
        }

        internal bool Enabled { get; private set; }
        internal bool SemanticsEnabled { get; private set; }

        internal IAstRuleReturnScope<CommonTree> ParseResult { get; set; }

        public List<ElementSpanMapping> SubtypeSpans { get; private set; }
        public List<ElementSpanMapping> FunctionSpans { get; private set; }
        public List<ElementSpanMapping> VarSpans { get; private set; }

        internal BraceLevelTracker BraceLevelTracker
        {
            get { return _braceLevelTracker; }
            private set { _braceLevelTracker = value; }
        }

        internal BraceLevelTracker ParenthesisLevelTracker
        {
            get { return _parenthesisLevelTracker; }
            private set { _parenthesisLevelTracker = value; }
        }

        internal CodeElementTracker UpdatedElementTracker
        {
            get { return _updatedElementTracker; }
            private set { _updatedElementTracker = value; }
        }

        /// <summary>
        /// The owned trackers are released only on an explicit dispose. Passing the fields by ref
        /// lets the helper reset them as well. The base class is disposed after them in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Disposable.TryDisposeObject(ref this._braceLevelTracker);

                Disposable.TryDisposeObject(ref this._parenthesisLevelTracker);

                Disposable.TryDisposeObject(ref this._updatedElementTracker);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Outlines the span first. It goes on only when the start of the span resolves to a
        /// UcFunction context and the start and end contexts compare equal. The span text is then
        /// re-parsed on its own, and a RecognitionException ends the method without any other
        /// effect.
        /// </summary>
        public override void ReformatSpan(EditArray mgr, TextSpan span)
        {
            OutlineExpression(span);

            var startContext = GetContext2(span.iStartLine, span.iStartIndex);
            var endContext = GetContext2(span.iEndLine, span.iEndIndex);
            if (!(startContext is UcFunction) || startContext != endContext)
                return;

            string text = GetText(span);
            if (string.IsNullOrEmpty(text))
                return;

            var formattingOptions = UnrealScriptLanguageProviderPackage.Instance.FormattingOptions;

            // The lexer reads only the text of the span, so token positions here are relative to
            // that text and not to the buffer.
            UcGrammarParser parser = new UcGrammarParser(new CommonTokenStream(new UcGrammarLexer(new MutableStringStream(text, 0, true))));
            try
            {
                // One token of lookahead picks the grammar rule: a control-flow keyword selects
                // statement, an opening brace selects statementBlock, and any other first token is
                // not parsed.
                switch (parser.input.LA(1))
                {
                case UcGrammarParser.UK_DO:
                case UcGrammarParser.UK_FOR:
                case UcGrammarParser.UK_FOREACH:
                case UcGrammarParser.UK_IF:
                case UcGrammarParser.UK_SWITCH:
                case UcGrammarParser.UK_WHILE:
                    parser.statement();
                    break;

                case UcGrammarParser.LBRACE:
                    parser.statementBlock();
                    break;

                default:
                    break;
                }
            }
            catch (RecognitionException)
            {
                return;
            }
        }

        public override void OnChangeLineText(TextLineChange[] lineChange, int last)
        {
            base.OnChangeLineText(lineChange, last);

            int lineDelta = lineChange[0].iNewEndLine - lineChange[0].iOldEndLine;
            if (lineDelta == 0)
                return;

            int startingLine = lineChange[0].iOldEndLine;

            // Concat walks all three lists as one sequence, so every kind of mapping shifts by the
            // same rule. Mappings that start at or after the edited line move as a whole. Those
            // that only end there grow or shrink at their end.
            foreach (var mapping in this.FunctionSpans.Concat(this.SubtypeSpans).Concat(this.VarSpans))
            {
                if (mapping._startLine >= startingLine)
                {
                    mapping._startLine += lineDelta;
                    mapping._endLine += lineDelta;
                }
                else if (mapping._endLine >= startingLine)
                {
                    mapping._endLine += lineDelta;
                }
            }
        }

        /// <summary>
        /// Called by GetContext2 with the walker already past the defaultproperties keyword. It
        /// consumes one entry per pass, either a begin object block or a property value, and pushes
        /// a context when the caret falls inside it, so the stack top ends up as the innermost
        /// context at the caret. The walk stops at EOF, at any Delimiter-typed token, or once the
        /// current token starts beyond the caret.
        /// </summary>
        private void WalkDefaultPropertyContext(TokenInfoWalker tokenWalker, Stack<DefaultPropertyContext> contextStack, int line, int col)
        {
            do
            {
                if (tokenWalker.Current.Token == UcGrammarParser.EOF)
                    return;

                switch (tokenWalker.Current.Type)
                {
                case TokenType.Delimiter:
                    return;
                }

                // The "begin object" pair is detected case-insensitively, using the Next lookahead
                // without moving the walker.
                if (tokenWalker.CurrentText.Equals("begin", StringComparison.OrdinalIgnoreCase) && tokenWalker.Next.CurrentText.Equals("object", StringComparison.OrdinalIgnoreCase))
                {
                    HandleDefaultPropertyNamedObject(tokenWalker, contextStack, line, col);
                }
                else
                {
                    HandleDefaultPropertyValue(tokenWalker, contextStack, line, col);
                }

                // The handlers advance the walker and can reach EOF, so this is checked again
                // before the position test.
                if (tokenWalker.Current.Token == UcGrammarParser.EOF)
                    return;
            }
            while (!TextSpanHelper.IsBeforeStartOf(tokenWalker.CurrentSpan, line, col));
        }

        /// <summary>
        /// Reads the Class= (UK_CLASS) and Name= (UK_NAME) values on the begin object line. The context is
        /// pushed only when the caret is on a later line, so a caret on the header line itself
        /// stays in the outer context.
        /// </summary>
        private void HandleDefaultPropertyNamedObject(TokenInfoWalker tokenWalker, Stack<DefaultPropertyContext> contextStack, int line, int col)
        {
            // Each EQ on the header line is checked against the token before it, which decides
            // whether the value after it is the class or the name. For example,
            // Class=StaticMeshComponent Name=Mesh0 gives type "StaticMeshComponent" and name
            // "Mesh0". A missing key leaves that value empty.
            int objectLine = tokenWalker.Line;
            string type = string.Empty;
            string name = string.Empty;
            // The line is tested before MoveNext, so the loop body also runs once for the first
            // token of the following line and then exits with the walker resting on that token.
            while (tokenWalker.Line == objectLine && tokenWalker.MoveNext())
            {
                if (tokenWalker.Current.Token == UcColorableLexer.EQ)
                {
                    switch (tokenWalker.Previous.Current.Token)
                    {
                    case UcColorableLexer.UK_CLASS:
                        type = tokenWalker.Next.CurrentText;
                        break;

                    case UcColorableLexer.UK_NAME:
                        name = tokenWalker.Next.CurrentText;
                        break;
                    }
                }
            }

            if (line > objectLine)
            {
                contextStack.Push(new DefaultPropertyNamedObject(type, name));
            }

            // When the caret is not past the token the walker rests on, the caret is on the header
            // or at the start of the body. The walk ends here, and the object context stays on the
            // stack if it was pushed.
            if (!TextSpanHelper.IsAfterEndOf(tokenWalker.CurrentSpan, line, col))
                return;

            // The body is walked entry by entry while the caret lies beyond the current token.
            // Nested blocks recurse and push their own contexts, and values go through
            // HandleDefaultPropertyValue.
            do
            {
                if (tokenWalker.Current.Token == UcGrammarParser.EOF)
                    return;

                switch (tokenWalker.Current.Type)
                {
                case TokenType.Delimiter:
                    return;
                }

                if (tokenWalker.CurrentText.Equals("end", StringComparison.OrdinalIgnoreCase) && tokenWalker.Next.CurrentText.Equals("object", StringComparison.OrdinalIgnoreCase))
                {
                    // Both tokens of "end object" are consumed so the caller resumes after the
                    // block. The Pop undoes the Push above, which happens when the caret is on a
                    // later line than the header, because a caret past the end of the block is no
                    // longer inside this object.
                    tokenWalker.MoveNext();
                    tokenWalker.MoveNext();
                    contextStack.Pop();
                    return;
                }

                if (tokenWalker.CurrentText.Equals("begin", StringComparison.OrdinalIgnoreCase) && tokenWalker.Next.CurrentText.Equals("object", StringComparison.OrdinalIgnoreCase))
                {
                    HandleDefaultPropertyNamedObject(tokenWalker, contextStack, line, col);
                }
                else
                {
                    HandleDefaultPropertyValue(tokenWalker, contextStack, line, col);
                }
            }
            while (TextSpanHelper.IsAfterEndOf(tokenWalker.CurrentSpan, line, col));
        }

        /// <summary>
        /// Builds a DefaultPropertyValue whose parent is the current stack top, or null at top
        /// level, and records in its _path the property names and "[]" index markers passed before
        /// the caret. The context is pushed only when the walk ends beyond the caret, which means
        /// the caret lies inside this entry.
        /// </summary>
        private void HandleDefaultPropertyValue(TokenInfoWalker tokenWalker, Stack<DefaultPropertyContext> contextStack, int line, int col)
        {
            var context = new DefaultPropertyValue(contextStack.Count > 0 ? contextStack.Peek() : null);

            int originalLine = tokenWalker.Line;
            // arrayLevel counts open parentheses. readArraySize marks a "(" that directly follows
            // a name, as in Prop(2), meaning an index and not a struct value. canReadPropertyName
            // is true only right after an "=".
            int arrayLevel = 0;
            Stack<string> path = context._path;
            string propertyName = null;
            bool readArraySize = false;
            bool canReadPropertyName = false;
            while (tokenWalker.IsValid && !TextSpanHelper.IsBeforeStartOf(tokenWalker.CurrentSpan, line, col))
            {
                // At the top level the entry ends at the line break. Inside parentheses the scan
                // goes on across lines.
                if (arrayLevel == 0 && tokenWalker.Line != originalLine)
                {
                    // we don't do multiline values
                    break;
                }

                // When the caret is inside the current token, the scan steps past that token and
                // stops if the caret is exactly at the token's start or the token is "=". The
                // final position test then sees the caret before the walker.
                if (!TextSpanHelper.IsAfterEndOf(tokenWalker.CurrentSpan, line, col))
                {
                    if (line == tokenWalker.Line && col == tokenWalker.CurrentSpan.iStartIndex)
                    {
                        tokenWalker.MoveNext();
                        break;
                    }
                    else if (tokenWalker.Current.Token == UcColorableLexer.EQ)
                    {
                        tokenWalker.MoveNext();
                        break;
                    }
                }

                switch (tokenWalker.Current.Token)
                {
                case UcColorableLexer.LPAREN:
                    // For Prop=(...) the "(" comes right after "=", so Prop is pushed onto the
                    // path as a struct member. If an index like Prop(2) was read earlier, a "[]"
                    // is also pushed. The flag is then cleared.
                    if (canReadPropertyName)
                    {
                        path.Push(propertyName ?? "[]");
                        if (readArraySize)
                            path.Push("[]");

                        readArraySize = false;
                    }
                    else
                    {
                        // For Prop(2), only a top-level "(" takes its name from the identifier
                        // before it. "?" stands in when no identifier precedes it.
                        if (arrayLevel == 0)
                        {
                            var previous = tokenWalker.Previous;
                            if (previous.IsValid && previous.Current.Type == TokenType.Identifier)
                            {
                                propertyName = previous.CurrentText;
                            }
                            else
                            {
                                propertyName = "?";
                            }
                        }

                        readArraySize = true;
                    }

                    arrayLevel++;
                    canReadPropertyName = false;
                    break;

                case UcColorableLexer.RPAREN:
                    // A ")" pops only when its "(" pushed a path segment. An index parenthesis
                    // leaves readArraySize set and pops nothing.
                    if (!readArraySize)
                        path.Pop();

                    arrayLevel--;
                    canReadPropertyName = false;
                    break;

                case UcColorableLexer.EQ:
                    if (!canReadPropertyName)
                    {
                        // The name is captured at the first "=" of the entry only. Later "="
                        // tokens inside nested values keep it and only set canReadPropertyName.
                        if (propertyName == null)
                        {
                            var previous = tokenWalker.Previous;
                            if (previous.IsValid && previous.Current.Type == TokenType.Identifier)
                            {
                                propertyName = previous.CurrentText;
                            }
                            else
                            {
                                propertyName = "?";
                            }
                        }

                        canReadPropertyName = true;
                    }

                    break;

                case UcColorableLexer.COMMA:
                    canReadPropertyName = false;
                    break;
                }

                // canReadPropertyName survives only on an "=" token, so at the end of the loop it
                // is true only when the last token processed was "=".
                if (tokenWalker.Current.Token != UcColorableLexer.EQ)
                    canReadPropertyName = false;

                tokenWalker.MoveNext();
            }

            // The final segment is the property name when the caret sits right after "=", and null
            // otherwise. GetContext reads a null top as a request to resolve the whole path down
            // to a member type, and a non-null top as the owning type itself.
            if (!canReadPropertyName)
                propertyName = null;

            path.Push(propertyName);

            // The context is pushed only when the walker stopped beyond the caret, so entries
            // wholly before the caret leave no trace on the stack.
            if (TextSpanHelper.IsBeforeStartOf(tokenWalker.CurrentSpan, line, col))
            {
                contextStack.Push(context);
            }
        }
        /// <summary>
        /// Base type for the entries of the context stack. Its subclasses carry the data that
        /// GetContext resolves.
        /// </summary>
        private abstract class DefaultPropertyContext
        {
        }

        private class DefaultPropertyNamedObject : DefaultPropertyContext
        {
            /// <summary>
            /// Values read from Class= and Name= on the header line. Either can be empty, and
            /// GetContext prefers _type.
            /// </summary>
            public string _type;
            public string _name;

            public DefaultPropertyNamedObject(string type, string name)
            {
                _type = type;
                _name = name;
            }
        }

        private class DefaultPropertyValue : DefaultPropertyContext
        {
            /// <summary>
            /// _parentContext is the stack top at creation time, or null at top level. _path holds
            /// segments with the innermost on top, and "[]" marks an array element step.
            /// </summary>
            public DefaultPropertyContext _parentContext;
            public Stack<string> _path;

            public DefaultPropertyValue(DefaultPropertyContext parentContext)
            {
                _parentContext = parentContext;
                _path = new Stack<string>();
            }
        }

        private int GetLineSpan(TextSpan span)
        {
            return span.iEndLine - span.iStartLine + 1;
        }

        private object GetCodeModelContext(int line, int col)
        {
            return null;
        }

        /// <summary>
        /// Maps a context to a UcDefaultProperties. For a named object, a non-empty Class= is
        /// resolved directly. Only when it is empty is Name= looked up among the file class's
        /// NamedObjects, and the type of the match is resolved. That lookup lowercases only the
        /// searched name, so it matches only NamedObjects names stored in lower case.
        /// </summary>
        private UcElementBase GetContext(DefaultPropertyContext context)
        {
            if (context is DefaultPropertyNamedObject)
            {
                var namedObjectContext = (DefaultPropertyNamedObject)context;
                // try to find by type, then name
                if (!string.IsNullOrEmpty(namedObjectContext._type))
                {
                    UcCachedType typeFromType = UcCache.ResolveType(namedObjectContext._type);
                    if (typeFromType != null)
                    {
                        return new UcDefaultProperties(typeFromType, false);
                    }
                }
                else if (!string.IsNullOrEmpty(namedObjectContext._name))
                {
                    UcCachedType namedObjectType = UcCache.ResolveType(Path.GetFileNameWithoutExtension(this.GetFilePath()));
                    if (namedObjectType != null)
                    {
                        string name = namedObjectContext._name.ToLowerInvariant();
                        var containingNamedObject = namedObjectType.NamedObjects.FirstOrDefault(named => named.Name == name);
                        if (containingNamedObject != null)
                        {
                            namedObjectType = UcCache.ResolveType(containingNamedObject.Type.ToLowerInvariant());
                            if (namedObjectType != null)
                            {
                                return new UcDefaultProperties(namedObjectType, false);
                            }
                        }
                    }
                }
            }
            else if (context is DefaultPropertyValue)
            {
                var propertyValueContext = (DefaultPropertyValue)context;

                UcCachedType type = null;
                bool arrayIndexSpecified;

                // The base type comes from resolving the parent context recursively and taking its
                // Parent's name. At top level it is the class named after the file without its
                // extension. A parent that does not resolve gives null.
                if (propertyValueContext._parentContext != null)
                {
                    var parentClass = GetContext(propertyValueContext._parentContext) as UcDefaultProperties;
                    if (parentClass != null && parentClass.Parent != null)
                    {
                        type = UcCache.ResolveType(parentClass.Parent.Name);
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    type = UcCache.ResolveType(Path.GetFileNameWithoutExtension(this.GetFilePath()));
                }

                if (type == null)
                    return null;

                // An empty path, or a non-null top, means the caret is not inside a nested value,
                // so the base type's own default properties are returned.
                if (propertyValueContext._path.Count == 0 || propertyValueContext._path.Peek() != null)
                {
                    return new UcDefaultProperties(type, false);
                }

                // Skip drops the null top. Reverse turns the stack's top-first enumeration back
                // into push order, so resolution runs from the outermost property inward. For
                // example, pushes of "Arr", "[]", null enumerate as null, "[]", "Arr", and become
                // "Arr", "[]": Arr resolves to its member type, then to its array element type.
                foreach (var member in propertyValueContext._path.Skip(1).Reverse())
                {
                    if (member == "[]")
                    {
                        var arrayType = type as TypeArray;
                        if (arrayType != null)
                            type = arrayType.ElementType;
                        else
                            type = null;
                    }
                    else
                    {
                        var memberVar = type.FindMember(member, StringComparison.OrdinalIgnoreCase, true) as UcCachedVar;
                        if (memberVar != null)
                            type = memberVar.Type;
                        else
                            type = null;
                    }

                    if (type == null)
                    {
                        // parent type wasn't found (e.g. user made a typo)
                        return null;
                    }
                }

                // An index or struct step is taken as specified when the path holds anything
                // besides the null top.
                arrayIndexSpecified = propertyValueContext._path.Count > 1;
                if (type != null)
                    return new UcDefaultProperties(type, arrayIndexSpecified);
            }

            return null;
        }

        /// <summary>
        /// Two modes apply. When the colorizer state at the start of the line reports default
        /// properties, the context stack is rebuilt from tokens. Otherwise the span mappings pick a
        /// cached scope: a subtype first, then a function inside it, then a var when no method was
        /// found, and finally any cached scope containing the position.
        /// </summary>
        public UcElementBase GetContext2(int line, int col)
        {
            int state;
            if (ErrorHandler.Succeeded(this.ColorState.GetColorStateAtStartOfLine(line, out state)))
            {
                var scannerState = new UcColorizerScanner.ScannerState() { State = state };
                // The color state is an integer snapshot taken at the start of the line, and
                // ScannerState decodes the default-properties flag from it.
                if (scannerState.InDefaultProperties)
                {
                    // before evaluating an expression, reconstruct the 'context stack' to determine where we are in relation to object declarations
                    var tokenWalker = new TokenInfoWalker(this, line, col);
                    tokenWalker.IgnoreComments = true;
                    tokenWalker.IgnoreWhitespace = true;

                    // The search goes back to the nearest keyword whose lowercased text contains
                    // "defaultproperties". The two MoveNext calls then step over that keyword and
                    // the token after it before the entries are walked.
                    while (tokenWalker.MovePrevious())
                    {
                        if (tokenWalker.Current.Type == TokenType.Keyword && tokenWalker.CurrentText.ToLowerInvariant().Contains("defaultproperties"))
                            break;
                    }

                    tokenWalker.MoveNext();
                    tokenWalker.MoveNext();

                    Stack<DefaultPropertyContext> contextStack = new Stack<DefaultPropertyContext>();
                    this.WalkDefaultPropertyContext(tokenWalker, contextStack, line, col);

                    // Only the innermost context at the caret is resolved. With an empty stack,
                    // the first cached class of the file is used.
                    if (contextStack.Count > 0)
                    {
                        DefaultPropertyContext context = contextStack.Peek();
                        return this.GetContext(context);
                    }

                    var currentType = UcCache.GetScopesForFile(GetFilePath()).FirstOrDefault(e => e is UcCachedClass);
                    if (currentType != null)
                        return new UcDefaultProperties(currentType as UcCachedType, false);

                    return null;
                }
            }

            // determine the type corresponding to the desired scope
            ICachedElement currentScope = null;
            // Subtype mappings are checked first. LastOrDefault means that when several ranges
            // contain the line, the last one in list order wins.
            if (currentScope == null)
            {
                // check for the 'subtype' spans
                ElementSpanMapping subtypeMapping = SubtypeSpans.LastOrDefault(map => map._startLine <= line && map._endLine >= line);
                if (subtypeMapping != null)
                {
                    currentScope = UcCache.GetScopesForFile(GetFilePath()).FirstOrDefault(s => s.Name.Equals(subtypeMapping._functionName, StringComparison.OrdinalIgnoreCase));
                }
            }

            // Inside a matched subtype the function is looked up as a member of it. Otherwise it
            // is looked up among the file's top-level scopes by name.
            ElementSpanMapping functionMapping = FunctionSpans.LastOrDefault(map => map._startLine <= line && map._endLine >= line);
            if (functionMapping != null)
            {
                if (currentScope != null)
                    currentScope = currentScope.FindMember(functionMapping._functionName, StringComparison.OrdinalIgnoreCase);
                else
                    currentScope = UcCache.GetScopesForFile(GetFilePath()).FirstOrDefault(s => s.Name.Equals(functionMapping._functionName, StringComparison.OrdinalIgnoreCase));
            }
            // only consider 'var' spans if we haven't yet found a 'function' span
            if (!(currentScope is UcCachedMethod))
            {
                ElementSpanMapping varMapping = VarSpans.LastOrDefault(@var => @var._startLine <= line && @var._endLine >= line);
                if (varMapping != null)
                {
                    if (currentScope != null)
                        currentScope = currentScope.FindMember(varMapping._functionName, StringComparison.OrdinalIgnoreCase);
                    else
                        currentScope = UcCache.GetScopesForFile(GetFilePath()).FirstOrDefault(s => s.Name.Equals(varMapping._functionName, StringComparison.OrdinalIgnoreCase));
                }
            }

            if (currentScope == null)
            {
                // Used when no mapping matched. The last cached scope in the file that contains
                // the position wins.
                currentScope = UcCache.GetScopesForFile(GetFilePath()).LastOrDefault(s => s.ContainsLocation(line, col));
            }
            if (currentScope == null)
                return null;

            // Methods are wrapped as UcFunction. Every other scope goes through an as-cast to
            // UcCachedType, so a scope that is not a type reaches FromCache as null.
            if (currentScope is UcCachedMethod)
                return new UcFunction(currentScope as UcCachedMethod);

            return UcType.FromCache(currentScope as UcCachedType);
        }

        public IExpression GetExpression(int line, int col)
        {
            // The default keeps outlining and expression logging switched on, subject to the
            // options page.
            return GetExpression(line, col, false);
        }

        /// <summary>
        /// Returns null when the feature is disabled, the token cannot start an expression, or any
        /// exception is thrown. Comment tokens give an empty expression, or a doxygen expression
        /// for DoxygenLexer.TAG and DoxygenLexer.TAG_PARAM_ERROR tokens.
        /// </summary>
        public IExpression GetExpression(int line, int col, bool disableOutline)
        {
            if (!Enabled)
                return null;

            // A one-character span at the caret. It is used as is only for the override case,
            // since later paths replace it with the token's span.
            TextSpan span = new TextSpan()
            {
                iStartLine = line,
                iStartIndex = col,
                iEndLine = line,
                iEndIndex = col + 1
            };

            bool namedObject = false;
            try
            {
                TokenInfoWalker tokenWalker = new TokenInfoWalker(this, line, col);
                if (tokenWalker.Current == null)
                    return null;

                // Keywords and identifiers coloured as strings are quoted names. Other literals
                // qualify only when string-coloured, operators only when they are DOT, and
                // whitespace is accepted only right after the word override.
                switch (tokenWalker.Current.Type)
                {
                case TokenType.Keyword:
                case TokenType.Identifier:
                    namedObject = tokenWalker.Current.Color == TokenColor.String;
                    break;

                case TokenType.Literal:
                    namedObject = tokenWalker.Current.Color == TokenColor.String;
                    if (!namedObject)
                        return null;

                    break;

                case TokenType.Operator:
                    if (tokenWalker.Current.Token != UcColorableLexer.DOT)
                        return null;

                    break;

                case TokenType.Comment:
                    if (tokenWalker.Current.Token == DoxygenLexer.TAG || tokenWalker.Current.Token == DoxygenLexer.TAG_PARAM_ERROR)
                        return new DoxygenExpression(tokenWalker.CurrentText, tokenWalker.CurrentSpan);

                    return UcElementBase.EmptyExpression;

                case TokenType.WhiteSpace:
                    // After override, the type to override into is chosen in order: the caret's
                    // context if it is a type; the parent of a member whose definition starts
                    // after the override token; or the member's parent when the brace level at
                    // line start is 0 for a class, or 1 for any other type.
                    if (tokenWalker.MovePrevious() && tokenWalker.Current != null && tokenWalker.Current.Token == UcColorableLexer.IDENTIFIER && tokenWalker.CurrentText == "override")
                    {
                        UcElementBase context = GetContext2(line, col);
                        UcType overrideType = context as UcType;
                        if (overrideType == null)
                        {
                            UcMember member = context as UcMember;
                            CodeElementLocation location = member != null ? member.Location : null;
                            CodeSpan definition = location != null ? location.DefinitionLocation : null;
                            if (definition != null && TextSpanHelper.StartsAfterEndOf(definition.Seek, tokenWalker.CurrentSpan))
                                overrideType = member.Parent;
                        }

                        if (overrideType == null)
                        {
                            UcMember member = context as UcMember;
                            if (member != null)
                            {
                                UcType parent = member.Parent;
                                int braceLevel = this.BraceLevelTracker.GetBraceLevelAtStartOfLine(line);
                                if ((parent is UcClass && braceLevel == 0) || (!(parent is UcClass) && braceLevel == 1))
                                    overrideType = parent;
                            }
                        }

                        if (overrideType != null)
                            return new OverrideExpression(overrideType, span);
                    }

                    return null;

                default:
                    return null;
                }

                // The walk starts from the token under the caret, and its span grows leftward, and
                // also rightward for quoted names.
                span = tokenWalker.CurrentSpan;
                // A keyword or identifier coloured as a string is treated as a named object. Its
                // span is widened to the quote characters (SQUOTE tokens) on both sides on the same
                // line, and the parsed expression is not built.
                if (namedObject)
                {
                    if (!NameWalkBackward(tokenWalker.Clone(), ref span) || !NameWalkForward(tokenWalker.Clone(), ref span) || !TextSpanHelper.IsPositive(span))
                        return null;
                }
                else if (!ExpressionWalkBackward(tokenWalker, ref span) || !TextSpanHelper.IsPositive(span))
                {
                    return null;
                }

                // Trimming can leave nothing, and an empty text gives null before any parsing or
                // logging.
                TrimSpan(ref span);
                string text = GetText(span);
                if (text.Length == 0)
                    return null;

                // Line breaks are removed so the logged expression stays on one output line.
                if (!disableOutline && ((UnrealScriptLanguageProviderPackage)this.LanguageService.Site).UcOptionsPageGeneral.ShowExpressionEvaluations)
                    (this.LanguageService as AntlrLanguageService).OutputLine(string.Format("Evaluating expression: {0}", text.Replace("\r\n", string.Empty)));

                if (namedObject)
                    return new NamedObjectExpression(this, span, text);

                // The expression text is parsed alone through standaloneExpression. The resulting
                // tree is paired with the context at the caret and with the span in buffer
                // coordinates.
                UcGrammarParser parser = new UcGrammarParser(new AntlrTokenStream(new UcGrammarLexer(new MutableStringStream(text, 0, true))));
                IAstRuleReturnScope<CommonTree> result = parser.standaloneExpression();

                if (!disableOutline && ((UnrealScriptLanguageProviderPackage)this.LanguageService.Site).UcOptionsPageGeneral.OutlineCurrentExpression)
                    OutlineExpression(span);

                return new UcExpression(result.Tree, GetContext2(line, col), span);
            }
            catch (RecognitionException)
            {
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Walks left across identifiers, keywords and DOT tokens on the same line until it reaches
        /// an opening quote. It then takes the identifier or keyword just before the quote as a
        /// type prefix and continues with the expression walk. The result is false if there is no
        /// quote or no prefix.
        /// </summary>
        private bool NameWalkBackward(TokenInfoWalker tokenWalker, ref TextSpan span)
        {
            if (tokenWalker == null)
                throw new ArgumentNullException("tokenWalker");

            if (!tokenWalker.IsValid)
                return false;

            // The walk is bounded to the line the walker starts on, so a quote on an earlier line
            // is never matched.
            int line = tokenWalker.Line;
            while (tokenWalker.Current.Token != UcColorableLexer.SQUOTE)
            {
                if (!(tokenWalker.MovePrevious() && tokenWalker.Line == line))
                    break;

                if (tokenWalker.Current.Type == TokenType.Identifier)
                    continue;
                if (tokenWalker.Current.Type == TokenType.Keyword)
                    continue;
                if (tokenWalker.Current.Token == UcColorableLexer.DOT)
                    continue;

                break;
            }

            if (tokenWalker.Current.Token != UcColorableLexer.SQUOTE)
                return false;

            if (!tokenWalker.MovePrevious())
                return false;

            if (tokenWalker.Current.Type != TokenType.Identifier && tokenWalker.Current.Type != TokenType.Keyword)
                return false;

            // The span widens to take in the type prefix before the quote. The normal expression
            // walk then goes on from that prefix.
            span = TextSpanHelper.Merge(tokenWalker.CurrentSpan, span);
            return ExpressionWalkBackward(tokenWalker, ref span);
        }

        /// <summary>
        /// Walks right over identifiers, keywords and DOT tokens on the starting line, looking for
        /// a closing quote. The span grows only if that quote is found on the same line, and the
        /// result is true whenever the walker starts valid.
        /// </summary>
        private bool NameWalkForward(TokenInfoWalker tokenWalker, ref TextSpan span)
        {
            if (tokenWalker == null)
                throw new ArgumentNullException("tokenWalker");

            if (!tokenWalker.IsValid)
                return false;

            int line = tokenWalker.CurrentSpan.iStartLine;
            while (tokenWalker.Current.Token != UcColorableLexer.SQUOTE)
            {
                if (!(tokenWalker.MoveNext() && tokenWalker.Line == line))
                    break;

                if (tokenWalker.Current.Type == TokenType.Identifier)
                    continue;
                if (tokenWalker.Current.Type == TokenType.Keyword)
                    continue;
                if (tokenWalker.Current.Token == UcColorableLexer.DOT)
                    continue;

                break;
            }

            if (tokenWalker.Line == line && tokenWalker.Current.Token == UcColorableLexer.SQUOTE)
                span = TextSpanHelper.Merge(span, tokenWalker.CurrentSpan);

            return true;
        }

        /// <summary>
        /// Grows the span leftward token by token while the tokens still form an expression,
        /// judging each token together with tokenPrevious, the token to its right. arrayDepth
        /// counts closing brackets or parentheses that are not yet matched, and inside them most
        /// tokens are accepted. For example, with the caret on B in A[i].B, the walk accepts DOT,
        /// then ] (depth 1), i, [ (depth 0) and A, giving A[i].B. Comments and whitespace are
        /// skipped.
        /// </summary>
        private bool ExpressionWalkBackward(TokenInfoWalker tokenWalker, ref TextSpan span)
        {
            TextSpan startingSpan = span;

            tokenWalker.IgnoreComments = true;
            tokenWalker.IgnoreWhitespace = true;

            int arrayDepth = 0;
            TokenInfo tokenPrevious = tokenWalker.Current;
            tokenWalker.MovePrevious();
            while (tokenWalker.Current.Token != UcGrammarParser.EOF)
            {
                bool finished = false;

                switch (tokenWalker.Current.Type)
                {
                case TokenType.Delimiter:
                    switch (tokenWalker.Current.Token)
                    {
                    case UcColorableLexer.LBRACE:
                    case UcColorableLexer.RBRACE:
                        finished = true;
                        break;

                    case UcColorableLexer.GT:
                    case UcColorableLexer.LT:
                    case UcColorableLexer.COMMA:
                    case UcColorableLexer.SEMI:
                        // Comparison, comma and semicolon tokens end the expression only at depth
                        // 0. Inside brackets they belong to an index or argument list.
                        finished = arrayDepth == 0;
                        break;

                    case UcColorableLexer.LBRACKET:
                    case UcColorableLexer.LPAREN:
                        // An opener at depth 0 is the enclosing call or index, so it ends the
                        // expression, as in Log(Foo.Bar, which gives Foo.Bar. At a greater depth
                        // it matches a closer seen earlier and lowers the depth.
                        if (arrayDepth == 0)
                            finished = true;
                        else
                            arrayDepth--;

                        break;

                    // A closing bracket ends the expression when it follows a complete operand at
                    // depth 0. When the token to its right is DOT, LBRACKET or LPAREN, it is instead
                    // treated as part of a chained access, and the depth goes up until the
                    // matching opener is reached.
                    case UcColorableLexer.RBRACKET:
                    case UcColorableLexer.RPAREN:
                        switch (tokenPrevious.Token)
                        {
                        case UcColorableLexer.DOT:
                        case UcColorableLexer.LBRACKET:
                        case UcColorableLexer.LPAREN:
                            break;

                        default:
                            finished = arrayDepth == 0;
                            break;
                        }

                        if (!finished)
                            arrayDepth++;

                        break;

                    default:
                        break;
                    }
                    break;

                case TokenType.Identifier:
                    // An identifier is kept when DOT, an opening brace, bracket or parenthesis
                    // follows it. Otherwise it is a separate word and ends the expression at depth
                    // 0.
                    switch (tokenPrevious.Token)
                    {
                    case UcColorableLexer.DOT:
                    case UcColorableLexer.LBRACE:
                    case UcColorableLexer.LBRACKET:
                    case UcColorableLexer.LPAREN:
                        break;

                    default:
                        finished = arrayDepth == 0;
                        break;
                    }
                    break;

                case TokenType.Keyword:
                    if (arrayDepth == 0)
                    {
                        switch (tokenWalker.Current.Token)
                        {
                        // const, default and static end the expression when an identifier or
                        // delimiter follows them. When DOT, an Operator token, follows instead, as
                        // in default.Prop, they stay part of it.
                        case UcColorableLexer.UK_CONST:
                        case UcColorableLexer.UK_DEFAULT:
                        case UcColorableLexer.UK_STATIC:
                            switch (tokenPrevious.Type)
                            {
                            case TokenType.Identifier:
                            case TokenType.Delimiter:
                                finished = true;
                                break;
                            }
                            break;

                        // Keyword UK_CLASS is kept only when a string literal follows it, which covers
                        // a class-typed name literal.
                        case UcColorableLexer.UK_CLASS:
                            finished = tokenPrevious.Token != UcColorableLexer.SQUOTE;
                            break;

                        default:
                            // Any other keyword at depth 0 ends the expression, except super, self
                            // and global, which can qualify an access.
                            switch (tokenWalker.CurrentText.ToLowerInvariant())
                            {
                            case "super": // super class/script access qualifier
                            case "self": // explicit local object reference
                            case "global": // explicit global namespace
                                break;

                            default:
                                finished = true;
                                break;
                            }

                            break;
                        }
                    }

                    break;

                case TokenType.Operator:
                    // Operators other than DOT end the expression at depth 0. DOT always joins the
                    // tokens on its two sides.
                    if (tokenWalker.Current.Token != UcColorableLexer.DOT)
                        finished = arrayDepth == 0;

                    break;

                // A string literal directly before a DOT token is taken as part of the expression.
                // When the token does not start at column 0, the walker then steps left over the
                // rest of that literal, without crossing to another line.
                case TokenType.Literal:
                    if (tokenWalker.Current.Token == UcColorableLexer.SQUOTE)
                    {
                        if (tokenPrevious.Token == UcColorableLexer.DOT)
                        {
                            if (tokenWalker.Current.StartIndex > 0)
                            {
                                int line = tokenWalker.Line;
                                do
                                {
                                    tokenPrevious = tokenWalker.Current;

                                    tokenWalker.MovePrevious();
                                    if (tokenWalker.Current.Token == UcColorableLexer.SQUOTE)
                                        break;
                                }
                                // stop when we hit the previous line as the default properties syntax does not allow multi-line constructs
                                while (tokenWalker.Line == line);
                            }
                        }
                        else
                        {
                            finished = arrayDepth == 0;
                        }
                    }
                    else
                    {
                        finished = arrayDepth == 0;
                    }

                    break;

                default:
                    finished = arrayDepth == 0;
                    break;
                }

                if (finished)
                    break;

                // Each accepted token moves the span start to that token, while the end stays
                // where the caret token ended.
                startingSpan.iStartLine = tokenWalker.Line;
                startingSpan.iStartIndex = tokenWalker.Current.StartIndex;
                tokenPrevious = tokenWalker.Current;
                tokenWalker.MovePrevious();
            }

            span = startingSpan;
            // The result reports whether the token the walk stopped on has non-empty text.
            return !string.IsNullOrEmpty(tokenWalker.CurrentText);
        }

        /// <summary>
        /// Extends the span end over the identifier that begins at its exclusive end. For "abc_d x"
        /// with iEndIndex 2, the character at index 2 is 'c', the loop advances over '_' and 'd' to
        /// index 4, and the end becomes 5. Nothing changes if the end is at or past the line
        /// length, or if that character is not a letter, digit or underscore.
        /// </summary>
        private void ExpressionWalkToIdentifierEnd(ref TextSpan span)
        {
            int line = span.iEndLine;
            int charIndex = span.iEndIndex;
            int lineLength = this.GetLineLength(line);
            if (charIndex >= lineLength)
                return;

            string lineText = this.GetText(line, 0, line, lineLength);

            if (!Char.IsLetterOrDigit(lineText[charIndex]) && lineText[charIndex] != '_')
                return;

            while (charIndex < lineText.Length - 1 && (Char.IsLetterOrDigit(lineText[charIndex + 1]) || lineText[charIndex + 1] == '_'))
                charIndex++;

            span.iEndIndex = charIndex + 1;
        }

        /// <summary>
        /// Both the start and end indexes must be strictly below their line's length, so a span
        /// whose end index equals the line length is rejected.
        /// </summary>
        private bool IsValidTextSpan(TextSpan span)
        {
            return TextSpanHelper.IsPositive(span)
                && span.iStartLine >= 0 && span.iStartIndex >= 0
                && span.iEndIndex >= 0
                && span.iEndLine < this.GetLineCount()
                && span.iStartIndex < this.GetLineLength(span.iStartLine)
                && span.iEndIndex < this.GetLineLength(span.iEndLine);
        }

        /// <summary>
        /// Returns the span from the previous UK_LOCAL token to the next SEMI token around the position.
        /// An empty span comes back when either search leaves the function span.
        /// </summary>
        public TextSpan GetLocalStatementSpan(int line, int col, TextSpan functionSpan)
        {
            // The backward search goes on past null tokens and any token that is not UK_LOCAL, and
            // gives up once a token starts before the function span.
            TokenInfoWalker tokenWalker = new TokenInfoWalker(this, line, col);
            while ((tokenWalker.MovePrevious() && tokenWalker.Current == null) || tokenWalker.Current.Token != UcColorableLexer.UK_LOCAL)
            {
                if (TextSpanHelper.StartsBeforeStartOf(tokenWalker.CurrentSpan, functionSpan))
                    return new TextSpan();
            }

            TextSpan currentSpan = tokenWalker.CurrentSpan;

            // A fresh walker from the same position searches forward for the SEMI, so the two
            // searches are independent.
            tokenWalker = new TokenInfoWalker(this, line, col);
            while ((tokenWalker.MoveNext() && tokenWalker.Current == null) || tokenWalker.Current.Token != UcColorableLexer.SEMI)
            {
                if (TextSpanHelper.EndsAfterEndOf(tokenWalker.CurrentSpan, functionSpan))
                    return new TextSpan();
            }

            // The statement span runs from the start of the local keyword to the end of the
            // semicolon.
            currentSpan = TextSpanHelper.Merge(currentSpan, tokenWalker.CurrentSpan);

            return currentSpan;
        }
    }
}
