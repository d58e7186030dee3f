/*
 * Extends the package's Source for one text buffer, adding text markers, stored parse results,
 * comment toggling and navigation-bar data. It keeps ad hoc markers, a single expression outline
 * and invisible markers over disabled code, and invalidates all of them in Dispose before the base
 * releases the buffer. Commenting and uncommenting pick line or block style from the language
 * service's configured CommentInfo and group each edit into one undo unit. Setting Types or
 * Members flags them as updated, so the next GetTypesAndMembers refills the drop-down lists and
 * then selects the innermost type and member around the caret.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio;

using Pimp.VisualStudio.Utility;

namespace Antlr.VisualStudio.Package
{
    public class AntlrSource : Source
    {
        /// <summary>
        /// Markers handed out by AddMarker; RemoveMarker, RemoveAllMarkers and Dispose invalidate
        /// each one before dropping it.
        /// </summary>
        private List<TextMarker> _markers;

        /// <summary>
        /// Created on the first OutlineExpression call and moved on later calls, so at most one
        /// expression outline exists.
        /// </summary>
        private TextMarker _expressionMarker;

        private IList<NewHiddenRegion> _regions;
        private IList<TextSpan> _disabledCode;
        private List<TextMarker> _disabledCodeMarkers = new List<TextMarker>();
        /// <summary>
        /// Keyed by arrays of spans; this class only stores the dictionary.
        /// </summary>
        private IDictionary<TextSpan[], int> _braces;

        private IList<AntlrDropDownMember> _types;
        private IList<AntlrDropDownMember> _members;
        /// <summary>
        /// Set by the Types and Members setters and cleared by GetTypesAndMembers once it has
        /// copied the new data into the drop-down lists.
        /// </summary>
        private bool _types_updated;
        private bool _members_updated;

        public AntlrSource(LanguageService service, IVsTextLines textLines, Colorizer colorizer)
            : base(service, textLines, colorizer)
        {
            _markers = new List<TextMarker>();
        }

        /// <summary>
        /// Each call wraps the live list in a new read-only view, so callers cannot add or remove
        /// markers except through this class.
        /// </summary>
        public ReadOnlyCollection<TextMarker> Markers
        {
            get { return new ReadOnlyCollection<TextMarker>(_markers); }
        }
        protected TextMarker ExpressionMarker
        {
            get { return _expressionMarker; }
            private set { _expressionMarker = value; }
        }

        /// <summary>
        /// Registering the marker here is what lets RemoveAllMarkers and Dispose invalidate it
        /// later.
        /// </summary>
        public TextMarker AddMarker(TextSpan span, MarkerType type)
        {
            TextMarker marker = new TextMarker(GetTextLines(), span, type);
            this._markers.Add(marker);
            return marker;
        }
        public void RemoveMarker(TextMarker marker)
        {
            // Rejects markers that were not made by AddMarker or were already removed, so a marker
            // is never invalidated twice along this path.
            if (_markers.Contains(marker) == false)
            {
                throw new ArgumentException();
            }
            marker.Invalidate();
            _markers.Remove(marker);
        }
        public void RemoveAllMarkers()
        {
            _markers.ForEach(marker => marker.Invalidate());
            _markers.Clear();
        }
        /// <summary>
        /// Reuses the existing rectangle marker by moving its span rather than stacking new
        /// outlines.
        /// </summary>
        public virtual void OutlineExpression(TextSpan span)
        {
            TextMarker marker = ExpressionMarker;
            if (marker != null)
            {
                marker.Span = span;
            }
            else
            {
                ExpressionMarker = new TextMarker(GetTextLines(), span, MarkerType.Rectangle);
            }
        }

        public virtual IList<NewHiddenRegion> Regions
        {
            get { return _regions; }
            set { _regions = value; }
        }
        /// <summary>
        /// Each disabled span gets an invisible marker, so that the span follows the edits made
        /// before the next parse sets the list again.
        /// </summary>
        public virtual IList<TextSpan> DisabledCode
        {
            get { return _disabledCode; }
            set
            {
                _disabledCode = value;
                // The old markers are invalidated before new ones are built, so stale spans stop
                // tracking edits.
                _disabledCodeMarkers.ForEach(marker => marker.Invalidate());
                _disabledCodeMarkers.Clear();
                // Spans that fail IsPositive stay in DisabledCode but get no marker.
                if (value != null)
                    _disabledCodeMarkers.AddRange(value.Where(span => span.IsPositive()).Select(span => new TextMarker(GetTextLines(), span, MarkerType.Invisible)));
            }
        }
        /// <summary>
        /// Returns the live list, not a copy; markers in it are invalidated whenever DisabledCode
        /// is set again.
        /// </summary>
        internal List<TextMarker> DisabledCodeMarkers
        {
            get { return _disabledCodeMarkers; }
        }

        /// <summary>
        /// Drops the markers this source made before the base releases the buffer.
        /// </summary>
        public override void Dispose()
        {
            // The finally block makes base.Dispose run even if invalidating a marker throws.
            try
            {
                Dispose(true);
            }
            finally
            {
                base.Dispose();
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveAllMarkers();
                // Disabled-code markers are not in _markers, so RemoveAllMarkers does not reach
                // them and they are cleared here.
                _disabledCodeMarkers.ForEach(marker => marker.Invalidate());
                _disabledCodeMarkers.Clear();
                if (_expressionMarker != null)
                    _expressionMarker.Invalidate();
                _expressionMarker = null;
            }
        }

        public int Size
        {
            get 
            {
                int size;
                // ThrowOnFailure turns a failing HRESULT from GetSize into an exception instead of
                // returning a garbage size.
                ErrorHandler.ThrowOnFailure(this.GetTextLines().GetSize(out size));
                return size;
            }
        }

        public virtual IDictionary<TextSpan[], int> Braces
        {
            get { return _braces; }
            set { _braces = value; }
        }

        public override CommentInfo GetCommentFormat()
        {
            // Falls back to the base format when the service is not an AntlrLanguageService or has
            // no configuration.
            AntlrLanguageService service = this.LanguageService as AntlrLanguageService;
            if (service == null || service.Configuration == null)
                return base.GetCommentFormat();
            return service.Configuration.CommentInfo;
        }
        public override TextSpan CommentSpan(TextSpan span)
        {
            TextSpan result = span;
            CommentInfo commentFormat = GetCommentFormat();
            // All inserts made below become a single undo unit.
            using (new CompoundAction(this, SR.CommentSelection))
            {
                // Line comments are used when the span is empty, or when only whitespace precedes
                // its start and either only whitespace precedes its end or only whitespace follows
                // it; for example, a selection from the first non-blank column of one line to
                // column 0 of a later line qualifies. Otherwise block comments are used only for a
                // positive span with both block markers set; failing both, the span is returned
                // unchanged.
                if (commentFormat.UseLineComments == true && !String.IsNullOrEmpty(commentFormat.LineStart)
                    && (span.IsEmpty()
                    || (GetText(span.iStartLine, 0, span.iStartLine, span.iStartIndex).Trim().Length == 0
                    && ((GetText(span.iEndLine, 0, span.iEndLine, span.iEndIndex).Trim().Length == 0
                    || GetText(span.iEndLine, span.iEndIndex, span.iEndLine, GetLineLength(span.iEndLine)).Trim().Length == 0))))) // span is empty or selects full lines
                {
                    result = CommentLines(span, commentFormat.LineStart);
                }
                else if (span.IsPositive() && !string.IsNullOrEmpty(commentFormat.BlockStart) && !string.IsNullOrEmpty(commentFormat.BlockEnd))
                {
                    result = CommentBlock(span, commentFormat.BlockStart, commentFormat.BlockEnd);
                }
            }
            return result;
        }
        public override TextSpan CommentLines(TextSpan span, string lineComment)
        {
            if (span.iEndLine > span.iStartLine && span.iEndIndex == 0)
                span.iEndLine--;
            // The marker goes at the smallest first non-blank column over the non-blank lines, 0
            // if all are blank; lines indented 8 and 4 both get it at column 4, and blank lines
            // are skipped.
            int column = Enumerable.Range(span.iStartLine, span.iEndLine - span.iStartLine + 1)
                .Where(i => GetLine(i).Trim().Length > 0)
                .Select(i => ScanToNonWhitespaceChar(i)).DefaultIfEmpty(0).Min();
            for (int i = span.iStartLine; i <= span.iEndLine; i++)
            {
                if (GetLine(i).Trim().Length > 0)
                {
                    SetText(i, column, i, column, lineComment);
                }
            }
            // update span
            span.iStartIndex = 0;
            // The returned span covers the whole lines, from column 0 to the end of the last one.
            span.iEndIndex = GetLineLength(span.iEndLine);
            return span;
        }
        public override TextSpan CommentBlock(TextSpan span, string blockStart, string blockEnd)
        {
            // An empty span grows to run from the first non-blank character to the end of the
            // line.
            if (span.iStartIndex == span.iEndIndex && span.iStartLine == span.iEndLine) // if we have an empty span, expand to entire line
            {
                span.iStartIndex = ScanToNonWhitespaceChar(span.iStartLine);
                span.iEndIndex = GetLineLength(span.iEndLine);
            }
            if (span.iStartLine == span.iEndLine)
            {
                span.iEndIndex += blockStart.Length; // to del up also the first comment char, when span is single line
            }
            // The start marker is inserted first, at the original start, and the end marker goes
            // in at the already shifted end index.
            SetText(span.iStartLine, span.iStartIndex, span.iStartLine, span.iStartIndex, blockStart);
            SetText(span.iEndLine, span.iEndIndex, span.iEndLine, span.iEndIndex, blockEnd);
            // update span
            // iStartIndex is not changed
            span.iEndIndex += blockEnd.Length;
            // The returned span keeps its start and ends just after the inserted end marker.
            return span;
        }
        public override TextSpan UncommentSpan(TextSpan span)
        {
            CommentInfo commentFormat = GetCommentFormat();
            using (new CompoundAction(this, SR.UncommentSelection))
            {
                // With an empty span nothing happens unless line comments are enabled.
                if (span.IsEmpty())
                {
                    if (commentFormat.UseLineComments)
                        span = UncommentLines(span, commentFormat.LineStart);
                }
                else
                {
                    string text = GetText(span).Trim();
                    if (!String.IsNullOrEmpty(commentFormat.BlockStart) && !String.IsNullOrEmpty(commentFormat.BlockEnd)
                        && text.Length >= commentFormat.BlockStart.Length + commentFormat.BlockEnd.Length && text.StartsWith(commentFormat.BlockStart) && text.EndsWith(commentFormat.BlockEnd))
                    {
                        // TrimSpan adjusts the span by reference before UncommentBlock, which
                        // looks for the markers exactly at the span's start and end.
                        TrimSpan(ref span);
                        span = UncommentBlock(span, commentFormat.BlockStart, commentFormat.BlockEnd);
                    }
                    else if (commentFormat.UseLineComments && !String.IsNullOrEmpty(commentFormat.LineStart))
                    {
                        span = UncommentLines(span, commentFormat.LineStart);
                    }
                }
            }
            return span;
        }
        public override TextSpan UncommentLines(TextSpan span, string lineComment)
        {
            // Same column-0 end-line rule as CommentLines.
            if (span.iEndLine > span.iStartLine && span.iEndIndex == 0)
                span.iEndLine--;
            int commentLength = lineComment.Length;
            for (int i = span.iStartLine; i <= span.iEndLine; i++)
            {
                // Only a marker sitting at the first non-blank column is removed, once per line;
                // other lines are left as they are.
                int column = ScanToNonWhitespaceChar(i);
                string lineText = GetLine(i);
                // The length check keeps Substring in range on short lines.
                if (lineText.Length >= column + commentLength
                    && lineText.Substring(column, commentLength) == lineComment)
                    SetText(i, column, i, column + commentLength, "");
            }
            // update span
            span.iStartIndex = 0;
            // Like CommentLines, the result spans the whole affected lines.
            span.iEndIndex = GetLineLength(span.iEndLine);
            return span;
        }
        public override TextSpan UncommentBlock(TextSpan span, string blockStart, string blockEnd)
        {
            // if we have an empty span, expand to the line
            int lineLengthAtStart = GetLineLength(span.iStartLine);
            // Line lengths are read before an empty span is expanded.
            int lineLengthAtEnd = GetLineLength(span.iEndLine);
            // If either marker is missing, the caller gets the span it passed in.
            TextSpan updatedSpan = span;
            if (span.iStartIndex == span.iEndIndex && span.iStartLine == span.iEndLine)
            {
                span.iStartIndex = ScanToNonWhitespaceChar(span.iStartLine);
                span.iEndIndex = GetLineLength(span.iEndLine);
            }
            // Checks that the start marker fits on the start line and that the text at the span's
            // start equals it.
            if (span.iStartIndex + blockStart.Length <= lineLengthAtStart
                && span.iEndIndex - blockStart.Length >= 0
                && GetText(span.iStartLine, span.iStartIndex, span.iStartLine, span.iStartIndex + blockStart.Length) == blockStart)
            {
                // The candidate end marker is the last blockEnd.Length characters before the
                // span's end, on the end line.
                TextSpan blockEndSpan = span;
                blockEndSpan.iStartLine = blockEndSpan.iEndLine;
                blockEndSpan.iStartIndex = blockEndSpan.iEndIndex - blockEnd.Length;
                if (GetText(blockEndSpan) == blockEnd)
                {
                    // The end marker is deleted first, so removing the start marker on the same
                    // line cannot shift the end marker's columns.
                    SetText(blockEndSpan.iStartLine, blockEndSpan.iStartIndex, blockEndSpan.iEndLine, blockEndSpan.iEndIndex, null);
                    SetText(span.iStartLine, span.iStartIndex, span.iStartLine, span.iStartIndex + blockStart.Length, null);
                    // update span
                    span.iEndIndex -= blockEnd.Length;
                    if (span.iStartLine == span.iEndLine)
                        span.iEndIndex -= blockStart.Length;
                    updatedSpan = span;
                }
            }
            return updatedSpan;
        }

        public virtual IList<AntlrDropDownMember> Types
        {
            get { return _types; }
            // Setting either list makes the next GetTypesAndMembers refill the matching drop-down.
            set { _types = value; _types_updated = true; }
        }
        public virtual IList<AntlrDropDownMember> Members
        {
            get { return _members; }
            set { _members = value; _members_updated = true; }
        }
        /// <summary>
        /// Returns false until both Types and Members have been set; otherwise it fills the lists
        /// when needed and sets both selected indices from the caret position.
        /// </summary>
        public bool GetTypesAndMembers(int line, int col, List<DropDownMember> dropDownTypes, List<DropDownMember> dropDownMembers, ref int selectedTypeIndex, ref int selectedMemberIndex)
        {
            // Taken before the list may be refilled, so that a change of type scope can be
            // detected below.
            DropDownMember selectedType = null;
            if (selectedTypeIndex >= 0 && dropDownTypes.Count > selectedTypeIndex)
                selectedType = dropDownTypes[selectedTypeIndex];
            IEnumerable<DropDownMember> types = this.GetDropDownTypes();
            if (types == null)
                return false;
            if (_types_updated)
            {
                dropDownTypes.Clear();
                dropDownTypes.AddRange(types.ToList());
                _types_updated = false;
            }
            if (Members == null)
                return false;
            // Picks the containing member that starts latest, using line shifted left by 16 plus
            // column as the key; members at (10,0) and (12,4) give 655360 and 786436, so the
            // nested one wins.
            var currentMemberScope = Members.Where(member => member.Span.ContainsInclusive(line, col)).OrderBy(member => (member.Span.iStartLine << 16) + member.Span.iStartIndex).LastOrDefault();
            DropDownMember typeScope = null;
            if (currentMemberScope != null)
                typeScope = currentMemberScope.ParentType;
            // Falls back to the innermost type around the caret when no member contains it or the
            // member has no parent type.
            if (typeScope == null)
                // global namspace / file scope
                typeScope = types.Where(type => type.Span.ContainsInclusive(line, col)).OrderBy(type => (type.Span.iStartLine << 16) + type.Span.iStartIndex).LastOrDefault();
            // IndexOf yields -1 if the scope is not in the current list.
            if (typeScope != null)
                selectedTypeIndex = dropDownTypes.IndexOf(typeScope);
            else if (selectedTypeIndex < 0 || selectedTypeIndex >= dropDownTypes.Count)
                selectedTypeIndex = this.GetDefaultType(types);

            IEnumerable<TextSpan> excludeTypeSpans = null;
            // Types nested inside the scope, other than the scope itself, are excluded so their
            // members do not appear under the outer type.
            if (typeScope != null)
                excludeTypeSpans = types.Where(type => type.Span.IsEmbedded(typeScope.Span)).Where(type => !typeScope.Span.IsSameSpan(type.Span)).Select(type => type.Span);
            else
                excludeTypeSpans = Enumerable.Empty<TextSpan>();
            IEnumerable<DropDownMember> members = this.GetDropDownMembers(typeScope, excludeTypeSpans);
            if (members == null)
                return false;

            // The member list is rebuilt when Members was set or the caret moved into a different
            // type scope.
            if (_members_updated || selectedType != typeScope)
            {
                dropDownMembers.Clear();
                dropDownMembers.AddRange(members.ToList());
                _members_updated = false;
            }
            if (currentMemberScope != null)
                selectedMemberIndex = dropDownMembers.IndexOf(currentMemberScope);
            else if (selectedMemberIndex < 0 || selectedMemberIndex >= dropDownMembers.Count)
                selectedMemberIndex = this.GetDefaultMember(selectedType, members);

            // The selection is grayed when the caret lies outside any type or member.
            if (selectedTypeIndex >= 0 && dropDownTypes.Count > 0)
                dropDownTypes[selectedTypeIndex].FontAttr = typeScope == null ? DROPDOWNFONTATTR.FONTATTR_GRAY : DROPDOWNFONTATTR.FONTATTR_PLAIN;
            if (selectedMemberIndex >= 0 && dropDownMembers.Count > 0)
                dropDownMembers[selectedMemberIndex].FontAttr = currentMemberScope == null ? DROPDOWNFONTATTR.FONTATTR_GRAY : DROPDOWNFONTATTR.FONTATTR_PLAIN;
            return true;
        }
        protected virtual IEnumerable<DropDownMember> GetDropDownTypes()
        {
            if (Types == null)
                return null;
            // Types are listed in name order.
            return Types.OrderBy(type => type.Name).Select(type => (DropDownMember)type).ToArray();
        }
        protected virtual IEnumerable<DropDownMember> GetDropDownMembers(DropDownMember type, IEnumerable<TextSpan> excludeSpans)
        {
            if (Members == null)
                return null;
            IEnumerable<AntlrDropDownMember> globalMembers = Enumerable.Empty<AntlrDropDownMember>();
            if (type != null)
            {
                // Members whose ParentType is this type come first, in stored order.
                globalMembers = Members.Where(member => member.ParentType == type);
            }
            // global members only, or members in local type
            AntlrDropDownMember[] typeMembers = Members.ToArray().Where(member => member.ParentType == null)
                .Where(member => type == null || member.Span.IsEmbedded(type.Span))
                .Where(member => !excludeSpans.Any(span => member.Span.IsEmbedded(span))).OrderBy(member => member.Name).ToArray();
            return globalMembers.Concat(typeMembers).Cast<DropDownMember>();
        }
        protected virtual int GetDefaultType(IEnumerable<DropDownMember> types)
        {
            // The first entry is the default, or -1 when the list is empty.
            if (types.FirstOrDefault() != null)
                return 0;
            return -1;
        }
        protected virtual int GetDefaultMember(DropDownMember selectedTypes, IEnumerable<DropDownMember> members)
        {
            // Same rule as GetDefaultType; the selected type is ignored.
            if (members.FirstOrDefault() != null)
                return 0;
            return -1;
        }

        public override CompletionSet CreateCompletionSet()
        {
            // The completion set gets the service's image list and this source.
            return new AntlrCompletionSet(this.LanguageService.GetImageList(), this);
        }
    }
}
