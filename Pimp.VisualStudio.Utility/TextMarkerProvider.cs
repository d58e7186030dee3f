/*
 * Base class for a text marker type service: `GetTextMarkerType` passes the requested GUID to
 * `CreateMarker`, and returns `E_INVALIDARG` when that gives null and `S_OK` otherwise.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Pimp.VisualStudio.Utility
{
    public abstract class TextMarkerProvider : IVsTextMarkerTypeProvider
    {
        /// <summary>
        /// Should return null for an unknown GUID, so the editor receives `E_INVALIDARG`.
        /// </summary>
        public abstract IVsPackageDefinedTextMarkerType CreateMarker(Guid markerType);

        int IVsTextMarkerTypeProvider.GetTextMarkerType(ref Guid pguidMarker, out IVsPackageDefinedTextMarkerType ppMarkerType)
        {
            ppMarkerType = CreateMarker(pguidMarker);
            if (ppMarkerType == null)
                return VSConstants.E_INVALIDARG;

            return VSConstants.S_OK;
        }
    }
}
