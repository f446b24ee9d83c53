namespace Syvezo.RuleForge.Imaging
{
    /// <summary>
    /// One undo step of a FrameGuideControl: an area and the rectangle it had before, null when
    /// the area was undefined.
    /// </summary>
    public class RectangleUndoData
    {
        private RectangleAreas area;
        private FrameGuideControl.Rectangle rectangleData;

        public RectangleUndoData(RectangleAreas area, FrameGuideControl.Rectangle rectangleData)
        {
            this.area = area;
            this.rectangleData = rectangleData;
        }

        public RectangleAreas Area
        {
            get { return this.area; }
        }

        public FrameGuideControl.Rectangle RectangleData
        {
            get { return this.rectangleData; }
        }
    }
}
