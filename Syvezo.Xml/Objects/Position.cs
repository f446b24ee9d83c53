/*
 * Holds an optional pair of integer coordinates read from x and y children and writes them back
 * through Commit as a new "position" element.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class Position : IElementContainer
    {
        private int? x = null;
        private int? y = null;
        private Element sourceElement;

        public int? X
        {
            get { return x; }
            set { this.x = value; }
        }

        public int? Y
        {
            get { return y; }
            set { this.y = value; }
        }

        public Position(Element element)
        {
            sourceElement = element;

            Element e = element.FindFirstElement("x", false);

            if (e != null)
            {
                // Convert.ToInt32 throws on text that is not an integer or lies outside the Int32
                // range, and the catch leaves x null. Example: "12" gives 12, while "abc" or
                // "3000000000" give null, and Commit then writes no x child.
                try
                {
                    this.x = Convert.ToInt32(e.Value);
                }
                catch
                {
                    this.x = null;
                }
            }

            e = element.FindFirstElement("y", false);

            if (e != null)
            {
                try
                {
                    this.y = Convert.ToInt32(e.Value);
                }
                catch
                {
                    this.y = null;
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
            this.sourceElement = new Element("position");

            // Null coordinates are omitted, so a position with neither value commits as a position
            // element with no children.
            if (this.x != null)
            {
                Element xEl = new Element("x", this.x.ToString());
                this.sourceElement.ChildElements.Add(xEl);
            }

            if (this.y != null)
            {
                Element yEl = new Element("y", this.y.ToString());
                this.sourceElement.ChildElements.Add(yEl);
            }
        }

        #endregion
    }
}
