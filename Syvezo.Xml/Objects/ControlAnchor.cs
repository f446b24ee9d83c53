/*
 * Reads an anchoring description from an element's children into fields and, on Commit, writes
 * those fields back as a new element tree. The constructor looks up each known child once, storing
 * plain strings, an Anchor for each edge present, a Size and a relation mode, and ignores children
 * it does not know. Commit drops the parsed element and builds a fresh "anchored" element,
 * committing each nested Anchor and Size before appending its SourceElement. SourceElement returns
 * the parsed element until Commit runs and the rebuilt one afterwards.
 */
using System;
using System.Collections.Generic;

namespace Syvezo.Xml.Objects
{
    public class ControlAnchor : IControlPosition, IElementContainer
    {
        public enum ControlRelation
        {
            Absolute = 0,
            Relative = 1,
            Current = 2
        }

        private Element sourceElement;
        private string anchorTo = null;
        private string position = null;
        private string offset = null;
        /// <summary>
        /// Filled in the fixed order left, top, right, bottom, and Commit writes them back in that
        /// order; an absent edge adds nothing, so the list holds zero to four entries.
        /// </summary>
        private List<Anchor> anchors = new List<Anchor>();
        private ControlRelation relation = ControlRelation.Absolute;
        private Size size = null;

        public ControlAnchor(Element element)
        {
            this.sourceElement = element;

            // FindFirstElement returns only the first match, so a repeated child such as a second
            // to element is not kept.
            Element e = element.FindFirstElement("to", false);

            if (e != null)
            {
                this.anchorTo = e.Value.Substring(0);
            }

            e = element.FindFirstElement("position", false);

            if (e != null)
            {
                this.position = e.Value.Substring(0);
            }

            e = element.FindFirstElement("offset", false);

            if (e != null)
            {
                this.offset = e.Value.Substring(0);
            }

            e = element.FindFirstElement("left", false);

            if (e != null)
            {
                Anchor a = new Anchor(e);
                this.anchors.Add(a);
            }

            e = element.FindFirstElement("top", false);

            if (e != null)
            {
                Anchor a = new Anchor(e);
                this.anchors.Add(a);
            }

            e = element.FindFirstElement("right", false);

            if (e != null)
            {
                Anchor a = new Anchor(e);
                this.anchors.Add(a);
            }

            e = element.FindFirstElement("bottom", false);

            if (e != null)
            {
                Anchor a = new Anchor(e);
                this.anchors.Add(a);
            }

            e = element.FindFirstElement("size", false);

            if (e != null)
            {
                this.size = new Size(e);
            }

            e = element.FindFirstElement("relation", false);

            if (e != null)
            {
                // Matched case-insensitively: "Relative" and "RELATIVE" both give Relative, while
                // "absolute" or any other text keeps the default Absolute.
                if (e.Value.ToLower() == "relative")
                {
                    this.relation = ControlRelation.Relative;
                }
                else if (e.Value.ToLower() == "current")
                {
                    this.relation = ControlRelation.Current;
                }
            }
        }

        #region IElementContainer Members

        public Element SourceElement
        {
            get { return this.sourceElement; }
        }

        public void Commit()
        {
            // A new element is started rather than the parsed one edited, so children not handled
            // here, and the original element name, are not carried over.
            this.sourceElement = new Element("anchored");

            Element e;

            // Null and empty strings are both skipped, so a to child with empty text is not
            // written back.
            if (!String.IsNullOrEmpty(this.anchorTo))
            {
                e = new Element("to", this.anchorTo);
                this.sourceElement.ChildElements.Add(e);
            }

            if (!String.IsNullOrEmpty(this.position))
            {
                e = new Element("position", this.position);
                this.sourceElement.ChildElements.Add(e);
            }

            if (!String.IsNullOrEmpty(this.offset))
            {
                e = new Element("offset", this.offset);
                this.sourceElement.ChildElements.Add(e);
            }

            foreach (Anchor a in this.anchors)
            {
                // Each Anchor commits before its SourceElement is read, so what is appended is
                // whatever that Commit leaves there.
                a.Commit();
                this.sourceElement.ChildElements.Add(a.SourceElement);
            }

            if (this.size != null)
            {
                this.size.Commit();
                this.sourceElement.ChildElements.Add(this.size.SourceElement);
            }

            // Absolute is written as no relation child at all, which the constructor reads back as
            // its default, so the mode survives a round trip.
            if (this.relation != ControlRelation.Absolute)
            {
                string relationStr = "relative";

                if (this.relation == ControlRelation.Current)
                {
                    relationStr = "current";
                }

                e = new Element("relation", relationStr);
                this.sourceElement.ChildElements.Add(e);
            }
        }

        #endregion
    }
}
