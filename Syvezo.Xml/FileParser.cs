/*
 * Reads a line-oriented XML-like text into a tree of Element nodes under a synthetic root, then
 * lets callers search, prune and write that tree back out. The text comes either from a file or
 * from the constructor argument itself. ParseFile walks the input one line at a time. When text
 * follows a tag, it cuts that text off and feeds it back as the next line, and it hands each tag
 * to ParseDefinition, ParseComment or ParseStartElement. Declarations, comments and self-closing
 * tags join their parent as soon as they are parsed, while an open element joins only when its end
 * tag arrives. The search methods delegate to the root, and both Save overloads write the root's
 * top-level children one per line.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;

namespace Syvezo.Xml
{
    /// <summary>
    /// Thrown by ParseFile for any parse error, carrying where the error happened; the inner
    /// exception's message and Source are copied onto it.
    /// </summary>
    public class FileFormatException : Exception
    {
        /// <summary>
        /// Count of physical lines read so far, so the first line is 1; each extra line of a
        /// multi-line comment advances it, but a remainder fed back from a split line does not.
        /// </summary>
        public Int64 LineNumber;
        /// <summary>
        /// The text most recently set aside to be parsed next (the part after a tag), or null if no
        /// line had been split yet when the error occurred.
        /// </summary>
        public string LineExcess;
        /// <summary>
        /// The line being parsed when the error occurred, already stripped of leading whitespace
        /// outside inline mode; it may be a fed-back remainder rather than a whole physical line.
        /// </summary>
        public string Line;
        public string Filename;

        public FileFormatException(string message, string filename, Int64 lineNumber, string line, string lineExcess)
            : base(message)
        {
            this.Filename = filename;
            this.LineNumber = lineNumber;
            this.Line = line;
            this.LineExcess = lineExcess;
        }
    }

    public class FileParser
    {
        /// <summary>
        /// Synthetic root whose ChildElements hold the top-level nodes; every parse replaces it,
        /// and Save never writes the root itself.
        /// </summary>
        private Element rootElement;
        /// <summary>
        /// Only ever set to false inside this class; the public setter is the only other way to
        /// change it.
        /// </summary>
        private bool modified = false;
        /// <summary>
        /// The loaded path, the "* INMEMORY *" marker when text was parsed, or null after the
        /// default constructor.
        /// </summary>
        private string filename;

        public Element Root
        {
            get { return rootElement; }
        }

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        /// <summary>
        /// The filename of the currently loaded file.  In constructors where you give
        /// the parser the text of a file instead of the filename, this value will be "* INMEMORY *"
        /// </summary>
        public string Filename
        {
            get { return this.filename; }
        }

        /// <summary>
        /// Starts an empty document; unlike ParseFile it leaves the root's name unset and the
        /// filename null, so only Save(string, bool) can write it.
        /// </summary>
        public FileParser()
        {
            this.filename = null;
            this.modified = false;
            this.rootElement = new Element();
        }

        /// <summary>
        /// The argument is either a path or the document text itself, and ParseFile chooses by
        /// File.Exists, so a text that names an existing file is read from that file; parse errors
        /// leave here as FileFormatException.
        /// </summary>
        public FileParser(string filename)
        {
            modified = false;
            ParseFile(filename);
        }

        /// <summary>
        /// Keeps a cursor pair: currentElement is the open element that receives content and end
        /// tags, and parentElement is its parent. A line may hold several tags, so whenever text
        /// follows a tag the rest is stored in lineAdjustment and readLine is cleared, and the next
        /// pass reuses that rest instead of reading. Example: "&lt;a&gt;x&lt;/a&gt;" splits into
        /// "&lt;a&gt;" and "x&lt;/a&gt;", then "x" becomes content with "&lt;/a&gt;" pending, then
        /// the end tag closes a.
        /// </summary>
        private void ParseFile(string filename)
        {
            StreamReader fileReader = null;
            if (File.Exists(filename))
            {
                this.filename = filename;
                fileReader = new StreamReader(filename);
            }
            else
            {
                this.filename = "* INMEMORY *";
                // Encoding.ASCII turns each non-ASCII character into '?' before parsing.
                MemoryStream memoryStream = new MemoryStream(Encoding.ASCII.GetBytes(filename));
                fileReader = new StreamReader(memoryStream);
            }
            if (fileReader != null)
            {
                rootElement = new Element();
                rootElement.Name = "(root)";

                // Each leaf branch below sets parentElement to currentElement, attaches the leaf,
                // then moves both back up a level, so a leaf leaves the cursor where it was.
                Element currentElement = rootElement;
                Element parentElement = rootElement;

                string content = "";
                string line = "";
                Int64 lineNumber = 0;
                // True inside a script element with no "file" attribute, or inside an element
                // whose "type" is "formattedtext". Such lines keep their leading whitespace, and a
                // '<' at their start is read as text until the current element's "</name>"
                // appears.
                bool inline = false;
                bool readLine = true;
                string lineAdjustment = null;
                try
                {
                    // The second condition keeps the loop going after the last physical line while
                    // a remainder is still pending.
                    while (!fileReader.EndOfStream || !readLine)
                    {
                        if (readLine)
                        {
                            line = fileReader.ReadLine();
                            lineNumber++;
                        }
                        else
                        {
                            line = lineAdjustment;
                        }

                        if (line == null)
                            break;
                        readLine = true;

                        if (!inline)
                        {
                            // Outside inline mode all leading tabs and spaces go, so indentation
                            // reaches neither content nor the tag checks.
                            while (line.StartsWith("\t") || line.StartsWith(" "))
                            {
                                line = line.Remove(0, 1);
                            }
                        }
                        // Empty lines, including an empty remainder left after a tag, are skipped
                        // and add nothing to content.
                        if (line.Length > 0)
                        {
                            #region Check if Definition/Comment/End or Start
                            if (line.StartsWith("<") && !inline)
                            {
                                string value = line;
                                if (value.StartsWith("<?"))
                                {
                                    // Text after "?>" is split off, so "<?xml
                                    // version=\"1.0\"?><a>" leaves "<a>" to parse next; the "?>"
                                    // kept in value holds no '=' and ParseDefinition ignores it.
                                    if (!(value.IndexOf("?>") == value.Length - 2))
                                    {
                                        lineAdjustment = value.Substring(line.IndexOf("?>") + 2);
                                        value = value.Substring(0, line.IndexOf("?>") + 2);
                                        readLine = false;
                                    }
                                    parentElement = currentElement;
                                    currentElement = ParseDefinition(value);
                                    currentElement.Parent = parentElement;
                                    if (parentElement != null)
                                    {
                                        parentElement.ChildElements.Add(currentElement);
                                        currentElement = currentElement.Parent;
                                        parentElement = currentElement.Parent;
                                    }
                                }
                                else if (value.StartsWith("<!--"))
                                {
                                    // Reads and joins further lines with "\r\n" until one holds
                                    // "-->"; if the stream ends first, line becomes null, IndexOf
                                    // throws, and the catch reports it.
                                    while (line.IndexOf("-->") < 0)
                                    {
                                        line = fileReader.ReadLine();
                                        value += "\r\n";
                                        value += line;
                                        lineNumber++;
                                    }

                                    if (!(value.IndexOf("-->") == value.Length - 3))
                                    {
                                        lineAdjustment = value.Substring(value.IndexOf("-->") + 3);
                                        value = value.Substring(0, value.IndexOf("-->") + 3);
                                        readLine = false;
                                    }
                                    parentElement = currentElement;
                                    currentElement = ParseComment(value);
                                    currentElement.Parent = parentElement;
                                    if (parentElement != null)
                                    {
                                        parentElement.ChildElements.Add(currentElement);
                                        currentElement = currentElement.Parent;
                                        parentElement = currentElement.Parent;
                                    }

                                    // Runs even when "-->" ends the line, leaving an empty
                                    // remainder that the next pass skips. Earlier lines held no
                                    // "-->" and are separated by "\r\n", so the first "-->" lies
                                    // in this last line, and the remainder matches the split made
                                    // above.
                                    lineAdjustment = line.Substring(line.IndexOf("-->") + 3);                                  
                                    readLine = false;
                                }
                                else
                                {
                                    // Only text up to the first '>' is the tag, so a '>' inside an
                                    // attribute value ends it there. With no '>' on the line,
                                    // value becomes empty and the Substring below throws, so each
                                    // tag must close on the line where it opens.
                                    if (!(value.IndexOf(">") == value.Length - 1))
                                    {
                                        lineAdjustment = value.Substring(line.IndexOf(">") + 1);
                                        value = value.Substring(0, line.IndexOf(">") + 1);
                                        readLine = false;
                                    }
                                    // The text between '<' and '>', e.g. "/a" for "</a>" or "br /"
                                    // for "<br />".
                                    string tmpValue = value.Substring(1, value.LastIndexOf('>') - 1);
                                    if (tmpValue.StartsWith("/"))
                                    {
                                        // The name after '/' is never read, so an end tag closes
                                        // whichever element is current; it throws only when that
                                        // element is not marked started.
                                        if (!currentElement.IsStarted)
                                        {
                                            throw new Exception("End element without start element.");
                                        }

                                        // Strips trailing line breaks and the tabs before each,
                                        // e.g. "abc\r\n\t\r\n" becomes "abc\r\n" after one pass
                                        // and "abc" after the next.
                                        while (content.EndsWith("\r\n"))
                                        {
                                            content = content.Remove(content.Length - 2);
                                            content = content.TrimEnd(new char[] { '\t' });
                                        }

                                        currentElement.Value = content;
                                        content = "";
                                        inline = false;
                                        currentElement.IsEnded = true;
                                        // Only now does the closed element join its parent, and
                                        // the cursor moves up to that parent.
                                        if (parentElement != null)
                                        {
                                            parentElement.ChildElements.Add(currentElement);
                                            currentElement = currentElement.Parent;
                                            parentElement = currentElement.Parent;
                                        }
                                    }
                                    else if (tmpValue.EndsWith("/"))
                                    {
                                        // Self-closing tag: the trailing '/' is cut, so "br /"
                                        // parses as name "br" with no attributes, and the element
                                        // is attached at once as an ended leaf.
                                        parentElement = currentElement;
                                        currentElement = ParseStartElement(tmpValue.Substring(0, tmpValue.Length - 1));
                                        currentElement.Parent = parentElement;
                                        currentElement.IsEnded = true;
                                        parentElement.ChildElements.Add(currentElement);
                                        currentElement = currentElement.Parent;
                                        parentElement = currentElement.Parent;
                                    }
                                    else
                                    {
                                        // Open tag: it becomes the current element until its end
                                        // tag, and is not yet in the parent's ChildElements. Its
                                        // value starts with no text of its parent's.
                                        content = "";
                                        parentElement = currentElement;
                                        currentElement = ParseStartElement(tmpValue);
                                        currentElement.Parent = parentElement;
                                        // The name test ignores case; a script element that has a
                                        // "file" attribute is parsed in normal mode.
                                        if (currentElement.Name.ToLower() == "script")
                                        {
                                            Attribute attrib = currentElement.FindAttribute("file");
                                            if (attrib == null)
                                            {
                                                inline = true;
                                            }
                                        }
                                        else
                                        {
                                            Attribute attrib = currentElement.FindAttribute("type");
                                            if ((attrib != null) && (attrib.Value.ToLower() == "formattedtext"))
                                            {
                                                inline = true;
                                            }
                                        }
                                    }
                                }

                            }
                                #endregion
                            else
                            {
                                // For a text line, or any line in inline mode, only the exact
                                // "</name>" of the current element is looked for. The text before
                                // it becomes content, and the tag is fed back to close the
                                // element, so "x</a>" adds "x" and leaves "</a>".
                                if (line.IndexOf("</" + currentElement.Name + ">") > -1)
                                {
                                    lineAdjustment = line.Substring(line.IndexOf("</" + currentElement.Name + ">"));
                                    line = line.Substring(0, line.IndexOf("</" + currentElement.Name + ">"));
                                    readLine = false;
                                    inline = false;
                                }
                                // Every text line adds "\r\n"; the end-tag branch trims these from
                                // the end before storing the value.
                                content += line;
                                content += "\r\n";
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Every error, including index errors from malformed tags, is rethrown with
                    // the file name, line number, current line and pending remainder, after the
                    // reader is closed.
                    fileReader.Close();
                    throw new FileFormatException(e.Message, this.filename, lineNumber, line, lineAdjustment) { Source = e.Source };
                }
                fileReader.Close();
            }
        }

        /// <summary>
        /// The value is the text between the first space and "--&gt;", so "&lt;!-- hi --&gt;" gives
        /// "hi " with its trailing space kept. A comment with no space anywhere, such as
        /// "&lt;!--x--&gt;", throws "Invalid comment.".
        /// </summary>
        private Element ParseComment(string elementText)
        {
            Element parsedElement = new Element();
            parsedElement.Type = ElementType.Comment;
            parsedElement.Name = "";
            int index = elementText.IndexOf(' ');
            if (index > 0)
            {
                int index2 = elementText.IndexOf("-->");
                if (index2 > 0)
                {
                    try
                    {
                        parsedElement.Value = (elementText.Substring(index + 1, index2 - index - 1));
                    }
                    catch
                    {
                        throw new Exception("Invalid comment.");
                    }
                }
            }
            else
            {
                throw new Exception("Invalid comment.");
            }
            parsedElement.IsStarted = true;
            parsedElement.IsEnded = true;
            return parsedElement; 
        }

        /// <summary>
        /// Gives a node with an empty name and only attributes; everything before the first space,
        /// such as "&lt;?xml", is dropped. Example: `&lt;?xml version="1.0" encoding='utf-8'?&gt;`
        /// yields version=1.0 and encoding=utf-8, and the leftover "?&gt;" has no '=' and ends the
        /// loop. Text with no space throws.
        /// </summary>
        private Element ParseDefinition(string elementText)
        {
            Element parsedElement = new Element();
            parsedElement.Type = ElementType.Definition;
            parsedElement.Name = "";
            int index = elementText.IndexOf(' ');
            if (index > 0)
            {
                elementText = elementText.Substring(index).Trim();
                while (elementText.IndexOf('=') > -1)
                {
                    char marker = '"';
                    Attribute tmpAttribute = new Attribute();
                    int indexEqual = elementText.IndexOf('=');
                    int indexMarkStart = indexEqual + 1;
                    // Skips to the first quote of either kind after '=', and the value runs to the
                    // next quote of that same kind. A value with no quote or no closing quote
                    // throws.
                    while (elementText[indexMarkStart] != '"' && elementText[indexMarkStart] != '\'')
                    {
                        indexMarkStart++;
                        if (indexMarkStart > elementText.Length - 1)
                        {
                            throw new Exception("Unquoted Attribute found.");
                        }
                    }
                    marker = elementText[indexMarkStart];
                    int indexMarkEnd = elementText.IndexOf(marker, indexMarkStart + 1);
                    tmpAttribute.Name = (elementText.Substring(0, indexEqual).Trim());
                    tmpAttribute.Value = (elementText.Substring(indexMarkStart + 1, indexMarkEnd - indexMarkStart - 1));
                    parsedElement.Attributes.Add(tmpAttribute);
                    // The consumed attribute is cut away and the rest is trimmed for the next
                    // pass.
                    elementText = (elementText.Substring(indexMarkEnd + 1).Trim());
                }
            }
            else
            {
                throw new Exception("Invalid xml definition.");
            }
            parsedElement.IsStarted = true;
            parsedElement.IsEnded = true;
            return parsedElement;
        }

        /// <summary>
        /// Splits the name off at the first space; with no space, the whole text is the name.
        /// Attributes are read as in ParseDefinition, so `a id="1" t='x y'` gives name "a", id=1
        /// and t="x y", and a repeated name adds a second attribute. Only IsStarted is set here;
        /// ParseFile sets Parent and IsEnded.
        /// </summary>
        private static Element ParseStartElement(string elementText)
        {
            Element parsedElement = new Element();
            int index = elementText.IndexOf(' ');
            if (index > 0)
            {
                parsedElement.Name = (elementText.Substring(0, index));
                elementText = (elementText.Substring(index).Trim());
                while (elementText.IndexOf('=') > -1)
                {
                    char marker = '"';
                    Attribute tmpAttribute = new Attribute();
                    int indexEqual = elementText.IndexOf('=');
                    int indexMarkStart = indexEqual + 1;
                    while (elementText[indexMarkStart] != '"' && elementText[indexMarkStart] != '\'')
                    {
                        indexMarkStart++;
                        if (indexMarkStart > elementText.Length - 1)
                        {
                            throw new Exception("Unquoted Attribute found.");
                        }
                    }
                    marker = elementText[indexMarkStart];
                    int indexMarkEnd = elementText.IndexOf(marker, indexMarkStart + 1);
                    tmpAttribute.Name = (elementText.Substring(0, indexEqual).Trim());
                    tmpAttribute.Value = (elementText.Substring(indexMarkStart + 1, indexMarkEnd - indexMarkStart - 1));
                    parsedElement.Attributes.Add(tmpAttribute);
                    elementText = (elementText.Substring(indexMarkEnd + 1).Trim());
                }
            }
            else
            {
                parsedElement.Name = (elementText);
            }
            parsedElement.IsStarted = true;

            return parsedElement;
        }

        /// <summary>
        /// Depth-first search through the list and each element's descendants; it removes only the
        /// first match and returns true. The break right after Remove is needed because continuing
        /// a foreach over a List&lt;T&gt; after changing it throws InvalidOperationException.
        /// </summary>
        private bool RemoveElement(Element elementToFind, List<Element> elementsToSearch)
        {
            bool result = false;
            foreach (Element element in elementsToSearch)
            {
                if (element == elementToFind)
                {
                    elementsToSearch.Remove(element);
                    result = true;
                    break;
                }
                if (element.ChildElements.Count > 0)
                {
                    result = RemoveElement(elementToFind, element.ChildElements);
                    if (result == true)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Passing the root empties its children but keeps the root itself; for any other element,
        /// the result is false if the element is not found in the tree.
        /// </summary>
        public bool Remove(Element selectedElement)
        {
            if (selectedElement == rootElement)
            {
                rootElement.ChildElements.Clear();
                return true;
            }

            return (RemoveElement(selectedElement, rootElement.ChildElements));
        }

        /// <summary>
        /// These search overloads all pass straight to the root element, with true as the final
        /// argument.
        /// </summary>
        public Element FindFirstElement(string elementName)
        {
            return rootElement.FindFirstElement(elementName, true);
        }

        public Element FindFirstElement(string elementName, string attributeName)
        {
            return rootElement.FindFirstElement(elementName, attributeName, true);
        }

        public Element FindFirstElement(string elementName, string attributeName, string attributeValue)
        {
            return rootElement.FindFirstElement(elementName, attributeName, attributeValue, true);
        }

        public Element FindFirstElementWithAttribute(string attributeName, string attributeValue)
        {
            return rootElement.FindFirstElementWithAttribute(attributeName, attributeValue, true);
        }

        public List<Element> FindAll(string elementName)
        {
            return rootElement.FindAll(elementName, true);
        }

        public List<Element> FindAll(string elementName, string attributeName)
        {
            return rootElement.FindAll(elementName, attributeName, true);
        }

        public List<Element> FindAll(string elementName, string attributeName, string attributeValue)
        {
            return rootElement.FindAll(elementName, attributeName, attributeValue, true);
        }

        public List<Element> FindAllWithAttribute(string attributeName)
        {
            return rootElement.FindAllWithAttribute(attributeName, true);
        }

        public List<Element> FindAllWithAttribute(string attributeName, string attributeValue)
        {
            return rootElement.FindAllWithAttribute(attributeName, attributeValue, true);
        }


        /// <summary>
        /// Overwrites the current file with each top-level node's ToString on its own line. After
        /// an in-memory parse, the "* INMEMORY *" marker is not empty, so it passes this check and
        /// is used as the path; a null filename throws InvalidOperationException.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(this.filename))
                throw new InvalidOperationException("No filename specified.");
            using (StreamWriter writer = new StreamWriter(this.filename, false))
            {
                foreach (Element element in rootElement.ChildElements)
                {
                    writer.WriteLine(element.ToString());
                }
                writer.Close();
            }
        }

        /// <summary>
        /// Save the file to a different location than what it was load from.
        /// </summary>
        /// <param name="filename">Specified filename</param>
        /// <param name="overwrite">Set to false to throw an exception if the specified file already exists.</param>
        public void Save(string filename, bool overwrite)
        {
            // The stored filename is left unchanged, so a later Save() still targets the loaded
            // location.
            if (!overwrite)
            {
                if (File.Exists(filename))
                    throw new InvalidOperationException("File already exists.");
            }
            using (StreamWriter writer = new StreamWriter(filename, false))
            {
                foreach (Element element in rootElement.ChildElements)
                {
                    writer.WriteLine(element.ToString());
                }
                writer.Close();
            }

        }
    }
}
