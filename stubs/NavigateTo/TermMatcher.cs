// Stand-in for the search-term helpers of Visual Studio's Navigate To implementation, which are
// internal there and served by no package. Small working replacements: TermSplitter splits a search
// into its terms, TermMatcher matches a name against them (exact, prefix, substring, camel-case);
// MatchKind comes from the served NavigateTo.Interfaces package. Compiled into the main assembly.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.Language.NavigateTo.Interfaces;

#pragma warning disable 618 // MatchKind is marked obsolete in the served package, and is what the callers use.

namespace Microsoft.VisualStudio.Language.NavigateTo.Implementation
{
    public static class TermSplitter
    {
        static readonly char[] Separators = { ' ', '\t', '\r', '\n' };

        /// <summary>The whitespace-separated terms of a search; none for an empty or blank search.</summary>
        public static string[] Split(string searchValue)
        {
            if (searchValue == null)
                return new string[0];
            return searchValue.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public static class TermMatcher
    {
        /// <summary>
        /// How a name matches a search: the whole search equal to the name is Exact; otherwise every
        /// term must match (ignoring case) as a prefix, a substring or the starts of the name's
        /// camel-case words ("TD" or "TakeDa" in "TakeDamage", which is Regular), and the weakest
        /// term decides.
        /// </summary>
        public static MatchKind Match(string candidate, string originalSearch, string[] searchTerms)
        {
            if (string.IsNullOrEmpty(candidate) || searchTerms == null || searchTerms.Length == 0)
                return MatchKind.None;
            if (originalSearch != null && string.Equals(candidate, originalSearch.Trim(), StringComparison.OrdinalIgnoreCase))
                return MatchKind.Exact;
            MatchKind result = MatchKind.Exact;
            foreach (string term in searchTerms)
            {
                MatchKind kind = MatchTerm(candidate, term);
                if (kind == MatchKind.None)
                    return MatchKind.None;
                if (kind > result)
                    result = kind;
            }
            return result;
        }

        static MatchKind MatchTerm(string candidate, string term)
        {
            if (string.Equals(candidate, term, StringComparison.OrdinalIgnoreCase))
                return MatchKind.Exact;
            if (candidate.StartsWith(term, StringComparison.OrdinalIgnoreCase))
                return MatchKind.Prefix;
            if (candidate.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0)
                return MatchKind.Substring;
            if (MatchesWords(Words(candidate), 0, term, 0))
                return MatchKind.Regular;
            return MatchKind.None;
        }

        /// <summary>The camel-case words of a name: "TakeDamage_Ex2" gives Take, Damage, Ex2.</summary>
        static List<string> Words(string name)
        {
            var words = new List<string>();
            int start = -1;
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (c == '_')
                {
                    if (start >= 0)
                        words.Add(name.Substring(start, i - start));
                    start = -1;
                }
                else if (start < 0)
                {
                    start = i;
                }
                else if (char.IsUpper(c) && !char.IsUpper(name[i - 1]))
                {
                    words.Add(name.Substring(start, i - start));
                    start = i;
                }
            }
            if (start >= 0)
                words.Add(name.Substring(start));
            return words;
        }

        /// <summary>Whether the rest of the term is made of starts of the words from index firstWord on, in order.</summary>
        static bool MatchesWords(List<string> words, int firstWord, string term, int position)
        {
            if (position == term.Length)
                return true;
            for (int w = firstWord; w < words.Count; w++)
            {
                string current = words[w];
                int length = 0;
                while (length < current.Length && position + length < term.Length
                    && char.ToUpperInvariant(current[length]) == char.ToUpperInvariant(term[position + length]))
                {
                    length++;
                }
                // Longest start first, then shorter ones, so "TaDa" and "TD" both find TakeDamage.
                for (; length > 0; length--)
                {
                    if (MatchesWords(words, w + 1, term, position + length))
                        return true;
                }
            }
            return false;
        }
    }
}
