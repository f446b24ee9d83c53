using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Syvezo.Windows.Forms;

namespace Syvezo.RuleForge
{
    /// <summary>
    /// A document pane that shows one picture of the rule set, such as an icon or a frame bitmap.
    /// </summary>
    public class ImageViewer : DockContent
    {
        private Panel panel;
        private PictureBox pictureBox;

        private System.ComponentModel.IContainer components = null;

        public ImageViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the picture at the path. An unreadable file clears the picture and says why in
        /// the Output pane.
        /// </summary>
        public void SetPicture(string path)
        {
            try
            {
                // Read through a stream, so the file is not held open and a path joined with
                // backslashes can be read.
                this.pictureBox.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch (Exception ex)
            {
                this.pictureBox.Image = null;
                FileBroker.Debug.WriteLine("Cannot show {0}:\n{1}", path, ex.Message);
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
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(284, 264);
            this.panel.TabIndex = 0;
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            // 
            // ImageViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.panel);
            this.Name = "ImageViewer";
            this.TabText = "Image Viewer";
            this.Text = "Image Viewer";
            this.panel.ResumeLayout(false);
            this.panel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
