/*
 * Reads a window class tooltip that holds one of a text, field or control child and records which
 * kind it was along with its value. The constructor checks the children in the order text, field,
 * control and takes the first one found, so a tooltip with both text and field becomes a Text
 * tooltip. Commit writes a new "tooltip" element with one child whose name comes from Type and
 * whose value is Text.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class WindowClassTooltip : IElementContainer
    {
        private WindowClassToolTipType toolTipType;
        private string toolTip;
        private Element sourceElement;

        public WindowClassToolTipType Type
        {
            get { return toolTipType; }
            set { this.toolTipType = value; }
        }

        public string Text
        {
            get { return toolTip; }
            set { this.toolTip = value; }
        }

        public WindowClassTooltip(Element element)
        {
            this.sourceElement = element;

            Element e = sourceElement.FindFirstElement("text", false);

            if (e != null)
            {
                this.toolTip = e.Value.Substring(0);
                this.toolTipType = WindowClassToolTipType.Text;
            }
            else
            {
                e = sourceElement.FindFirstElement("field", false);

                if (e != null)
                {
                    this.toolTip = e.Value.Substring(0);
                    this.toolTipType = WindowClassToolTipType.Field;
                }
                else
                {
                    e = sourceElement.FindFirstElement("control", false);

                    if (e != null)
                    {
                        this.toolTip = e.Value.Substring(0);
                        this.toolTipType = WindowClassToolTipType.Control;
                    }
                    else
                    {
                        // When none of the three children is present, construction fails with
                        // InvalidDataException instead of returning an object with Type unset.
                        throw new System.IO.InvalidDataException("Tooltip element contains no valid child elements.");
                    }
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
            this.sourceElement = new Element("tooltip");

            Element e = new Element();

            // Type and Text can be changed through their setters before Commit; the child name
            // follows Type, so Field gives a field element.
            switch (this.toolTipType)
            {
                case WindowClassToolTipType.Text:
                    e.Name = "text";
                    break;
                case WindowClassToolTipType.Field:
                    e.Name = "field";
                    break;
                case WindowClassToolTipType.Control:
                    e.Name = "control";
                    break;
            }

            e.Value = this.toolTip;
            this.sourceElement.ChildElements.Add(e);
        }

        #endregion
    }
}
