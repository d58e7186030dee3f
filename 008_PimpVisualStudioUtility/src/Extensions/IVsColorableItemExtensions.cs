namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;
  using Microsoft.VisualStudio.TextManager.Interop;
  
  /// <summary>
  /// Helper extensions for <see cref="IVsColorableItem"/> instances.
  /// </summary>
  public static class IVsColorableItemExtensions
  {
    /// <summary>Gets the <see cref="ColorableItemInfo"/> for the specified <paramref name="colorableItem"/>.</summary>
    /// <param name="colorableItem">The <see cref="IVsColorableItem"/> instance to get the colorable item info for.</param>
    /// <returns>A <see cref="ColorableItemInfo"/> object containing the display info for the
    /// specified <paramref name="colorableItem"/>.</returns>
    public static ColorableItemInfo ToColorableItemInfo(this IVsColorableItem colorableItem)
    {
      return ToColorableItemInfo(colorableItem, VSServices.FontAndColorUtilities);
    }

    /// <summary>Gets the <see cref="ColorableItemInfo"/> for the specified <paramref name="colorableItem"/>.</summary>
    /// <param name="colorableItem">The <see cref="IVsColorableItem"/> instance to get the colorable item info for.</param>
    /// <param name="utilities">The <see cref="IVsFontAndColorUtilities"/> instance to use for color encoding/decoding.</param>
    /// <returns>A <see cref="ColorableItemInfo"/> object containing the display info for the
    /// specified <paramref name="colorableItem"/>.</returns>
    public static ColorableItemInfo ToColorableItemInfo(this IVsColorableItem colorableItem, IVsFontAndColorUtilities utilities)
    {
      if (colorableItem == null)
      {
        throw new ArgumentNullException("colorableItem");
      }

      if (utilities == null)
      {
        throw new ArgumentNullException("utilities");
      }

      // All three valid flags are set because every field is filled below; colours start at zero
      // until resolved.
      var itemInfo = new ColorableItemInfo() { bBackgroundValid = 1, bForegroundValid = 1, bFontFlagsValid = 1, crBackground = 0, crForeground = 0, dwFontFlags = 0 };

      // get the font flags and color information.
      ErrorHandler.ThrowOnFailure(colorableItem.GetDefaultFontFlags(out itemInfo.dwFontFlags));

      var foreground = new COLORINDEX[1];
      var background = new COLORINDEX[1];
      // The default colours are COLORINDEX values, used below only when no explicit RGB value is
      // available.
      ErrorHandler.ThrowOnFailure(colorableItem.GetDefaultColors(foreground, background));

      // attempt to get the explicit RGB color values, falling back on
      // the color index to RGB lookup to get the information needed.
      IVsHiColorItem colorItem = colorableItem as IVsHiColorItem;
      // Items that implement IVsHiColorItem can supply RGB values directly; each colour falls back
      // to its index separately, so one may be RGB and the other from the index.
      if (colorItem != null)
      {
        if (ErrorHandler.Succeeded(colorItem.GetColorData((int)__tagVSCOLORDATA.CD_BACKGROUND, out itemInfo.crBackground)) == false)
        {
          utilities.EncodeIndexedColor(background[0], out itemInfo.crBackground);
        }

        if (ErrorHandler.Succeeded(colorItem.GetColorData((int)__tagVSCOLORDATA.CD_FOREGROUND, out itemInfo.crForeground)) == false)
        {
          utilities.EncodeIndexedColor(foreground[0], out itemInfo.crForeground);
        }
      }
      else
      {
        // Plain colourable items only have indexed colours, so both are converted through the
        // utilities service.
        utilities.EncodeIndexedColor(foreground[0], out itemInfo.crForeground);
        utilities.EncodeIndexedColor(background[0], out itemInfo.crBackground);
      }

      return itemInfo;
    }
  }
}
