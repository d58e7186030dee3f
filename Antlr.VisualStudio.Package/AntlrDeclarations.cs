/*
 * Adapts a sequence of declarations to a completion list that the editor queries by index. The
 * constructor filters and sorts once into an array. Every per-index getter goes through
 * GetDeclaration, so an out-of-range index yields null, or 0 for the glyph. One static, locked
 * list of recent completions is shared by all instances: OnCommit pushes the committed text to its
 * front, and GetBestMatch, after the base match, prefers the most recent entry that starts with
 * the typed text and names an item in this list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Antlr.VisualStudio.Package
{
    /// <summary>
    /// A completion list over declarations: those without display text are left out, and the rest
    /// are sorted by display text, ignoring case, as the completion window expects. With
    /// TrackRecentCompletions, the text last committed is chosen again when it matches what was
    /// typed.
    /// </summary>
    public class AntlrDeclarations : Declarations
    {
        /// <summary>
        /// Holds the most recent completion first, with at most MaxRecentCompletions entries. It is
        /// shared by all lists and threads, so every access locks it.
        /// </summary>
        private static readonly List<string> _recentCompletions = new List<string>();
        private const int MaxRecentCompletions = 50;

        private readonly IDeclaration[] _declarations;

        public AntlrDeclarations(IEnumerable<IDeclaration> declarations)
        {
            // A null sequence and null entries are dropped rather than rejected. Ordering by
            // display text without regard to case puts "alpha", "Beta" and "gamma" in that order.
            _declarations = (declarations ?? Enumerable.Empty<IDeclaration>())
                .Where(declaration => declaration != null && !string.IsNullOrEmpty(declaration.DisplayText))
                .OrderBy(declaration => declaration.DisplayText, StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }

        public IEnumerable<IDeclaration> Declarations
        {
            get { return _declarations; }
        }

        public bool TrackRecentCompletions { get; set; }

        public IDeclaration GetDeclaration(int index)
        {
            return index >= 0 && index < _declarations.Length ? _declarations[index] : null;
        }

        public override int GetCount()
        {
            return _declarations.Length;
        }

        public override string GetDisplayText(int index)
        {
            IDeclaration declaration = GetDeclaration(index);
            return declaration == null ? null : declaration.DisplayText;
        }

        public override string GetDescription(int index)
        {
            IDeclaration declaration = GetDeclaration(index);
            // Description is used first, and the data tip text is only the fallback when
            // Description is null.
            return declaration == null ? null : declaration.Description ?? declaration.DataTipText;
        }

        public override int GetGlyph(int index)
        {
            IDeclaration declaration = GetDeclaration(index);
            return declaration == null ? 0 : (int)declaration.Glyph;
        }

        /// <summary>
        /// The text that is inserted: the insert text, or the display text when there is none.
        /// </summary>
        public override string GetName(int index)
        {
            IDeclaration declaration = GetDeclaration(index);
            if (declaration == null)
                return null;
            return declaration.InsertText ?? declaration.DisplayText;
        }

        public override void GetBestMatch(string value, out int index, out bool uniqueMatch)
        {
            base.GetBestMatch(value, out index, out uniqueMatch);
            // Without tracking, or before anything is typed, the base result stands.
            if (!TrackRecentCompletions || string.IsNullOrEmpty(value))
                return;
            lock (_recentCompletions)
            {
                foreach (string recent in _recentCompletions)
                {
                    // For example, if "expr" was committed last and "ex" is typed, the item whose
                    // inserted name is exactly "expr" is selected even if the base chose another
                    // one. uniqueMatch keeps the base value.
                    if (!recent.StartsWith(value, StringComparison.OrdinalIgnoreCase))
                        continue;
                    for (int i = 0; i < _declarations.Length; i++)
                    {
                        // Compares exactly, with case, against the inserted name.
                        if (GetName(i) == recent)
                        {
                            index = i;
                            return;
                        }
                    }
                }
            }
        }

        public override string OnCommit(IVsTextView textView, string textSoFar, char commitCharacter, int index, ref TextSpan initialExtent)
        {
            string committed = base.OnCommit(textView, textSoFar, commitCharacter, index, ref initialExtent);
            if (TrackRecentCompletions && !string.IsNullOrEmpty(committed))
            {
                lock (_recentCompletions)
                {
                    // Removing first keeps each text only once, so committing it again moves it to
                    // the front instead of adding a duplicate. Past 50 entries, the oldest one at
                    // the end is dropped.
                    _recentCompletions.Remove(committed);
                    _recentCompletions.Insert(0, committed);
                    if (_recentCompletions.Count > MaxRecentCompletions)
                        _recentCompletions.RemoveAt(_recentCompletions.Count - 1);
                }
            }
            return committed;
        }
    }
}
