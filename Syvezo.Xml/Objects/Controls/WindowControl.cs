/*
 * Base for window controls that reads the position and frame tags shared by all controls and
 * writes them back in a fixed order. Finalise must run after Parse, because it compares each child
 * with the elements Parse kept; run first, it would treat every child as unknown. When writing,
 * Commit adds the known tags, and CommitFinalize then appends the unknown children after them.
 */
using System;
using System.Collections.Generic;

namespace Syvezo.Xml.Objects.Controls
{
    /// <summary>
    /// The parts every window control shares: its position (bounds or anchored) and its frame.
    /// Children that Parse does not read are kept by Finalise and written back last.
    /// </summary>
    public abstract class WindowControl
    {
        private IControlPosition position;
        private StateFrameDefinition frame;
        private List<Element> unknownElements = new List<Element>();

        public IControlPosition Position
        {
            get { return this.position; }
        }

        public StateFrameDefinition Frame
        {
            get { return this.frame; }
        }

        protected WindowControl()
        {
        }

        protected void Parse(Element element)
        {
            Element e = element.FindFirstElement("bounds", false);

            // Bounds takes precedence over anchored: a control that has both is placed by its
            // bounds, and the anchored tag stays among the unknown children.
            if (e != null)
            {
                this.position = new ControlBounds(e);
            }
            else
            {
                e = element.FindFirstElement("anchored", false);

                if (e != null)
                {
                    this.position = new ControlAnchor(e);
                }
            }

            e = element.FindFirstElement("frame", false);

            if (e != null)
            {
                this.frame = new StateFrameDefinition("frame", e);
            }
        }

        protected void Finalise(Element element)
        {
            foreach (Element e in element.ChildElements)
            {
                // Children are matched by reference, so only the exact elements Parse kept are
                // skipped; a second bounds tag, for example, is kept as unknown.
                if ((this.position == null || e != this.position.SourceElement) &&
                    (this.frame == null || e != this.frame.SourceElement))
                {
                    this.unknownElements.Add(e);
                }
            }
        }

        protected void Commit(Element element)
        {
            if (this.position != null)
            {
                // Commit may replace SourceElement, as ControlBounds does, so SourceElement is
                // read only after Commit has run.
                this.position.Commit();
                element.ChildElements.Add(this.position.SourceElement);
            }

            if (this.frame != null)
            {
                this.frame.Commit();
                element.ChildElements.Add(this.frame.SourceElement);
            }
        }

        protected void CommitFinalize(Element element)
        {
            element.ChildElements.AddRange(this.unknownElements);
        }
    }
}
