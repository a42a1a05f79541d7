/*
 * Tests SimpleXmlDocument. It builds a document, optionally with a stylesheet processing
 * instruction, adds child nodes and attributes, and reads typed values back. Defaults apply when a
 * node or attribute is missing, empty, whitespace-only or unparsable.
 */
using Xunit;

namespace GLCDView.Tests
{
    public class SimpleXmlDocumentTests
    {
        [Fact]
        public void BuildsADocumentAndReadsItBack()
        {
            // Passing a stylesheet name emits an xml-stylesheet processing instruction ahead of
            // the root element.
            var doc = new SimpleXmlDocument("<fonts/>", "fonts.xsl");
            var node = doc.CreateXmlNode(doc.DocumentElement, "font", string.Empty);
            doc.CreateXmlNode(node, "name", " tiny ");
            doc.CreateXmlNode(node, "height", "8");
            doc.CreateXmlAttribute(node, "fixed", "true");
            doc.CreateXmlAttribute(node, "padding", "2");

            // Attributes are serialized in the start tag in the order they were added, even though
            // they were created after the child nodes.
            Assert.Equal("<?xml-stylesheet type='text/xsl' href='fonts.xsl'?><fonts><font fixed=\"true\" padding=\"2\"><name> tiny </name><height>8</height></font></fonts>", doc.OuterXml);
            // Node text is trimmed, so " tiny " reads back as "tiny".
            Assert.Equal("tiny", SimpleXmlDocument.GetNodeValue(node, "name", "none"));
            // The type of the default picks the parse, so an int default parses "8" to 8.
            Assert.Equal(8, SimpleXmlDocument.GetNodeValue(node, "height", 0));
            Assert.True(SimpleXmlDocument.GetAttributeValue(node.Attributes, "fixed", false));
            Assert.Equal(2, SimpleXmlDocument.GetAttributeValue(node.Attributes, "padding", 0));
        }

        [Fact]
        public void MissingOrUnparsableNodesAttributesAndTextGiveTheDefault()
        {
            // A null stylesheet gives no processing instruction, as the expected OuterXml shows.
            var doc = new SimpleXmlDocument("<fonts><font><height/></font></fonts>", null);
            var node = doc.DocumentElement.FirstChild;
            doc.CreateXmlNode(node, "name", "  ");
            doc.CreateXmlNode(node, "depth", "deep");
            doc.CreateXmlAttribute(node, "bold", "yes");
            doc.CreateXmlAttribute(node, "spacing", "wide");

            Assert.Equal("<fonts><font bold=\"yes\" spacing=\"wide\"><height /><name>  </name><depth>deep</depth></font></fonts>", doc.OuterXml);
            // Whitespace-only text counts as missing once trimmed, so the default comes back.
            Assert.Equal("none", SimpleXmlDocument.GetNodeValue(node, "name", "none"));
            Assert.Equal("none", SimpleXmlDocument.GetNodeValue(node, "style", "none"));
            // An empty <height/> element yields the default, just like the missing width node.
            Assert.Equal(7, SimpleXmlDocument.GetNodeValue(node, "height", 7));
            Assert.Equal(7, SimpleXmlDocument.GetNodeValue(node, "width", 7));
            // "deep" does not parse as an int, so 7 is returned instead of an error.
            Assert.Equal(7, SimpleXmlDocument.GetNodeValue(node, "depth", 7));
            Assert.True(SimpleXmlDocument.GetAttributeValue(node.Attributes, "bold", true));
            Assert.Equal(3, SimpleXmlDocument.GetAttributeValue(node.Attributes, "spacing", 3));
            Assert.True(SimpleXmlDocument.GetAttributeValue(node.Attributes, "fixed", true));
            Assert.Equal(3, SimpleXmlDocument.GetAttributeValue(node.Attributes, "padding", 3));
            // A null attribute collection also yields the default.
            Assert.True(SimpleXmlDocument.GetAttributeValue(null, "fixed", true));
            Assert.Equal(3, SimpleXmlDocument.GetAttributeValue(null, "padding", 3));
        }
    }
}
