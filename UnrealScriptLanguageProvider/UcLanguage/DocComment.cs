/*
 * Builds a parsed documentation comment from one or more comment tokens and answers questions
 * about it. AddText strips the comment markers from each token, splits it into lines and keeps
 * every line with its source position. Parsing into summary, parameter text and tag diagnostics is
 * deferred to ProcessRawText, which runs on the first read of Summary or GetParameter after text
 * was added. MakeReadOnly parses, fixes the span of source the comment applies to and blocks
 * further AddText calls. FromSpan produces a read-only probe holding only a span, used for
 * location searches.
 */
namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using Antlr.Runtime;
    using Antlr.VisualStudio.Package;
    using Antlr.VisualStudio.Package.Extensions;
    using Microsoft.VisualStudio.Package;
    using Microsoft.VisualStudio.TextManager.Interop;
    using VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast;

    /// <summary>
    /// Instances from the public constructor stay writable until MakeReadOnly; those from FromSpan
    /// are read-only from the start and never get their line or parameter collections.
    /// </summary>
    [Serializable]
    public class DocComment
    {
        #region Fields

        /// <summary>
        /// Comment text per source line, with markers and leading '*' removed, each paired with the
        /// span that text occupies; ProcessRawText reads only this.
        /// </summary>
        private readonly List<KeyValuePair<string, TextSpan>> _rawCommentLines;
        /// <summary>
        /// Parameter descriptions keyed by lowercased name; a parameter whose description is empty
        /// has no entry here.
        /// </summary>
        private readonly Dictionary<string, string> _parameterComments;
        private readonly Dictionary<string, TextSpan> _parameterLocations;
        private readonly List<KeyValuePair<string, TextSpan>> _extraParameters;
        /// <summary>
        /// Each @ or \ tag that no Doxygen declaration matches, with its text and a span whose end
        /// index is inclusive.
        /// </summary>
        private readonly List<KeyValuePair<string, TextSpan>> _invalidKeywords;

        /// <summary>
        /// After a tag's letters and digits, one of these characters counts as part of the tag, so
        /// '@{' is checked as a whole.
        /// </summary>
        private static readonly char[] SpecialDocKeywordChars = { '$', '@', '\\', '&', '~', '<', '>', '#', '%', '[', ']', '{', '}' };

        private static readonly char[] DocCommentChars = { '@', '\\' };

        private static readonly Regex ParameterStartPattern =
            new Regex(@"^[@\\]param(?:\s*\[(?:out|in)\]\s*|\s+)(?<param>[a-zA-Z_][a-zA-Z0-9_]*)", RegexOptions.Compiled);

        /// <summary>
        /// Null means the raw lines have not been parsed since the last AddText.
        /// </summary>
        private string _summary;
        /// <summary>
        /// Null until the first non-empty token is added; then it runs from the first token's start
        /// to the last token's end.
        /// </summary>
        private TextSpan? _textSpan;
        /// <summary>
        /// Set by MakeReadOnly to reach from the comment start to the position of the token that
        /// closed the comment.
        /// </summary>
        private TextSpan _applicableSpan;
        private bool _readOnly;

        #endregion

        #region Constructors

        public DocComment()
        {
            _rawCommentLines = new List<KeyValuePair<string, TextSpan>>();
            _parameterComments = new Dictionary<string, string>();
            _parameterLocations = new Dictionary<string, TextSpan>();
            _extraParameters = new List<KeyValuePair<string, TextSpan>>();
            _invalidKeywords = new List<KeyValuePair<string, TextSpan>>();
        }

        /// <summary>
        /// A non-null empty summary keeps ProcessRawText from running on a probe, and the
        /// collections stay null, which GetParameter allows for.
        /// </summary>
        private DocComment(TextSpan textSpan)
        {
            _summary = String.Empty;
            _textSpan = textSpan;
            _applicableSpan = textSpan;

            _readOnly = true;
        }

        #endregion

        #region Properties

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Summary
        {
            get
            {
                if (_summary == null)
                    ProcessRawText();

                return _summary;
            }
        }

        /// <summary>
        /// Only AddText builds this span; parsing does not set it.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextSpan CommentSpan
        {
            get
            {
                if (!_textSpan.HasValue)
                    ProcessRawText();

                return _textSpan.Value;
            }
        }

        /// <summary>
        /// Available only after MakeReadOnly, or on a FromSpan probe.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public TextSpan ApplicableSpan
        {
            get
            {
                if (!_readOnly)
                    throw new InvalidOperationException("The comment has not been finalized.");

                return _applicableSpan;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The probe carries only the given span, so it can be ordered by location against real
        /// comments.
        /// </summary>
        internal static DocComment FromSpan(TextSpan textSpan)
        {
            return new DocComment(textSpan);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Throws once read-only; null tokens and tokens with no text are ignored.
        /// </summary>
        public void AddText(CommonToken token)
        {
            CheckWriteAccess();

            if (token == null)
                return;

            string text = token.Text;
            if (String.IsNullOrEmpty(text))
                return;

            // The overall span keeps the start of the first token and moves its end to where this
            // token ends.
            var tokenLocation = token.ToTextSpan();
            if (!_textSpan.HasValue)
                _textSpan = tokenLocation;
            else
            {
                _textSpan = new TextSpan
                                {
                                    iStartLine = _textSpan.Value.iStartLine,
                                    iStartIndex = _textSpan.Value.iStartIndex,
                                    iEndLine = tokenLocation.iEndLine,
                                    iEndIndex = tokenLocation.iEndIndex,
                                };
            }

            // Each line gets a span on its own source line, counted from the token's start line,
            // starting at index 0 and ending at the line's length.
            int commentFirstLine = tokenLocation.iStartLine;
            KeyValuePair<string, TextSpan>[] tokenText =
                text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None)
                    .Select(
                        (lineText, lineNo) => new KeyValuePair<string, TextSpan>(
                                                  lineText,
                                                  new TextSpan
                                                      {
                                                          iStartLine = lineNo + commentFirstLine,
                                                          iStartIndex = 0,
                                                          iEndLine = lineNo + commentFirstLine,
                                                          iEndIndex = lineText.Length
                                                      })).ToArray();

            if (text.StartsWith("/*"))
            {
                if (tokenText[0].Key.StartsWith("/**") || tokenText[0].Key.StartsWith("/*!"))
                {
                    tokenText[0] = new KeyValuePair<string, TextSpan>(
                        tokenText[0].Key.Substring(3),
                        new TextSpan
                            {
                                iStartLine = tokenText[0].Value.iStartLine,
                                iStartIndex = tokenText[0].Value.iStartIndex + 3,
                                iEndLine = tokenText[0].Value.iEndLine,
                                iEndIndex = tokenText[0].Value.iEndIndex
                            });
                }

                KeyValuePair<string, TextSpan> lastLine = tokenText[tokenText.Length - 1];
                if (lastLine.Key.EndsWith("*/"))
                {
                    tokenText[tokenText.Length - 1] = new KeyValuePair<string, TextSpan>(
                        tokenText[tokenText.Length - 1].Key.Substring(0, lastLine.Key.Length - 2),
                        new TextSpan
                            {
                                iStartLine = lastLine.Value.iStartLine,
                                iStartIndex = lastLine.Value.iStartIndex,
                                iEndLine = lastLine.Value.iEndLine,
                                iEndIndex = lastLine.Value.iEndIndex - 2
                            });
                }

                // Only lines between the first and last are checked; with one or two lines that
                // set is empty and nothing is cut. Example: '   * text' has 3 leading spaces, so
                // offset 4 leaves ' text' and the start index moves by 4.
                if (tokenText.Skip(1).Take(tokenText.Length - 2).All(line => line.Key.Trim().StartsWith("*")))
                {
                    for (int i = 1; i < tokenText.Length - 1; i++)
                    {
                        int offset = (tokenText[i].Key.Length - tokenText[i].Key.TrimStart(' ', '\t').Length) + 1;
                        tokenText[i] = new KeyValuePair<string, TextSpan>(
                            tokenText[i].Key.Substring(offset),
                            new TextSpan
                                {
                                    iStartLine = tokenText[i].Value.iStartLine,
                                    iStartIndex = tokenText[i].Value.iStartIndex + offset,
                                    iEndLine = tokenText[i].Value.iEndLine,
                                    iEndIndex = tokenText[i].Value.iEndIndex
                                });
                    }
                }
            }
            else
            {
                // Line comments: leading spaces or tabs plus three characters are cut, so '  ///
                // text' gives offset 5 and leaves ' text'.
                tokenText = tokenText.Select(
                    line =>
                    {
                        int offset = (line.Key.Length - line.Key.TrimStart(' ', '\t').Length) + 3;
                        return new KeyValuePair<string, TextSpan>(
                            line.Key.Substring(offset),
                            new TextSpan
                                {
                                    iStartLine = line.Value.iStartLine,
                                    iStartIndex = line.Value.iStartIndex + offset,
                                    iEndLine = line.Value.iEndLine,
                                    iEndIndex = line.Value.iEndIndex
                                });
                    }).ToArray();
            }

            _rawCommentLines.AddRange(tokenText);

            // Clearing the parsed results makes the next Summary or GetParameter read parse all
            // lines again.
            _summary = null;
            _parameterComments.Clear();
            _parameterLocations.Clear();
        }

        /// <summary>
        /// Repeating the call with the same arguments after finalizing does nothing; any other
        /// values then throw.
        /// </summary>
        public void MakeReadOnly(int line, int charPositionInLine)
        {
            if (_readOnly)
            {
                const string message = "Cannot change the applicable span after marking the comment as read only.";
                // Compared against line - 1 because the stored end line was lowered by one.
                if (line != _applicableSpan.iEndLine + 1)
                    throw new InvalidOperationException(message);
                if (charPositionInLine != _applicableSpan.iEndIndex)
                    throw new InvalidOperationException(message);

                return;
            }

            // Parsing here fills parameters and diagnostics before the comment becomes read-only.
            ProcessRawText();
            // The span ends at line - 1, the same lowering DocCommentTokenStream applies to token
            // lines when it looks a comment up.
            _applicableSpan = new TextSpan
                                  {
                                      iStartLine = _textSpan.Value.iStartLine,
                                      iStartIndex = _textSpan.Value.iStartIndex,
                                      iEndLine = line - 1,
                                      iEndIndex = charPositionInLine
                                  };
            _readOnly = true;
        }

        private TextSpan GetLocation(KeyValuePair<string, TextSpan> line, Group group)
        {
            int offset = (line.Key.Length - line.Key.TrimStart().Length) + group.Index;
            int length = group.Length;
            return new TextSpan
            {
                iStartLine = line.Value.iStartLine,
                iStartIndex = line.Value.iStartIndex + offset,
                iEndLine = line.Value.iEndLine,
                iEndIndex = line.Value.iStartIndex + offset + length - 1,
            };
        }

        /// <summary>
        /// The first occurrence of a name wins; later ones are only listed as extra, and only when
        /// TextSpanHelper.IsPositive accepts their location. An empty description stores just the
        /// location.
        /// </summary>
        private void AddParameter(string name, string comment, TextSpan location)
        {
            if (String.IsNullOrEmpty(name))
                return;

            bool hasComment = _parameterComments.ContainsKey(name);
            bool hasLocation = _parameterLocations.ContainsKey(name);
            if (hasComment || hasLocation)
            {
                if (TextSpanHelper.IsPositive(location))
                    _extraParameters.Add(new KeyValuePair<string, TextSpan>(name, location));
                return;
            }

            if (!String.IsNullOrEmpty(comment))
                _parameterComments.Add(name, comment);
            if (TextSpanHelper.IsPositive(location))
                _parameterLocations.Add(name, location);
        }

        private void ProcessRawText()
        {
            if (_summary != null)
                return;

            var summary = new StringBuilder();
            bool stopSummary = false;
            string currentTag = null;
            TextSpan currentTagLocation = default(TextSpan);

            foreach (KeyValuePair<string, TextSpan> line in _rawCommentLines)
            {
                string trimmed = line.Key.Trim();

                // The pattern runs on the trimmed line, which is why GetLocation adds the leading
                // whitespace back.
                Match match = ParameterStartPattern.Match(trimmed);
                if (match.Success)
                {
                    // Flushes the buffer so far to the previous parameter, or to the summary when
                    // this is the first @param.
                    if (currentTag != null)
                        AddParameter(currentTag, summary.ToString(), currentTagLocation);
                    else
                        _summary = summary.ToString();

                    Group name = match.Groups["param"];
                    // Names are stored lowercased; GetParameter lowercases its argument to match.
                    currentTag = name.Value.ToLowerInvariant();
                    currentTagLocation = GetLocation(line, name);
                    // The description begins with whatever follows the name on the same line.
                    summary = new StringBuilder(trimmed.Substring(match.Length).Trim());
                }
                else if (!stopSummary)
                {
                    // A blank line ends the text only once something was gathered, so leading
                    // blank lines are skipped. stopSummary is never reset, so after it is set
                    // later parameters keep only the text on their @param line.
                    if (String.IsNullOrEmpty(trimmed))
                    {
                        if (summary.Length > 0)
                            stopSummary = true;
                    }
                    else
                    {
                        // A tag is recognised when a DisplayText is a prefix of the line followed
                        // by the line's end or a non-alphanumeric character, so '@briefly' is not
                        // '@brief'.
                        if (trimmed[0] == '@' || trimmed[0] == '\\')
                        {
                            IDeclaration handledDeclarationKind =
                                (trimmed[0] == '@' ? DoxygenDeclarations.AtDeclarations : DoxygenDeclarations.SlashDeclarations)
                                    .FirstOrDefault(i => trimmed.StartsWith(i.DisplayText) && (trimmed.Length == i.DisplayText.Length || !char.IsLetterOrDigit(trimmed[i.DisplayText.Length])));
                            if (handledDeclarationKind != null)
                            {
                                // '@brief' or '\brief' keeps the text after the tag; any other
                                // known tag ends the text, and unknown tags stay as ordinary text.
                                if (handledDeclarationKind.DisplayText != trimmed[0] + "brief")
                                    stopSummary = true;
                                else
                                    trimmed = trimmed.Substring(handledDeclarationKind.DisplayText.Length).Trim();
                            }
                        }

                        if (!stopSummary)
                        {
                            if (summary.Length > 0)
                                summary.Append(' ');
                            summary.Append(trimmed);
                        }
                    }
                }
            }

            // Second pass: every @ or \ sequence on every line is checked against the known
            // declarations, wherever the summary stopped.
            foreach (var line in _rawCommentLines)
            {
                int i = line.Key.IndexOfAny(DocCommentChars);
                while (i >= 0)
                {
                    // i2 moves past letters and digits, then over at most one special character,
                    // so '@param' spans 6 characters and '@{' spans 2.
                    int i2 = i + 1;
                    while (i2 < line.Key.Length && char.IsLetterOrDigit(line.Key[i2]))
                        i2++;
                    if (i2 < line.Key.Length && SpecialDocKeywordChars.Contains(line.Key[i2]))
                        i2++;

                    // String.Compare with a length compares at most that many characters of each
                    // string, so the tag counts as known when it equals the same-length start of a
                    // DisplayText.
                    var knownDeclaration = (line.Key[i] == '@' ? DoxygenDeclarations.AtDeclarations : DoxygenDeclarations.SlashDeclarations)
                        .FirstOrDefault(j => String.Compare(line.Key, i, j.DisplayText, 0, i2 - i, StringComparison.Ordinal) == 0);
                    if (knownDeclaration == null)
                    {
                        string wholeTag = line.Key.Substring(i, i2 - i);
                        TextSpan location = new TextSpan
                                                {
                                                    iStartLine = line.Value.iStartLine,
                                                    iStartIndex = line.Value.iStartIndex + i,
                                                    iEndLine = line.Value.iStartLine,
                                                    iEndIndex = line.Value.iStartIndex + i2 - 1
                                                };
                        _invalidKeywords.Add(new KeyValuePair<string, TextSpan>(wholeTag, location));
                    }

                    // The search resumes after the tag, so further tags on the same line are
                    // checked too.
                    i = line.Key.IndexOfAny(DocCommentChars, i2);
                }
            }

            // Flushes the last buffer.
            if (currentTag != null)
                AddParameter(currentTag, summary.ToString(), currentTagLocation);
            else
                _summary = summary.ToString();
        }

        /// <summary>
        /// Guards AddText; FromSpan probes are read-only from creation.
        /// </summary>
        private void CheckWriteAccess()
        {
            if (_readOnly)
                throw new InvalidOperationException("This comment is read only.");
        }

        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public string GetParameter(string name)
        {
            if (_summary == null)
                ProcessRawText();

            string result;
            // The null check covers FromSpan probes, whose collections are never created.
            if (_parameterComments != null
                && _parameterComments.TryGetValue(name.ToLowerInvariant(), out result))
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Unlike GetParameter this does not parse, so it is filled only after Summary,
        /// GetParameter or MakeReadOnly has run; keys are lowercased names.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public IEnumerable<KeyValuePair<string, TextSpan>> GetParameters()
        {
            return _parameterLocations;
        }

        /// <summary>
        /// Filled by parsing in the same way as GetParameters.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public IEnumerable<KeyValuePair<string, TextSpan>> GetExtraParameters()
        {
            return _extraParameters;
        }

        /// <summary>
        /// Filled by parsing in the same way as GetParameters.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public IEnumerable<KeyValuePair<string, TextSpan>> GetInvalidKeywords()
        {
            return _invalidKeywords;
        }

        #endregion
    }
}
