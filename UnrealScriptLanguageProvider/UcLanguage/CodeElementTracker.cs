/*
 * Keeps the declarations found in one UnrealScript source buffer (variables, functions, function
 * parameters and local variables) in four lists that each method locks separately, and matches
 * entries to lines through their Line property. The constructor subscribes to the buffer's text
 * line events. When an edit adds or removes lines, OnChangeLineText moves only the local variables
 * by the line difference. AddLocalVariable records locals, RemoveCodeElementsOnLine clears every
 * kind of entry on one line, and GetVisibleLocals returns the locals declared earlier in a given
 * function. VariableInfo and LocalVariableInfo work out their type on demand by lexing and parsing
 * the declaration statement read back from the buffer. Dispose releases the event connection.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Antlr.Runtime;
    using Antlr.Runtime.Tree;
    using Antlr.VisualStudio.Package;
    using Antlr.VisualStudio.Package.Extensions;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Cache;
    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;
    using Pimp.VisualStudio.Utility;
    using Pimp.VisualStudio.Utility.Extensions;

    internal partial class CodeElementTracker : IVsTextLinesEvents, IDisposable
    {
        /// <summary>
        /// The buffer whose line events are watched; it is handed to every info object created
        /// here, which reads file paths, function spans and statement text back from it.
        /// </summary>
        private readonly UcSource _source;
        /// <summary>
        /// Event connection to the buffer; Dispose(bool) sets it to null after releasing it, so a
        /// later call does not release it a second time.
        /// </summary>
        private ConnectionPointCookie _textLinesEvents;
        /// <summary>
        /// Each of the four lists is its own lock object, and every method touching a list locks
        /// only that list.
        /// </summary>
        private readonly List<VariableInfo> _variables = new List<VariableInfo>();
        private readonly List<FunctionInfo> _functions = new List<FunctionInfo>();
        private readonly List<FunctionParameterInfo> _functionParameters = new List<FunctionParameterInfo>();
        private readonly List<LocalVariableInfo> _locals = new List<LocalVariableInfo>();

        /// <summary>
        /// The event hook is made here, so line changes are tracked from construction until
        /// Dispose, including any that come before the first local is added.
        /// </summary>
        public CodeElementTracker(UcSource source)
        {
            _source = source;

            IVsTextLines textLines = source.GetTextLines();
            _textLinesEvents = new ConnectionPointCookie(textLines, this, typeof(IVsTextLinesEvents));
        }

        public IEnumerable<IDeclaration> GetVisibleLocals(TextSpan functionSpan, TextSpan position)
        {
            List<LocalVariableInfo> visibleLocals = new List<LocalVariableInfo>();

            lock (_locals)
            {
                // The matches are copied into a new list while the lock is held, so the caller
                // enumerates a snapshot that later additions, removals or line shifts do not
                // change.
                visibleLocals.AddRange(
                    from local in _locals
                    where TextSpanHelper.IsEmbedded(local.Location.DefinitionLocation.Span, functionSpan)
                    where TextSpanHelper.EndsBeforeStartOf(local.Location.DefinitionLocation.Seek, position)
                    select local);
            }

            return visibleLocals.Cast<IDeclaration>();
        }

        /// <summary>
        /// Asked for from the source on every read instead of being stored.
        /// </summary>
        public IVsTextLines TextLines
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
        /// A call made while a dispose is running throws InvalidOperationException. A call after
        /// one has finished passes the check and runs Dispose(true) again, which does nothing more
        /// because the cookie is already null.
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
                // Set in the finally block, so the object counts as disposed even if Dispose(true)
                // throws.
                IsDisposed = true;
                IsDisposing = false;

                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Changing line attributes moves no lines, so no stored line number needs updating.
        /// </summary>
        void IVsTextLinesEvents.OnChangeLineAttributes(int iFirstLine, int iLastLine)
        {
        }

        void IVsTextLinesEvents.OnChangeLineText(TextLineChange[] pTextLineChange, int fLast)
        {
            if (pTextLineChange == null)
                return;

            foreach (TextLineChange change in pTextLineChange)
            {
                int delta = change.iNewEndLine - change.iOldEndLine;
                // A change that leaves the line count the same moves nothing, even when text
                // inside lines has changed.
                if (delta == 0)
                    continue;

                // Stored lines are compared with the old end line because they still hold
                // positions from before the edit.
                int lineStart = change.iOldEndLine;

                // The lock is taken once per change, so another thread may see the locals after
                // some changes in the array have been applied but not others.
                lock (_locals)
                {
                    foreach (var local in _locals)
                    {
                        if (local.Line < lineStart)
                            continue;

                        local.Line += delta;
                    }
                }
            }
        }

        /// <summary>
        /// Column positions come from the token, but the start and end lines are both forced to the
        /// given line. A token covering several lines is therefore stored as one line, which is the
        /// line RemoveLocalVariablesOnLine and OnChangeLineText compare.
        /// </summary>
        internal void AddLocalVariable(int line, IToken token)
        {
            TextSpan span = token.ToTextSpan();
            span.iStartLine = span.iEndLine = line;

            lock (_locals)
            {
                _locals.Add(new LocalVariableInfo(token.Text, _source, span));
            }
        }

        /// <summary>
        /// Each list is locked in turn, so the four removals do not happen as one atomic step, and
        /// another thread can see some kinds already cleared and others not.
        /// </summary>
        internal void RemoveCodeElementsOnLine(int line)
        {
            RemoveVariablesOnLine(line);
            RemoveFunctionsOnLine(line);
            RemoveFunctionParametersOnLine(line);
            RemoveLocalVariablesOnLine(line);
        }

        /// <summary>
        /// An entry matches only by its start line, because Line reads iStartLine; an entry whose
        /// span starts on an earlier line is kept.
        /// </summary>
        internal void RemoveVariablesOnLine(int line)
        {
            lock (_variables)
            {
                _variables.RemoveAll(new Predicate<VariableInfo>(delegate(VariableInfo i) { return i.Line == line; }));
            }
        }

        internal void RemoveFunctionsOnLine(int line)
        {
            lock (_functions)
            {
                _functions.RemoveAll(new Predicate<FunctionInfo>(delegate(FunctionInfo i) { return i.Line == line; }));
            }
        }

        internal void RemoveFunctionParametersOnLine(int line)
        {
            lock (_functionParameters)
            {
                _functionParameters.RemoveAll(new Predicate<FunctionParameterInfo>(delegate(FunctionParameterInfo i) { return i.Line == line; }));
            }
        }

        internal void RemoveLocalVariablesOnLine(int line)
        {
            lock (_locals)
            {
                _locals.RemoveAll(new Predicate<LocalVariableInfo>(delegate(LocalVariableInfo i) { return i.Line == line; }));
            }
        }

        /// <summary>
        /// With disposing false nothing is released; the cookie is released only on the Dispose()
        /// path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_textLinesEvents != null)
                {
                    _textLinesEvents.Dispose();
                    _textLinesEvents = null;
                }
            }
        }

        /// <summary>
        /// Declaration entry for a variable. Only its line can change after construction, and its
        /// type is worked out again on each request from the current buffer text.
        /// </summary>
        internal sealed class VariableInfo : IDeclaration, IDeclarationProvider
        {
            private string _name;
            /// <summary>
            /// Filled on the first FileName read and reused after that.
            /// </summary>
            private string _fileName;
            private UcSource _source;
            private TextSpan _location;

            public VariableInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            #region IDeclaration Members

            public string Name
            {
                get
                {
                    return _name;
                }
            }

            /// <summary>
            /// The setter moves the span by setting the start and end line to the same value; the
            /// column indexes stay as they are.
            /// </summary>
            public int Line
            {
                get
                {
                    return _location.iStartLine;
                }

                set
                {
                    _location.iStartLine = _location.iEndLine = value;
                }
            }

            IconImageIndex IDeclaration.Glyph
            {
                get
                {
                    return IconImageIndex.Variable;
                }
            }

            /// <summary>
            /// The drop-down text, display text and insert text all come down to Name.
            /// </summary>
            string IDeclaration.DropDownText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            string IDeclaration.InsertText
            {
                get
                {
                    return Name;
                }
            }

            string IDeclaration.DisplayText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            /// <summary>
            /// Gives "type name", for example "int Count", when the type resolves, and the bare
            /// name otherwise. VariableType is read twice here, so the declaration is parsed twice.
            /// </summary>
            string IDeclaration.DataTipText
            {
                get
                {
                    if (VariableType != null)
                        return string.Format("{0} {1}", VariableType.Name, Name);
                    else
                        return string.Format("{0}", Name);
                }
            }

            /// <summary>
            /// Same text as the data tip.
            /// </summary>
            string IDeclaration.Description
            {
                get
                {
                    return ((IDeclaration)this).DataTipText;
                }
            }

            Color IDeclaration.ForegroundColor
            {
                get
                {
                    // Color.Empty sets no explicit color.
                    return Color.Empty;
                }
            }

            Color IDeclaration.BackgroundColor
            {
                get
                {
                    return Color.Empty;
                }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string FileName
            {
                get
                {
                    // The path is fetched once and kept. A null result is asked for again on the
                    // next read, because ?? treats the cached null as unset.
                    _fileName = _fileName ?? _source.GetFilePath();
                    return _fileName;
                }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeElementLocation Location
            {
                get
                {
                    // A new location is built on each read from the current _location, so it
                    // reflects any change made through Line.
                    return new CodeElementLocation { DefinitionLocation = new CodeSpan(FileName, _location) };
                }
            }

            #endregion

            /// <summary>
            /// Finds the function that holds this line, gets the local statement span at the stored
            /// line and column inside it, parses that text with the functionLocal rule, and builds
            /// a type from the tree. It returns null when any step finds nothing.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public UcCachedType VariableType
            {
                get
                {
                    try
                    {
                        // LastOrDefault means that when several function spans contain the line,
                        // the last one in FunctionSpans is used. A variable outside every function
                        // gets null.
                        var func = _source.FunctionSpans.LastOrDefault(map => map._startLine <= Line && map._endLine >= Line);
                        if (func == null)
                            return null;

                        // The function span starts at column 0 of its first line and ends at
                        // column 0 of its last line.
                        TextSpan funcSpan = new TextSpan { iStartLine = func._startLine, iStartIndex = 0, iEndLine = func._endLine, iEndIndex = 0 };
                        TextSpan declLocation = _source.GetLocalStatementSpan(_location.iStartLine, _location.iStartIndex, funcSpan);
                        string text = _source.GetText(declLocation);
                        var stream = new MutableStringStream(text, 0, true, null);
                        var lexer = new UcGrammarLexer(stream);
                        // A new lexer and token stream are made over just the statement text, so
                        // the token indexes in the tree point into this stream and not into the
                        // whole buffer.
                        AntlrTokenStream localStatementTokens = new AntlrTokenStream(lexer);

                        UcGrammarParser parser = new UcGrammarParser(localStatementTokens);
                        var localResult = parser.functionLocal();

                        var localStatement = localResult.Tree;
                        // Needs at least four children: index 2 holds the type, and the declared
                        // names start at index 3.
                        if (localStatement != null && localStatement.ChildCount > 3)
                        {
                            var declaration = localStatement.Children[2] as CommonTree;
                            if (declaration != null)
                            {
                                // if the first child is a type tree, we are looking at an array type
                                string arrayLength = null;
                                string typeName = null;
                                // When the declaration node has type AST_DYNARRAY, the type name is
                                // taken from its second child, and an empty array length marks an
                                // array whose size is not given. Any other node is taken whole as
                                // the type name.
                                if (declaration.Type == UcGrammarParser.AST_DYNARRAY)
                                {
                                    // Empty and null mean different things: null means no array,
                                    // while empty still produces a TypeArray, with no length
                                    // given.
                                    arrayLength = string.Empty;
                                    typeName =
                                        localStatementTokens.ToString(
                                            (declaration.Children[1] as CommonTree).TokenStartIndex,
                                            (declaration.Children[1] as CommonTree).TokenStopIndex);
                                }
                                else
                                {
                                    // The type name is the source text of every token the
                                    // declaration node covers, taken from the statement's own
                                    // token stream.
                                    typeName = localStatementTokens.ToString(declaration.TokenStartIndex,
                                                                               declaration.TokenStopIndex);
                                }

                                // check if this local declaration declares additional variables with the same type
                                CommonTree identifier =
                                    localStatement.Children.Skip(3).FirstOrDefault(
                                        i => string.Equals(i.Text, Name, StringComparison.OrdinalIgnoreCase)) as
                                    CommonTree;
                                if (identifier != null && identifier.ChildCount == 1)
                                {
                                    arrayLength = identifier.Children[0].Text;
                                }

                                if (!string.IsNullOrEmpty(typeName))
                                {
                                    // A name the cache cannot resolve still gets an unresolved
                                    // type object, so the data tip can show the written name.
                                    var type = UcCache.ResolveType(typeName) ?? UcCache.GetUnresolvedType(typeName);
                                    if (arrayLength != null)
                                        type = new TypeArray(type, arrayLength);
                                    return type;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions that IsCritical flags are rethrown; any other exception
                        // thrown while parsing or resolving makes the getter return null.
                        if (ex.IsCritical())
                            throw;
                    }

                    return null;
                }
            }

            /// <summary>
            /// Lists the members that the variable's type offers for op. A variable with no
            /// resolved type, or a type that UcType.FromCache cannot map, gives the shared empty
            /// set.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                UcCachedType type = VariableType;
                if (type == null)
                    return UcElementBase.EmptyDeclarations;

                UcType element = UcType.FromCache(type);
                if (element == null)
                    return UcElementBase.EmptyDeclarations;

                return element.GetDeclarations(op);
            }
        }

        internal sealed partial class FunctionInfo : IDeclaration, IDeclarationProvider, IScopedDeclarationProvider
        {
            /// <summary>
            /// Same fields and lazy file path as VariableInfo.
            /// </summary>
            private string _name;
            private string _fileName;
            private UcSource _source;
            private TextSpan _location;

            /// <summary>
            /// Declaration entry for a function. In the part shown, only its name, line, colors,
            /// file name and call result are given.
            /// </summary>
            public FunctionInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            #region IDeclaration Members

            public string Name
            {
                get
                {
                    return _name;
                }
            }

            /// <summary>
            /// Moves the entry to one line, as in the other info classes.
            /// </summary>
            public int Line
            {
                get
                {
                    return _location.iStartLine;
                }

                set
                {
                    _location.iStartLine = _location.iEndLine = value;
                }
            }

            string IDeclaration.InsertText
            {
                get
                {
                    return Name;
                }
            }

            string IDeclaration.DisplayText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            Color IDeclaration.ForegroundColor
            {
                get
                {
                    return Color.Empty;
                }
            }

            Color IDeclaration.BackgroundColor
            {
                get
                {
                    return Color.Empty;
                }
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

            #endregion

            #region IDeclarationProvider Members

            /// <summary>
            /// Only the call operator "()" gives a result, and that result is the return type
            /// itself as a single entry rather than that type's members. Any other op, a null
            /// ReturnType or a type that UcType.FromCache cannot map gives the empty set.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                if (op != "()")
                    return UcElementBase.EmptyDeclarations;

                UcCachedType type = ReturnType;
                if (type == null)
                    return UcElementBase.EmptyDeclarations;

                UcType element = UcType.FromCache(type);
                if (element == null)
                    return UcElementBase.EmptyDeclarations;

                return new IDeclaration[] { element };
            }

            #endregion
        }

        internal sealed partial class FunctionParameterInfo : IDeclaration, IDeclarationProvider
        {
            private string _name;
            private string _fileName;
            private UcSource _source;
            private TextSpan _location;

            /// <summary>
            /// Declaration entry for a function parameter; its type comes from ParameterType.
            /// </summary>
            public FunctionParameterInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            #region IDeclaration Members

            public string Name
            {
                get
                {
                    return _name;
                }
            }

            /// <summary>
            /// The setter moves the span to one line and leaves the columns as they are.
            /// </summary>
            public int Line
            {
                get
                {
                    return _location.iStartLine;
                }

                set
                {
                    _location.iStartLine = _location.iEndLine = value;
                }
            }

            IconImageIndex IDeclaration.Glyph
            {
                get
                {
                    return IconImageIndex.Variable;
                }
            }

            string IDeclaration.DropDownText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            string IDeclaration.InsertText
            {
                get
                {
                    return Name;
                }
            }

            string IDeclaration.DisplayText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            /// <summary>
            /// Example: "(parameter) int Count" when the type is known, "(parameter) Count" when it
            /// is not. ParameterType is read twice.
            /// </summary>
            string IDeclaration.DataTipText
            {
                get
                {
                    if (ParameterType != null)
                        return string.Format("(parameter) {0} {1}", ParameterType.Name, Name);
                    else
                        return string.Format("(parameter) {0}", Name);
                }
            }

            /// <summary>
            /// Same text as the data tip.
            /// </summary>
            string IDeclaration.Description
            {
                get
                {
                    return ((IDeclaration)this).DataTipText;
                }
            }

            Color IDeclaration.ForegroundColor
            {
                get
                {
                    return Color.Empty;
                }
            }

            Color IDeclaration.BackgroundColor
            {
                get
                {
                    return Color.Empty;
                }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string FileName
            {
                get
                {
                    // Cached after the first read that returns a non-null path.
                    _fileName = _fileName ?? _source.GetFilePath();
                    return _fileName;
                }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeElementLocation Location
            {
                get
                {
                    // Built on each read, so Line changes show up here.
                    return new CodeElementLocation { DefinitionLocation = new CodeSpan(FileName, _location) };
                }
            }

            #endregion

            #region IDeclarationProvider Members

            /// <summary>
            /// Gives the members of the parameter's type for op, or the empty set when the type or
            /// its UcType is missing.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                UcCachedType type = ParameterType;
                if (type == null)
                    return UcElementBase.EmptyDeclarations;

                UcType element = UcType.FromCache(type);
                if (element == null)
                    return UcElementBase.EmptyDeclarations;

                return element.GetDeclarations(op);
            }

            #endregion
        }

        /// <summary>
        /// Entry for a local variable. AddLocalVariable creates these, OnChangeLineText moves their
        /// Line, and GetVisibleLocals filters them.
        /// </summary>
        internal sealed class LocalVariableInfo : IDeclaration, IDeclarationProvider
        {
            private string _name;
            private string _fileName;
            private UcSource _source;
            private TextSpan _location;

            public LocalVariableInfo(string name, UcSource source, TextSpan span)
            {
                _name = name;
                _source = source;
                _location = span;
            }

            #region IDeclaration Members

            public string Name
            {
                get
                {
                    return _name;
                }
            }

            public int Line
            {
                get
                {
                    return _location.iStartLine;
                }

                set
                {
                    // Line is the value compared by RemoveLocalVariablesOnLine and shifted on
                    // edits, so both start and end lines move together.
                    _location.iStartLine = _location.iEndLine = value;
                }
            }

            IconImageIndex IDeclaration.Glyph
            {
                get
                {
                    return IconImageIndex.Variable;
                }
            }

            string IDeclaration.DropDownText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            string IDeclaration.InsertText
            {
                get
                {
                    return Name;
                }
            }

            string IDeclaration.DisplayText
            {
                get
                {
                    return ((IDeclaration)this).InsertText;
                }
            }

            /// <summary>
            /// Example: "(local variable) int Count" when the type resolves, and "(local variable)
            /// Count" otherwise. LocalType is parsed twice here.
            /// </summary>
            string IDeclaration.DataTipText
            {
                get
                {
                    if (LocalType != null)
                        return string.Format("(local variable) {0} {1}", LocalType.Name, Name);
                    else
                        return string.Format("(local variable) {0}", Name);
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
                get
                {
                    return Color.Empty;
                }
            }

            Color IDeclaration.BackgroundColor
            {
                get
                {
                    return Color.Empty;
                }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public string FileName
            {
                get
                {
                    // Cached after the first non-null path.
                    _fileName = _fileName ?? _source.GetFilePath();
                    return _fileName;
                }
            }

            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public CodeElementLocation Location
            {
                get
                {
                    // Built on each read from the current span. GetVisibleLocals uses its Span and
                    // Seek to decide visibility.
                    return new CodeElementLocation { DefinitionLocation = new CodeSpan(FileName, _location) };
                }
            }

            #endregion

            /// <summary>
            /// Works out the type by the same steps as VariableType: the enclosing function span,
            /// the statement span at the stored position, a parse with functionLocal, then the type
            /// name and any array length taken from the tree.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public UcCachedType LocalType
            {
                get
                {
                    try
                    {
                        // Among function spans that contain the line, the last one listed wins. A
                        // local outside every function gets null.
                        var func = _source.FunctionSpans.LastOrDefault(map => map._startLine <= Line && map._endLine >= Line);
                        if (func == null)
                            return null;

                        TextSpan funcSpan = new TextSpan { iStartLine = func._startLine, iStartIndex = 0, iEndLine = func._endLine, iEndIndex = 0 };
                        TextSpan declLocation = _source.GetLocalStatementSpan(_location.iStartLine, _location.iStartIndex, funcSpan);
                        string text = _source.GetText(declLocation);
                        var stream = new MutableStringStream(text, 0, true, null);
                        var lexer = new UcGrammarLexer(stream);
                        AntlrTokenStream localStatementTokens = new AntlrTokenStream(lexer);

                        UcGrammarParser parser = new UcGrammarParser(localStatementTokens);
                        var localResult = parser.functionLocal();

                        var localStatement = localResult.Tree;
                        // Index 2 is the type node, and at least one name at index 3 or later must
                        // follow it.
                        if (localStatement != null && localStatement.ChildCount > 3)
                        {
                            var declaration = localStatement.Children[2] as CommonTree;
                            if (declaration != null)
                            {
                                // if the first child is a type tree, we are looking at an array type
                                string arrayLength = null;
                                string typeName = null;
                                // When the declaration node has type AST_DYNARRAY, the type name is
                                // taken from its second child, and an empty array length marks an
                                // array whose size is not given. Any other node is taken whole as
                                // the type name.
                                if (declaration.Type == UcGrammarParser.AST_DYNARRAY)
                                {
                                    // Empty marks an array with no length; null means the type is
                                    // not wrapped in TypeArray.
                                    arrayLength = string.Empty;
                                    typeName =
                                        localStatementTokens.ToString(
                                            (declaration.Children[1] as CommonTree).TokenStartIndex,
                                            (declaration.Children[1] as CommonTree).TokenStopIndex);
                                }
                                else
                                {
                                    typeName = localStatementTokens.ToString(declaration.TokenStartIndex,
                                                                               declaration.TokenStopIndex);
                                }

                                // check if this local declaration declares additional variables with the same type
                                CommonTree identifier =
                                    localStatement.Children.Skip(3).FirstOrDefault(
                                        i => string.Equals(i.Text, Name, StringComparison.OrdinalIgnoreCase)) as
                                    CommonTree;
                                // A single child on the matching name is the written array length,
                                // for example "8" in "Values[8]", and it replaces the empty
                                // marker.
                                if (identifier != null && identifier.ChildCount == 1)
                                {
                                    arrayLength = identifier.Children[0].Text;
                                }

                                if (!string.IsNullOrEmpty(typeName))
                                {
                                    // Falls back to an unresolved type object so the written name
                                    // can still appear.
                                    var type = UcCache.ResolveType(typeName) ?? UcCache.GetUnresolvedType(typeName);
                                    if (arrayLength != null)
                                        type = new TypeArray(type, arrayLength);
                                    return type;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions flagged as critical are rethrown; any other failure while
                        // reading or parsing gives null.
                        if (ex.IsCritical())
                            throw;
                    }

                    return null;
                }
            }

            #region IDeclarationProvider Members

            /// <summary>
            /// Gives the members of the local's type for op, or the shared empty set when no type
            /// or no UcType is found.
            /// </summary>
            IEnumerable<IDeclaration> IDeclarationProvider.GetDeclarations(string op)
            {
                UcCachedType type = LocalType;
                if (type == null)
                    return UcElementBase.EmptyDeclarations;

                UcType element = UcType.FromCache(type);
                if (element == null)
                    return UcElementBase.EmptyDeclarations;

                return element.GetDeclarations(op);
            }

            #endregion
        }
    }
}
