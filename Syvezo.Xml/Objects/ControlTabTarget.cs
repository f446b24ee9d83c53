/*
 * Reads the next and prev tab targets from an element's children and, on Commit, builds a new
 * "tabtarget" element holding only the targets that are non-empty. The public setters let callers
 * change the targets between parsing and Commit.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class ControlTabTarget : IElementContainer
    {
        private string next;
        private string previous;
        private Element sourceElement;

        public string Next
        {
            get { return this.next; }
            set { this.next = value; }
        }

        public string Previous
        {
            get { return this.previous; }
            set { this.previous = value; }
        }

        public ControlTabTarget(Element element)
        {
            this.sourceElement = element;

            Element e = element.FindFirstElement("next", false);

            if (e != null)
            {
                this.next = e.Value.Substring(0);
            }

            // The child is named prev while the property is Previous; Commit writes the same prev
            // name, so the value round-trips.
            e = element.FindFirstElement("prev", false);

            if (e != null)
            {
                this.previous = e.Value.Substring(0);
            }
        }

        #region IElementContainer Members

        public Element SourceElement
        {
            get { return this.sourceElement; }
        }

        /// <summary>
        /// Null and empty targets are both omitted, so setting Next to "" leaves no next child in
        /// the rebuilt element.
        /// </summary>
        public void Commit()
        {
            this.sourceElement = new Element("tabtarget");

            Element e;

            if (!String.IsNullOrEmpty(this.next))
            {
                e = new Element("next");
                e.Value = this.next;
                this.sourceElement.ChildElements.Add(e);
            }

            if (!String.IsNullOrEmpty(this.previous))
            {
                e = new Element("prev");
                e.Value = this.previous;
                this.sourceElement.ChildElements.Add(e);
            }
        }

        #endregion
    }
}
