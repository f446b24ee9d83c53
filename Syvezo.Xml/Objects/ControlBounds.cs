/*
 * Holds a control's position and size read from its bounds tag. On Commit it replaces
 * SourceElement with a new bounds element built from the four values, and the element it read is
 * left as it was. A part outside the int range also makes the conversion throw, so it too ends at
 * zero.
 */
using System;

namespace Syvezo.Xml.Objects
{
    /// <summary>
    /// A control placed by its bounds tag, written as "x,y,width,height".
    /// </summary>
    public class ControlBounds : IControlPosition
    {
        private int x = 0;
        private int y = 0;
        private int width = 0;
        private int height = 0;
        private Element sourceElement;

        public int X
        {
            get { return x; }
        }

        public int Y
        {
            get { return y; }
        }

        public int Width
        {
            get { return width; }
        }

        public int Height
        {
            get { return height; }
        }

        public ControlBounds(Element element)
        {
            this.sourceElement = element;

            string[] parts = element.Value.Split(',');

            // Anything other than four numbers leaves the bounds at zero instead of failing the
            // whole load.
            if (parts.Length == 4)
            {
                try
                {
                    this.x = Convert.ToInt32(parts[0]);
                    this.y = Convert.ToInt32(parts[1]);
                    this.width = Convert.ToInt32(parts[2]);
                    this.height = Convert.ToInt32(parts[3]);
                }
                catch
                {
                    // The reset matters when a later part fails: for "5,6,x,8", x and y already
                    // hold 5 and 6 when the third conversion throws, and without the reset they
                    // would keep those values.
                    this.x = this.y = this.width = this.height = 0;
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
            this.sourceElement = new Element("bounds", this.x + "," + this.y + "," + this.width + "," + this.height);
        }

        #endregion
    }
}
