/*
 * A modal dialog that lists each subfolder of Globals.FantasyGroundsPaths.RuleSets with a check
 * box, ticked when Globals.RuleSets already holds that name. On OK it compares every item's check
 * with Globals.RuleSets and asks the owning MainForm to add or remove each name that differs.
 * Cancel closes the dialog with no change. The dialog must be shown with a MainForm as its Owner,
 * because OK casts Owner to that type.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Syvezo.RuleForge
{
    /// <summary>
    /// Lists the rule set folders; the checked ones are listed in the RuleSets menu.
    /// </summary>
    public class RuleSetManager : Form
    {
        private CheckedListBox ruleSetListBox;
        private Button okButton;
        private Button cancelButton;

        private System.ComponentModel.IContainer components = null;

        public RuleSetManager()
        {
            InitializeComponent();
        }

        private void RuleSetManager_Load(object sender, EventArgs e)
        {
            // When the folder is missing, the list stays empty, and OK then changes nothing.
            if (Directory.Exists(Globals.FantasyGroundsPaths.RuleSets))
            {
                foreach (string directory in Directory.GetDirectories(Globals.FantasyGroundsPaths.RuleSets))
                {
                    string ruleSet = Path.GetFileName(directory);
                    this.ruleSetListBox.Items.Add(ruleSet, Globals.RuleSets.Contains(ruleSet));
                }
            }
        }

        /// <summary>Adds each newly checked rule set to the menu and removes each unchecked one.</summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            MainForm mainForm = (MainForm)this.Owner;

            for (int i = 0; i < this.ruleSetListBox.Items.Count; i++)
            {
                string ruleSet = (string)this.ruleSetListBox.Items[i];
                bool listed = Globals.RuleSets.Contains(ruleSet);

                // Only mismatches act: a checked name already listed, or an unchecked name not
                // listed, is left alone.
                if (this.ruleSetListBox.GetItemChecked(i) && !listed)
                {
                    mainForm.AddRuleSet(ruleSet);
                }
                else if (!this.ruleSetListBox.GetItemChecked(i) && listed)
                {
                    mainForm.RemoveRuleSet(ruleSet);
                }
            }

            // Setting DialogResult closes the modal dialog, and ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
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
            this.ruleSetListBox = new System.Windows.Forms.CheckedListBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ruleSetListBox
            // 
            this.ruleSetListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ruleSetListBox.CheckOnClick = true;
            this.ruleSetListBox.Location = new System.Drawing.Point(12, 12);
            this.ruleSetListBox.Name = "ruleSetListBox";
            this.ruleSetListBox.Size = new System.Drawing.Size(260, 199);
            this.ruleSetListBox.TabIndex = 0;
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
            // RuleSetManager
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.ruleSetListBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.Name = "RuleSetManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Manage RuleSets";
            this.Load += new System.EventHandler(this.RuleSetManager_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
