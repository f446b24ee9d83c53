// Stand-in for the docking library's DockContent: not the library itself. A pane is a form shown
// without its border inside a tab of a DockPanel.
using System.Windows.Forms;

namespace Syvezo.Windows.Forms
{
    public class DockContent : Form, IDockContent
    {
        private DockPanel dockPanel;
        private bool hideOnClose;
        private DockAreas dockableAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight |
                                          DockAreas.DockBottom | DockAreas.Document;
        private DockState showHint = DockState.Unknown;
        private string tabText;

        /// <summary>The state the pane was last shown in, kept while it is hidden.</summary>
        internal DockState LastState = DockState.Unknown;

        /// <summary>The tab that holds the pane while it is shown.</summary>
        internal TabPage Page;

        public bool HideOnClose
        {
            get { return this.hideOnClose; }
            set { this.hideOnClose = value; }
        }

        public DockAreas DockableAreas
        {
            get { return this.dockableAreas; }
            set { this.dockableAreas = value; }
        }

        public DockState ShowHint
        {
            get { return this.showHint; }
            set { this.showHint = value; }
        }

        public string TabText
        {
            get { return this.tabText ?? this.Text; }
            set
            {
                this.tabText = value;
                if (this.Page != null)
                {
                    this.Page.Text = value;
                }
            }
        }

        public DockState DockState
        {
            get { return this.Page == null ? DockState.Hidden : this.LastState; }
            set { this.Show(this.dockPanel, value); }
        }

        public bool IsHidden
        {
            get { return this.Page == null; }
        }

        public bool IsActivated
        {
            get { return this.Page != null && ((TabControl)this.Page.Parent).SelectedTab == this.Page; }
        }

        /// <summary>Shows the pane in its last state, else in its ShowHint.</summary>
        public void Show(DockPanel dockPanel)
        {
            this.Show(dockPanel, this.LastState != DockState.Unknown ? this.LastState : this.ShowHint);
        }

        public void Show(DockPanel dockPanel, DockState dockState)
        {
            this.dockPanel = dockPanel;

            if (dockState == DockState.Hidden)
            {
                dockPanel.Remove(this);
                return;
            }

            this.LastState = dockState;
            dockPanel.Place(this, dockState);
        }

        /// <summary>Hides the pane when HideOnClose is set, else closes it.</summary>
        internal void ClosePane()
        {
            if (this.hideOnClose)
            {
                this.dockPanel.Remove(this);
            }
            else
            {
                this.dockPanel.Forget(this);
                this.Close();
            }
        }
    }
}
