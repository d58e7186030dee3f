namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using System.Collections.Generic;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.OLE.Interop;

  /// <summary>
  /// Helper extension converting <see cref="IEnumString"/>s to more easily consumable types.
  /// </summary>
  public static class IEnumStringExtensions
  {
    /// <summary>Returns an <see cref="IEnumerable{T}"/> from an <see cref="IEnumString"/>.</summary>
    /// <param name="enumString">The <see cref="IEnumString"/> instance.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> for the specified <paramref name="enumString"/>.</returns>
    public static IEnumerable<string> AsEnumerable(this IEnumString enumString)
    {
      if (enumString == null)
      {
        throw new ArgumentNullException("enumString");
      }

      // A one-slot buffer makes Next fetch exactly one string per call, so data[0] is the only
      // element read.
      string[] data = new string[1];
      while (true)
      {
        uint count;
        ErrorHandler.ThrowOnFailure(enumString.Next((uint)data.Length, data, out count));
        // A count of zero marks the end of the enumeration; Next failures throw instead of ending
        // the loop.
        if (count == 0)
        {
          break;
        }

        yield return data[0];
      }
    }
  }
}
