/*
 * Holds maximum and minimum sizes plus dynamic resize settings read from a sizelimits element. The
 * constructor reads the maximum, minimum and dynamic children, and Commit writes the current state
 * back as a new sizelimits element that SourceElement returns afterwards. Maximum and Minimum are
 * read-only and stay null when their child element is absent, and Commit then leaves them out.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class SizeLimits : IElementContainer
    {
        private Size maximum;
        private Size minimum;
        private bool dynamic;
        private bool hostcontrol;
        private ResizeDirection resize;
        private Element sourceElement;

        #region Public Properties
        public Size Maximum
        {
            get { return maximum; }
        }

        public Size Minimum
        {
            get { return minimum; }
        }	
        
        public bool IsDynamic
        {
	        get { return dynamic;}
	        set { dynamic = value;}
        }

        public bool HostControl
        {
            get { return hostcontrol; }
            set { hostcontrol = value; }
        }

        public ResizeDirection ReSize
        {
	        get { return resize;}
	        set { resize = value;}
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Create a SizeLimits object from an XML element.
        /// </summary>
        public SizeLimits(Element element)
        {
            this.sourceElement = element;

            // Lookups search direct children only and compare names ignoring case.
            Element subElement = sourceElement.FindFirstElement("maximum", false);
            if (subElement != null)
            {
                maximum = new Size(subElement);
            }

            subElement = sourceElement.FindFirstElement("minimum", false);
            if (subElement != null)
            {
                minimum = new Size(subElement);
            }

            // Only the presence of dynamic and hostcontrol matters; their text is not read.
            subElement = sourceElement.FindFirstElement("dynamic", false);
            if (subElement != null)
            {
                dynamic = true;
                Element dynamicSubElement = subElement.FindFirstElement("hostcontrol", false);
                if (dynamicSubElement != null)
                {
                    hostcontrol = true;
                }
                dynamicSubElement = subElement.FindFirstElement("resize", false);
                if (dynamicSubElement != null)
                {
                    // Any other resize text, including "both" or empty, maps to Both, so the
                    // "both" written by Commit reads back as Both.
                    if (dynamicSubElement.Value.ToLower() == "vertical")
                        resize = ResizeDirection.Vertical;
                    else if (dynamicSubElement.Value.ToLower() == "horizontal")
                        resize = ResizeDirection.Horizontal;
                    else
                        resize = ResizeDirection.Both;
                }
                else
                {
                    // A dynamic element with no resize child also means Both; when dynamic is
                    // absent, resize keeps its default value.
                    resize = ResizeDirection.Both;
                }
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
            this.sourceElement = new Element("sizelimits");

            if (maximum != null)
            {
                maximum.Commit();
                // The child is renamed after Commit so it reads back under the name the
                // constructor searches for, whatever name Size.Commit gives it.
                maximum.SourceElement.Name = "maximum";
                sourceElement.ChildElements.Add(maximum.SourceElement);
            }

            if (minimum != null)
            {
                minimum.Commit();
                minimum.SourceElement.Name = "minimum";
                sourceElement.ChildElements.Add(minimum.SourceElement);
            }

            // hostcontrol and resize are written only inside dynamic, so with IsDynamic false they
            // are not saved, matching the reader, which only looks for them there.
            if (this.dynamic)
            {
                Element dynamicElement = new Element("dynamic");
                if (this.hostcontrol)
                {
                    Element hostControlElement = new Element("hostcontrol");
                    dynamicElement.ChildElements.Add(hostControlElement);
                }
                // A resize child is always written under dynamic, holding one of three words.
                Element resizeElement = new Element("resize");
                switch (resize)
                {
                    case ResizeDirection.Vertical:
                        resizeElement.Value = "vertical";
                        break;
                    case ResizeDirection.Horizontal:
                        resizeElement.Value = "horizontal";
                        break;
                    case ResizeDirection.Both:
                        resizeElement.Value = "both";
                        break;
                }
                dynamicElement.ChildElements.Add(resizeElement);

                // Example: IsDynamic true, HostControl false and ReSize Vertical give a dynamic
                // element holding a single resize child with value vertical.
                sourceElement.ChildElements.Add(dynamicElement);
            }
        }
        #endregion
    }
}
