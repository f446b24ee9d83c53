/*
 * Maps a tooltip element's text, anchor, align and position children to a string, two enums and a
 * Position, and writes them back through Commit. Anchor and align text is matched
 * case-insensitively against a fixed word list, and any unmatched word gives None; Commit turns
 * each non-None enum back into its lowercase word and leaves None out. The public setters let a
 * caller change values between parsing and Commit, which builds a new "tooltip" element from the
 * current fields and commits the Position before appending it.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class ControlTooltip : IElementContainer
    {
        public enum AnchorTo
        {
            /// <summary>
            /// None is both the default when no anchor child exists and the result for unrecognised
            /// text; it is never written out.
            /// </summary>
            None = 0,
            Control = 1,
            Desktop = 2,
            Cursor = 3,
        }

        public enum Alignment
        {
            /// <summary>
            /// Values 1 to 9 run row by row from TopLeft to BottomRight; None (0) means no align
            /// child.
            /// </summary>
            None = 0,
            TopLeft = 1,
            Top = 2,
            TopRight = 3,
            Left = 4,
            Center = 5,
            Right = 6,
            BottomLeft = 7,
            Bottom = 8,
            BottomRight = 9,
        }

        private string text;
        private AnchorTo anchor = AnchorTo.None;
        private Alignment align = Alignment.None;
        /// <summary>
        /// Null unless a position child exists; Commit skips it when null.
        /// </summary>
        private Position position;
        private Element sourceElement;

        public string Text
        {
            get { return text; }
            set { this.text = value; }
        }

        public AnchorTo Anchor
        {
            get { return anchor; }
            set { this.anchor = value; }
        }

        public Alignment Align
        {
            get { return align; }
            set { this.align = value; }
        }

        public Position Position
        {
            get { return position; }
            set { this.position = value; }
        }

        public ControlTooltip(Element element)
        {
            this.sourceElement = element;

            Element e = element.FindFirstElement("text", false);

            if (e != null)
            {
                this.text = e.Value.Substring(0);
            }

            e = element.FindFirstElement("anchor", false);

            // Each branch lowercases the text again; "Cursor" matches cursor, while an empty or
            // unknown value such as "mouse" falls to None.
            if (e != null)
            {
                if (e.Value.ToLower() == "control")
                {
                    this.anchor = AnchorTo.Control;
                }
                else if (e.Value.ToLower() == "desktop")
                {
                    this.anchor = AnchorTo.Desktop;
                }
                else if (e.Value.ToLower() == "cursor")
                {
                    this.anchor = AnchorTo.Cursor;
                }
                else
                {
                    this.anchor = AnchorTo.None;
                }
            }

            e = element.FindFirstElement("align", false);

            if (e != null)
            {
                // Example: "TopLeft" lowercases to "topleft" and gives Alignment.TopLeft, which
                // Commit writes back as "topleft"; "middle" matches nothing and gives None, so no
                // align child is written.
                if (e.Value.ToLower() == "topleft")
                {
                    this.align = Alignment.TopLeft;
                }
                else if (e.Value.ToLower() == "top")
                {
                    this.align = Alignment.Top;
                }
                else if (e.Value.ToLower() == "topright")
                {
                    this.align = Alignment.TopRight;
                }
                else if (e.Value.ToLower() == "left")
                {
                    this.align = Alignment.Left;
                }
                else if (e.Value.ToLower() == "center")
                {
                    this.align = Alignment.Center;
                }
                else if (e.Value.ToLower() == "right")
                {
                    this.align = Alignment.Right;
                }
                else if (e.Value.ToLower() == "bottomleft")
                {
                    this.align = Alignment.BottomLeft;
                }
                else if (e.Value.ToLower() == "bottom")
                {
                    this.align = Alignment.Bottom;
                }
                else if (e.Value.ToLower() == "bottomright")
                {
                    this.align = Alignment.BottomRight;
                }
                else
                {
                    this.align = Alignment.None;
                }
            }

            e = element.FindFirstElement("position", false);

            if (e != null)
            {
                // Position parses its own x and y children; a non-numeric value ends up null
                // there.
                this.position = new Position(e);
            }
        }

        #region IElementContainer Members

        public Element SourceElement
        {
            get { return this.sourceElement; }
        }

        public void Commit()
        {
            // A new element is built on each call, so children of the parsed tooltip that are not
            // handled here are not kept.
            this.sourceElement = new Element("tooltip");

            Element e;

            if (!String.IsNullOrEmpty(text))
            {
                e = new Element("text");
                e.Value = this.text;
                this.sourceElement.ChildElements.Add(e);
            }

            // None is left out rather than written, matching the constructor, which treats a
            // missing anchor child as None.
            if (this.anchor != AnchorTo.None)
            {
                e = new Element("anchor");

                switch (this.anchor)
                {
                    case AnchorTo.Control:
                        e.Value = "control";
                        break;
                    case AnchorTo.Cursor:
                        e.Value = "cursor";
                        break;
                    case AnchorTo.Desktop:
                        e.Value = "desktop";
                        break;
                    default:
                        break;
                }

                this.sourceElement.ChildElements.Add(e);
            }

            // The switch below has a case for every Alignment except None, so each value written
            // here reads back as the same enum.
            if (this.align != Alignment.None)
            {
                e = new Element("align");

                switch (this.align)
                {
                    case Alignment.BottomLeft:
                        e.Value = "bottomleft";
                        break;
                    case Alignment.Bottom:
                        e.Value = "bottom";
                        break;
                    case Alignment.BottomRight:
                        e.Value = "bottomright";
                        break;
                    case Alignment.Center:
                        e.Value = "center";
                        break;
                    case Alignment.Left:
                        e.Value = "left";
                        break;
                    case Alignment.Right:
                        e.Value = "right";
                        break;
                    case Alignment.Top:
                        e.Value = "top";
                        break;
                    case Alignment.TopLeft:
                        e.Value = "topleft";
                        break;
                    case Alignment.TopRight:
                        e.Value = "topright";
                        break;
                    default:
                        break;
                }

                this.sourceElement.ChildElements.Add(e);
            }

            if (this.position != null)
            {
                // Position commits first, so the SourceElement appended is its rebuilt position
                // element rather than the one it was parsed from.
                this.position.Commit();
                this.sourceElement.ChildElements.Add(this.position.SourceElement);
            }
        }

        #endregion
    }
}
