/*
 * Builds a WinForms control from a WindowControl definition and paints it as a light box with a
 * black outline. The constructor sets position and size from the definition. If a frame is
 * defined, it then creates a FrameComponent covering the whole control, loads that frame's image,
 * and works out an inner frame rectangle inset by an optional offset. OnPaint draws the box first
 * and then lets the frame paint over it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syvezo.RuleForge.Globals;
using Syvezo.Xml.Objects;
using Syvezo.Xml.Objects.Controls;

namespace Syvezo.RuleForge.Windowing
{
    public class WindowControlComponent : Control
    {
        private IContainer components = null;
        private Image frameImage;
        private Rectangle frameRectangle;
        private FrameComponent frame;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        public WindowControlComponent()
        {
            InitializeComponent();
        }

        public WindowControlComponent(
            WindowControl definition,
            List<WindowControl> controls)
        {
            InitializeComponent();

            // Bounds apply only when Position is a ControlBounds; otherwise the control keeps its
            // default size. This must run before the frame block, which sizes everything from
            // Width and Height.
            if (definition.Position is ControlBounds)
            {
                ControlBounds bounds = (ControlBounds)definition.Position;

                this.Left   = bounds.X;
                this.Top    = bounds.Y;
                this.Width  = bounds.Width;
                this.Height = bounds.Height;
            }

            if (definition.Frame != null)
            {
                frame = new FrameComponent(definition.Frame.Name, new Rectangle(0, 0, this.Width, this.Height));
                frameImage = CurrentRuleSet.GetFrameImage(definition.Frame.Name);

                this.frameRectangle = new Rectangle();
                this.frameRectangle.X = 0;
                this.frameRectangle.Y = 0;
                // Subtracting one puts the right and bottom edges on the control's last pixel,
                // matching the outline OnPaint draws.
                this.frameRectangle.Width  = this.Width - 1;
                this.frameRectangle.Height = this.Height - 1;

                if (!string.IsNullOrEmpty(definition.Frame.Offset))
                {
                    // Offset is read as "x,y,w,h". Any other part count is ignored and the default
                    // rectangle stays. A non-numeric part makes Convert.ToInt32 throw.
                    string[] offset = definition.Frame.Offset.Split(new[] { ',' });
                    if (offset.Length == 4)
                    {
                        int x = Convert.ToInt32(offset[0].Trim());
                        int y = Convert.ToInt32(offset[1].Trim());
                        int w = Convert.ToInt32(offset[2].Trim());
                        int h = Convert.ToInt32(offset[3].Trim());

                        frameRectangle.X = x;
                        frameRectangle.Y = y;
                        // w and h are right and bottom insets, for example Width 200 with offset
                        // "5,10,5,10" gives X 5 and Width 200-(5+5)-1 = 189.
                        frameRectangle.Width  = this.Width - (x + w) - 1;
                        frameRectangle.Height = this.Height - (y + h) - 1;
                    }
                }
            }
        }

        protected override void OnPaint(
            PaintEventArgs pe)
        {
            base.OnPaint(pe);

            // DrawRectangle covers width+1 pixels, so Width-1 keeps the outline inside the
            // control. The frame is painted afterwards so it sits on top.
            pe.Graphics.FillRectangle(Brushes.WhiteSmoke, 0, 0, this.Width - 1, this.Height - 1);
            pe.Graphics.DrawRectangle(Pens.Black, 0, 0, this.Width - 1, this.Height - 1);

            if (frame != null)
            {
                frame.Paint(pe.Graphics);
            }
        }
    }
}
