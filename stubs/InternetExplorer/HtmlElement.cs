// Stands in for Internet Explorer's browser object and MSHTML document, which can't be had here:
// the elements of a document, their collections, styles and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using SeamlessIE.myhtml;

namespace InternetExplorer
{
    public class HtmlElement : IHTMLElement, IHTMLElement2, IHTMLElement3
    {
        internal readonly XmlElement Node;
        readonly Dictionary<string, List<object>> handlers = new Dictionary<string, List<object>>();

        internal HtmlElement(HtmlDocument document, XmlElement node)
        {
            Document = document;
            Node = node;
        }

        internal static HtmlElement Create(HtmlDocument document, XmlElement node)
        {
            switch (node.LocalName.ToLowerInvariant())
            {
                case "input":
                    return new InputElement(document, node);
                case "textarea":
                    return new TextAreaElement(document, node);
                case "body":
                    return new BodyElement(document, node);
                case "iframe":
                    return new FrameElement(document, node);
                default:
                    return new HtmlElement(document, node);
            }
        }

        public HtmlDocument Document { get; }

        object IHTMLElement.document => Document;

        public string id => Attribute(Node, "id") ?? "";

        public string tagName => Node.LocalName.ToUpperInvariant();

        public string className => Attribute(Node, "class") ?? "";

        public string title => Attribute(Node, "title") ?? "";

        /// <summary>
        /// Read-only in this stub, unlike MSHTML, where setting innerHTML replaces the element's
        /// content.
        /// </summary>
        public string innerHTML => Html.Serialize(Node.ChildNodes);

        public IHTMLElement parentElement => Parent;

        internal HtmlElement Parent => Document.Wrap(Node.ParentNode as XmlElement);

        // The attribute's text, "" when it is absent; names are not case-sensitive. As in IE,
        // readonly answers the boolean property, and an input without a type is a text field.
        public object getAttribute(string strAttributeName, int lFlags)
        {
            string value = Attribute(Node, strAttributeName);
            if (strAttributeName.Equals("readonly", StringComparison.OrdinalIgnoreCase))
                return value != null;
            if (value == null && tagName == "INPUT" && strAttributeName.Equals("type", StringComparison.OrdinalIgnoreCase))
                return "text";
            return value ?? "";
        }

        // where is "beforeBegin", "afterBegin", "beforeEnd" or "afterEnd".
        public void insertAdjacentHTML(string where, string html)
        {
            BodyElement body = Body();
            string before = body?.Text;
            List<XmlNode> nodes = Html.Parse(html, Node);
            XmlNode parent = Node;
            XmlNode next;
            switch (where.ToLowerInvariant())
            {
                case "beforebegin":
                    parent = Node.ParentNode;
                    next = Node;
                    break;
                case "afterbegin":
                    next = Node.FirstChild;
                    break;
                case "beforeend":
                    next = null;
                    break;
                case "afterend":
                    parent = Node.ParentNode;
                    next = Node.NextSibling;
                    break;
                default:
                    throw new ArgumentException("Unknown position: " + where);
            }
            foreach (XmlNode node in nodes)
            {
                parent.InsertBefore(node, next);
            }
            foreach (XmlNode node in nodes)
            {
                Html.Normalize(node);
            }
            body?.Changed(before);
        }

        // Host side: deletes the element from the page, as a user deleting it in an editor does.
        public void Remove()
        {
            BodyElement body = Body();
            string before = body?.Text;
            Node.ParentNode.RemoveChild(Node);
            body?.Changed(before);
        }

        // visibility and display as the style attribute sets them, else their defaults.
        public IHTMLCurrentStyle currentStyle => new CurrentStyle(
            Style("visibility") ?? "inherit",
            Style("display") ?? (Html.IsBlock(Node.LocalName) ? "block" : "inline"));

        public IHTMLElementCollection getElementsByTagName(string v)
        {
            return new ElementCollection(Document.Find(Node, v, false));
        }

        public bool attachEvent(string @event, object pDisp)
        {
            string name = @event.ToLowerInvariant();
            if (!handlers.ContainsKey(name))
            {
                handlers[name] = new List<object>();
            }
            handlers[name].Add(pDisp);
            return true;
        }

        public void detachEvent(string @event, object pDisp)
        {
            List<object> list;
            if (handlers.TryGetValue(@event.ToLowerInvariant(), out list))
            {
                list.Remove(pDisp);
            }
        }

        // contenteditable="true" (or "") on the element or the nearest ancestor that sets it.
        public bool isContentEditable
        {
            get
            {
                for (XmlElement node = Node; node != null; node = node.ParentNode as XmlElement)
                {
                    string value = Attribute(node, "contenteditable");
                    if (value != null && value.ToLowerInvariant() != "inherit")
                    {
                        return value == "" || value.ToLowerInvariant() == "true";
                    }
                }
                return false;
            }
        }

        public bool disabled => Attribute(Node, "disabled") != null;

        // Raises an event as the browser does: each handler attached for name ("oncontextmenu")
        // is called with DISPID 0 and the event object, then those of the enclosing elements,
        // until a handler sets cancelBubble.
        public EventObject FireEvent(string name)
        {
            EventObject evt = new EventObject(name.StartsWith("on") ? name.Substring(2) : name);
            string key = name.ToLowerInvariant();
            for (HtmlElement element = this; element != null && !evt.cancelBubble; element = element.Parent)
            {
                List<object> list;
                if (!element.handlers.TryGetValue(key, out list))
                {
                    continue;
                }
                foreach (object handler in list.ToList())
                {
                    ((IReflect)handler).InvokeMember("[DISPID=0]", BindingFlags.InvokeMethod, null, handler,
                        new object[] { evt }, null, null, null);
                }
            }
            return evt;
        }

        // The body whose text holds this element, or null.
        internal BodyElement Body()
        {
            for (XmlElement node = Node; node != null; node = node.ParentNode as XmlElement)
            {
                if (node.LocalName.ToLowerInvariant() == "body")
                {
                    return (BodyElement)Document.Wrap(node);
                }
            }
            return null;
        }

        internal static string Attribute(XmlElement node, string name)
        {
            foreach (XmlAttribute attribute in node.Attributes)
            {
                if (string.Equals(attribute.LocalName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return attribute.Value;
                }
            }
            return null;
        }

        string Style(string property)
        {
            foreach (string declaration in (Attribute(Node, "style") ?? "").Split(';'))
            {
                string[] parts = declaration.Split(':');
                if (parts.Length == 2 &&
                    string.Equals(parts[0].Trim(), property, StringComparison.OrdinalIgnoreCase))
                {
                    return parts[1].Trim().ToLowerInvariant();
                }
            }
            return null;
        }
    }

    class FrameElement : HtmlElement, IHTMLFrameBase2
    {
        HtmlDocument content;

        public FrameElement(HtmlDocument document, XmlElement node) : base(document, node)
        {
        }

        public IHTMLWindow2 contentWindow => ContentDocument == null ? null : new Window(ContentDocument);

        // The document read from the file named by src, beside the page; null without src.
        internal HtmlDocument ContentDocument
        {
            get
            {
                string src = Attribute(Node, "src");
                if (content == null && !string.IsNullOrEmpty(src))
                {
                    content = Document.LoadFrame(this, src);
                }
                return content;
            }
        }
    }

    class ElementCollection : IHTMLElementCollection
    {
        readonly List<HtmlElement> elements;

        public ElementCollection(List<HtmlElement> elements)
        {
            this.elements = elements;
        }

        public int length => elements.Count;

        // name is an index, or an id.
        public object item(object name, object index)
        {
            if (name is int)
            {
                int i = (int)name;
                return i >= 0 && i < elements.Count ? elements[i] : null;
            }
            return elements.FirstOrDefault(element => element.id == name as string);
        }

        public IEnumerator GetEnumerator()
        {
            return elements.GetEnumerator();
        }
    }

    class CurrentStyle : IHTMLCurrentStyle
    {
        public CurrentStyle(string visibility, string display)
        {
            this.visibility = visibility;
            this.display = display;
        }

        public string display { get; }

        public string visibility { get; }
    }

    public class EventObject : IHTMLEventObj, IHTMLEventObj2
    {
        public EventObject(string type)
        {
            this.type = type;
        }

        // The event name without "on", e.g. "contextmenu".
        public string type { get; }

        public bool cancelBubble { get; set; }
    }
}
