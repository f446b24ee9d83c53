/*
 * Holds optional frame settings for three control states, hover, drophighlight and drophover, read
 * from child elements and written back by Commit. ControlStateFrame creates one
 * StateFrameDefinition per state child present and passes it the state name, which that definition
 * later uses as its element name. On Commit the outer class builds a new "stateframe" element and
 * commits each present definition before appending its SourceElement, so the output lists the
 * states in the fixed order hover, drophighlight, drophover.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class StateFrameDefinition : IElementContainer
    {
        private string state;
        private string name;
        private string offset;
        private bool noBaseFrame = false;
        private Element sourceElement;

        public string Name
        {
            get { return this.name; }
        }

        public string Offset
        {
            get { return this.offset; }
        }

        /// <summary>
        /// state is kept only to name the element Commit builds; name, offset and the nobaseframe
        /// flag come from the element's children.
        /// </summary>
        public StateFrameDefinition(string state, Element element)
        {
            this.state = state;
            this.sourceElement = element;

            Element e = element.FindFirstElement("name", false);

            if (e != null)
            {
                this.name = e.Value.Substring(0);
            }

            e = element.FindFirstElement("offset", false);

            if (e != null)
            {
                this.offset = e.Value.Substring(0);
            }

            // Only the presence of nobaseframe matters; its text is ignored, and Commit writes it
            // back as an element with no value.
            e = element.FindFirstElement("nobaseframe", false);

            if (e != null)
            {
                this.noBaseFrame = true;
            }
        }

        #region IElementContainer Members

        public Element SourceElement
        {
            get { return this.sourceElement; }
        }

        public void Commit()
        {
            // Rebuilt under the state name given to the constructor, so a definition read from a
            // hover child is written back as a hover element.
            this.sourceElement = new Element(this.state);

            Element e;

            if (!String.IsNullOrEmpty(this.name))
            {
                e = new Element("name");
                e.Value = this.name;
                this.sourceElement.ChildElements.Add(e);
            }

            if (!String.IsNullOrEmpty(this.offset))
            {
                e = new Element("offset");
                e.Value = this.offset;
                this.sourceElement.ChildElements.Add(e);
            }

            if (this.noBaseFrame)
            {
                e = new Element("nobaseframe");
                this.sourceElement.ChildElements.Add(e);
            }
        }

        #endregion
    }
    
    public class ControlStateFrame : IElementContainer
    {
        /// <summary>
        /// Each stays null when its child is absent, and Commit then writes nothing for that state.
        /// </summary>
        private StateFrameDefinition hover;
        private StateFrameDefinition dropHighlight;
        private StateFrameDefinition dropHover;
        private Element sourceElement;

        public ControlStateFrame(Element element)
        {
            this.sourceElement = element;

            Element e = element.FindFirstElement("hover", false);
            
            if (e != null)
            {
                this.hover = new StateFrameDefinition("hover", e);
            }

            e = element.FindFirstElement("drophighlight", false);

            if (e != null)
            {
                this.dropHighlight = new StateFrameDefinition("drophighlight", e);
            }

            e = element.FindFirstElement("drophover", false);

            if (e != null)
            {
                this.dropHover = new StateFrameDefinition("drophover", e);
            }
        }

        #region IElementContainer Members

        public Element SourceElement
        {
            get { return this.sourceElement; }
        }

        public void Commit()
        {
            this.sourceElement = new Element("stateframe");

            if (this.hover != null)
            {
                this.hover.Commit();
                this.sourceElement.ChildElements.Add(this.hover.SourceElement);
            }

            if (this.dropHighlight != null)
            {
                this.dropHighlight.Commit();
                this.sourceElement.ChildElements.Add(this.dropHighlight.SourceElement);
            }

            if (this.dropHover != null)
            {
                this.dropHover.Commit();
                this.sourceElement.ChildElements.Add(this.dropHover.SourceElement);
            }
        }

        #endregion
    }
}
