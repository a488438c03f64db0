// Stands in for Internet Explorer's browser object and MSHTML document, which can't be had here:
// reading pages and HTML fragments with System.Xml, and writing markup back.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace InternetExplorer
{
    /// <summary>
    /// Pages and fragments are read as XML through Reader, Normalize collapses white space in a
    /// tree by the block list, and Serialize and StartTag write nodes back as HTML with escaped
    /// text and without namespace declarations.
    /// </summary>
    static class Html
    {
        /// <summary>
        /// Only these tags count as blocks, so a tag a browser also lays out as a block, such as
        /// dl, dd or dt, is inline here.
        /// </summary>
        static readonly string[] blocks =
        {
            "address", "blockquote", "body", "div", "form", "h1", "h2", "h3", "h4", "h5", "h6",
            "hr", "html", "li", "ol", "p", "pre", "table", "tr", "ul",
        };
        static readonly string[] voids = { "br", "hr", "img", "input", "link", "meta" };
        // Elements whose content is not text of the body.
        static readonly string[] hidden = { "head", "iframe", "script", "select", "style", "textarea" };
        static readonly string[] preformatted = { "pre", "script", "style", "textarea" };

        public static bool IsBlock(string tag) => blocks.Contains(tag.ToLowerInvariant());

        public static bool IsVoid(string tag) => voids.Contains(tag.ToLowerInvariant());

        public static bool IsHidden(string tag) => hidden.Contains(tag.ToLowerInvariant());

        public static XmlDocument Load(string path)
        {
            XmlDocument document = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            // The page must be well-formed XML: a bare <br> or an unquoted attribute makes
            // XmlDocument.Load throw XmlException, where Internet Explorer would still parse the
            // page.
            document.Load(Reader(File.ReadAllText(path)));
            return document;
        }

        // The nodes of an HTML fragment, made in context's document and namespace.
        public static List<XmlNode> Parse(string html, XmlElement context)
        {
            XmlDocument fragment = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            fragment.Load(Reader("<fragment xmlns=\"" + context.NamespaceURI + "\">" + html + "</fragment>"));
            List<XmlNode> nodes = new List<XmlNode>();
            foreach (XmlNode node in fragment.DocumentElement.ChildNodes)
            {
                nodes.Add(context.OwnerDocument.ImportNode(node, true));
            }
            return nodes;
        }

        // Collapses white space in the text under node as the browser shows it: runs become one
        // space, and none is left at the edges of blocks or next to <br/>. The content of
        // textarea, pre, script and style is left as it is.
        public static void Normalize(XmlNode node)
        {
            if (node is XmlElement)
            {
                if (preformatted.Contains(node.LocalName.ToLowerInvariant()))
                {
                    return;
                }
                foreach (XmlNode child in node.ChildNodes.Cast<XmlNode>().ToList())
                {
                    Normalize(child);
                }
            }
            else if (node is XmlCharacterData && !(node is XmlComment))
            {
                string text = Regex.Replace(node.Value, "[ \t\r\n]+", " ");
                if (AtEdge(node, true))
                {
                    text = text.TrimStart(' ');
                }
                if (AtEdge(node, false))
                {
                    text = text.TrimEnd(' ');
                }
                if (text != "")
                {
                    node.ParentNode.InsertBefore(node.OwnerDocument.CreateTextNode(text), node);
                }
                node.ParentNode.RemoveChild(node);
            }
        }

        public static string Serialize(XmlNodeList nodes)
        {
            StringBuilder html = new StringBuilder();
            foreach (XmlNode node in nodes)
            {
                if (node is XmlElement)
                {
                    html.Append(StartTag((XmlElement)node));
                    if (!IsVoid(node.LocalName))
                    {
                        html.Append(Serialize(node.ChildNodes));
                        html.Append("</" + node.LocalName + ">");
                    }
                }
                else if (node is XmlComment)
                {
                    html.Append("<!--" + node.Value + "-->");
                }
                else if (node is XmlCharacterData)
                {
                    html.Append(Escape(node.Value));
                }
            }
            return html.ToString();
        }

        public static string StartTag(XmlElement element)
        {
            StringBuilder html = new StringBuilder("<" + element.LocalName);
            foreach (XmlAttribute attribute in element.Attributes)
            {
                if (attribute.Name != "xmlns" && attribute.Prefix != "xmlns")
                {
                    string value = Escape(attribute.Value).Replace("\"", "&quot;");
                    html.Append(" " + attribute.Name + "=\"" + value + "\"");
                }
            }
            return html.Append(">").ToString();
        }

        public static string Escape(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;")
                .Replace("\u00a0", "&nbsp;");
        }

        public static string ToCrLf(string text)
        {
            return text.Replace("\n", "\r\n");
        }

        // System.Xml doesn't know the HTML entity &nbsp;, nor fetches a DTD here.
        static XmlReader Reader(string xml)
        {
            XmlReaderSettings settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null,
            };
            return XmlReader.Create(new StringReader(xml.Replace("&nbsp;", "&#160;")), settings);
        }

        static bool AtEdge(XmlNode node, bool start)
        {
            XmlNode sibling = start ? node.PreviousSibling : node.NextSibling;
            if (sibling != null)
            {
                string tag = sibling.LocalName.ToLowerInvariant();
                return sibling is XmlElement && (IsBlock(tag) || tag == "br");
            }
            XmlElement parent = node.ParentNode as XmlElement;
            return parent == null || IsBlock(parent.LocalName) || AtEdge(parent, start);
        }
    }
}
