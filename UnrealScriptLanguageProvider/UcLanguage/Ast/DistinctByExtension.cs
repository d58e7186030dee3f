/*
 * Adds a DistinctBy extension that drops each item whose selected key equals the key of an earlier
 * item. It does this by handing Enumerable.Distinct a comparer that applies the key selector to
 * both items and compares the results with the default equality comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelraVik.UnrealScriptLanguageProvider.UcLanguage.Ast
{
    public static class DistinctByExtension
    {
      public static
        IEnumerable<T> DistinctBy<T, TResult>(this IEnumerable<T> items, Func<T, TResult> func) where TResult : IComparable
      {
          // Distinct keeps the first item for each key, in source order, and only runs when the
          // result is enumerated.
          return items.Distinct(new SelectedEqualityComparer<T, TResult>(func));
      }

      private class SelectedEqualityComparer<T, TCompared> : IEqualityComparer<T>
      {
          private Func<T, TCompared> _selector;
          private IEqualityComparer<TCompared> _comparer = EqualityComparer<TCompared>.Default;

          public SelectedEqualityComparer(Func<T, TCompared> selector)
          {
              _selector = selector;
          }

          public bool Equals(T x, T y)
          {
              return _comparer.Equals(_selector.Invoke(x), _selector.Invoke(y));
          }

          public int GetHashCode(T obj)
          {
              return _selector.Invoke(obj).GetHashCode();
          }
      }
    }
}
