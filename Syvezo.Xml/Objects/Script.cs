/*
 * Wraps a script element as either a file reference or inline text. The constructor reads the
 * given element, and Commit builds a fresh script element from the current properties, which
 * SourceElement returns afterwards.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class Script : IElementContainer
    {
        private string file;
        private string inline;
        private Element sourceElement;

        #region Properties
        /// <summary>
        /// The file containing the script to reference.
        /// </summary>
        public string File
        {
        	get { return file;}
	        set { file = value;}
        }
        /// <summary>
        /// The line-contained script.
        /// </summary>
        /// <remarks>
        /// It is highly recommended that file-based scripts be used most of the time.
        /// </remarks>
        public string Inline
        {
	        get { return inline;}
	        set { inline = value;}
        }
        #endregion

        #region Constructors

        public Script(Element element)
        {
            this.sourceElement = element;

            // FindAttribute matches names ignoring case, so File or FILE also selects the file
            // form.
            Attribute attribute = sourceElement.FindAttribute("file");
            if (attribute != null)
            {
                this.file = attribute.Value.Substring(0);
                this.inline = null;
            }
            else
            {
                this.file = null;
                // Without a file attribute, the element text is taken as the inline script and
                // file stays null.
                this.inline = sourceElement.Value.Substring(0);
            }
        }
        #endregion

        #region IElementContainer Members

        public Element SourceElement
        {
            get { return this.sourceElement; }
        }

        public void Commit()
        {
            // Commit replaces the constructor's element rather than editing it.
            this.sourceElement = new Element("script");

            // A non-empty file wins: the inline text is then not written, even if set.
            if (!String.IsNullOrEmpty(file))
            {
                Attribute fileAttrib = new Attribute();
                fileAttrib.Name = "file";
                fileAttrib.Value = this.file;
                sourceElement.Attributes.Add(fileAttrib);
            }
            else
            {
                sourceElement.Value = this.inline;
            }
        }

        #endregion
    }
}
