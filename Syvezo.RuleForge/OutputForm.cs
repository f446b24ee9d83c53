/*
 * Appends every debug message the EventBroker raises to a read-only, unwrapped text box in a pane
 * docked at the bottom. The handler is subscribed only after InitializeComponent, because it
 * writes to the text box that InitializeComponent creates.
 */
using System;
using System.Windows.Forms;
using Syvezo.Windows.Forms;

namespace Syvezo.RuleForge
{
    /// <summary>
    /// A dockable pane that shows each debug message sent through the EventBroker.
    /// </summary>
    public class OutputForm : DockContent
    {
        private TextBox textBox;

        private System.ComponentModel.IContainer components = null;

        public OutputForm()
        {
            InitializeComponent();

            EventBroker.DebugMessage += new EventBroker.MessageEventHandler(EventBroker_DebugMessage);
        }

        private void EventBroker_DebugMessage(EventBroker.MessageEventArgs messageEventArgs)
        {
            // Bare \n breaks are turned into Environment.NewLine so the multiline box breaks
            // there, and one more break ends each message; "a\nb" shows as two lines, and the next
            // message starts on a third.
            this.textBox.AppendText(messageEventArgs.Message.Replace("\n", Environment.NewLine) + Environment.NewLine);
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
            this.textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBox
            // 
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Multiline = true;
            this.textBox.Name = "textBox";
            this.textBox.ReadOnly = true;
            this.textBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox.Size = new System.Drawing.Size(484, 164);
            this.textBox.TabIndex = 0;
            this.textBox.WordWrap = false;
            // 
            // OutputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 164);
            this.Controls.Add(this.textBox);
            this.DockableAreas = Syvezo.Windows.Forms.DockAreas.Float | Syvezo.Windows.Forms.DockAreas.DockBottom;
            this.HideOnClose = true;
            this.Name = "OutputForm";
            this.ShowHint = Syvezo.Windows.Forms.DockState.DockBottom;
            this.TabText = "Output";
            this.Text = "Output";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
