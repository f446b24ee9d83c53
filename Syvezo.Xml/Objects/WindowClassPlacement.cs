/*
 * Reads a placement element's size and position children into Size and Position objects, and
 * Commit rebuilds a placement element from them. SourceElement is null until Commit runs, since
 * the constructor never stores the element it reads.
 */
namespace Syvezo.Xml.Objects
{
    public class WindowClassPlacement : IElementContainer
    {
        #region Properties
        private Element sourceElement;

        private Size size = null;
        private Position position = null;
        #endregion

        #region IElementContainer Members
        /// <summary>
        /// Create a WindowClassPlacement object from a given element.
        /// </summary>
        /// <param name="element">The element from which to create the WindowClassPlacement object.</param>
        public WindowClassPlacement(Element element)
        {
            Element tempEl;
            // Only direct children are searched, matching names ignoring case.
            tempEl = element.FindFirstElement("size", false);
            if (tempEl != null)
            {
                // A child that Size cannot parse is dropped rather than failing the whole
                // placement, and Commit then leaves it out.
                try
                {
                    this.size = new Size(tempEl);
                }
                catch
                {
                    this.size = null;
                }
            }

            tempEl = element.FindFirstElement("position", false);
            if (tempEl != null)
            {
                try
                {
                    this.position = new Position(tempEl);
                }
                catch
                {
                    this.position = null;
                }
            }
        }
        #endregion

        public Element SourceElement
        {
            get { return sourceElement; }
        }

        public void Commit()
        {
            // Each child element comes from its own Commit and keeps the name that Commit gives
            // it; size is added before position.
            this.sourceElement = new Element("placement");

            if (this.size != null)
            {
                this.size.Commit();
                this.sourceElement.ChildElements.Add(this.size.SourceElement);
            }

            if (this.position != null)
            {
                this.position.Commit();
                this.sourceElement.ChildElements.Add(this.position.SourceElement);
            }
        }
    }
}
