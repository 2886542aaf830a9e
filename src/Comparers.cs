/*
 * Provides an equality comparer for lists that checks length and then each position in order with
 * a supplied element comparer, so element order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TestUtility
{
    public static class Comparers
    {
        public class GenericListComparer<T> : IEqualityComparer<List<T>>
        {
            readonly IEqualityComparer<T> _elementComparer;

            public GenericListComparer(IEqualityComparer<T> elementComparer)
            {
                _elementComparer = elementComparer;
            }

            /// <summary>
            /// Two null lists are equal, and one null list is not. With equal counts every pair is
            /// checked, even after a mismatch is found.
            /// </summary>
            public bool Equals(List<T> list1, List<T> list2)
            {
                if (list1 == null && list2 == null)
                {
                    return true;
                }
                else if (list1 == null || list2 == null)
                {
                    return false;
                }
                else if (list1.Count == list2.Count)
                {
                    Boolean response = true;
                    for (Int32 i = 0; i < list1.Count; i++)
                    {
                        response &= _elementComparer.Equals(list1[i], list2[i]);
                    }

                    return response;
                }

                return false;
            }

            public bool Equals(T[] array1, T[] array2)
            {
                // Both arrays must be non-null, since ToList is called on each before the list
                // comparison.
                return Equals(array1.ToList(), array2.ToList());
            }

            public int GetHashCode(List<T> obj)
            {
                // The hash is built from the elements through the element comparer, so lists that
                // Equals calls equal hash alike; a null element hashes as 0.
                Int32 hash = 17;
                // With the default int comparer, {1, 2} hashes as 17*31+1 = 528, then 528*31+2 =
                // 16370.
                foreach (T element in obj)
                {
                    hash = hash * 31 + (element == null ? 0 : _elementComparer.GetHashCode(element));
                }

                return hash;
            }
        }
    }
}
