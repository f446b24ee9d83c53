/*
 * Edits the Lua script of one customdie element in a CodeBox that colours code from the Lua.xml
 * definition. The constructor names the tab after the element's name attribute and loads the
 * script child with its line endings changed to "\n". Save writes the text back with "\r\n"
 * endings, first creating a script child if there is none. It then fires ElementPropertyChanged
 * with the element, so other panes can refresh.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Syvezo.CodeBox;
using Syvezo.Windows.Forms;
using Syvezo.Xml;

namespace Syvezo.RuleForge.Imaging
{
    /// <summary>
    /// A document pane for editing a custom die's Lua script in a colouring CodeBox.
    /// </summary>
    public class CustomDieEditor : DockContent
    {
        private ToolStrip toolStrip;
        private ToolStripButton saveButton;
        private Syvezo.CodeBox.CodeBox codeBox;
        private Element element;

        private System.ComponentModel.IContainer components = null;

        public CustomDieEditor(Element element)
        {
            InitializeComponent();

            this.element = element;

            Syvezo.Xml.Attribute nameAttribute = element.FindAttribute("name");
            // Without a name attribute, the tab keeps the text the designer gave it.
            if (nameAttribute != null)
            {
                this.TabText = nameAttribute.Value;
                this.Text = nameAttribute.Value;
            }

            // The Lua definition ships beside the program.
            this.codeBox.Parser = new LanguageParser(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lua.xml"));

            Element scriptElement = element.FindFirstElement("script", false);
            if (scriptElement != null)
            {
                // CRLF becomes LF for the editor, so "a\r\nb" loads as "a\nb".
                this.codeBox.Text = scriptElement.Value.Replace("\r\n", "\n");
            }
        }

        /// <summary>Writes the script back into the customdie element.</summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            Element scriptElement = this.element.FindFirstElement("script", false);
            if (scriptElement == null)
            {
                scriptElement = new Element("script");
                this.element.ChildElements.Add(scriptElement);
            }

            // Collapsing first and then expanding gives all CRLF endings without doubling:
            // "a\r\nb\nc" becomes "a\nb\nc", then "a\r\nb\r\nc".
            scriptElement.Value = this.codeBox.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
            EventBroker.FireElementPropertyChanged(this.element);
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
            this.saveButton = new System.Windows.Forms.ToolStripButton();
            this.codeBox = new Syvezo.CodeBox.CodeBox();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveButton});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(484, 25);
            this.toolStrip.TabIndex = 0;
            // 
            // saveButton
            // 
            this.saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.saveButton.Name = "saveButton";
            this.saveButton.Text = "Save";
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // codeBox
            // 
            this.codeBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.codeBox.Location = new System.Drawing.Point(0, 25);
            this.codeBox.Name = "codeBox";
            this.codeBox.Size = new System.Drawing.Size(484, 339);
            this.codeBox.TabIndex = 1;
            // 
            // CustomDieEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 364);
            this.Controls.Add(this.codeBox);
            this.Controls.Add(this.toolStrip);
            this.DockableAreas = Syvezo.Windows.Forms.DockAreas.Document;
            this.Name = "CustomDieEditor";
            this.ShowHint = Syvezo.Windows.Forms.DockState.Document;
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
