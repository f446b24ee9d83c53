/*
 * Cuts a named frame's pieces out of one rule-set image into separate bitmaps and paints them as a
 * nine-slice border over a fixed rectangle. The constructor looks the frame up in CurrentRuleSet,
 * reads each piece's source rectangle from a FrameDefinition, and copies that region into its own
 * bitmap field. Paint reads those fields and the stored area: corners keep their size, edges and
 * the middle stretch across the gaps between corners, and an optional decal is scaled over the
 * whole area. Both methods rely on the same area, so the top slice fits only the width given at
 * construction.
 */
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Syvezo.Xml.Objects;
using Syvezo.RuleForge.Globals;

namespace Syvezo.RuleForge.Windowing
{
    /// <summary>
    /// Holds one bitmap per grid cell; a null field means the definition has no such piece, or, for
    /// the top edge, that one of the top corners is missing.
    /// </summary>
    public class FrameComponent
    {
        #region Members
        /// <summary>
        /// Corners are painted at their own pixel size, and their widths and heights decide where
        /// the edges and middle begin.
        /// </summary>
        private Image topLeft;
        private Image top;
        private Image topRight;

        private Image left;
        private Image middle;
        private Image right;

        private Image bottomLeft;
        private Image bottom;
        private Image bottomRight;

        private Image decal;

        private Rectangle area;

        /// <summary>
        /// The source of every slice rectangle; Paint never reads it and uses only the bitmaps and
        /// area.
        /// </summary>
        private FrameDefinition frameDef;
        #endregion

        /// <summary>
        /// If frameName is not a key of CurrentRuleSet.Frames, nothing is built and every slice
        /// stays null.
        /// </summary>
        public FrameComponent(string frameName, Rectangle area)
        {
            // The surface the frame is laid out on. It also clamps the top edge's width below.
            this.area = area;

            //Pull the frame from the CurrentRuleSet using the indicated frameName
            if(CurrentRuleSet.Frames.ContainsKey(frameName))
            {
                // Loaded once for all parts; each block below copies its own region out of it.
                Image frameImage = CurrentRuleSet.GetFrameImage(frameName);
                // Each non-null property of the definition gives a source rectangle inside
                // frameImage.
                frameDef = new FrameDefinition(CurrentRuleSet.Frames[frameName]);

                //Pull the image code here for each of the parts
                // A part the frame lacks stays null, and Paint skips it.
                Graphics g;
                if (frameDef.TopLeft != null)
                {
                    // The destination is the whole new bitmap at the source size, so the copy is
                    // one-to-one in pixels; the later parts repeat this pattern.
                    topLeft = new Bitmap(frameDef.TopLeft.Width, frameDef.TopLeft.Height);
                    g = Graphics.FromImage(topLeft);
                    g.DrawImage(frameImage, new Rectangle(0, 0, topLeft.Width, topLeft.Height),
                        new Rectangle(frameDef.TopLeft.X, frameDef.TopLeft.Y, 
                            frameDef.TopLeft.Width, frameDef.TopLeft.Height), GraphicsUnit.Pixel);
                }

                if (frameDef.TopRight != null)
                {
                    topRight = new Bitmap(frameDef.TopRight.Width, frameDef.TopRight.Height);
                    g = Graphics.FromImage(topRight);
                    g.DrawImage(frameImage, new Rectangle(0, 0, topRight.Width, topRight.Height),
                        new Rectangle(frameDef.TopRight.X, frameDef.TopRight.Y,
                            frameDef.TopRight.Width, frameDef.TopRight.Height), GraphicsUnit.Pixel);
                }

                //Check for potential width issues; a surface narrower than both corners keeps one
                //pixel of the top edge.
                if (frameDef.Top != null && topLeft != null && topRight != null)
                {
                    // Example: an area 200 wide with 16-pixel corners leaves 168, so a 32-wide top
                    // slice is copied whole; at width 30 the gap is -2, the bitmap gets width 1
                    // and the whole source slice is squeezed into that one column.
                    if (frameDef.Top.Width > area.Width - topLeft.Width - topRight.Width)
                    { top = new Bitmap(System.Math.Max(1, area.Width - topLeft.Width - topRight.Width), frameDef.Top.Height); }
                    else
                    { top = new Bitmap(frameDef.Top.Width, frameDef.Top.Height); }
                    g = Graphics.FromImage(top);
                    g.DrawImage(frameImage, new Rectangle(0, 0, top.Width, top.Height),
                        new Rectangle(frameDef.Top.X, frameDef.Top.Y,
                            frameDef.Top.Width, frameDef.Top.Height), GraphicsUnit.Pixel);
                }

                if (frameDef.Left != null)
                {
                    left = new Bitmap(frameDef.Left.Width, frameDef.Left.Height);
                    g = Graphics.FromImage(left);
                    g.DrawImage(frameImage, new Rectangle(0, 0, left.Width, left.Height),
                        new Rectangle(frameDef.Left.X, frameDef.Left.Y, 
                            frameDef.Left.Width, frameDef.Left.Height), GraphicsUnit.Pixel);
                }

                if (frameDef.Middle != null)
                {
                    middle = new Bitmap(frameDef.Middle.Width, frameDef.Middle.Height);
                    g = Graphics.FromImage(middle);
                    g.DrawImage(frameImage, new Rectangle(0, 0, middle.Width, middle.Height),
                        new Rectangle(frameDef.Middle.X, frameDef.Middle.Y,
                            frameDef.Middle.Width, frameDef.Middle.Height), GraphicsUnit.Pixel);
                }

                if (frameDef.Right != null)
                {
                    right = new Bitmap(frameDef.Right.Width, frameDef.Right.Height);
                    g = Graphics.FromImage(right);
                    g.DrawImage(frameImage, new Rectangle(0, 0, right.Width, right.Height),
                        new Rectangle(frameDef.Right.X, frameDef.Right.Y,
                            frameDef.Right.Width, frameDef.Right.Height), GraphicsUnit.Pixel);
                }

                if (frameDef.BottomLeft != null)
                {
                    bottomLeft = new Bitmap(frameDef.BottomLeft.Width, frameDef.BottomLeft.Height);
                    g = Graphics.FromImage(bottomLeft);
                    g.DrawImage(frameImage, new Rectangle(0, 0, bottomLeft.Width, bottomLeft.Height),
                        new Rectangle(frameDef.BottomLeft.X, frameDef.BottomLeft.Y,
                            frameDef.BottomLeft.Width, frameDef.BottomLeft.Height), GraphicsUnit.Pixel);
                }

                if (frameDef.Bottom != null)
                {
                    bottom = new Bitmap(frameDef.Bottom.Width, frameDef.Bottom.Height);
                    g = Graphics.FromImage(bottom);
                    g.DrawImage(frameImage, new Rectangle(0, 0, bottom.Width, bottom.Height),
                        new Rectangle(frameDef.Bottom.X, frameDef.Bottom.Y,
                            frameDef.Bottom.Width, frameDef.Bottom.Height), GraphicsUnit.Pixel);
                }

                if (frameDef.BottomRight != null)
                {
                    bottomRight = new Bitmap(frameDef.BottomRight.Width, frameDef.BottomRight.Height);
                    g = Graphics.FromImage(bottomRight);
                    g.DrawImage(frameImage, new Rectangle(0, 0, bottomRight.Width, bottomRight.Height),
                        new Rectangle(frameDef.BottomRight.X, frameDef.BottomRight.Y,
                            frameDef.BottomRight.Width, frameDef.BottomRight.Height), GraphicsUnit.Pixel);
                }

                // Copied at its source size here; Paint stretches it to the area.
                if(frameDef.Decal != null)
                {
                    decal = new Bitmap(frameDef.Decal.Width, frameDef.Decal.Height);
                    g = Graphics.FromImage(decal);
                    g.DrawImage(frameImage, new Rectangle(0, 0, decal.Width, decal.Height),
                        new Rectangle(frameDef.Decal.X, frameDef.Decal.Y, 
                            frameDef.Decal.Width, frameDef.Decal.Height), GraphicsUnit.Pixel);
                }

                // The slices are copies, so the file's image is released.
                frameImage.Dispose();
            }
        }

        /// <summary>
        /// Every piece except the decal is placed from the graphics origin, not from area's X and
        /// Y.
        /// </summary>
        public void Paint(Graphics graphics)
        {
            // The layout follows the constructor's area, not the clip bounds, so a partial repaint
            // draws the frame at its full size.
            //Nothing to draw when the frame was not found in the rule set
            if (topLeft == null || topRight == null || bottomLeft == null)
            { return; }

            //Setup the bounds
            int topWidth = area.Width - topLeft.Width - topRight.Width;
            // Example: a 200 by 100 area with 16 by 16 corners gives topWidth 168, topRightX 184,
            // midHeight 68 and midRightY 84.
            int topRightX = area.Width - topRight.Width;
            // Both values come from the left corners' heights and are reused for the right column
            // and the bottom-right corner.
            int midHeight = area.Height - topLeft.Height - bottomLeft.Height;
            int midRightY = area.Height - bottomLeft.Height;

            //Draw the components
            if (topLeft != null) { graphics.DrawImageUnscaled(topLeft, 0, 0); }
            // The edge and middle slices are stretched to the gap between the corners. The edges
            // are drawn whole into their rectangle: under Mono a source rectangle stops a stretch
            // in one direction only.
            if (top != null) { graphics.DrawImage(top, new Rectangle(topLeft.Width, 0, topWidth, top.Height)); }
            // This corner and the bottom corners pass a source rectangle equal to their own size,
            // so they are drawn unscaled.
            if (topRight != null) { graphics.DrawImage(topRight, new Rectangle(topRightX, 0, topRight.Width, topRight.Height), new Rectangle(0, 0, topRight.Width, topRight.Height), GraphicsUnit.Pixel); }

            // The left column keeps its slice width and stretches only vertically over midHeight.
            if (left != null) { graphics.DrawImage(left, new Rectangle(0, topLeft.Height, left.Width, midHeight)); }
            // Stretched both ways to fill the inner rectangle of topWidth by midHeight.
            if (middle != null) { graphics.DrawImage(middle, new Rectangle(topLeft.Width, topLeft.Height, topWidth, midHeight), new Rectangle(0, 0, middle.Width, middle.Height), GraphicsUnit.Pixel); }
            if (right != null) { graphics.DrawImage(right, new Rectangle(topRightX, topRight.Height, right.Width, midHeight)); }

            if (bottomLeft != null) { graphics.DrawImage(bottomLeft, new Rectangle(0, midRightY, bottomLeft.Width, bottomLeft.Height), new Rectangle(0, 0, bottomLeft.Width, bottomLeft.Height), GraphicsUnit.Pixel); }
            // Starts after bottomLeft's width but spans topWidth, which is taken from the top
            // corners.
            if (bottom != null) { graphics.DrawImage(bottom, new Rectangle(bottomLeft.Width, midRightY, topWidth, bottom.Height)); }
            if (bottomRight != null) { graphics.DrawImage(bottomRight, new Rectangle(topRightX, midRightY, bottomRight.Width, bottomRight.Height), new Rectangle(0, 0, bottomRight.Width, bottomRight.Height), GraphicsUnit.Pixel); }

            // Drawn last so it covers every other part, and scaled to the full area including its
            // X and Y.
            if (decal != null)
            { graphics.DrawImage(decal, area); }
        }
    }
}
