/*
 * Computes the leading whitespace for the caret line of an editor view from the tokens and
 * indentation of earlier lines. GetIndent first calls GatherInfo, which clears every cached value
 * and reads the caret line and colorizer state. It then reads lazily computed properties that walk
 * backwards through the token stream with a TokenInfoWalker, and finally adjusts the result for
 * case and label lines. All cached values belong to a single GetIndent call, so they are only
 * valid after GatherInfo has set Line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Pimp.VisualStudio.Utility;
using System.Text.RegularExpressions;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage {
  public class SmartIndent {
    public ViewFilter ViewFilter { get; private set; }
    public StringComparison StringComparison { get; set; }

    public int Line { get { return _line; } }
    public int Column { get { return _column; } }
    /// <summary>
    /// Stays 0 unless the colorizer reports a nonzero state maintenance flag and the start-of-line
    /// state can be read.
    /// </summary>
    public int ColorizerState { get; private set; }

    protected internal enum CodeLabelType {
      None,
      Case,
      Label
    }



    /// <summary>
    /// Backing caches for the lazy properties: a null value means "not computed yet", and Reset
    /// clears them all.
    /// </summary>
    private int _line;
    private int _column;
    private string _currentLine;
    private string _previousLine;
    private string _trimmedCurrent;
    private string _trimmedPrevious;
    private TokenInfo[] _currentTokens;
    private TokenInfo[] _previousTokens;
    private bool? _currentLineEndsBlock;
    private bool? _expectingNestedStatement;
    private bool? _statementClosed;
    private string _blockIndent;
    private string _statementIndent;
    private string _previousIndent;



    /// <summary>
    /// Overriding these arrays changes the delimiters used by every block and statement search
    /// below.
    /// </summary>
    private static readonly string[] _blockStart = new string[] { "{" };
    public virtual string[] BlockStart { get { return _blockStart; } }
    private static readonly string[] _blockEnd = new string[] { "}" };
    public virtual string[] BlockEnd { get { return _blockEnd; } }
    private static readonly string[] _statementEnd = new string[] { ";" };
    public virtual string[] StatementEnd { get { return _statementEnd; } }

    /// <summary>
    /// Each of these is computed once per GatherInfo, but it is recomputed on every read while a
    /// debugger is attached.
    /// </summary>
    public bool CurrentLineEndsBlock { [DebuggerStepThrough] get { if (System.Diagnostics.Debugger.IsAttached || !_currentLineEndsBlock.HasValue) _currentLineEndsBlock = GetCurrentLineEndsBlock(); return _currentLineEndsBlock.Value; } }
    public string BlockIndent { [DebuggerStepThrough] get { if (System.Diagnostics.Debugger.IsAttached || _blockIndent == null) _blockIndent = GetBlockIndent(); return _blockIndent; } }
    public bool ExpectingNestedStatement { [DebuggerStepThrough] get { if (System.Diagnostics.Debugger.IsAttached || !_expectingNestedStatement.HasValue) _expectingNestedStatement = IsExpectingNestedStatement(); return _expectingNestedStatement.Value; } }
    public bool StatementClosed { [DebuggerStepThrough] get { if (System.Diagnostics.Debugger.IsAttached || !_statementClosed.HasValue) _statementClosed = IsStatementClosed(); return _statementClosed.Value; } }
    public string StatementIndent { [DebuggerStepThrough] get { if (System.Diagnostics.Debugger.IsAttached || _statementIndent == null) _statementIndent = GetStatementIndent(); return _statementIndent; } }
    public string PreviousIndent { [DebuggerStepThrough] get { if (System.Diagnostics.Debugger.IsAttached || _previousIndent == null) _previousIndent = GetPreviousIndent(); return _previousIndent; } }

    /// <summary>
    /// CurrentLine stays null when the caret could not be found (Line is -1), and PreviousLine
    /// stays null on the first line.
    /// </summary>
    public string CurrentLine { [DebuggerStepThrough] get { if (Line >= 0) { if (System.Diagnostics.Debugger.IsAttached || _currentLine == null) _currentLine = ViewFilter.Source.GetLine(Line); } return _currentLine; } }
    public string PreviousLine { [DebuggerStepThrough] get { if (Line > 0) { if (System.Diagnostics.Debugger.IsAttached || _previousLine == null) _previousLine = ViewFilter.Source.GetLine(Line - 1); } return _previousLine; } }
    /// <summary>
    /// Returns an empty string rather than null, so callers can test Length directly.
    /// </summary>
    public string TrimmedCurrentLine { get { if (_trimmedCurrent == null && CurrentLine != null) _trimmedCurrent = CurrentLine.Trim(); return (_trimmedCurrent ?? String.Empty); } }
    public string TrimmedPreviousLine { get { if (_trimmedPrevious == null && PreviousLine != null) _trimmedPrevious = PreviousLine.Trim(); return (_trimmedPrevious ?? String.Empty); } }
    /// <summary>
    /// Falls back to an empty array when the source has no token info for the line.
    /// </summary>
    public TokenInfo[] CurrentLineTokens { [DebuggerStepThrough] get { if (Line >= 0) { if (System.Diagnostics.Debugger.IsAttached || _currentTokens == null) _currentTokens = ViewFilter.Source.GetLineInfo(Line) ?? new TokenInfo[0]; } return _currentTokens; } }
    public TokenInfo[] PreviousLineTokens { [DebuggerStepThrough] get { if (Line > 0) { if (System.Diagnostics.Debugger.IsAttached || _previousTokens == null) _previousTokens = ViewFilter.Source.GetLineInfo(Line - 1) ?? new TokenInfo[0]; } return _previousTokens; } }

    /// <summary>
    /// True only when both the caret line and the line above contain non-whitespace text.
    /// </summary>
    public bool SplitLine {
      get {
        return
          !String.IsNullOrEmpty(TrimmedCurrentLine) &&
          !String.IsNullOrEmpty(TrimmedPreviousLine);
      }
    }



    public SmartIndent(ViewFilter viewFilter) {
      ViewFilter = viewFilter;
    }

    /// <summary>
    /// Starts from StatementIndent and then chooses one of three cases: a nested statement adds one
    /// unit, a continuation line adds one unit or follows the line above, and a line starting a
    /// closer snaps to its block's opener. For example, after "\tif (x)" with an empty caret line,
    /// the statement indent is "\t" and the nested branch returns "\t\t".
    /// </summary>
    public virtual string GetIndent() {
      GatherInfo();

      string indentString = "\t";
      LanguagePreferences prefs = ViewFilter.Source.LanguageService.Preferences;
      if (!prefs.InsertTabs)
        indentString = new String(' ', prefs.IndentSize);

      string result = StatementIndent;
      if (ExpectingNestedStatement) {
        // A block opener that follows an unclosed header stays at the header's level, and so does
        // a closer after a closed statement.
        if (TrimmedCurrentLine.Length == 0 ||
            (!StatementClosed && BlockStart.All(start => !TrimmedCurrentLine.StartsWith(start, StringComparison)) ||
            (StatementClosed && BlockEnd.All(end => !TrimmedCurrentLine.StartsWith(end, StringComparison))))) {
          result += indentString;
        }
      } else {
        // In a continuation line, the first continuation adds one unit because its indent still
        // equals the statement's indent; later continuations keep the indent of the line above.
        if (!StatementClosed) {
          if (StatementIndent == PreviousIndent)
            result += indentString;
          else
            result = PreviousIndent;
        } else {
          if (CurrentLineEndsBlock) {
            result = BlockIndent;
          }
        }
      }

      bool isCompleteLabel = false;
      bool isCase = false;
      // Starts before the first token of the caret line and skips one whitespace or comment token,
      // so that the first two real tokens can be inspected.
      var walker = new Antlr.VisualStudio.Package.TokenInfoWalker(ViewFilter.Source, Line, -1);
      // Proceeds only if the walker ends up on a real token, and that token is checked to still be
      // on the caret line.
      if (!(walker.Current == null || walker.Current.Type == TokenType.WhiteSpace || walker.Current.Type == TokenType.LineComment || walker.Current.Type == TokenType.Comment) || walker.MoveNext()) {
        if (walker.Line == Line) {
          string current = walker.CurrentText;
          if (!String.IsNullOrEmpty(current) && walker.MoveNext()) {
            string next = walker.CurrentText;
            if (!String.IsNullOrEmpty(next)) {
              switch (current) {
              case "case":
              isCase = true;
              break;

              case "default":
              if (next == ":")
                isCase = true;
              break;

              default:
              // The pattern requires a letter or underscore followed by word characters, so a name
              // followed by ":" counts as a label.
              if (next == ":" && Regex.IsMatch(current, @"^[\p{L}_]\w*$"))
                isCompleteLabel = true;
              break;
              }
            }
          }
        }
      }

      if (isCompleteLabel) {
        // labels should always be unindented
        result = string.Empty;
      } else if (isCase && result.EndsWith(indentString)) {
        // case statements are indented at a different level than their content
        result = result.Substring(0, result.Length - indentString.Length);
      }

      return result;
    }

    protected virtual void Reset() {
      _line = -1;
      _column = -1;
      _currentLine = null;
      _previousLine = null;
      _trimmedCurrent = null;
      _trimmedPrevious = null;
      _currentTokens = null;
      _previousTokens = null;
      _currentLineEndsBlock = null;
      _expectingNestedStatement = null;
      _statementClosed = null;
      _blockIndent = null;
      _statementIndent = null;
      _previousIndent = null;
      ColorizerState = 0;
    }

    /// <summary>
    /// If the caret position cannot be read, Line is set to -1 and the line and token properties
    /// then return null.
    /// </summary>
    protected virtual void GatherInfo() {
      Reset();

      if (!ErrorHandler.Succeeded(ViewFilter.TextView.GetCaretPos(out _line, out _column))) {
        _line = -1;
        _column = -1;
      }

      int flags, colorizerState;
      if (ErrorHandler.Succeeded(ViewFilter.Source.GetColorizer().GetStateMaintenanceFlag(out flags)) && flags != 0 &&
          ErrorHandler.Succeeded(ViewFilter.Source.ColorState.GetColorStateAtStartOfLine(Line, out colorizerState))) {
        ColorizerState = colorizerState;
      }
    }

    /// <summary>
    /// Requires both that the trimmed text begins with a closer and that the first non-whitespace
    /// token is exactly that closer, not just a longer token that starts with it.
    /// </summary>
    protected virtual bool GetCurrentLineEndsBlock() {
      string found = BlockEnd.FirstOrDefault(end => TrimmedCurrentLine.StartsWith(end, StringComparison));
      if (String.IsNullOrEmpty(found))
        return false;

      var firstToken = CurrentLineTokens.FirstOrDefault(token => token.Type != TokenType.WhiteSpace);
      if (firstToken == null)
        return false;

      var tokenText = CurrentLine.Substring(firstToken.StartIndex, firstToken.EndIndex - firstToken.StartIndex + 1);
      return tokenText.Equals(found, StringComparison);
    }

    /// <summary>
    /// Walks back from the last token of the previous line to the nearest unmatched opener and
    /// returns that line's leading whitespace, or an empty string if there is none.
    /// </summary>
    protected virtual string GetBlockIndent() {
      Antlr.VisualStudio.Package.TokenInfoWalker walker = new Antlr.VisualStudio.Package.TokenInfoWalker(ViewFilter.Source, Line - 1, PreviousLineTokens.LastOrDefault());
      if (WalkToPrevious(walker, w => BlockStart.Any(start => w.CurrentText != null && w.CurrentText.Equals(start, StringComparison)), BlockStart, BlockEnd))
        return Regex.Match(ViewFilter.Source.GetLine(walker.Line), @"^\s*").Value;

      return String.Empty;
    }

    /// <summary>
    /// Finds the statement boundary before the caret line and returns the indent of the line where
    /// the following statement begins. Label lines are recorded as the walk passes them, so a
    /// boundary that is directly followed by a label line is skipped.
    /// </summary>
    protected virtual string GetStatementIndent() {
      var walker = new Antlr.VisualStudio.Package.TokenInfoWalker(ViewFilter.Source, Line, (TokenInfo)null);
      if (!walker.MovePrevious())
        return String.Empty;

      // If the caret line follows a just-finished statement or block, step past that terminator so
      // the search finds the boundary before it.
      if (walker.CurrentText != null) {
        if (walker.CurrentText == ";" ||
            BlockEnd.Any(end => walker.CurrentText.Equals(end, StringComparison))) {
          if (!walker.MovePrevious())
            return String.Empty;
        }
      }

      List<int> ignoreLines = null;
      var search = BlockStart.Concat(BlockEnd).Concat(StatementEnd).ToArray();
      Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> func = w => {
        if (w.CurrentText == null)
          return false;

        if (search.Any(item => w.CurrentText.Equals(item, StringComparison))) {
          if (ignoreLines == null || !ignoreLines.Contains(w.Next.Line))
            return true;
        }

        if (w.CurrentText == ":") {
          switch (GetCodeLabelType(w)) {
          case CodeLabelType.Case:
            if (ignoreLines == null || !ignoreLines.Contains(w.Next.Line))
              return true;
            break;

          case CodeLabelType.Label:
            if (ignoreLines == null)
              ignoreLines = new List<int>();

            ignoreLines.Add(w.Line);
            return false;

          default:
            return false;
          }
        }

        return false;
      };

      if (WalkToPrevious(walker, func)) {
        int lineNumber = walker.Line;
        // Moves to the token after the boundary, which begins the statement.
        while (walker.MoveNext() && walker.Line < lineNumber && (ignoreLines == null || !ignoreLines.Contains(walker.Line))) {
        }

        if (walker.IsValid && walker.Line < Line) {
          lineNumber = walker.Line;
          // For an unclosed while/for/if, skip the balanced parenthesised condition; if the next
          // token is on an earlier line than the caret, use that line instead. For do/else, use
          // the line of the token after the keyword.
          if (!StatementClosed) {
            int parens = 0;
            string current = walker.CurrentText ?? String.Empty;
            // Keywords are matched in lower case when comparisons ignore case.
            if (StringComparison == StringComparison.OrdinalIgnoreCase)
              current = current.ToLowerInvariant();

            switch (current) {
            case "while":
            case "for":
            case "if":
              if (walker.MoveNext() && walker.Line < Line) {
                parens = 1;
                while (walker.MoveNext() && walker.Line < Line) {
                  current = walker.CurrentText;
                  if (current == ")") {
                    --parens;
                    continue;
                  } else if (parens == 0) {
                    break;
                  } else if (current == "(") {
                    ++parens;
                    continue;
                  }
                }
              }

              if (walker.Line < Line)
                lineNumber = walker.Line;
              break;

            case "do":
            case "else":
              if (walker.MoveNext() && walker.Line < Line)
                lineNumber = walker.Line;
              break;
            }
          }
        }

        return Regex.Match(ViewFilter.Source.GetLine(lineNumber), @"^\s*").Value;
      }

      return String.Empty;
    }

    /// <summary>
    /// These overloads match a token id and delegate to the predicate forms below; the string-array
    /// form is an instance method because it uses StringComparison.
    /// </summary>
    public static bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, int token) {
      return WalkToPrevious(walker, w => w.Current != null && w.Current.Token == token);
    }

    public static bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, int token, int beginBlock, int endBlock) {
      return WalkToPrevious(walker, token, new[] { beginBlock }, new[] { endBlock });
    }

    public static bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, int token, int[] beginBlock, int[] endBlock) {
      return WalkToPrevious(walker, w => w.Current != null && w.Current.Token == token, beginBlock, endBlock);
    }

    public bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, int token, string[] beginBlock, string[] endBlock) {
      return WalkToPrevious(walker, w => w.Current != null && w.Current.Token == token, beginBlock, endBlock);
    }

    /// <summary>
    /// The current token is tested first, then the walker moves backwards. On a match it returns
    /// true with the walker left on that token; it returns false at the start of the buffer or when
    /// Line is negative.
    /// </summary>
    public static bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> func) {
      if (walker == null)
        throw new ArgumentNullException("walker");
      if (func == null)
        throw new ArgumentNullException("func");

      if (walker.Line < 0)
        return false;

      do {
        if (func(walker))
          return true;
      } while (walker.MovePrevious());

      return false;
    }

    public static bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> func, int beginBlock, int endBlock) {
      return WalkToPrevious(walker, func, new[] { beginBlock }, new[] { endBlock });
    }

    /// <summary>
    /// The predicate is consulted only at nesting level 0. A closer raises the level and an opener
    /// lowers it, never below 0. Because the predicate runs first, an unmatched opener can itself
    /// match: walking back over "{ { a; }" for an opener, "}" raises the level to 1, the inner "{"
    /// lowers it to 0, and the outer "{" matches.
    /// </summary>
    public static bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> func, int[] beginBlock, int[] endBlock) {
      int ignorelevel = 0;
      Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> innerfunc = w => {
        int current = w.Current.Token;
        if (ignorelevel == 0 && func(w))
          return true;

        if (beginBlock.Any(begin => current == begin))
          ignorelevel = Math.Max(ignorelevel - 1, 0);

        if (endBlock.Any(end => current == end))
          ignorelevel++;

        return false;
      };

      return WalkToPrevious(walker, innerfunc);
    }

    /// <summary>
    /// Same as the token-id form, but compares text using StringComparison and treats tokens with
    /// no text as empty.
    /// </summary>
    public bool WalkToPrevious(Antlr.VisualStudio.Package.TokenInfoWalker walker, Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> func, string[] beginBlock, string[] endBlock) {
      int ignorelevel = 0;
      Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> innerfunc = w => {
        string current = w.CurrentText ?? String.Empty;
        if (ignorelevel == 0 && func(w))
          return true;

        if (beginBlock.Any(begin => current.Equals(begin, StringComparison)))
          ignorelevel = Math.Max(ignorelevel - 1, 0);

        if (endBlock.Any(end => current.Equals(end, StringComparison)))
          ignorelevel++;

        return false;
      };

      return WalkToPrevious(walker, innerfunc);
    }

    /// <summary>
    /// If the previous line is blank, searches upward for the nearest non-blank line and returns
    /// its leading whitespace.
    /// </summary>
    protected virtual string GetPreviousIndent() {
      string text = PreviousLine;
      if (String.IsNullOrEmpty(TrimmedPreviousLine)) {
        for (int i = Line - 2; i >= 0; i--) {
          text = ViewFilter.Source.GetLine(i);
          if (text.Trim().Length > 0)
            break;
        }
      }

      if (String.IsNullOrEmpty(text))
        return String.Empty;

      return Regex.Match(text, @"^\s*").Value;
    }

    /// <summary>
    /// The statement counts as closed when the last token before the caret line is an opener, a
    /// closer, ";" or ":", or when there is no earlier token at all.
    /// </summary>
    protected virtual bool IsStatementClosed() {
      var walker = new Antlr.VisualStudio.Package.TokenInfoWalker(ViewFilter.Source, Line, CurrentLineTokens.FirstOrDefault());
      if (!walker.MovePrevious())
        return true;

      string text = walker.CurrentText ?? String.Empty;
      string[] items = BlockStart.Concat(BlockEnd).Concat(new[] { ";", ":" }).ToArray();
      return items.Any(item => text.Equals(item, StringComparison));
    }

    /// <summary>
    /// A ":" after "default" is a case. It is also a case when the token two places before the
    /// colon is on the same line ("case 1:"). Otherwise it is a label ("Done:" at the start of its
    /// line).
    /// </summary>
    protected internal virtual CodeLabelType GetCodeLabelType(Antlr.VisualStudio.Package.TokenInfoWalker walker) {
      if (walker == null || !walker.IsValid)
        return CodeLabelType.None;

      string text = walker.CurrentText;
      if (String.IsNullOrEmpty(text) || text != ":")
        return CodeLabelType.None;

      Antlr.VisualStudio.Package.TokenInfoWalker before = walker.Previous;
      string prev = before.CurrentText;
      if (String.IsNullOrEmpty(prev))
        return CodeLabelType.None;

      if (prev.Equals("default", StringComparison))
        return CodeLabelType.Case;

      before = before.Previous;
      if (before.IsValid && before.Line == walker.Line)
        return CodeLabelType.Case;

      return CodeLabelType.Label;
    }

    /// <summary>
    /// Returns true inside a struct declaration at brace level 0, or directly after an opener.
    /// Otherwise it walks back over parenthesised text and dotted member chains to the token that
    /// starts the construct, and checks whether that token introduces a body. For example, in
    /// "foreach Items(x)" the walk stops on "Items", which follows foreach.
    /// </summary>
    protected virtual bool IsExpectingNestedStatement() {
      int braceLevel = ((UcSource)ViewFilter.Source).BraceLevelTracker.GetBraceLevelAtStartOfLine(Line);
      UcColorizerScanner.ScannerState scannerState;
      if (((UcViewFilter)ViewFilter).GetScannerStateAtStartOfLine(Line, out scannerState) && scannerState.InStructDeclaration && braceLevel == 0)
        return true;
      
      var walker = new Antlr.VisualStudio.Package.TokenInfoWalker(ViewFilter.Source, Line, CurrentLineTokens.FirstOrDefault());
      if (walker.MovePrevious()) {
        string text = walker.CurrentText ?? String.Empty;
        if (BlockStart.Any(item => text.Equals(item, StringComparison)))
          return true;

        int ignoreLevel = 0;
        bool isCase = false;
        Func<Antlr.VisualStudio.Package.TokenInfoWalker, bool> func = w => {
          string text2 = w.CurrentText;
          if (text2 != null) {
            switch (text2) {
            case ".":
              break;

            // Walking backwards, ")" raises and "(" lowers the level, so tokens inside parentheses
            // are passed over.
            case "(":
              --ignoreLevel;
              break;

            case ")":
              ++ignoreLevel;
              break;

            case "{":
            case "}":
              return true;

            case ";":
              // A ";" at exactly one paren level, as in a for header, does not end the walk.
              if (ignoreLevel != 1)
                return true;
              break;

            case ":":
              switch (GetCodeLabelType(w)) {
              case CodeLabelType.Case:
                isCase = true;
                break;

              case CodeLabelType.Label:
                // For a label, step back past its name and keep walking.
                w.MovePrevious();
                return false;

              default:
                return true;
              }
              return true;

            default:
              // At paren level 0, an identifier preceded by "." is part of a member chain and is
              // skipped; any other token ends the walk.
              if (ignoreLevel == 0) {
                if (Regex.IsMatch(text2, @"^[a-zA-Z_][a-zA-Z0-9_]*$")) {
                  var previous = w.Previous;
                  if (previous.IsValid && previous.CurrentText == ".")
                    break;
                }

                return true;
              }
              break;
            }
          }

          return false;
        };

        if (WalkToPrevious(walker, func)) {
          if (isCase)
            return true;

          string current = walker.CurrentText ?? String.Empty;
          if (StringComparison == StringComparison.OrdinalIgnoreCase)
            current = current.ToLowerInvariant();

          switch (current) {
          case "while":
          case "for":
          case "if":
          case "do":
          case "else":
          case "switch":
          case "filtereditoronly":
          case "foreach":
            return true;
          }

          if (Regex.IsMatch(current, @"^[a-zA-Z_][a-zA-Z0-9_]*$")) {
            var previous = walker.Previous;
            if (previous.IsValid && previous.CurrentText == "foreach")
              return true;
          }
        }
      }

      return false;
    }
  }
}
