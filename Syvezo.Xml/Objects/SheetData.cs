/*
 * Builds a list of controls from a sheet element's direct children, creating a GenericControl for
 * each child named genericcontrol in any letter case and skipping every other child.
 */
using System;
using System.Collections.Generic;
using Syvezo.Xml.Objects.Controls;

namespace Syvezo.Xml.Objects
{
    public class SheetData : IElementContainer
    {
        private Element sourceElement;
        /// <summary>
        /// Returned by reference from Controls, so callers can add or remove entries directly.
        /// </summary>
        private List<WindowControl> controls = new List<WindowControl>();

        public List<WindowControl> Controls
        {
            get { return this.controls; }
        }

        public SheetData(Element element)
        {
            this.sourceElement = element;

            foreach (Element e in this.sourceElement.ChildElements)
            {
                WindowControl wc = null;

                if (e.Name.ToLower() == "genericcontrol")
                {
                    wc = new GenericControl(e);
                }

                if (wc != null)
                {
                    this.controls.Add(wc);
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
            // Replaces SourceElement with a new, empty sheetdata element.
            this.sourceElement = new Element("sheetdata");
        }

        #endregion
    }
}
