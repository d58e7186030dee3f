/*
 * Builds a ColorableItemInfo from a text-editor colorable item, holding its default font flags and
 * its foreground and background colours. The one-argument overload passes in the shared font and
 * colour utilities service and forwards to the two-argument overload, which does the work. A
 * failed default font or colour query throws.
 */
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace Pimp.VisualStudio.Utility.Extensions {

    public static class IVsColorableItemExtensions {

        /// <summary>
        /// Uses the shared font and colour utilities service.
        /// </summary>
        public static ColorableItemInfo ToColorableItemInfo(this Microsoft.VisualStudio.TextManager.Interop.IVsColorableItem colorableItem) {
            return colorableItem.ToColorableItemInfo(VSServices.FontAndColorUtilities);
        }

        /// <summary>
        /// Both null checks run before any query, so a null item passed to the one-argument
        /// overload is reported from here too.
        /// </summary>
        public static ColorableItemInfo ToColorableItemInfo(this Microsoft.VisualStudio.TextManager.Interop.IVsColorableItem colorableItem, IVsFontAndColorUtilities utilities) {
            if (colorableItem == null) {
                throw new ArgumentNullException("colorableItem");
            }

            if (utilities == null) {
                throw new ArgumentNullException("utilities");
            }

            // All three parts are marked valid because each is filled below or an exception is
            // thrown.
            ColorableItemInfo info = new ColorableItemInfo();
            info.bBackgroundValid = 1;
            info.bForegroundValid = 1;
            info.bFontFlagsValid = 1;
            info.crBackground = 0;
            info.crForeground = 0;
            info.dwFontFlags = 0;

            // A failing HRESULT throws here, before any colour is read.
            ErrorHandler.ThrowOnFailure(colorableItem.GetDefaultFontFlags(out info.dwFontFlags));

            // One-element arrays because GetDefaultColors writes its results through arrays; only
            // index 0 is read.
            Microsoft.VisualStudio.TextManager.Interop.COLORINDEX[] foreIndex = new Microsoft.VisualStudio.TextManager.Interop.COLORINDEX[1];
            Microsoft.VisualStudio.TextManager.Interop.COLORINDEX[] backIndex = new Microsoft.VisualStudio.TextManager.Interop.COLORINDEX[1];

            ErrorHandler.ThrowOnFailure(colorableItem.GetDefaultColors(foreIndex, backIndex));

            // High-colour items can give exact colours.
            // If that fails, the indexed default colour is encoded instead.
            if (colorableItem is Microsoft.VisualStudio.TextManager.Interop.IVsHiColorItem) {
                var hi = (Microsoft.VisualStudio.TextManager.Interop.IVsHiColorItem)colorableItem;
                // GetColorData writes straight into the info field, and only a failure replaces it
                // with the encoded index. Background and foreground fall back separately, so a
                // failed background beside a good foreground still keeps the exact foreground.
                if (!ErrorHandler.Succeeded(hi.GetColorData((int)Microsoft.VisualStudio.TextManager.Interop.__tagVSCOLORDATA.CD_BACKGROUND, out info.crBackground))) {
                    utilities.EncodeIndexedColor(backIndex[0], out info.crBackground);
                }
                if (!ErrorHandler.Succeeded(hi.GetColorData((int)Microsoft.VisualStudio.TextManager.Interop.__tagVSCOLORDATA.CD_FOREGROUND, out info.crForeground))) {
                    utilities.EncodeIndexedColor(foreIndex[0], out info.crForeground);
                }
            }
            else {
                // Plain items only have indexed colours, which are encoded into colour values.
                utilities.EncodeIndexedColor(foreIndex[0], out info.crForeground);
                utilities.EncodeIndexedColor(backIndex[0], out info.crBackground);
            }

            return info;
        }
    }
}
