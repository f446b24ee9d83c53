/*
 * Lets the user choose which module files are in use. On load it lists every .mod file in the
 * game's Modules folder and checks those already in Globals.Modules, matched by file name. On OK
 * it compares each item's check state with that list: a newly checked module goes to
 * MainForm.AddModule, and an unchecked one that is listed is removed from the main form and from
 * the list. Items whose state is unchanged are skipped, so after a failed read a second OK retries
 * only the modules that failed. The dialog must be owned by the MainForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Syvezo.RuleForge
{
    /// <summary>
    /// Lists the module files; the checked ones are unpacked and listed in the Modules menu.
    /// </summary>
    public class ModuleManager : Form
    {
        private CheckedListBox moduleListBox;
        private Label messageLabel;
        private Button okButton;
        private Button cancelButton;

        private System.ComponentModel.IContainer components = null;

        public ModuleManager()
        {
            InitializeComponent();
        }

        /// <summary>The listed module of this file name, or null.</summary>
        private static Globals.ModuleInformation FindModule(string fileName)
        {
            // This is a linear search that returns the first module whose file name matches
            // exactly, letter case included.
            for (int i = 0; i < Globals.Modules.Count; i++)
            {
                if (Globals.Modules.GetModule(i).Filename == fileName)
                {
                    return Globals.Modules.GetModule(i);
                }
            }
            return null;
        }

        private void ModuleManager_Load(object sender, EventArgs e)
        {
            // If the folder is missing, the list stays empty and no error is shown.
            if (Directory.Exists(Globals.FantasyGroundsPaths.Modules))
            {
                foreach (string file in Directory.GetFiles(Globals.FantasyGroundsPaths.Modules, "*.mod"))
                {
                    string fileName = Path.GetFileName(file);
                    // Only the file name is kept, so it can be compared with
                    // ModuleInformation.Filename.
                    this.moduleListBox.Items.Add(fileName, FindModule(fileName) != null);
                }
            }
        }

        /// <summary>
        /// Adds each newly checked module and removes each unchecked one. A module that cannot be
        /// read is named here and the dialog stays open; the Output pane says why.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // The cast needs the dialog to be shown with the MainForm as its owner; any other
            // owner makes the cast throw, and with no owner the calls below fail.
            MainForm mainForm = (MainForm)this.Owner;
            List<string> failed = new List<string>();

            for (int i = 0; i < this.moduleListBox.Items.Count; i++)
            {
                string fileName = (string)this.moduleListBox.Items[i];
                Globals.ModuleInformation module = FindModule(fileName);

                if (this.moduleListBox.GetItemChecked(i) && module == null)
                {
                    if (!mainForm.AddModule(fileName))
                    {
                        failed.Add(fileName);
                    }
                }
                else if (!this.moduleListBox.GetItemChecked(i) && module != null)
                {
                    // The main form drops the module first, and only then is it taken from the
                    // menu list; adding a module to that list is left to AddModule.
                    mainForm.RemoveModule(module);
                    Globals.Modules.RemoveModule(module);
                }
            }

            if (failed.Count > 0)
            {
                // For example, two failures show "Cannot read a.mod, b.mod: see the Output
                // window." and the dialog stays open.
                this.messageLabel.Text = "Cannot read " + string.Join(", ", failed.ToArray()) + ": see the Output window.";
            }
            else
            {
                // Setting DialogResult closes the modal dialog and returns OK to the caller of
                // ShowDialog.
                this.DialogResult = DialogResult.OK;
            }
        }

        #region Windows Form Designer generated code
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
            this.moduleListBox = new System.Windows.Forms.CheckedListBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // moduleListBox
            // 
            this.moduleListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.moduleListBox.CheckOnClick = true;
            this.moduleListBox.Location = new System.Drawing.Point(12, 12);
            this.moduleListBox.Name = "moduleListBox";
            this.moduleListBox.Size = new System.Drawing.Size(260, 169);
            this.moduleListBox.TabIndex = 0;
            // 
            // messageLabel
            // 
            this.messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.messageLabel.ForeColor = System.Drawing.Color.Red;
            this.messageLabel.Location = new System.Drawing.Point(12, 187);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(260, 32);
            this.messageLabel.TabIndex = 3;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(116, 227);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(197, 227);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            // 
            // ModuleManager
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.moduleListBox);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "ModuleManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage Modules";
            this.Load += new System.EventHandler(this.ModuleManager_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
