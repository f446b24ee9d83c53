using System;
using System.Collections.Generic;

namespace Syvezo.Xml
{
    /// <summary>
    /// Tree node for a markup document. Name and value come from NameValueBase. Children and
    /// attributes are held in lists that every constructor creates, so they are never null after
    /// construction.
    /// </summary>
    [Serializable()]
    public class Element : NameValueBase
    {
        #region Sub-Objects (attribute, element)
        /// <summary>
        /// Attributes are kept in insertion order, and ToString writes them in that order.
        /// Duplicate names are not rejected, and FindAttribute returns the first match.
        /// </summary>
        protected List<Attribute> attributes;
        public List<Attribute> Attributes
        {
            get { return this.attributes; }
        }

        /// <summary>
        /// Adding a child here does not set its Parent, so callers that need the back-reference
        /// must set it themselves.
        /// </summary>
        protected List<Element> childElements;
        public List<Element> ChildElements
        {
            get { return this.childElements; }
        }
        #endregion
        
        #region Object
        #region Parent

        /// <summary>
        /// This is a plain reference with no ownership checks. Copy carries the same reference over
        /// to the duplicate.
        /// </summary>
        protected Element parentElement;
        public Element Parent
        {
            get { return this.parentElement; }
            set { this.parentElement = value; }
        }
        
        #endregion
        #region Type

        protected ElementType elementType;
        public ElementType Type
        {
            get { return this.elementType; }
            set { this.elementType = value; }
        }
        
        #endregion
        #region IsStarted

        /// <summary>
        /// The parser sets these flags as it reads tags; it reads IsStarted to refuse an end tag
        /// that has no start tag.
        /// </summary>
        public bool IsStarted = false;

        #endregion
        #region IsEnded

        public bool IsEnded = false;

        #endregion
        #endregion

        #region Constructors
        /// <summary>
        /// The default type is Element, so an unnamed element serialises as "&lt;" followed
        /// immediately by attributes or "/&gt;".
        /// </summary>
        public Element()
        {
            this.name = "";
            this.value = "";
            this.elementType = ElementType.Element;
            this.attributes = new List<Attribute>();
            this.childElements = new List<Element>();
            this.IsStarted = false;
            this.IsEnded = false;
        }
        
        /// <summary>
        /// The value starts as an empty string rather than null, so ToString treats this element as
        /// empty and uses the self-closing form.
        /// </summary>
        public Element(string name)
        {
            this.name = name;
            this.value = "";
            this.attributes = new List<Attribute>();
            this.childElements = new List<Element>();
            this.elementType = ElementType.Element;
            this.IsStarted = false;
            this.IsEnded = false;
        }

        public Element(string name, string value)
        {
            this.name = name;
            this.value = value;
            this.attributes = new List<Attribute>();
            this.childElements = new List<Element>();
            this.elementType = ElementType.Element;
            this.IsStarted = false;
            this.IsEnded = false;
        }

        /// <summary>
        /// Only this overload lets the type be chosen. It controls whether ToString writes
        /// attributes, comment text or a declaration.
        /// </summary>
        public Element(string name, string value, ElementType type)
        {
            this.name = name;
            this.value = value;
            this.attributes = new List<Attribute>();
            this.childElements = new List<Element>();
            this.elementType = type;
            this.IsStarted = false;
            this.IsEnded = false;
        }
        #endregion

        #region AttributeSearch
        /// <summary>
        /// Find an attribute within this element, based on its attribute name.
        /// </summary>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        public Attribute FindAttribute(string attributeName)
        {
            // The name match ignores case, so "File" and "file" find the same attribute. Only the
            // first match in list order is returned, and null is returned when none matches.
            Attribute outAttribute = attributes.Find(delegate(Attribute attribute)
            {
                // An attribute with a null name, or a null attributeName, throws here.
                if (attribute.Name.ToLower() == attributeName.ToLower())
                    return true;
                else
                    return false;
            });

            return outAttribute;
        }
        #endregion
        #region ElementSearch
        #region "FindFirstElement"

        /// <summary>
        /// Find the first element of the specified name, optionally searching recursively (child elements).
        /// </summary>
        /// <param name="elementName">The name of the element to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements of this entire structure.</param>
        public Element FindFirstElement(string elementName, bool recurse)
        {
            // When nothing matches, the result is null. With recurse false, only direct children
            // are examined and grandchildren are never visited.
            Element outElement = null;

            // If not set to recurse, search child elements
            if (!recurse)
            {
                outElement = ChildElements.Find(delegate(Element element)
                {
                    if (element.Name.ToLower() == elementName.ToLower())
                        return true;
                    else
                        return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                // The search is depth-first in document order. Each child is tested before its own
                // subtree, and the first hit ends the whole search.
                foreach (Element contextElement in ChildElements)
                {
                    if (contextElement.Name.ToLower() == elementName.ToLower())
                    {
                        outElement = contextElement;
                        break;
                    }

                    // This overwrites outElement on every iteration. That is harmless because a
                    // non-null result breaks out immediately and a null result just means "keep
                    // looking".
                    outElement = contextElement.FindFirstElement(elementName, true);

                    if (outElement != null)
                        break;
                }
            }

            return outElement;
        }

        /// <summary>
        /// Find the first element holding the specified attribute name (not value), optionally searching recursively (child elements).
        /// </summary>
        /// <param name="elementName">The name of the element to search for.</param>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements of this entire structure.</param>
        public Element FindFirstElement(string elementName, string attributeName, bool recurse)
        {
            // The non-recursive branch compares element names case-sensitively, while the
            // recursive branch ignores case. The same name can therefore match or not depending on
            // recurse.
            Element outElement = null;

            // If not set to recurse, search child elements
            if (!recurse)
            {
                outElement = ChildElements.Find(delegate(Element currentElement)
                {
                    if (currentElement.Name == elementName)
                    {
                        Attribute attribute = currentElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            // FindAttribute matched ignoring case, so this exact comparison
                            // additionally requires the attribute name's case to match the
                            // argument.
                            if (attribute.Name == attributeName)
                                return true;
                        }
                    }

                    return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                foreach (Element contextElement in ChildElements)
                {
                    if (contextElement.Name.ToLower() == elementName.ToLower())
                    {
                        Attribute attribute = contextElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            if (attribute.Name == attributeName)
                            {
                                outElement = contextElement;
                                break;
                            }
                        }
                    }

                    // Reached when this child's name or attribute did not match. Its subtree is
                    // then searched before moving on to the next sibling.
                    outElement = contextElement.FindFirstElement(elementName, attributeName, true);

                    if (outElement != null)
                        break;
                }
            }

            return outElement;
        }

        /// <summary>
        /// Find the first element with the specified attribute name and the specified attribute value, optionally searching recursively (child elements).
        /// </summary>
        /// <param name="elementName">The name of the element to search for.</param>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        /// <param name="attributeValue">The value of the attribute to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements of this entire structure.</param>
        public Element FindFirstElement(string elementName, string attributeName, string attributeValue, bool recurse)
        {
            // Both the name and the value of the attribute must equal the arguments exactly, and
            // the value comparison is case-sensitive in both branches.
            Element outElement = null;

            // If not set to recurse, search child elements
            if (!recurse)
            {
                outElement = ChildElements.Find(delegate(Element currentElement)
                {
                    if (currentElement.Name == elementName)
                    {
                        Attribute attribute = currentElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            // Only the first attribute with a case-insensitive name match is
                            // tested. A later duplicate that has the wanted value is never seen.
                            if (attribute.Name == attributeName && attribute.Value == attributeValue)
                                return true;
                        }
                    }

                    return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                foreach (Element contextElement in ChildElements)
                {
                    if (contextElement.Name.ToLower() == elementName.ToLower())
                    {
                        Attribute attribute = contextElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            if (attribute.Name == attributeName && attribute.Value == attributeValue)
                            {
                                outElement = contextElement;
                                break;
                            }
                        }
                    }

                    outElement = contextElement.FindFirstElement(elementName, attributeName, attributeValue, true);

                    if (outElement != null)
                        break;
                }
            }

            return outElement;
        }

        /// <summary>
        /// Find the first element holding an attribute with a specified attribute name and attribute value, optionally recusring through child elements.
        /// </summary>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        /// <param name="attributeValue">The value of the attribute to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements.</param>
        public Element FindFirstElementWithAttribute(string attributeName, string attributeValue, bool recurse)
        {
            // The element's own name is ignored here, so any child carrying the attribute name and
            // value qualifies.
            Element outElement = null;

            if (!recurse)
            {
                outElement = ChildElements.Find(delegate(Element currentElement)
                {
                    Attribute attribute = currentElement.FindAttribute(attributeName);
                    if (attribute != null)
                    {
                        if (attribute.Name == attributeName && attribute.Value == attributeValue)
                            return true;
                    }
                    
                    return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                // Children are tested before their descendants, so the shallowest match along the
                // first branch wins over a deeper one.
                foreach (Element contextElement in ChildElements)
                {
                    Attribute attribute = contextElement.FindAttribute(attributeName);
                    if (attribute != null)
                    {
                        if (attribute.Name == attributeName && attribute.Value == attributeValue)
                        {
                            outElement = contextElement;
                            break;
                        }
                    }

                    outElement = contextElement.FindFirstElementWithAttribute(attributeName, attributeValue, true);

                    if (outElement != null)
                        break;
                }
            }

            return outElement;
        }
        #endregion

        #region "FindAll"
        /// <summary>
        /// Find all elements of the specified name, optionally recursively searching child elements.
        /// </summary>
        /// <param name="elementName">The name of the element to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements of this entire structure.</param>
        public List<Element> FindAll(string elementName, bool recurse)
        {
            // An empty list, never null, is returned when nothing matches. With recurse false, the
            // list from List.FindAll replaces this one.
            List<Element> outList = new List<Element>();

            // If not set to recurse, search child elements
            if (!recurse)
            {
                outList = ChildElements.FindAll(delegate(Element currentElement)
                {
                    // This comparison is case-sensitive, unlike the case-insensitive one used when
                    // recurse is true.
                    if (currentElement.Name == elementName)
                        return true;
                    else
                        return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                // Results come in pre-order: each matching child is followed by all matches inside
                // it, then the next sibling. Example: for a/b/a with a sibling a, searching "a"
                // yields outer a, inner a, then the sibling.
                foreach (Element contextElement in ChildElements)
                {
                    if (contextElement.Name.ToLower() == elementName.ToLower())
                    {
                        outList.Add(contextElement);
                    }

                    // This check only skips a call that would return an empty list anyway. It does
                    // not change the result.
                    if (contextElement.ChildElements.Count > 0)
                    {
                        List<Element> elementList = contextElement.FindAll(elementName, true);

                        if (elementList.Count > 0)
                        {
                            outList.AddRange(elementList);
                        }
                    }
                }
            }

            return outList;
        }

        /// <summary>
        /// Find all elements with the specified name holdingthe specified attribute name (not value), optionally recusring through child elements.
        /// </summary>
        /// <param name="elementName">The name of the element to search for.</param>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements of this entire structure.</param>
        public List<Element> FindAll(string elementName, string attributeName, bool recurse)
        {
            List<Element> outList = new List<Element>();

            // If not set to recurse, search child elements
            if (!recurse)
            {
                outList = ChildElements.FindAll(delegate(Element currentElement)
                {
                    if (currentElement.Name == elementName)
                    {
                        Attribute attribute = currentElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            if (attribute.Name == attributeName)
                                return true;
                        }
                    }

                    return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                // As in the other FindAll overloads, a child may be added and then some of its
                // descendants too. A caller that edits the list should not assume the entries are
                // disjoint subtrees.
                foreach (Element contextElement in ChildElements)
                {
                    if (contextElement.Name.ToLower() == elementName.ToLower())
                    {
                        Attribute attribute = contextElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            if (attribute.Name == attributeName)
                            {
                                outList.Add(contextElement);
                            }
                        }
                    }

                    if (contextElement.ChildElements.Count > 0)
                    {
                        List<Element> elementList = contextElement.FindAll(elementName, attributeName, true);

                        if (elementList.Count > 0)
                        {
                            outList.AddRange(elementList);
                        }
                    }
                }
            }

            return outList;
        }

        /// <summary>
        /// Find all elements with the specified name holding the specified attribute name and attribute value, optionally recusring through child elements.
        /// </summary>
        /// <param name="elementName">The name of the element to search for.</param>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        /// <param name="attributeValue">The value of the attribute to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements of this entire structure.</param>
        public List<Element> FindAll(string elementName, string attributeName, string attributeValue, bool recurse)
        {
            List<Element> outList = new List<Element>();

            // If not set to recurse, search child elements
            if (!recurse)
            {
                outList = ChildElements.FindAll(delegate(Element currentElement)
                {
                    if (currentElement.Name == elementName)
                    {
                        Attribute attribute = currentElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            if (attribute.Name == attributeName && attribute.Value == attributeValue)
                                return true;
                        }
                    }

                    return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                foreach (Element contextElement in ChildElements)
                {
                    if (contextElement.Name.ToLower() == elementName.ToLower())
                    {
                        Attribute attribute = contextElement.FindAttribute(attributeName);
                        if (attribute != null)
                        {
                            if (attribute.Name == attributeName && attribute.Value == attributeValue)
                            {
                                outList.Add(contextElement);
                            }
                        }
                    }

                    if (contextElement.ChildElements.Count > 0)
                    {
                        List<Element> elementList = contextElement.FindAll(elementName, attributeName, attributeValue, true);

                        if (elementList.Count > 0)
                        {
                            outList.AddRange(elementList);
                        }
                    }
                }
            }

            return outList;
        }

        /// <summary>
        /// Find all elements holding the specified attribute name (not value), optionally recusring through child elements.
        /// </summary>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements.</param>
        public List<Element> FindAllWithAttribute(string attributeName, bool recurse)
        {
            // Only the attribute name is tested, with exact case after FindAttribute's
            // case-insensitive lookup. Element names do not matter.
            List<Element> outList = new List<Element>();

            if (!recurse)
            {
                outList = ChildElements.FindAll(delegate(Element currentElement)
                {
                    Attribute attribute = currentElement.FindAttribute(attributeName);
                    if (attribute != null)
                    {
                        if (attribute.Name == attributeName)
                        {
                            return true;
                        }
                    }
                    
                    return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                foreach (Element contextElement in ChildElements)
                {
                    Attribute attribute = contextElement.FindAttribute(attributeName);
                    if (attribute != null)
                    {
                        if (attribute.Name == attributeName)
                        {
                            outList.Add(contextElement);
                        }
                    }

                    if (contextElement.ChildElements.Count > 0)
                    {
                        List<Element> elementList = contextElement.FindAllWithAttribute(attributeName, true);

                        if (elementList.Count > 0)
                        {
                            outList.AddRange(elementList);
                        }
                    }
                }
            }

            return outList;
        }

        /// <summary>
        /// Find all elements holding an attribute with a specified attribute name and attribute value, optionally recusring through child elements.
        /// </summary>
        /// <param name="attributeName">The name of the attribute to search for.</param>
        /// <param name="attributeValue">The value of the attribute to search for.</param>
        /// <param name="recurse">Whether to recursively search child elements.</param>
        public List<Element> FindAllWithAttribute(string attributeName, string attributeValue, bool recurse)
        {
            // Both name and value must match exactly. Element names do not matter.
            List<Element> outList = new List<Element>();

            if (!recurse)
            {
                outList = ChildElements.FindAll(delegate(Element currentElement)
                {
                    Attribute attribute = currentElement.FindAttribute(attributeName);
                    if (attribute != null)
                    {
                        if (attribute.Name == attributeName && attribute.Value == attributeValue)
                        {
                            return true;
                        }
                    }
                    
                    return false;
                });
            }

            // If we are to recurse, search each child element along with its child elements
            if (recurse)
            {
                foreach (Element contextElement in ChildElements)
                {
                    Attribute attribute = contextElement.FindAttribute(attributeName);
                    if (attribute != null)
                    {
                        if (attribute.Name == attributeName && attribute.Value == attributeValue)
                        {
                            outList.Add(contextElement);
                        }
                    }

                    if (contextElement.ChildElements.Count > 0)
                    {
                        List<Element> elementList = contextElement.FindAllWithAttribute(attributeName, attributeValue, true);

                        if (elementList.Count > 0)
                        {
                            outList.AddRange(elementList);
                        }
                    }
                }
            }

            return outList;
        }
        #endregion
        #endregion

        #region Generate XML
        /// <summary>
        /// Serialises the whole subtree starting with no indentation.
        /// </summary>
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// Builds markup by string concatenation. Each nesting level adds one tab and every element
        /// ends with CRLF. Names, values and attribute values are written as stored, with no
        /// encoding; callers use XmlEncode first if the text may contain '&lt;', '&amp;' or quotes.
        /// </summary>
        public string ToString(int baseTabLevel)
        {
            string outXml = "";

            for (int i = 0; i < baseTabLevel; i++)
                outXml += "\t";

            outXml += "<" + name;
                
            if (this.elementType == ElementType.Definition)
                outXml += "?xml";
            else if (this.elementType == ElementType.Comment)
                outXml += "!-- ";

            // Attributes are written for ordinary elements and declarations. They are dropped from
            // comment nodes.
            if (this.elementType == ElementType.Definition || this.elementType == ElementType.Element)
            {
                foreach (Attribute attribute in attributes)
                {
                    outXml += " ";
                    outXml += attribute.Name;
                    outXml += "=\"";
                    outXml += attribute.Value;
                    outXml += "\"";
                }}
            if (this.elementType == ElementType.Definition)
            {
                outXml += " ?>\r\n";
            }
            else if (this.elementType == ElementType.Comment)
            {
                // For a Comment, Value is written between the opening and closing comment markers,
                // and any children are not written. The value keeps the space before "-->" that
                // the parser read, so a saved comment reads back unchanged.
                outXml += this.Value;
                outXml += "-->\r\n";
            }
            else
            {
                // If element has no children and no data, use the short-cut form 
                if (string.IsNullOrEmpty(this.Value) && childElements.Count < 1)
                {
                    outXml += " />\r\n";
                }
                else
                {
                    outXml += ">";
                    bool forceFormatting = false;

                    // When children exist, Value is not written at all, so an element cannot
                    // serialise both its own text and its children.
                    if (childElements.Count > 0)
                    {
                        forceFormatting = true;
                        outXml += "\r\n";
                        foreach (Element element in childElements)
                        {
                            outXml += element.ToString(baseTabLevel + 1);
                        }
                    }
                    else if (!string.IsNullOrEmpty(this.Value))
                    {
                        // Text that contains a CRLF goes on its own lines, and the closing tag is
                        // indented to this element's level.
                        int nl = this.Value.IndexOf("\r\n");
                        if (nl > -1)
                        {
                            outXml += "\r\n";
                        }
                        outXml += this.Value;
                        
                        // Text longer than 100 characters also moves the closing tag to a new
                        // line. Example: a 101-character value gives "<x>text\r\n</x>", while one
                        // of 100 characters stays on one line.
                        if (this.Value.Length > 100  || nl > -1)
                        {
                            outXml += "\r\n";
                            forceFormatting = true;
                        }
                    }
                    
                    if (forceFormatting)
                    {
                        for (int i = 0; i < baseTabLevel; i++)
                            outXml += "\t";
                    }

                    outXml += "</" + name + ">\r\n";
                }
            }

            return outXml;
        }
        #endregion

        #region Copy
        /// <summary>
        /// Create an entirely separate copy of this element - no memory references to this element will be held by the resulting copy.
        /// </summary>
        public Element Copy()
        {
            // Name and value are duplicated with string.Copy (a null stays null), and attributes
            // and children are copied recursively. Parent is the only field that still points into
            // the source tree.
            Element newElement = new Element();

            newElement.Name = (this.name == null) ? null : string.Copy(this.name);
            newElement.Value = (this.value == null) ? null : string.Copy(this.value);
            newElement.Type = this.elementType;
            // The copy keeps the original's parent reference, while the copied children keep their
            // own originals' parents, not the new copy.
            newElement.Parent = this.parentElement;

            foreach (Attribute attribute in this.attributes)
            {
                Attribute newAttribute = attribute.Copy();
                newElement.Attributes.Add(newAttribute);
            }

            foreach (Element element in this.childElements)
            {
                // Recursion depth equals tree depth, so a very deep tree uses a matching amount of
                // stack.
                Element newChild = element.Copy();
                newElement.ChildElements.Add(newChild);
            }

            return newElement;
        }
        #endregion

        /// <summary>
        /// Escapes the five predefined entities.
        /// </summary>
        public static string XmlEncode(string source)
        {
            return XmlEncode(source, false);
        }

        /// <summary>
        /// Escapes the five predefined entities. When extended is true, it also escapes tab, LF, CR
        /// and space as numeric references so that whitespace survives attribute normalisation.
        /// </summary>
        public static string XmlEncode(string source, bool extended)
        {
            string outString = source;

            // Simple replacements for standard XML encoding
            outString = outString.Replace("&", "&amp;");
            outString = outString.Replace("<", "&lt;");
            outString = outString.Replace(">", "&gt;");
            outString = outString.Replace("'", "&apos;");
            outString = outString.Replace("\"", "&quot;");

            if (extended)
            {
                outString = outString.Replace("\t", "&#09;");
                outString = outString.Replace("\n", "&#10;");
                outString = outString.Replace("\r", "&#13;");
                // Escaping spaces makes every space six characters long. Example: "a b" becomes
                // "a&#32;b".
                outString = outString.Replace(" ", "&#32;");
            }

            return outString;
        }

        /// <summary>
        /// Reverses XmlEncode for exactly these entities. Other numeric or named references are
        /// left untouched, and the numeric forms are matched only as written, such as "&amp;#09;"
        /// but not "&amp;#9;".
        /// </summary>
        public static string XmlDecode(string source)
        {
            string outString = source;

            // Simple replacements for standard XML decoding
            outString = outString.Replace("&lt;", "<");
            outString = outString.Replace("&gt;", ">");
            outString = outString.Replace("&apos;", "'");
            outString = outString.Replace("&quot;", "\"");

            outString = outString.Replace("&#09;", "\t");
            outString = outString.Replace("&#10;", "\n");
            outString = outString.Replace("&#13;", "\r");
            outString = outString.Replace("&#32;", " ");

            // Must be done last - encoding must occur afrere the above decodings - EG:
            // &amp;lt; = &lt; = <
            outString = outString.Replace("&amp;", "&");

            return outString;
        }
    }
}
