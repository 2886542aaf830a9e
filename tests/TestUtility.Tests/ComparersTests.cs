/*
 * Tests the list comparer. Lists and arrays are equal only when they have the same length and the
 * same elements in the same order under the element comparer. Equal lists must hash alike, and a
 * null list equals only another null list.
 */
using System;
using System.Collections.Generic;
using TestUtility;
using Xunit;

namespace TestUtility.Tests
{
    public class ComparersTests
    {
        /// <summary>
        /// Case-insensitive element comparison, so "a" and "A" count as equal.
        /// </summary>
        private readonly Comparers.GenericListComparer<string> _comparer =
            new Comparers.GenericListComparer<string>(StringComparer.OrdinalIgnoreCase);

        [Fact]
        public void ListsAndArraysCompareElementByElement()
        {
            Assert.True(_comparer.Equals(new List<string> { "a", "B" }, new List<string> { "A", "b" }));
            // Same elements in swapped order are unequal, so position matters.
            Assert.False(_comparer.Equals(new List<string> { "a", "b" }, new List<string> { "b", "a" }));
            Assert.False(_comparer.Equals(new List<string> { "a" }, new List<string> { "a", "b" }));
            Assert.True(_comparer.Equals(new[] { "x", "Y" }, new[] { "X", "y" }));
            Assert.False(_comparer.Equals(new[] { "x" }, new[] { "z" }));
        }

        [Fact]
        public void EqualListsHashAlike()
        {
            var comparer = new Comparers.GenericListComparer<int>(EqualityComparer<int>.Default);
            var set = new HashSet<List<int>>(comparer) { new List<int> { 1, 2 }, new List<int> { 1, 2 } };
            Assert.Single(set);
            // The hash must follow the case-insensitive comparer and cope with a null element, or
            // the set would keep both lists.
            Assert.Single(new HashSet<List<string>>(_comparer) { new List<string> { null, "a" }, new List<string> { null, "A" } });
        }

        [Fact]
        public void NullListsEqualOnlyEachOther()
        {
            Assert.True(_comparer.Equals((List<string>)null, null));
            Assert.False(_comparer.Equals(null, new List<string>()));
            Assert.False(_comparer.Equals(new List<string>(), null));
        }
    }
}
