/*
 * Wraps a FrameGuideControl in a document pane with a toolbar for choosing, drawing, deleting,
 * undoing and saving the areas of one frame. The constructor lets the control parse the element,
 * names the tab after the frame, and fills the area list with every RectangleAreas value except
 * None. Each toolbar action calls the control and then UpdateSelection, which copies the control's
 * state back into the rectangle label, the area list and the Undo button. The control's change
 * events call UpdateSelection too, so the toolbar follows edits made with the mouse. Saving is
 * left to the control; this pane itself fires no EventBroker event.
 */
using System;
using System.Windows.Forms;
using Syvezo.Windows.Forms;
using Syvezo.Xml;

namespace Syvezo.RuleForge.Imaging
{
    /// <summary>
    /// A document pane for editing the areas of one framedef on its bitmap with a
    /// FrameGuideControl.
    /// </summary>
    public class FrameEditor : DockContent
    {
        private ToolStrip toolStrip;
        private ToolStripComboBox areaComboBox;
        private ToolStripButton newFrameButton;
        private ToolStripButton deleteButton;
        private ToolStripButton undoButton;
        private ToolStripButton saveButton;
        private ToolStripLabel rectangleLabel;
        private Panel panel;
        private FrameGuideControl frameGuideControl;

        private System.ComponentModel.IContainer components = null;

        public FrameEditor(Element element)
        {
            InitializeComponent();

            this.frameGuideControl.ParseElement(element);
            this.TabText = this.frameGuideControl.FrameName;
            this.Text = this.frameGuideControl.FrameName;

            // None is left out of the list, so the user can only choose a real area.
            foreach (RectangleAreas area in Enum.GetValues(typeof(RectangleAreas)))
            {
                if (area != RectangleAreas.None)
                {
                    this.areaComboBox.Items.Add(area);
                }
            }
        }

        /// <summary>Shows the selected area's x,y,w,h and whether there is a step to undo.</summary>
        private void UpdateSelection()
        {
            FrameGuideControl.Rectangle rectangle = this.frameGuideControl.SelectedRectangle;

            if (rectangle != null)
            {
                // For example, an area at 4,8 that is 10 wide and 20 high shows as "4,8,10,20".
                this.rectangleLabel.Text = rectangle.X + "," + rectangle.Y + "," + rectangle.Width + "," + rectangle.Height;
            }
            else
            {
                // An empty label means the selected area has no rectangle yet.
                this.rectangleLabel.Text = "";
            }

            // When no area is selected, the list keeps showing its last item, because None is not
            // among its items.
            if (this.frameGuideControl.SelectedArea != RectangleAreas.None)
            {
                // Setting SelectedItem raises SelectedIndexChanged; the guard in that handler sees
                // the areas already match, so no second selection follows.
                this.areaComboBox.SelectedItem = this.frameGuideControl.SelectedArea;
            }
            this.undoButton.Enabled = this.frameGuideControl.UndoEnabled;
        }

        private void frameGuideControl_Changed(object sender, EventArgs e)
        {
            this.UpdateSelection();
        }

        private void areaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler acts only when the chosen area differs from the control's, which stops
            // the loop started by UpdateSelection setting the list.
            if (this.areaComboBox.SelectedItem != null &&
                (RectangleAreas)this.areaComboBox.SelectedItem != this.frameGuideControl.SelectedArea)
            {
                this.frameGuideControl.SelectArea((RectangleAreas)this.areaComboBox.SelectedItem);
                this.UpdateSelection();
            }
        }

        private void newFrameButton_Click(object sender, EventArgs e)
        {
            // The next drag on the image becomes the selected area.
            this.frameGuideControl.DragNew = true;
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            // The toolbar is refreshed right after the call, so the label and the Undo button
            // match the control's new state.
            this.frameGuideControl.DeleteSelectedArea();
            this.UpdateSelection();
        }

        private void undoButton_Click(object sender, EventArgs e)
        {
            this.frameGuideControl.Undo();
            this.UpdateSelection();
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Writing the areas back is left to FrameGuideControl.Save.
            this.frameGuideControl.Save();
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
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.areaComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.newFrameButton = new System.Windows.Forms.ToolStripButton();
            this.deleteButton = new System.Windows.Forms.ToolStripButton();
            this.undoButton = new System.Windows.Forms.ToolStripButton();
            this.saveButton = new System.Windows.Forms.ToolStripButton();
            this.rectangleLabel = new System.Windows.Forms.ToolStripLabel();
            this.panel = new System.Windows.Forms.Panel();
            this.frameGuideControl = new Syvezo.RuleForge.Imaging.FrameGuideControl();
            this.toolStrip.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.areaComboBox,
            this.newFrameButton,
            this.deleteButton,
            this.undoButton,
            this.saveButton,
            this.rectangleLabel});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(484, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // areaComboBox
            // 
            this.areaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.areaComboBox.Name = "areaComboBox";
            this.areaComboBox.Size = new System.Drawing.Size(121, 25);
            this.areaComboBox.SelectedIndexChanged += new System.EventHandler(this.areaComboBox_SelectedIndexChanged);
            // 
            // newFrameButton
            // 
            this.newFrameButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.newFrameButton.Name = "newFrameButton";
            this.newFrameButton.Text = "New frame";
            this.newFrameButton.Click += new System.EventHandler(this.newFrameButton_Click);
            // 
            // deleteButton
            // 
            this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Text = "Delete area";
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // undoButton
            // 
            this.undoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.undoButton.Enabled = false;
            this.undoButton.Name = "undoButton";
            this.undoButton.Text = "Undo";
            this.undoButton.Click += new System.EventHandler(this.undoButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.saveButton.Name = "saveButton";
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // rectangleLabel
            // 
            this.rectangleLabel.Name = "rectangleLabel";
            // 
            // panel
            // 
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.frameGuideControl);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 25);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(484, 339);
            this.panel.TabIndex = 1;
            // 
            // frameGuideControl
            // 
            this.frameGuideControl.Location = new System.Drawing.Point(0, 0);
            this.frameGuideControl.Name = "frameGuideControl";
            this.frameGuideControl.TabIndex = 0;
            this.frameGuideControl.SelectedAreaChanged += new System.EventHandler(this.frameGuideControl_Changed);
            this.frameGuideControl.SelectedAreaModified += new System.EventHandler(this.frameGuideControl_Changed);
            this.frameGuideControl.NewFrameComplete += new System.EventHandler(this.frameGuideControl_Changed);
            // 
            // FrameEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 364);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.toolStrip);
            this.DockableAreas = Syvezo.Windows.Forms.DockAreas.Document;
            this.Name = "FrameEditor";
            this.ShowHint = Syvezo.Windows.Forms.DockState.Document;
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
