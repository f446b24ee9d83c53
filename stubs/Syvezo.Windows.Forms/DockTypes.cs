// Stand-in for the docking library's types that RuleForge uses: not the library itself.
namespace Syvezo.Windows.Forms
{
    /// <summary>Where a pane is docked.</summary>
    public enum DockState
    {
        Unknown = 0,
        Document = 1,
        DockLeft = 2,
        DockRight = 3,
        DockBottom = 4,
        Hidden = 5
    }

    /// <summary>The places a pane may be docked.</summary>
    [System.Flags]
    public enum DockAreas
    {
        Float = 1,
        DockLeft = 2,
        DockRight = 4,
        DockBottom = 8,
        Document = 16
    }

    public enum DocumentStyles
    {
        DockingSdi = 0
    }

    /// <summary>A pane that a DockPanel can hold.</summary>
    public interface IDockContent
    {
    }

    /// <summary>Gives the pane saved under a persist string, or null.</summary>
    public delegate IDockContent DeserializeDockContent(string persistString);

    public class DockPanelExtender
    {
        public enum AutoHideStyle
        {
            SlightlyWider = 0
        }

        private AutoHideStyle autoHideStripStyle = AutoHideStyle.SlightlyWider;

        public AutoHideStyle AutoHideStripStyle
        {
            get { return this.autoHideStripStyle; }
            set { this.autoHideStripStyle = value; }
        }
    }
}
