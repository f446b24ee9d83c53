/*
 * Parses a generic control element: the icon and iconcolor children are read here and removed from
 * the element, then the remaining children go to the WindowControl base through Parse and
 * Finalise. Commit mirrors this, building a "genericcontrol" element with the icon children first
 * and then passing it to the base Commit and CommitFinalize.
 */
using System;
using System.Collections.Generic;

namespace Syvezo.Xml.Objects.Controls
{
    public class GenericControl : WindowControl, IElementContainer
    {
        private string icon;
        private string iconColor;
        private Element sourceElement;

        public GenericControl(Element element)
            : base()
        {
            // Control specific tag(s)
            this.sourceElement = element;

            Element e = element.FindFirstElement("icon", false);

            if (e != null)
            {
                this.icon = e.Value.Substring(0);
                // Removing the child changes the caller's element tree, and the base Parse call
                // below receives the element without it.
                element.ChildElements.Remove(e);
            }

            e = element.FindFirstElement("iconcolor", false);

            if (e != null)
            {
                this.iconColor = e.Value.Substring(0);
                element.ChildElements.Remove(e);
            }

            base.Parse(this.sourceElement);
            base.Finalise(this.sourceElement);
        }

        #region IElementContainer Members

        /// <summary>
        /// Declared new, so a call through a WindowControl reference does not reach this member;
        /// IElementContainer calls do, because the class lists that interface itself.
        /// </summary>
        public new Element SourceElement
        {
            get { return this.sourceElement; }
        }

        public new void Commit()
        {
            this.sourceElement = new Element("genericcontrol");

            Element e;

            if (!String.IsNullOrEmpty(this.icon))
            {
                e = new Element("icon");
                e.Value = this.icon;
                this.sourceElement.ChildElements.Add(e);
            }

            if (!String.IsNullOrEmpty(this.iconColor))
            {
                e = new Element("iconcolor");
                e.Value = this.iconColor;
                this.sourceElement.ChildElements.Add(e);
            }

            base.Commit(this.sourceElement);
            base.CommitFinalize(this.sourceElement);
        }

        #endregion
    }
}
