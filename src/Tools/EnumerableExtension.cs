/*
 * IsEmpty counts the whole sequence to test for no elements, which enumerates every item unless
 * Count can read a collection's size.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tools
{
    public static class EnumerableExtension
    {
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return source.Count() == 0;
        }
    }
}
