using System;
using Syvezo.Xml.Objects;

namespace Syvezo.Xml.Objects
{
    /// <summary>
    /// Defines size-object that all elements that have widths and heights should use.
    /// </summary>
    public class Size : IElementContainer
    {
        /// <summary>
        /// Source Xml element used to load the object.
        /// </summary>
        Element sourceElement;
        /// <summary>
        /// Width.
        /// </summary>
        public int Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }
        /// <summary>
        /// Height.
        /// </summary>
        public int Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }
        int width = 0;
        int height = 0;

        /// <summary>
        /// Deploys element and loads information.
        /// </summary>
        /// <param name="element">Element passed.</param>
        public Size(Element element)
        {
            // A null element throws on the lookup below.
            sourceElement = element;//Loads element
            Element widthE = element.FindFirstElement("width", false);
            if (widthE != null)
            {
                try
                {
                    // Convert.ToInt32 gives 0 for a null value but throws on non-numeric or
                    // out-of-range text, which the catch turns into 0.
                    width = Convert.ToInt32(widthE.Value);
                }
                catch { width = 0; }
            }
            Element heightE = element.FindFirstElement("height", false);
            if (heightE != null)
            {
                try
                {
                    height = Convert.ToInt32(heightE.Value);
                }
                catch { height = 0; }
            }
        }
        /// <summary>
        /// Returns source element.
        /// </summary>
        public Element SourceElement
        {
            get
            {
                return sourceElement;
            }
        }
        /// <summary>
        /// Rebuilds source element with new data.
        /// </summary>
        public void Commit()
        {
            // Commit swaps in a brand-new "size" element rather than editing the old one, so any
            // other children or attributes of the loaded element are dropped, and references taken
            // earlier from SourceElement keep the old data.
            sourceElement = new Element("size");
            // A zero is left out, and reloading that output yields zero again. Negative values are
            // still written.
            if (width != 0)
            {
                Element widthE = new Element("width", width.ToString());
                sourceElement.ChildElements.Add(widthE);
            }
            if (height != 0)
            {
                Element heightE = new Element("height", height.ToString());
                sourceElement.ChildElements.Add(heightE);
            }
        }
    }
}
