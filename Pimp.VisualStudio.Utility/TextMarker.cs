/*
 * Keeps a live editor line marker in a text buffer in step with locally held span, type, behavior
 * and visual style. Each setter that changes a value calls `SynchronizeMarker`, which pushes all
 * four settings to the existing marker, or creates a new one when none exists or the update fails
 * with a COM error. The object passes itself as the marker's client, so the editor calls back here
 * for tip text and to report invalidation; invalidation drops the live marker and raises
 * `Invalidated`. It also answers `IVsMergeableUIItem` queries from settable name, description and
 * priority properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Package;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Pimp.VisualStudio.Utility
{
    public class TextMarker : IVsTextMarkerClient, IVsMergeableUIItem
    {
        /// <summary>
        /// Null before creation and after invalidation; `Valid` and `Priority` depend on this.
        /// </summary>
        private IVsTextLineMarker _marker;
        private IVsTextLines _buffer;
        private TextSpan _span;
        private MarkerType _markerType;
        private MarkerBehaviors _behavior;
        private MarkerVisuals _visual;
        private string _tiptext;

        public TextMarker(IVsTextLines buffer, TextSpan span, MarkerType markerType)
        {
            if (buffer == null)
                throw new ArgumentNullException("buffer");
            if (!TextSpanHelper.IsPositive(span))
                throw new ArgumentException("The marked span must be positive.");

            _buffer = buffer;
            _span = span;
            _markerType = markerType;
            // A negative priority makes `GetMergingPriority` report `E_NOTIMPL` until a caller
            // sets a value of zero or more.
            MergingPriority = -1;

            // Passing true makes the new marker's behavior and visual style be read back into the
            // fields, so they start from the editor's values rather than zero.
            SynchronizeMarker(true);
        }

        public event EventHandler Invalidated;

        public IVsTextLines Buffer
        {
            get { return _buffer; }
        }

        public int Priority
        {
            get
            {
                // Without a live marker there is no priority to query, so 0 is returned.
                if (_marker == null)
                    return 0;

                int priority;
                ErrorHandler.ThrowOnFailure(_marker.GetPriorityIndex(out priority));
                return priority;
            }
        }

        public bool Valid
        {
            get { return _marker != null; }
        }

        public TextSpan Span
        {
            get
            {
                return _span;
            }

            set
            {
                if (!TextSpanHelper.IsPositive(value))
                    throw new ArgumentException("Marker span must be positive.");
                // An unchanged span skips the round trip to the editor.
                if (TextSpanHelper.IsSameSpan(_span, value))
                    return;

                _span = value;
                SynchronizeMarker();
            }
        }

        public MarkerType MarkerType
        {
            get
            {
                return _markerType;
            }

            set
            {
                if (_markerType == value)
                    return;

                _markerType = value;
                SynchronizeMarker();
            }
        }

        public MarkerBehaviors Behavior
        {
            get
            {
                return _behavior;
            }

            set
            {
                if (_behavior == value)
                    return;

                _behavior = value;
                SynchronizeMarker();
            }
        }

        public MarkerVisuals VisualStyle
        {
            get
            {
                return _visual;
            }

            set
            {
                if (_visual == value)
                    return;

                _visual = value;
                SynchronizeMarker();
            }
        }

        /// <summary>
        /// `GetTipText` reads this property, so overriding it changes the tip the editor shows.
        /// </summary>
        public virtual string TipText
        {
            get
            {
                return _tiptext;
            }

            set
            {
                _tiptext = value;
            }
        }

        /// <summary>
        /// This does not raise `Invalidated` itself; that happens only through the editor's
        /// `MarkerInvalidated` callback.
        /// </summary>
        public void Invalidate()
        {
            if (_marker == null)
                return;

            try
            {
                ErrorHandler.ThrowOnFailure(_marker.Invalidate());
            }
            finally
            {
                // Cleared in `finally`, so the marker counts as gone even when the editor call
                // fails and the exception propagates.
                _marker = null;
            }
        }

        private void SynchronizeMarker()
        {
            SynchronizeMarker(false);
        }

        private void SynchronizeMarker(bool initializing)
        {
            SynchronizeMarker(initializing, false);
        }

        /// <summary>
        /// Example of a failed update: the `ResetSpan` call throws a `COMException`, the marker is
        /// invalidated, a new one is created, and then this method runs again with `hasReset` true
        /// to push behavior and visual style onto it. If that second push fails too, the `hasReset`
        /// check stops it from creating a third marker.
        /// </summary>
        private void SynchronizeMarker(bool initializing, bool hasReset)
        {
            // Normalizes the span first; a span that still is not positive is ignored silently
            // rather than throwing.
            TextSpanHelper.MakePositive(ref _span);
            if (!TextSpanHelper.IsPositive(_span))
                return;

            try
            {
                if (_marker != null)
                {
                    // The span is reset first, then behavior, type and visual style are pushed,
                    // all from the local fields.
                    ErrorHandler.ThrowOnFailure(_marker.ResetSpan(_span.iStartLine, _span.iStartIndex, _span.iEndLine, _span.iEndIndex));
                    ErrorHandler.ThrowOnFailure(_marker.SetBehavior((uint)_behavior));
                    ErrorHandler.ThrowOnFailure(_marker.SetType((int)_markerType));
                    ErrorHandler.ThrowOnFailure(_marker.SetVisualStyle((uint)_visual));
                    return;
                }
            }
            catch (COMException)
            {
                Invalidate();
            }

            if (hasReset)
                return;

            if (_marker == null)
            {
                IVsTextLineMarker[] marker = new IVsTextLineMarker[1];
                // Passing `this` as the client ties the editor's callbacks to this object; the
                // one-element array receives the created marker.
                ErrorHandler.ThrowOnFailure(_buffer.CreateLineMarker((int)_markerType, _span.iStartLine, _span.iStartIndex, _span.iEndLine, _span.iEndIndex, this, marker));
                _marker = marker[0];

                // During construction, the fields take the editor's defaults instead of pushing
                // zero values onto the new marker.
                if (initializing)
                {
                    uint behavior;
                    ErrorHandler.ThrowOnFailure(_marker.GetBehavior(out behavior));
                    _behavior = (MarkerBehaviors)behavior;

                    uint visual;
                    ErrorHandler.ThrowOnFailure(_marker.GetVisualStyle(out visual));
                    _visual = (MarkerVisuals)visual;

                    return;
                }
            }

            // After creating a marker outside construction, a second pass applies the current
            // behavior and visual style to it.
            SynchronizeMarker(initializing, true);
        }

        protected virtual void OnInvalidated(EventArgs e)
        {
            // Copying the delegate first means a handler removed after the null check cannot cause
            // a null call.
            EventHandler handler = Invalidated;
            if (handler != null)
                handler(this, e);
        }

        int IVsTextMarkerClient.ExecMarkerCommand(IVsTextMarker pMarker, int iItem)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsTextMarkerClient.GetMarkerCommandInfo(IVsTextMarker pMarker, int iItem, string[] pbstrText, uint[] pcmdf)
        {
            return VSConstants.E_NOTIMPL;
        }

        int IVsTextMarkerClient.GetTipText(IVsTextMarker pMarker, string[] pbstrText)
        {
            // A missing or empty output array is thrown as an exception instead of being returned
            // as an HRESULT.
            if (pbstrText == null || pbstrText.Length == 0)
            {
                throw new ArgumentNullException("pbstrText");
            }

            pbstrText[0] = TipText;
            if (pbstrText[0] == null)
            {
                // With no tip text set, `E_FAIL` is returned.
                return VSConstants.E_FAIL;
            }

            return VSConstants.S_OK;
        }

        void IVsTextMarkerClient.MarkerInvalidated()
        {
            // The editor has already discarded the marker, so the reference is only dropped,
            // without calling `Invalidate` on it.
            _marker = null;
            OnInvalidated(EventArgs.Empty);
        }

        int IVsTextMarkerClient.OnAfterMarkerChange(IVsTextMarker pMarker)
        {
            return VSConstants.S_OK;
        }

        void IVsTextMarkerClient.OnAfterSpanReload()
        {
        }

        void IVsTextMarkerClient.OnBeforeBufferClose()
        {
        }

        void IVsTextMarkerClient.OnBufferSave(string pszFileName)
        {
        }

        public string CanonicalName { get; set; }

        public string Description { get; set; }

        public string DisplayName { get; set; }

        public int MergingPriority { get; set; }

        int IVsMergeableUIItem.GetCanonicalName(out string pbstrNonLocalizeName)
        {
            // The out value is assigned even when `E_FAIL` is returned for a null or empty name.
            pbstrNonLocalizeName = CanonicalName;
            if (string.IsNullOrEmpty(pbstrNonLocalizeName))
                return VSConstants.E_FAIL;

            return VSConstants.S_OK;
        }

        int IVsMergeableUIItem.GetDescription(out string pbstrDesc)
        {
            pbstrDesc = Description;
            if (string.IsNullOrEmpty(pbstrDesc))
                return VSConstants.E_FAIL;

            return VSConstants.S_OK;
        }

        int IVsMergeableUIItem.GetDisplayName(out string pbstrDisplayName)
        {
            pbstrDisplayName = DisplayName;
            if (string.IsNullOrEmpty(pbstrDisplayName))
                return VSConstants.E_FAIL;

            return VSConstants.S_OK;
        }

        int IVsMergeableUIItem.GetMergingPriority(out int piMergingPriority)
        {
            piMergingPriority = MergingPriority;
            // A negative priority, such as the constructor's -1, is reported as `E_NOTIMPL`.
            if (piMergingPriority < 0)
                return VSConstants.E_NOTIMPL;

            return VSConstants.S_OK;
        }
    }
}
