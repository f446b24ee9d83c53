/*
 * Defines contracts for saving, undoing, and wrapping data with a change flag; Browsable(false)
 * keeps the wrapper's members out of property grids.
 */
namespace Syvezo.RuleForge.Interfaces
{
    public interface ICanSave
    {
        void Save();
    }

    public interface ICanUndo
    {
        void Undo();

        bool UndoEnabled { get; }
    }

    public interface IPropertyWrapper<T>
    {
        [System.ComponentModel.Browsable(false)]
        bool HasChanged { get; set; }

        [System.ComponentModel.Browsable(false)]
        T Data { get; }
    }
}
