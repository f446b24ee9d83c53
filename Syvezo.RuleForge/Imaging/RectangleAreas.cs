/*
 * Numbers the nine cells of a three-by-three frame grid row by row, plus None and Decal.
 */
namespace Syvezo.RuleForge.Imaging
{
    public enum RectangleAreas
    {
        None = 0,
        TopLeft = 1,
        Top = 2,
        TopRight = 3,
        Left = 4,
        Middle = 5,
        Right = 6,
        BottomLeft = 7,
        Bottom = 8,
        BottomRight = 9,
        Decal = 10
    }
}
