using System;

namespace Syvezo.Xml.Objects
{
    /// <summary>
    /// Describes an Anchor a Ui Component has placing on itself against another object.
    /// </summary>
    public class Anchor : IElementContainer
    {
        /// <summary>
        /// The element this Anchor is stored on.
        /// </summary>
        private Element sourceElement;

        /// <summary>
        /// The parent object address-formatted id.
        /// </summary>
        private string parent = null;

        /// <summary>
        /// The anchor object address-formatted id.
        /// </summary>
        private string anchor = null;

        /// <summary>
        /// x or y offset from the anchor within the parent.
        /// </summary>
        private string offset = null;

        /// <summary>
        /// Set the id for the parent object.
        /// </summary>
        public string Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        /// <summary>
        /// Set the id for the anchor object.
        /// </summary>
        public string AnchorTo
        {
            get { return anchor; }
            set { anchor = value; }
        }

        /// <summary>
        /// Set the x or y offset from the anchor within the parent.
        /// </summary>
        public string Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Set the edge this anchor is relative to (of its parent - top, bottom, left, right)
        /// </summary>
        public AnchorEdge Edge = AnchorEdge.Left;

        #region Constructors
        /// <summary>
        /// Create an Anchor object.
        /// </summary>
        public Anchor()
        {

        }

        /// <summary>
        /// Create an Anchor object with the specified edge.
        /// </summary>
        /// <param name="edge">The edge this anchor is relative to.</param>
        public Anchor(AnchorEdge edge)
        {
            this.Edge = edge;
        }

        /// <summary>
        /// Create an Anchor object from an Element.
        /// </summary>
        /// <param name="element">The element containing an anchor and any parent or offsets.</param>
        public Anchor(Element element)
        {
            this.sourceElement = element;

            if (element.Name.ToLower() == "left")
                this.Edge = AnchorEdge.Left;
            else if (element.Name.ToLower() == "top")
                this.Edge = AnchorEdge.Top;
            else if (element.Name.ToLower() == "right")
                this.Edge = AnchorEdge.Right;
            else if (element.Name.ToLower() == "bottom")
                this.Edge = AnchorEdge.Bottom;

            // Each of parent, anchor and offset is the direct child's text. When the child is
            // absent the field stays null, and Commit then omits it.
            Element parentEl = element.FindFirstElement("parent", false);
            if (parentEl != null)
            {
                this.parent = parentEl.Value;
            }

            parentEl = element.FindFirstElement("anchor", false);
            if (parentEl != null)
            {
                this.anchor = parentEl.Value;
            }

            parentEl = element.FindFirstElement("offset", false);
            if (parentEl != null)
            {
                this.offset = parentEl.Value;
            }
        }
        #endregion
        #region IElementContainer Members

        /// <summary>
        /// An XML element representing this Anchor.
        /// </summary>
        public Element SourceElement
        {
            get { return this.sourceElement; }
        }

        /// <summary>
        /// Rebuilds SourceElement from scratch. Children are written only for non-empty values, so
        /// an empty string read in is dropped on the way out.
        /// </summary>
        public void Commit()
        {
            this.sourceElement = new Element();
            switch (this.Edge)
            {
                case AnchorEdge.Left:
                    sourceElement.Name = "left";
                    break;
                case AnchorEdge.Top:
                    sourceElement.Name = "top";
                    break;
                case AnchorEdge.Right:
                    sourceElement.Name = "right";
                    break;
                case AnchorEdge.Bottom:
                    sourceElement.Name = "bottom";
                    break;
            }

            if (!String.IsNullOrEmpty(this.parent))
            {
                Element parentElement = new Element("parent", this.parent);
                sourceElement.ChildElements.Add(parentElement);
            }

            if (!String.IsNullOrEmpty(this.anchor))
            {
                Element anchorElement = new Element("anchor", this.anchor);
                sourceElement.ChildElements.Add(anchorElement);
            }

            if (!String.IsNullOrEmpty(this.offset))
            {
                Element offsetElement = new Element("offset", this.offset);
                sourceElement.ChildElements.Add(offsetElement);
            }
        }
        #endregion
    }
}
