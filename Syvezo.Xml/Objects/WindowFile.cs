using Syvezo.Xml;
using Syvezo.Xml.Gui;

namespace Syvezo.Xml.Objects
{
    /// <summary>
    /// A wrapper over a parsed Element. Commit is the point where its state is meant to be written
    /// back to SourceElement.
    /// </summary>
    public interface IElementContainer
    {
        Element SourceElement { get; }
        void Commit();
    }

    /// <summary>
    /// Where a control sits in its window: its bounds or its anchors.
    /// </summary>
    public interface IControlPosition : IElementContainer
    {
    }

    public enum WindowClassToolTipType
    {
        Text = 0,
        Field = 1,
        Control = 2
    }

    /// <summary>
    /// The explicit numeric values keep stored or compared numbers stable.
    /// </summary>
    public enum AnchorEdge
    {
        Left = 0,
        Top = 1,
        Right = 2,
        Bottom = 3
    }

    public enum ResizeDirection
    {
        Vertical = 0,
        Horizontal = 1,
        Both = 2
    }
}
