/*
 * Compares two XML strings by structure: element names, attribute sets and leaf text must match,
 * while the order of attributes and of differently named sibling elements is ignored.
 * XmlStructuresAreEqual handles empty and unparsable input, then walks both trees from the root
 * through XmlNodesAreEqual, which recurses into child elements.
 */
using System;
using System.Linq;
using System.Xml.Linq;
// ReSharper disable ConvertConditionalTernaryToNullCoalescing

namespace TestUtility
{
    public class XmlStructureComparer
    {
        // ReSharper disable InconsistentNaming
        public bool XmlStructuresAreEqual(string xml1, string xml2)
        {
            // Null and empty strings count alike, so null and "" compare equal.
            if (string.IsNullOrEmpty(xml1) && string.IsNullOrEmpty(xml2))
            {
                return true;
            }

            if (string.IsNullOrEmpty(xml1) && !string.IsNullOrEmpty(xml2))
            {
                return false;
            }

            if (string.IsNullOrEmpty(xml2) && !string.IsNullOrEmpty(xml1))
            {
                return false;
            }

            XDocument xdoc1;
            XDocument xdoc2;
            // A parse error in either string yields false instead of an exception.
            try
            {
                xdoc1 = XDocument.Parse(xml1);
                xdoc2 = XDocument.Parse(xml2);
            }
            catch (Exception)
            {
                return false;
            }

            return XmlNodesAreEqual(xdoc1.Root, xdoc2.Root);
        }

        private bool XmlNodesAreEqual(XElement node1, XElement node2)
        {
            if (!node1.NodeType.Equals(node2.NodeType))
            {
                return false;
            }

            if (!node1.Name.Equals(node2.Name))
            {
                return false;
            }

            // Text is compared only on leaf elements, those with no child elements; a parent's
            // text is left to its children. An element named anyType without a namespace skips
            // this check, so its text may differ.
            if ((node1.Name.ToString() != "anyType") && node1.Descendants().Any() == false)
            {
                if (!node1.Value.Equals(node2.Value))
                {
                    return false;
                }
            }

            // Sorting by name makes attribute order irrelevant. Namespace declarations count as
            // attributes here too.
            var node1Attributes = node1.Attributes().OrderBy(a => a.Name.ToString()).ToList();
            var node2Attributes = node2.Attributes().OrderBy(a => a.Name.ToString()).ToList();

            if (node1Attributes.Count != node2Attributes.Count)
            {
                return false;
            }

            for (int i = 0; i < node1Attributes.Count; i++)
            {
                if (!AttributesAreEqual(node1Attributes[i], node2Attributes[i]))
                {
                    return false;
                }
            }

            // Elements() returns only the direct children; each child compares its own children in
            // turn. OrderBy is stable, so elements with the same name keep their document order.
            var node1Children = node1.Elements().OrderBy(n => n.Name.ToString()).ToList();
            var node2Children = node2.Elements().OrderBy(n => n.Name.ToString()).ToList();

            if (node1Children.Count != node2Children.Count)
            {
                return false;
            }

            // Thus <a><x/><y/></a> and <a><y/><x/></a> compare equal.
            for (int i = 0; i < node1Children.Count; i++)
            {
                if (!XmlNodesAreEqual(node1Children[i], node2Children[i]))
                {
                    return false;
                }
            }

            return true;
        }

        private bool AttributesAreEqual(XAttribute attr1, XAttribute attr2)
        {
            return attr1.Name.Equals(attr2.Name) && attr1.Value.Equals(attr2.Value);
        }
    }
}
