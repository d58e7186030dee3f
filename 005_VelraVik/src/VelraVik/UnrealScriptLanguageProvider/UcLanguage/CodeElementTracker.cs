/*
 * Tracks the declarations of one UnrealScript source (variables, functions, function parameters
 * and locals) and answers which locals are visible at a cursor inside a function. The constructor
 * subscribes to the source's text-buffer line events, and Dispose releases that subscription. When
 * lines are inserted or deleted, OnChangeLineText shifts the recorded line numbers of locals.
 * Entries are dropped per line through the Remove methods. The nested info classes expose each
 * entry as an IDeclaration for completion and tooltips. Variable and local types are not stored:
 * each read re-lexes and re-parses the declaring statement.
 */
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Antlr.VisualStudio.Package;
using Antlr.VisualStudio.Package.Extensions;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Pimp.VisualStudio.Utility;
using Pimp.VisualStudio.Utility.Extensions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    internal partial class CodeElementTracker : IVsTextLinesEvents, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// One list per declaration kind. Every access shown here locks the list it touches, so
        /// adding, removing and line shifting never interleave inside the same list.
        /// </summary>
        private readonly List<VariableInfo> _variables = new List<VariableInfo>();
        private readonly List<FunctionInfo> _functions = new List<FunctionInfo>();
        private readonly List<FunctionParameterInfo> _functionParameters = new List<FunctionParameterInfo>();
        private readonly List<LocalVariableInfo> _locals = new List<LocalVariableInfo>();
        /// <summary>
        /// The source that all entries belong to; it is passed to each LocalVariableInfo so the
        /// entry can later read file path and text.
        /// </summary>
        private readonly UcSource _source;

        /// <summary>
        /// Subscription cookie for IVsTextLinesEvents. It is non-null from construction until
        /// Dispose releases it and sets it to null.
        /// </summary>
        private ConnectionPointCookie _textLinesEvents;

        #endregion

        #region Constructors

        /// <summary>
        /// Subscribing here means OnChangeLineText starts firing as soon as the tracker exists, and
        /// it keeps firing until Dispose.
        /// </summary>
        public CodeElementTracker(UcSource source)
        {
            _source = source;
            var lines = source.GetTextLines();

            _textLinesEvents = new ConnectionPointCookie(lines, this, typeof(IVsTextLinesEvents));
        }

        #endregion

        #region Public Members

        public IEnumerable<IDeclaration> GetVisibleLocals(TextSpan functionSpan, TextSpan position)
        {
            var result = new List<LocalVariableInfo>();

            // Matches are copied into a fresh list under the lock, so callers enumerate a snapshot
            // that later edits or removals cannot change.
            lock (_locals)
                result.AddRange(_locals.Where(local => TextSpanHelper.IsEmbedded(local.Location.DefinitionLocation.Span, functionSpan))
                        .Where(local => TextSpanHelper.EndsBeforeStartOf(local.Location.DefinitionLocation.Seek, position)));

            return result.Cast<IDeclaration>();
        }
        #endregion

        #region Internal Members

        internal void AddLocalVariable(int line, IToken token)
        {
            TextSpan span = token.ToTextSpan();
            span.iStartLine = span.iEndLine = line;
            lock (_locals)
                _locals.Add(new LocalVariableInfo(token.Text, _source, span));
        }

        /// <summary>
        /// Each removal takes its own lock in turn, so the four removals are not atomic together. A
        /// concurrent reader may see locals already gone while variables on that line are still
        /// present.
        /// </summary>
        internal void RemoveCodeElementsOnLine(int line)
        {
            RemoveVariablesOnLine(line);
            RemoveFunctionsOnLine(line);
            RemoveFunctionParametersOnLine(line);
            RemoveLocalVariablesOnLine(line);
        }

        /// <summary>
        /// Entries match on Line, which is their span's start line. Every Line setter collapses the
        /// span to a single line.
        /// </summary>
        internal void RemoveVariablesOnLine(int line)
        {
            lock (_variables)
                _variables.RemoveAll(i => i.Line == line);
        }

        internal void RemoveFunctionsOnLine(int line)
        {
            lock (_functions)
                _functions.RemoveAll(i => i.Line == line);
        }

        internal void RemoveFunctionParametersOnLine(int line)
        {
            lock (_functionParameters)
                _functionParameters.RemoveAll(i => i.Line == line);
        }

        internal void RemoveLocalVariablesOnLine(int line)
        {
            lock (_locals)
                _locals.RemoveAll(i => i.Line == line);
        }

        #endregion

        #region Dispose Pattern

        /// <summary>
        /// Reads the buffer from the source on every access instead of caching it.
        /// </summary>
        public Microsoft.VisualStudio.TextManager.Interop.IVsTextLines TextLines
        {
            get
            {
                return _source.GetTextLines();
            }
        }

        public bool IsDisposed
        {
            get;
            private set;
        }

        public bool IsDisposing
        {
            get;
            private set;
        }

        /// <summary>
        /// Throws if called again while a dispose is already running. A call after disposal
        /// completes runs again harmlessly, because the cookie is already null.
        /// </summary>
        public void Dispose()
        {
            if (IsDisposing)
                throw new InvalidOperationException();

            try
            {
                IsDisposing = true;
                Dispose(true);
            }
            finally
            {
                // Runs in finally, so the object is marked disposed and finalization is suppressed
                // even if Dispose(true) throws.
                IsDisposed = true;
                IsDisposing = false;
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Attribute changes do not move text, so tracked positions need no update.
        /// </summary>
        void IVsTextLinesEvents.OnChangeLineAttributes(int iFirstLine, int iLastLine)
        {
        }

        void IVsTextLinesEvents.OnChangeLineText(TextLineChange[] pTextLineChange, int fLast)
        {
            if (pTextLineChange == null)
                return;

            foreach (var changes in pTextLineChange)
            {
                int offset = changes.iNewEndLine - changes.iOldEndLine;
                // Edits within a line leave every line number unchanged.
                if (offset == 0)
                    continue;

                int change_line = changes.iOldEndLine;
                // Only _locals is shifted here; entries in the other three lists keep their
                // recorded lines.
                lock (_locals)
                    foreach (var local in _locals)
                        if (local.Line >= change_line)
                            local.Line += offset;
            }
        }

        /// <summary>
        /// Only the managed event subscription is released, and only when called from Dispose.
        /// Nulling the cookie makes a repeated call a no-op.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                if (_textLinesEvents != null)
                {
                    _textLinesEvents.Dispose();
                    _textLinesEvents = null;
                }
        }

        #endregion

        #region CodeElementInfos

        internal sealed partial class FunctionInfo : IDeclaration, IDeclarationProvider, IScopedDeclarationProvider
        {
            /// <summary>
            /// All four info classes share this field layout: name, lazily fetched file path,
            /// owning source, and a definition span that the Line setter keeps on one line.
            /// </summary>
            string _name;
            string _fileName;
            UcSource _source;
            TextSpan _location;

            public FunctionInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            public string Name
            {
                get { return _name; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string FileName
            {
                get
                {
                    // The first non-null path is cached. A null result is fetched again on the
                    // next read.
                    _fileName = _fileName ?? _source.GetFilePath();
                    return _fileName;
                }
            }

            public int Line
            {
                get { return _location.iStartLine; }
                // Setting Line collapses the span onto that line, keeping its columns.
                // OnChangeLineText relies on this when it shifts entries.
                set { _location.iStartLine = _location.iEndLine = value; }
            }

            string IDeclaration.InsertText
            {
                get { return Name; }
            }

            string IDeclaration.DisplayText
            {
                get { return ((IDeclaration)this).InsertText; }
            }

            Color IDeclaration.ForegroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            Color IDeclaration.BackgroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            /// <summary>
            /// Only the call operator "()" yields anything: a single declaration for the function's
            /// return type. Any other op, a null ReturnType, or a type the cache cannot produce
            /// gives an empty result.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                switch (op)
                {
                case "()":
                    var cachedReturnType = ReturnType;
                    if (cachedReturnType == null)
                        return UcElementBase.EmptyDeclarations;

                    var returnType = UcType.FromCache(cachedReturnType);
                    if (returnType == null)
                        return UcElementBase.EmptyDeclarations;

                    return new[] { returnType };

                default:
                    return UcElementBase.EmptyDeclarations;
                }
            }
        }

        internal sealed partial class FunctionParameterInfo : IDeclaration, IDeclarationProvider
        {
            string _name;
            string _fileName;
            UcSource _source;
            TextSpan _location;

            public FunctionParameterInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            public string Name
            {
                get { return _name; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string FileName
            {
                get
                {
                    _fileName = _fileName ?? _source.GetFilePath();
                    return _fileName;
                }
            }

            public int Line
            {
                get { return _location.iStartLine; }
                set { _location.iStartLine = _location.iEndLine = value; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeElementLocation Location
            {
                // A new location is built on every read from the current span, so it reflects any
                // line shifts made since construction.
                get { return new CodeElementLocation { DefinitionLocation = new CodeSpan(FileName, _location) }; }
            }

            IconImageIndex IDeclaration.Glyph
            {
                get { return IconImageIndex.Variable; }
            }

            string IDeclaration.DropDownText
            {
                get { return ((IDeclaration)this).InsertText; }
            }

            string IDeclaration.InsertText
            {
                get { return Name; }
            }

            string IDeclaration.DisplayText
            {
                get { return ((IDeclaration)this).InsertText; }
            }

            /// <summary>
            /// Includes the type when ParameterType is known, for example "(parameter) int Count",
            /// and otherwise only the name.
            /// </summary>
            string IDeclaration.DataTipText
            {
                get
                {
                    if (ParameterType != null)
                        return string.Format("(parameter) {0} {1}", ParameterType.Name, Name);

                    return String.Format("(parameter) {0}", Name);
                }
            }

            string IDeclaration.Description
            {
                get
                {
                    return ((IDeclaration)this).DataTipText;
                }
            }

            Color IDeclaration.ForegroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            Color IDeclaration.BackgroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            /// <summary>
            /// Resolves the parameter's type and forwards op to it, so member access on a parameter
            /// lists that type's declarations. Without a resolvable type the result is empty.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                var cachedParameterType = ParameterType;
                if (cachedParameterType == null)
                    return UcElementBase.EmptyDeclarations;

                var parameterType = UcType.FromCache(cachedParameterType);
                if (parameterType == null)
                    return UcElementBase.EmptyDeclarations;

                return parameterType.GetDeclarations(op);
            }
        }

        internal sealed class VariableInfo : IDeclaration, IDeclarationProvider
        {
            string _name;
            string _fileName;
            UcSource _source;
            TextSpan _location;

            public VariableInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            public string Name
            {
                get { return _name; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string FileName
            {
                get
                {
                    _fileName = _fileName ?? _source.GetFilePath();
                    return _fileName;
                }
            }

            public int Line
            {
                get { return _location.iStartLine; }
                set { _location.iStartLine = _location.iEndLine = value; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeElementLocation Location
            {
                get { return new CodeElementLocation { DefinitionLocation = new CodeSpan(FileName, _location) }; }
            }

            /// <summary>
            /// Recomputed on every read with no caching, so each access re-lexes and re-parses the
            /// declaring statement. DataTipText reads it twice.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public UcCachedType VariableType
            {
                get
                {
                    try
                    {
                        // Picks the last mapping whose line range includes Line at both ends. If
                        // the line lies in no mapped function, there is no type.
                        UcSource.ElementSpanMapping map = _source.FunctionSpans.LastOrDefault(m => (m._startLine <= Line && !(m._endLine < Line)));
                        if (map == null)
                            return null;

                        // The function span covers whole lines: columns are set to 0 and only the
                        // line range comes from the mapping.
                        TextSpan functionSpan = new TextSpan { iStartLine = map._startLine, iStartIndex = 0, iEndLine = map._endLine, iEndIndex = 0 };
                        // Narrows to the single declaration statement that starts at this entry's
                        // position, so only that text is parsed.
                        TextSpan localSpan = _source.GetLocalStatementSpan(_location.iStartLine, _location.iStartIndex, functionSpan);

                        // A fresh lexer, token stream and parser run the functionLocal rule over
                        // just the statement text. The token stream is kept because type text is
                        // read back from its token ranges.
                        var scanner = new UcGrammarLexer(new MutableStringStream(_source.GetText(localSpan)));
                        var tokens = new AntlrTokenStream(scanner);
                        var parser = new UcGrammarParser(tokens);
                        var localDeclaration = parser.functionLocal().Tree;
                        // The tree needs at least four children, because child 2 is read as the
                        // type and declared names are searched from child 3 on.
                        if ((localDeclaration != null) && (localDeclaration.ChildCount > 3))
                        {
                            var typeNode = localDeclaration.Children[2] as CommonTree;
                            if (typeNode != null)
                            {
                                string dims = null;
                                string type = null;
                                // For a dynamic array, the element type is the type node's second
                                // child, and an empty dims string marks the array as unsized.
                                if (typeNode.Type == UcGrammarParser.AST_DYNARRAY)
                                {
                                    dims = String.Empty;
                                    type = tokens.ToString(((typeNode.Children[1] as CommonTree)).TokenStartIndex, (((typeNode.Children[1] as CommonTree)).TokenStopIndex));
                                }
                                else
                                {
                                    // For other types, the type text is every token the type node
                                    // spans.
                                    type = tokens.ToString(typeNode.TokenStartIndex, (typeNode.TokenStopIndex));
                                }

                                // Names compare case-insensitively. A matched name node with
                                // exactly one child supplies that child's text as dims, so a child
                                // "4" yields TypeArray(t, "4"). This overrides the empty dims set
                                // for a dynamic array.
                                var nameNode =
                                    localDeclaration.Children.Skip(3).FirstOrDefault(i => string.Equals(i.Text, Name, StringComparison.OrdinalIgnoreCase)) as CommonTree;
                                if ((nameNode != null) && (nameNode.ChildCount == 1))
                                    dims = nameNode.Children[0].Text;

                                if (!string.IsNullOrEmpty(type))
                                {
                                    // A type missing from the cache still yields an unresolved
                                    // type object, so a name can be shown for it.
                                    var t = UcCache.ResolveType(type);
                                    if (t == null)
                                        t = UcCache.GetUnresolvedType(type);

                                    // A null dims means a plain, non-array type.
                                    if (dims != null)
                                        t = new TypeArray(t, dims);

                                    return t;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Critical exceptions propagate. Any other failure while parsing or
                        // resolving yields null, so tooltips fall back to the bare name.
                        if (ex.IsCritical())
                        {
                            throw;
                        }
                    }

                    return null;
                }
            }

            IconImageIndex IDeclaration.Glyph
            {
                get { return IconImageIndex.Variable; }
            }

            string IDeclaration.DropDownText
            {
                get { return ((IDeclaration)this).InsertText; }
            }

            string IDeclaration.InsertText
            {
                get { return Name; }
            }

            string IDeclaration.DisplayText
            {
                get { return ((IDeclaration)this).InsertText; }
            }

            string IDeclaration.DataTipText
            {
                get
                {
                    // Shows "type name", such as "int Health", with no prefix, unlike the
                    // parameter and local forms.
                    if (VariableType != null)
                        return string.Format("{0} {1}", VariableType.Name, Name);

                    return string.Format("{0}", Name);
                }
            }

            string IDeclaration.Description
            {
                get { return ((IDeclaration)this).DataTipText; }
            }

            Color IDeclaration.ForegroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            Color IDeclaration.BackgroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            /// <summary>
            /// Forwards op to the variable's resolved type. An empty result comes back when the
            /// type cannot be parsed or the cache cannot produce it.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                var cachedVariableType = VariableType;
                if (cachedVariableType == null)
                    return UcElementBase.EmptyDeclarations;

                var variableType = UcType.FromCache(cachedVariableType);
                if (variableType == null)
                    return UcElementBase.EmptyDeclarations;

                return variableType.GetDeclarations(op);
            }
        }

        /// <summary>
        /// The declaration class used by AddLocalVariable and GetVisibleLocals, and the only kind
        /// that OnChangeLineText shifts.
        /// </summary>
        internal sealed class LocalVariableInfo : IDeclaration, IDeclarationProvider
        {
            string _name;
            string _fileName;
            UcSource _source;
            TextSpan _location;

            public LocalVariableInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            public string Name
            {
                get { return _name; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string FileName
            {
                get
                {
                    // The path is fetched once and reused while it stays non-null.
                    _fileName = _fileName ?? _source.GetFilePath();
                    return _fileName;
                }
            }

            public int Line
            {
                get { return _location.iStartLine; }
                set { _location.iStartLine = _location.iEndLine = value; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeElementLocation Location
            {
                // Built fresh per read; GetVisibleLocals compares its span and Seek against the
                // function span and cursor.
                get { return new CodeElementLocation { DefinitionLocation = new CodeSpan(FileName, _location) }; }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public UcCachedType LocalType
            {
                get
                {
                    try
                    {
                        // Without an enclosing function mapping for Line, the local gets no type.
                        UcSource.ElementSpanMapping map = _source.FunctionSpans.LastOrDefault(m => (m._startLine <= Line && !(m._endLine < Line)));
                        if (map == null)
                            return null;

                        TextSpan functionSpan = new TextSpan { iStartLine = map._startLine, iStartIndex = 0, iEndLine = map._endLine, iEndIndex = 0 };
                        TextSpan localSpan = _source.GetLocalStatementSpan(_location.iStartLine, _location.iStartIndex, functionSpan);

                        var scanner = new UcGrammarLexer(new MutableStringStream(_source.GetText(localSpan)));
                        var tokens = new AntlrTokenStream(scanner);
                        var parser = new UcGrammarParser(tokens);
                        var localDeclaration = parser.functionLocal().Tree;
                        if ((localDeclaration != null) && (localDeclaration.ChildCount > 3))
                        {
                            var typeNode = localDeclaration.Children[2] as CommonTree;
                            if (typeNode != null)
                            {
                                string dims = null;
                                string type = null;
                                // An empty dims string means a dynamic array whose element type is
                                // the type node's second child.
                                if (typeNode.Type == UcGrammarParser.AST_DYNARRAY)
                                {
                                    dims = String.Empty;
                                    type = tokens.ToString(((typeNode.Children[1] as CommonTree)).TokenStartIndex, (((typeNode.Children[1] as CommonTree)).TokenStopIndex));
                                }
                                else
                                {
                                    type = tokens.ToString(typeNode.TokenStartIndex, (typeNode.TokenStopIndex));
                                }

                                // A one-child name node replaces dims with that child's text,
                                // including for dynamic arrays.
                                var nameNode =
                                    localDeclaration.Children.Skip(3).FirstOrDefault(i => string.Equals(i.Text, Name, StringComparison.OrdinalIgnoreCase)) as CommonTree;
                                if ((nameNode != null) && (nameNode.ChildCount == 1))
                                    dims = nameNode.Children[0].Text;

                                if (!string.IsNullOrEmpty(type))
                                {
                                    var t = UcCache.ResolveType(type);
                                    if (t == null)
                                        t = UcCache.GetUnresolvedType(type);

                                    if (dims != null)
                                        t = new TypeArray(t, dims);

                                    return t;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Critical exceptions propagate; any other failure makes the type unknown.
                        if (ex.IsCritical())
                        {
                            throw;
                        }
                    }

                    return null;
                }
            }

            IconImageIndex IDeclaration.Glyph
            {
                get { return IconImageIndex.Variable; }
            }

            string IDeclaration.DropDownText
            {
                get { return ((IDeclaration)this).InsertText; }
            }

            string IDeclaration.InsertText
            {
                get { return Name; }
            }

            string IDeclaration.DisplayText
            {
                get { return ((IDeclaration)this).InsertText; }
            }

            string IDeclaration.DataTipText
            {
                get
                {
                    // For example "(local variable) int i", or just "(local variable) i" when the
                    // type cannot be derived.
                    if (LocalType != null)
                        return string.Format("(local variable) {0} {1}", LocalType.Name, Name);

                    return String.Format("(local variable) {0}", Name);
                }
            }

            string IDeclaration.Description
            {
                get
                {
                    return ((IDeclaration)this).DataTipText;
                }
            }

            Color IDeclaration.ForegroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            Color IDeclaration.BackgroundColor
            {
                get { return System.Drawing.Color.Empty; }
            }

            /// <summary>
            /// Forwards op to the local's resolved type, so completion after a local lists that
            /// type's declarations. The result is empty when no type can be derived.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                var cachedLocalType = LocalType;
                if (cachedLocalType == null)
                    return UcElementBase.EmptyDeclarations;

                var localType = UcType.FromCache(cachedLocalType);
                if (localType == null)
                    return UcElementBase.EmptyDeclarations;

                return localType.GetDeclarations(op);
            }
        }

        #endregion
    }
}
