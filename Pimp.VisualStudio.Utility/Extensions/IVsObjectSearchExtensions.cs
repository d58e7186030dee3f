/*
 * Runs an object search and returns the resulting list, or null when the search reports a failed
 * HRESULT. The two single-criterion overloads copy their input into a new one-element
 * VSOBSEARCHCRITERIA array and pass it to the array overload, which checks the arguments.
 */
namespace Pimp.VisualStudio.Utility.Extensions
{
  using System;
  using Microsoft.VisualStudio;
  using Microsoft.VisualStudio.Shell.Interop;

  public static class IVsObjectSearchExtensions
  {
    public static IVsObjectList Find(this IVsObjectSearch search, __VSOBSEARCHFLAGS flags, VSOBSEARCHCRITERIA[] criteria)
    {
      if (search == null)
      {
        throw new ArgumentNullException("search");
      }

      // An empty array is rejected with ArgumentNullException just like null, so Find always
      // receives at least one criterion.
      if (criteria == null || criteria.Length == 0)
      {
        throw new ArgumentNullException("criteria");
      }

      IVsObjectList objectList;
      if (ErrorHandler.Succeeded(search.Find((uint)flags, criteria, out objectList)))
      {
        return objectList;
      }
      else
      {
        return null;
      }
    }

    public static IVsObjectList Find(this IVsObjectSearch search, __VSOBSEARCHFLAGS flags, VSOBSEARCHCRITERIA criteria)
    {
      // The four fields are copied into a new struct, so changes made during the search cannot
      // reach the caller's value.
      VSOBSEARCHCRITERIA[] search_criteria = new VSOBSEARCHCRITERIA[] 
      { 
        new VSOBSEARCHCRITERIA() 
        {
          dwCustom = criteria.dwCustom,
          eSrchType = criteria.eSrchType,
          grfOptions = criteria.grfOptions,
          szName = criteria.szName
        }
      };

      return Find(search, flags, search_criteria);
    }

    /// <summary>
    /// Only the four fields that the older struct shares are carried over; any other data in the
    /// VSOBSEARCHCRITERIA2 value is dropped.
    /// </summary>
    public static IVsObjectList Find(this IVsObjectSearch search, __VSOBSEARCHFLAGS flags, VSOBSEARCHCRITERIA2 criteria)
    {
      VSOBSEARCHCRITERIA[] search_criteria = new VSOBSEARCHCRITERIA[] 
      { 
        new VSOBSEARCHCRITERIA() 
        {
          dwCustom = criteria.dwCustom,
          eSrchType = criteria.eSrchType,
          grfOptions = criteria.grfOptions,
          szName = criteria.szName
        }
      };

      return Find(search, flags, search_criteria);
    }
  }
}
