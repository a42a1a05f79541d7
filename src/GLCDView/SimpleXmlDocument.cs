using System;
using System.Xml;

namespace GLCDView
{
    /// <summary>
    /// Simple Xml document helper class
    /// </summary>
    public class SimpleXmlDocument : XmlDocument
    {
        /// <summary>
        /// Initializes an empty instance of the SimpleXmlDocument
        /// </summary>
        public SimpleXmlDocument()
        {
        }

        /// <summary>
        /// root is XML text, not an element name, and LoadXml throws if it is malformed.
        /// </summary>
        public SimpleXmlDocument(string root, string xsl)
        {
            // Set before LoadXml so that whitespace-only nodes are dropped while loading.
            PreserveWhitespace = false;
            // With no resolver, loading does not fetch external DTDs or entities.
            XmlResolver = null;
            LoadXml(root);
            // A null or empty xsl adds no stylesheet instruction.
            if (xsl != null && string.Empty != xsl)
            {
                // Placed before the document element, so it appears in the prolog ahead of the
                // root.
                InsertBefore(CreateProcessingInstruction("xml-stylesheet", "type='text/xsl' href='" + xsl + "'"), DocumentElement);
            }
        }

        /// <summary>
        /// Takes in a name and creates and XmlNode from it
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public XmlNode CreateXmlNode(string name)
        {
            return CreateXmlNode(null, name, string.Empty);
        }

        /// <summary>
        /// Takes in a name and inner text, creates an XmlNode from it
        /// </summary>
        /// <param name="name"></param>
        /// <param name="innerText"></param>
        /// <returns></returns>
        public XmlNode CreateXmlNode(string name, string innerText)
        {
            return CreateXmlNode(null, name, innerText);
        }

        /// <summary>
        /// Takes in a name, inner text, and a parent node, creates an XMLNode from it and adds it to the parentNode
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="name"></param>
        /// <param name="innerText"></param>
        /// <returns></returns>
        public XmlNode CreateXmlNode(XmlNode parentNode, string name, string innerText)
        {
            // The node belongs to this document but stays detached unless a parent is given.
            // Assigning InnerText escapes markup characters.
            XmlNode node = CreateElement(name);
            node.InnerText = innerText;
            if (parentNode != null)
            {
                // parentNode must belong to this document, or AppendChild throws.
                parentNode.AppendChild(node);
            }
            return node;
        }

        /// <summary>
        /// Create an attribute node
        /// </summary>
        /// <param name="name"></param>
        /// <param name="innerText"></param>
        /// <returns></returns>
        public XmlAttribute CreateXmlAttribute(string name, string innerText)
        {
            return CreateXmlAttribute(null, name, innerText);
        }

        /// <summary>
        /// Creates an attribute xml node and adds it to the given node
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <param name="innerText"></param>
        /// <returns></returns>
        public XmlAttribute CreateXmlAttribute(XmlNode node, string name, string innerText)
        {
            // The attribute stays detached when node is null.
            XmlAttribute attr = CreateAttribute(name);
            attr.InnerText = innerText;
            if (node != null)
            {
                ((XmlElement)node).SetAttributeNode(attr);
            }
            return attr;
        }

        /// <summary>
        /// Gets a node's inner text
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string GetNodeValue(XmlNode node, string xPath, string defaultValue)
        {
            // Only the first node matching xPath is read, and node must not be null.
            XmlNode tempNode = node.SelectSingleNode(xPath);
            // Text made only of whitespace counts as missing and yields defaultValue.
            if (tempNode != null && tempNode.InnerText.Trim().Length > 0)
            {
                return tempNode.InnerText.Trim();
            }
            return defaultValue;
        }

        /// <summary>
        /// Gets a node's inner text as int
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xPath"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int GetNodeValue(XmlNode node, string xPath, int defaultValue)
        {
            XmlNode tempNode = node.SelectSingleNode(xPath);
            if (tempNode != null && tempNode.InnerText.Length > 0)
            {
                int ret;
                // Non-numeric or out-of-range text yields defaultValue instead of throwing.
                return int.TryParse(tempNode.InnerText, out ret) ? ret : defaultValue;
            }
            return defaultValue;
        }

        /// <summary>
        /// Gets an attribute value as bool
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="attributeName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static bool GetAttributeValue(XmlAttributeCollection attributes, string attributeName, bool defaultValue)
        {
            // Nodes that cannot have attributes return a null collection, which is treated like a
            // missing attribute.
            if (attributes == null)
            {
                return defaultValue;
            }
            XmlNode tempNode = attributes[attributeName];
            if (tempNode == null)
            {
                return defaultValue;
            }
            bool ret;
            // Only "true" or "false" in any case parse, so "1" or "yes" yields defaultValue.
            return bool.TryParse(tempNode.InnerText, out ret) ? ret : defaultValue;
        }

        /// <summary>
        /// Gets an attribute value as int
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="attributeName"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int GetAttributeValue(XmlAttributeCollection attributes, string attributeName, int defaultValue)
        {
            if (attributes == null)
            {
                return defaultValue;
            }
            XmlNode tempNode = attributes[attributeName];
            if (tempNode == null)
            {
                return defaultValue;
            }
            int ret;
            // Text that is not a valid int yields defaultValue.
            return int.TryParse(tempNode.InnerText, out ret) ? ret : defaultValue;
        }
    }
}
