/*
 * Builds a named frame from a bitmap file reference and ten integer rectangles: four corners, four
 * edges, a middle and a decal. The parameterless constructor leaves everything unset for callers
 * to fill through the setters. The second constructor reads an element tree instead: it takes the
 * element's "name" attribute, then looks up one child element per piece, reads its "rect"
 * attribute and splits it on commas into X, Y, Width and Height. A piece whose element or
 * attribute is missing, or whose value does not split into exactly four parts, stays null, so
 * callers must check each rectangle before use.
 */
using System;

namespace Syvezo.Xml.Objects
{
    public class FrameDefinition
    {
        /// <summary>
        /// Both strings stay null unless a setter or the parsing constructor assigns them.
        /// </summary>
        private string name, bitmap;
        /// <summary>
        /// Every rectangle starts null, and the parsing constructor creates one only for a piece
        /// whose rect value has exactly four parts. Because Rectangle is a class, each getter
        /// returns the stored instance, so a caller that changes its fields changes this frame too.
        /// </summary>
        private Rectangle topLeft, top, topRight,
            left, middle, right, bottomLeft,
            bottom, bottomRight, decal;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Bitmap
        {
            get { return bitmap; }
            set { bitmap = value; }
        }

        public Rectangle TopLeft
        {
            get { return topLeft; }
            set { topLeft = value; }
        }

        public Rectangle Top
        {
            get { return top; }
            set { top = value; }
        }

        public Rectangle TopRight
        {
            get { return topRight; }
            set { topRight = value; }
        }

        public Rectangle Left
        {
            get { return left; }
            set { left = value; }
        }

        public Rectangle Middle
        {
            get { return middle; }
            set { middle = value; }
        }

        public Rectangle Right
        {
            get { return right; }
            set { right = value; }
        }

        public Rectangle BottomLeft
        {
            get { return bottomLeft; }
            set { bottomLeft = value; }
        }

        public Rectangle Bottom
        {
            get { return bottom; }
            set { bottom = value; }
        }

        public Rectangle BottomRight
        {
            get { return bottomRight; }
            set { bottomRight = value; }
        }

        public Rectangle Decal
        {
            get { return decal; }
            set { decal = value; }
        }

        /// <summary>
        /// A mutable class with public fields, so instances are shared by reference rather than
        /// copied on assignment. Nothing checks the values: negative or zero sizes are kept as
        /// given.
        /// </summary>
        public class Rectangle
        {
            public Int32 X, Y, Width, Height;
        }

        /// <summary>
        /// Leaves the name, the bitmap and all rectangles null.
        /// </summary>
        public FrameDefinition()
        {
            
        }

        public FrameDefinition(Element frameDef)
        {
            // The name is taken only from the "name" attribute of the element passed in, not from
            // a child element. If it is absent, name stays null.
            Attribute attribute = frameDef.FindAttribute("name");
            if (attribute != null)
                name = attribute.Value.Substring(0);

            // Only the first "bitmap" child is read, and its "file" attribute becomes Bitmap. A
            // missing element or attribute leaves Bitmap null without error.
            Element e = frameDef.FindFirstElement("bitmap", false);
            Attribute a;

            if (e != null)
            {
                a = e.FindAttribute("file");
                if (a != null)
                    bitmap = a.Value.Substring(0);
            }

            // Worked example: rect="0,0,8,8" gives X 0, Y 0, Width 8, Height 8. "0,0,8" has three
            // parts and leaves topLeft null. "0,0,8,8," splits into five parts, the last one
            // empty, so it is also skipped.
            e = frameDef.FindFirstElement("topleft", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    // The attribute variable is reused here after the name lookup; each piece
                    // reassigns it before use. Convert.ToInt32 accepts surrounding whitespace, so
                    // "0, 0, 8, 8" parses. A blank or non-numeric part such as "0,,8,8" still
                    // passes the length check but throws FormatException, and an out-of-range
                    // number throws OverflowException.
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        // If any of the four conversions throws, the exception leaves the
                        // constructor, so the caller never receives a frame holding a half-filled
                        // rectangle.
                        topLeft = new Rectangle();
                        topLeft.X = Convert.ToInt32(parts[0]);
                        topLeft.Y = Convert.ToInt32(parts[1]);
                        topLeft.Width = Convert.ToInt32(parts[2]);
                        topLeft.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Each piece is looked up on its own, so a missing or malformed "top" element affects
            // only Top and leaves the other pieces unchanged.
            e = frameDef.FindFirstElement("top", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        top = new Rectangle();
                        top.X = Convert.ToInt32(parts[0]);
                        top.Y = Convert.ToInt32(parts[1]);
                        top.Width = Convert.ToInt32(parts[2]);
                        top.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Same steps as the other corners; the rect parts are always read in the order X, Y,
            // Width, Height.
            e = frameDef.FindFirstElement("topright", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        topRight = new Rectangle();
                        topRight.X = Convert.ToInt32(parts[0]);
                        topRight.Y = Convert.ToInt32(parts[1]);
                        topRight.Width = Convert.ToInt32(parts[2]);
                        topRight.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Left edge piece; the lookup name is lower-case "left", matching the other piece
            // names.
            e = frameDef.FindFirstElement("left", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        left = new Rectangle();
                        left.X = Convert.ToInt32(parts[0]);
                        left.Y = Convert.ToInt32(parts[1]);
                        left.Width = Convert.ToInt32(parts[2]);
                        left.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Middle piece; like the others, it is null unless its rect attribute has exactly four
            // comma-separated values.
            e = frameDef.FindFirstElement("middle", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        middle = new Rectangle();
                        middle.X = Convert.ToInt32(parts[0]);
                        middle.Y = Convert.ToInt32(parts[1]);
                        middle.Width = Convert.ToInt32(parts[2]);
                        middle.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Right edge piece, parsed with the same four-part rule.
            e = frameDef.FindFirstElement("right", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        right = new Rectangle();
                        right.X = Convert.ToInt32(parts[0]);
                        right.Y = Convert.ToInt32(parts[1]);
                        right.Width = Convert.ToInt32(parts[2]);
                        right.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Bottom-left corner; a rect value with extra or missing commas leaves BottomLeft
            // null.
            e = frameDef.FindFirstElement("bottomleft", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        bottomLeft = new Rectangle();
                        bottomLeft.X = Convert.ToInt32(parts[0]);
                        bottomLeft.Y = Convert.ToInt32(parts[1]);
                        bottomLeft.Width = Convert.ToInt32(parts[2]);
                        bottomLeft.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Bottom edge piece, parsed the same way.
            e = frameDef.FindFirstElement("bottom", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        bottom = new Rectangle();
                        bottom.X = Convert.ToInt32(parts[0]);
                        bottom.Y = Convert.ToInt32(parts[1]);
                        bottom.Width = Convert.ToInt32(parts[2]);
                        bottom.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // Bottom-right corner, the last of the nine border and middle pieces.
            e = frameDef.FindFirstElement("bottomright", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        bottomRight = new Rectangle();
                        bottomRight.X = Convert.ToInt32(parts[0]);
                        bottomRight.Y = Convert.ToInt32(parts[1]);
                        bottomRight.Width = Convert.ToInt32(parts[2]);
                        bottomRight.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

            // The decal uses the same rect format as the frame pieces: four comma-separated
            // integers in X, Y, Width, Height order. It is parsed last, so a conversion error in
            // any earlier piece means this code is never reached.
            e = frameDef.FindFirstElement("decal", false);
            if (e != null)
            {
                attribute = e.FindAttribute("rect");
                if (attribute != null)
                {
                    string[] parts = attribute.Value.Split(',');
                    if (parts.Length == 4)
                    {
                        decal = new Rectangle();
                        decal.X = Convert.ToInt32(parts[0]);
                        decal.Y = Convert.ToInt32(parts[1]);
                        decal.Width = Convert.ToInt32(parts[2]);
                        decal.Height = Convert.ToInt32(parts[3]);
                    }
                }
            }

        }
    }
}
