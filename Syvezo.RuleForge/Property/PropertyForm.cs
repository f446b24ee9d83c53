/*
 * Docks a PropertyGrid on the right that edits whatever object is assigned to Wrapper, and the
 * grid reads and writes that object directly. Each value the user changes in the grid marks the
 * wrapper as changed and raises an EventBroker event with this form as sender, so other parts can
 * react to the edit.
 */
using System;
using System.Windows.Forms;
using Syvezo.Windows.Forms;
using Syvezo.RuleForge.Interfaces;

namespace Syvezo.RuleForge.Property
{
    /// <summary>
    /// A dockable pane that shows a property wrapper in a property grid. An edit marks the wrapper
    /// as changed and is announced through the EventBroker.
    /// </summary>
    public class PropertyForm<T> : DockContent
    {
        private PropertyGrid propertyGrid;
        private IPropertyWrapper<T> wrapper;

        private System.ComponentModel.IContainer components = null;

        public PropertyForm()
        {
            InitializeComponent();
        }

        /// <summary>The wrapper shown; null clears the grid.</summary>
        public IPropertyWrapper<T> Wrapper
        {
            get { return this.wrapper; }
            set
            {
                this.wrapper = value;
                this.propertyGrid.SelectedObject = value;
            }
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            if (this.wrapper != null)
            {
                // HasChanged is set before the event fires, so handlers of the event already see
                // the wrapper as changed.
                this.wrapper.HasChanged = true;
                EventBroker.FireElementPropertyChanged(this);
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
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(284, 264);
            this.propertyGrid.TabIndex = 0;
            this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // PropertyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.propertyGrid);
            this.DockableAreas = Syvezo.Windows.Forms.DockAreas.Float | Syvezo.Windows.Forms.DockAreas.DockLeft | Syvezo.Windows.Forms.DockAreas.DockRight;
            this.HideOnClose = true;
            this.Name = "PropertyForm";
            this.ShowHint = Syvezo.Windows.Forms.DockState.DockRight;
            this.TabText = "Properties";
            this.Text = "Properties";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
