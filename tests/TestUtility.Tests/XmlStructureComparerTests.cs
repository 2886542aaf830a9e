/*
 * Tests the XML comparer against pairs of short documents. Some pairs check what it ignores, and
 * some check differences it must still catch. The rest check how it treats missing or malformed
 * input.
 */
using TestUtility;
using Xunit;

namespace TestUtility.Tests
{
    public class XmlStructureComparerTests
    {
        private readonly XmlStructureComparer _comparer = new XmlStructureComparer();

        [Fact]
        public void OrderIsIgnoredButNamesTextAndAttributesCount()
        {
            const string xml = "<r a=\"1\" b=\"2\"><x>1</x><y>2</y></r>";
            // Attribute order and child order are both swapped, and the documents still compare
            // equal.
            Assert.True(_comparer.XmlStructuresAreEqual(xml, "<r b=\"2\" a=\"1\"><y>2</y><x>1</x></r>"));
            // A renamed element, changed text or changed attribute value each make the documents
            // differ.
            Assert.False(_comparer.XmlStructuresAreEqual(xml, "<r a=\"1\" b=\"2\"><x>1</x><z>2</z></r>"));
            Assert.False(_comparer.XmlStructuresAreEqual(xml, "<r a=\"1\" b=\"2\"><x>1</x><y>3</y></r>"));
            Assert.False(_comparer.XmlStructuresAreEqual(xml, "<r a=\"1\" b=\"3\"><x>1</x><y>2</y></r>"));
        }

        [Fact]
        public void ChildrenArePairedUnderTheirOwnParent()
        {
            const string xml = "<r><a><x>1</x></a><b><x>2</x></b></r>";
            Assert.True(_comparer.XmlStructuresAreEqual(xml, "<r><b><x>2</x></b><a><x>1</x></a></r>"));
            // Children are paired only under their own parent, so moving the texts between a and b
            // makes the documents differ.
            Assert.False(_comparer.XmlStructuresAreEqual(xml, "<r><b><x>1</x></b><a><x>2</x></a></r>"));
        }

        [Fact]
        public void EmptyOrUnparsableInput()
        {
            // Null and the empty string both count as no document, so they match each other but
            // not a real element.
            Assert.True(_comparer.XmlStructuresAreEqual(null, ""));
            Assert.False(_comparer.XmlStructuresAreEqual(null, "<r/>"));
            Assert.False(_comparer.XmlStructuresAreEqual("<r/>", ""));
            // An unclosed element does not parse, and unparsable input compares unequal even to
            // itself.
            Assert.False(_comparer.XmlStructuresAreEqual("<r>", "<r>"));
        }

        [Fact]
        public void AnyTypeTextIsNotCompared()
        {
            // Text inside elements named anyType is skipped, so 1 and 2 compare equal.
            Assert.True(_comparer.XmlStructuresAreEqual("<r><anyType>1</anyType></r>", "<r><anyType>2</anyType></r>"));
        }
    }
}
