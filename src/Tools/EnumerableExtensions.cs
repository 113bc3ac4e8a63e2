/*
 * Eager LINQ-style helpers: ForEach overloads run an action per item, one of them also passing a
 * zero-based index, and a conversion to an object array.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mars.Common.Tools
{
  public static class EnumerableExtensions
  {
    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
      foreach (var item in items)
      {
        action(item);
      }
    }

    public static void ForEach<T>(this IEnumerable<T> items, Action<T, int> action)
    {
      var index = 0;
      foreach (var item in items)
      {
        action(item, index++);
      }
    }


    public static object[] ToObjectArray<T>(this IEnumerable<T> items)
    {
      // Value types are boxed by Cast<object>.
      return items.Cast<object>().ToArray();
    }
  }
}
