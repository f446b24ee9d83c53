/*
 * Builds a document pane from a windowclass element. The tab takes the element's name attribute,
 * the drawing surface takes the placement size, and the frame element's value becomes a frame
 * painted on the surface beneath its child controls. Each control read from sheetdata becomes a
 * child control of the surface, and each one is handed the whole control list as well as its own
 * control. The surface sits inside an auto-scrolling panel, so a window class larger than the pane
 * can be scrolled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Syvezo.Windows.Forms;
using Syvezo.Xml;
using Syvezo.Xml.Objects;
using Syvezo.Xml.Objects.Controls;

namespace Syvezo.RuleForge.Windowing
{
    /// <summary>
    /// A document pane showing a windowclass as the game lays it out: its frame, and its controls
    /// in their bounds. It works on a copy of the element, so viewing changes nothing.
    /// </summary>
    public class WindowClassEditor : DockContent
    {
        private Panel panel;
        private Panel surface;
        private FrameComponent frame;

        private System.ComponentModel.IContainer components = null;

        public WindowClassEditor(Element element)
        {
            InitializeComponent();

            Element windowClass = element.Copy();

            Syvezo.Xml.Attribute nameAttribute = windowClass.FindAttribute("name");
            if (nameAttribute != null)
            {
                this.TabText = nameAttribute.Value;
                this.Text = nameAttribute.Value;
            }

            // Without a placement size, the surface keeps its 200 by 200 designer size.
            Element e = windowClass.FindFirstElement("placement", false);
            if (e != null && e.FindFirstElement("size", false) != null)
            {
                Syvezo.Xml.Objects.Size size = new Syvezo.Xml.Objects.Size(e.FindFirstElement("size", false));
                this.surface.Size = new System.Drawing.Size(size.Width, size.Height);
            }

            e = windowClass.FindFirstElement("frame", false);
            if (e != null)
            {
                // The frame rectangle is taken from the surface, so the placement size has to be
                // applied first; otherwise a class sized 300 by 400 would get a 200 by 200 frame.
                this.frame = new FrameComponent(e.Value, new Rectangle(0, 0, this.surface.Width, this.surface.Height));
            }

            e = windowClass.FindFirstElement("sheetdata", false);
            if (e != null)
            {
                SheetData sheetData = new SheetData(e);

                foreach (WindowControl control in sheetData.Controls)
                {
                    this.surface.Controls.Add(new WindowControlComponent(control, sheetData.Controls));
                }
            }
        }

        private void surface_Paint(object sender, PaintEventArgs e)
        {
            if (this.frame != null)
            {
                // Without a frame, the surface paints only its background.
                this.frame.Paint(e.Graphics);
            }
        }

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel = new System.Windows.Forms.Panel();
            this.surface = new System.Windows.Forms.Panel();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.surface);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(484, 364);
            this.panel.TabIndex = 0;
            // 
            // surface
            // 
            this.surface.Location = new System.Drawing.Point(0, 0);
            this.surface.Name = "surface";
            this.surface.Size = new System.Drawing.Size(200, 200);
            this.surface.TabIndex = 0;
            this.surface.Paint += new System.Windows.Forms.PaintEventHandler(this.surface_Paint);
            // 
            // WindowClassEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(484, 364);
            this.Controls.Add(this.panel);
            this.DockableAreas = Syvezo.Windows.Forms.DockAreas.Document;
            this.Name = "WindowClassEditor";
            this.ShowHint = Syvezo.Windows.Forms.DockState.Document;
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
