/*
 * Displays a frame bitmap and lets the user select, move, resize, redraw and delete up to ten
 * rectangular areas drawn over it: nine border and middle areas plus a decal. ParseElement fills
 * the area fields from an XML element, and Save writes them back as "x,y,width,height" rect
 * attributes, then announces the change through EventBroker. Mouse handling works as a small state
 * machine. Hovering sets dragDirection against the selected rectangle, and a press pushes an undo
 * snapshot. Each move then mutates the selected rectangle in place, and the release finishes a
 * new-frame drag when DragNew is set. The public area setters and each press that starts a drag
 * push a copied snapshot onto a stack; Undo pops it one entry at a time and Save clears it.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Syvezo.Xml;
using Syvezo.RuleForge.Interfaces;

namespace Syvezo.RuleForge.Imaging
{
	/// <summary>
	/// A null area field means the area is undefined. Such an area isn't painted and can't be hit
	/// by a double-click. Save leaves it out, or removes its rect element.
	/// </summary>
	public class FrameGuideControl : System.Windows.Forms.Control, ICanSave, ICanUndo
	{
		private System.ComponentModel.IContainer components = null;
		#region Field Declaration

		/// <summary>
		/// Read from the element's name attribute by ParseElement and exposed read-only through
		/// FrameName. It is left unchanged when the attribute is absent.
		/// </summary>
		private string frameName = "";

		private bool lockAreas = true;

		/// <summary>
		/// The rectangle being edited. It shares its instance with the matching area field, so
		/// mouse drags that change its X, Y, Width or Height change the area without going through
		/// a setter.
		/// </summary>
		private Rectangle selectedRectangle = null;
		/// <summary>
		/// SelectArea can set this to an area whose rectangle is null. It may therefore name an
		/// area while selectedRectangle is null, and CreateNewFrame relies on that to fill an
		/// undefined area.
		/// </summary>
		private RectangleAreas selectedRectangleArea = RectangleAreas.None;

		private int marginWidth = 20;
		private int marginHeight = 20;

		/// <summary>
		/// Area rectangles, listed in the order ParseElement reads them and Save writes them; null
		/// means undefined.
		/// </summary>
		private Rectangle topLeft = null;
		private Rectangle top = null;
		private Rectangle topRight = null;
		private Rectangle left = null;
		private Rectangle middle = null;
		private Rectangle right = null;
		private Rectangle bottomLeft = null;
		private Rectangle bottom = null;
		private Rectangle bottomRight = null;
		private Rectangle decal = null;

		/// <summary>
		/// The element ParseElement was last given. Save edits its child elements in place.
		/// </summary>
		private Syvezo.Xml.Element sourceElement;

		/// <summary>
		/// While true, a press clears the selected area and the release creates a new one from the
		/// press and release points. It is set from outside through DragNew and cleared on mouse
		/// up.
		/// </summary>
		private bool dragNewFrame = false;
		/// <summary>
		/// True between mouse down and mouse up; it routes the mouse-move handler into its drag
		/// branch.
		/// </summary>
		private bool mouseDown = false;
		/// <summary>
		/// Latest pointer position, which OnPaint reads to draw the rubber-band outline of a new
		/// frame.
		/// </summary>
		private int mouseX = 0;
		private int mouseY = 0;
		/// <summary>
		/// Set at the press, then moved to the current pointer after each move or resize step, so
		/// the next step's delta is measured from there.
		/// </summary>
		private Point mouseDownPoint;
		private Point mouseUpPoint;
		/// <summary>
		/// Where the pointer sits relative to the selected rectangle. It is set only while no
		/// button is down, and the press uses it to choose between move, resize or nothing.
		/// </summary>
		private Rectangle.PointPosition dragDirection;

		/// <summary>
		/// Set by CreateUndoData and cleared by Undo when the stack empties; read through
		/// UndoEnabled.
		/// </summary>
		private bool enableUndo = false;
		/// <summary>
		/// Set by every undo snapshot, so any area change counts. Save does nothing while this is
		/// false and clears it after writing.
		/// </summary>
		private bool modified = false;

		#endregion
		/// <summary>
		/// Snapshots of an area taken before a change, newest on top. Each entry holds a copy
		/// rather than the live rectangle, so in-place drags can't alter it.
		/// </summary>
		Stack<RectangleUndoData> undoData = new Stack<RectangleUndoData>(0);

		public FrameGuideControl()
		{
			// With UserPaint and AllPaintingInWmPaint, all drawing happens in the paint handlers.
			// Double buffering stops the overlays flickering while the pointer drags them.
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			// Wires up the mouse, resize and background-image handlers that drive the control.
			InitializeComponent();

			this.undoData.Clear();

			// A blank placeholder bitmap, so the paint and resize handlers, which read
			// BackgroundImage and its size, have an image before any element is parsed.
			this.BackgroundImage = new Bitmap(200, 200);
			// The control is one pixel wider and taller than the image. A GDI+ DrawRectangle
			// outline spans Width+1 pixels, so an area covering the whole image still gets its
			// right and bottom border drawn inside the control. The BackgroundImageChanged handler
			// applies the same sizing.
			this.Width = this.BackgroundImage.Width + 1;
			this.Height = this.BackgroundImage.Height + 1;
		}

		public FrameGuideControl(Syvezo.Xml.Element source)
		{
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			InitializeComponent();

			// The same placeholder as the default constructor's, kept when the element has no
			// bitmap.
			this.BackgroundImage = new Bitmap(200, 200);
			// Loads the name, bitmap and areas and clears the undo stack. If the element names a
			// bitmap, that bitmap replaces the placeholder and the control resizes to it.
			this.ParseElement(source);
		}

		/// <summary>
		/// Fill the control areas using an Element parsed from an XML document
		/// </summary>
		/// <param name="sourceElement">Element containing a pointer to the FG source image & all of the FG areas</param>
		public void ParseElement(Syvezo.Xml.Element sourceElement)
		{
			// Existing snapshots describe the previous element's areas, so they are dropped before
			// the fields are replaced.
			this.undoData.Clear();

			this.sourceElement = sourceElement;

			// Get the frame name
			Syvezo.Xml.Attribute nameAttribute = sourceElement.FindAttribute("name");
			if (nameAttribute != null)
			{
				this.frameName = nameAttribute.Value.Substring(0);
			}

			// Get the bitmap
			Syvezo.Xml.Element bitmapElement = sourceElement.FindFirstElement("bitmap", false);
			// Without a bitmap element or a file attribute, the current background image, and with
			// it the control's size, stays as it was.
			if (bitmapElement != null)
			{
				Syvezo.Xml.Attribute bitmapFileAttribute = bitmapElement.FindAttribute("file");
				if (bitmapFileAttribute != null)
				{
					string imagePath = bitmapFileAttribute.Value.Substring(0);

					// The file path is relative to the current rule set folder. A file value of
					// "graphics/frame.png" becomes <ruleset>\graphics\frame.png, and the next line
					// turns every backslash into the platform's separator. A missing file makes
					// Image.FromFile throw before any area is read.
					string imageFullPath = Syvezo.RuleForge.Globals.FantasyGroundsPaths.CurrentRuleSet + @"\" + imagePath.Replace('/', '\\');
					this.BackgroundImage = Image.FromFile(imageFullPath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
					this.Width = this.BackgroundImage.Width + 1;
					this.Height = this.BackgroundImage.Height + 1;
				}
			}

			// Get the Frame Guide rectangles
			Syvezo.Xml.Element elementRectangle;

			// An area missing from the element is undefined, whatever an earlier element set.
			this.topLeft = this.top = this.topRight = this.left = this.middle = null;
			this.right = this.bottomLeft = this.bottom = this.bottomRight = this.decal = null;
			// Each area element is looked up by its lowercase name. An element whose rect
			// attribute is absent or malformed leaves that area null.
			elementRectangle = sourceElement.FindFirstElement("topleft", false);
			if (elementRectangle != null)
			{
				this.topLeft = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("top", false);
			if (elementRectangle != null)
			{
				this.top = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("topright", false);
			if (elementRectangle != null)
			{
				this.topRight = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("left", false);
			if (elementRectangle != null)
			{
				this.left = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("middle", false);
			if (elementRectangle != null)
			{
				this.middle = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("right", false);
			if (elementRectangle != null)
			{
				this.right = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("bottomleft", false);
			if (elementRectangle != null)
			{
				this.bottomLeft = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("bottom", false);
			if (elementRectangle != null)
			{
				this.bottom = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("bottomright", false);
			if (elementRectangle != null)
			{
				this.bottomRight = ParseRectangle(elementRectangle);
			}
			elementRectangle = sourceElement.FindFirstElement("decal", false);
			if (elementRectangle != null)
			{
				this.decal = ParseRectangle(elementRectangle);
			}
		}

		/// <summary>
		/// Parse an Element containing a "rect" attribute used by FrameGuideControl.ParseElement to
		/// create a Frame Guide rectangle.
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		private Rectangle ParseRectangle(Syvezo.Xml.Element element)
		{
			// Stays null unless the attribute exists and splits into exactly four parts.
			Rectangle result = null;
			Syvezo.Xml.Attribute rectangleAttribute = element.FindAttribute("rect");

			if (rectangleAttribute != null)
			{
				string rectValue = rectangleAttribute.Value;
				// Example: "0,0,12,12" gives X 0, Y 0, Width 12, Height 12. Three or five
				// comma-separated parts give null. A part that isn't an integer makes
				// Convert.ToInt32 throw a FormatException.
				string[] rectValues = rectValue.Split(',');

				if (rectValues.Length == 4)
				{
					result = new Rectangle();
					result.X = Convert.ToInt32(rectValues[0]);
					result.Y = Convert.ToInt32(rectValues[1]);
					result.Width = Convert.ToInt32(rectValues[2]);
					result.Height = Convert.ToInt32(rectValues[3]);
				}

			}
			return result;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FrameGuide
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FrameGuideControl_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FrameGuideControl_MouseMove);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FrameGuideControl_MouseDoubleClick);
			this.BackgroundImageLayoutChanged += new System.EventHandler(this.FrameGuideControl_BackgroundImageLayoutChanged);
			this.Resize += new System.EventHandler(this.FrameGuideControl_Resize);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FrameGuideControl_MouseUp);
			this.BackgroundImageChanged += new System.EventHandler(this.FrameGuideControl_BackgroundImageChanged);

			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		
		/// <summary>
		/// The name of the current frame
		/// </summary>
		[Browsable(false)]
		public string FrameName
		{
			get { return this.frameName; }
		}

		/// <summary>
		/// If true, then any adjustment to one area of the frame guide shall be made to all parts of the guide
		/// If false, then adjustments can will be made to individual areas of the frame guide as selected
		/// </summary>
		[Category("FrameGuide")]
		public bool LockAreas
		{
			set { this.lockAreas = value; }
			get { return this.lockAreas; }
		}

		/// <summary>
		/// The currently selected frame guide area (if any)
		/// </summary>
		[Category("FrameGuide")]
		public RectangleAreas SelectedArea
		{
			get { return this.selectedRectangleArea; }
		}

		/// <summary>
		/// Returns the live instance shared with the area field, not a copy. A caller that changes
		/// it changes the area without creating an undo snapshot.
		/// </summary>
		[Category("FrameGuide")]
		public Rectangle SelectedRectangle
		{
			get { return this.selectedRectangle; }
		}


		/// <summary>
		/// The default distance between the edge of the image and the point at which the guide marks are drawn to the left
		/// and right of a single line of source text.
		/// </summary>
		[Category("FrameGuide")]
		public int DefaultMarginWidth
		{
			get { return this.marginWidth; }
			set { this.marginWidth = value; }
		}

		/// <summary>
		/// The default distance between the edge of the image and the point at which the guide marks are drawn above and
		/// below a single line of source text.
		/// </summary>
		[Category("FrameGuide")]
		public int DefaultMarginHeight
		{
			get { return this.marginHeight; }
			set { this.marginHeight = value; }
		}

		/// <summary>
		/// The Rectangle for the top left corner of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle TopLeft
		{
			// Every area setter pushes a copy of the old value before assigning, so Undo can
			// restore it. Modified becomes true even when the new value equals the old one.
			set
			{
				this.CreateUndoData(RectangleAreas.TopLeft, this.topLeft);
				this.topLeft = value;
			}
			get { return this.topLeft; }
		}

		/// <summary>
		/// The Rectangle for the top center of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle TopRect
		{
			set
			{
				this.CreateUndoData(RectangleAreas.Top, this.top);
				this.top = value;
			}
			get { return this.top; }
		}
		
		/// <summary>
		/// The Rectangle for the top right corner of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle TopRight
		{
			set
			{
				this.CreateUndoData(RectangleAreas.TopRight, this.topRight);
				this.topRight = value;
			}
			get { return this.topRight; }
		}

		/// <summary>
		/// The Rectangle for the left center of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle LeftRect
		{
			set
			{
				this.CreateUndoData(RectangleAreas.Left, this.left);
				this.left = value;
			}
			get { return this.left; }
		}

		/// <summary>
		/// The Rectangle for the center of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle Middle
		{
			set
			{
				this.CreateUndoData(RectangleAreas.Middle, this.middle);
				this.middle = value;
			}
			get { return this.middle; }
		}

		/// <summary>
		/// The Rectangle for the right center of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle RightRect
		{
			set
			{
				this.CreateUndoData(RectangleAreas.Right, this.right);
				this.right = value;
			}
			get { return this.right; }
		}

		/// <summary>
		/// The Rectangle for the bottom left corner of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle BottomLeft
		{
			set
			{
				this.CreateUndoData(RectangleAreas.BottomLeft, this.bottomLeft);
				this.bottomLeft = value;
			}
			get { return this.bottomLeft; }
		}

		/// <summary>
		/// The Rectangle for the bottom center of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle BottomRect
		{
			set
			{
				this.CreateUndoData(RectangleAreas.Bottom, this.bottom);
				this.bottom = value;
			}
			get { return this.bottom; }
		}

		/// <summary>
		/// The Rectangle for the bottom right corner of the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle BottomRight
		{
			set
			{
				this.CreateUndoData(RectangleAreas.BottomRight, this.bottomRight);
				this.bottomRight = value;
			}
			get { return this.bottomRight; }
		}

		/// <summary>
		/// The Rectangle for the decal in the frame guide
		/// </summary>
		[Browsable(false)]
		public Rectangle Decal
		{
			set
			{
				this.CreateUndoData(RectangleAreas.Decal, this.decal);
				this.decal = value;
			}
			get { return this.decal; }
		}
		#endregion

		#region OnPaint
		/// <summary>
		/// Paint the Frame Guide
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Paint order matters. The image comes first, then the translucent areas, then the
			// decal, then the unfilled middle outline on top of those. Last comes either the
			// new-frame outline or the red selection outline.
			Graphics g = e.Graphics;

			if (this.BackgroundImage != null)
			{
				g.DrawImageUnscaled(this.BackgroundImage, new Point(0, 0));
			}

			// Alpha 96 of 255 is about 38% opaque, so the bitmap stays visible under every filled
			// area.
			Color fillColor = Color.FromArgb(96, Color.CornflowerBlue);
			Brush brushWindow = new SolidBrush(fillColor);
			Pen penBorder = new Pen(Color.Black);
			penBorder.Width = 1.0f;
			penBorder.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

			// This is System.Drawing.Rectangle, whose Right and Bottom are X+Width and Y+Height.
			// That is one more than the nested Rectangle's inclusive Right and Bottom.
			System.Drawing.Rectangle rectangle;
			if (this.topLeft != null)
			{
				rectangle = new System.Drawing.Rectangle(this.topLeft.X, this.topLeft.Y, this.topLeft.Width, this.topLeft.Height);

				g.FillRectangle(brushWindow, rectangle);
				// Corner areas get a full dotted outline; the four edge areas below get only a
				// line along their outer side.
				g.DrawRectangle(penBorder, rectangle);
			}

			if (this.top != null)
			{
				rectangle = new System.Drawing.Rectangle(this.top.X, this.top.Y, this.top.Width, this.top.Height);

				g.FillRectangle(brushWindow, rectangle);
				g.DrawLine(penBorder, rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Top);
			}

			if (this.topRight != null)
			{
				rectangle = new System.Drawing.Rectangle(this.topRight.X, this.topRight.Y, this.topRight.Width, this.topRight.Height);

				g.FillRectangle(brushWindow, rectangle);
				g.DrawRectangle(penBorder, rectangle);
			}

			if (this.left != null)
			{
				rectangle = new System.Drawing.Rectangle(this.left.X, this.left.Y, this.left.Width, this.left.Height);

				g.FillRectangle(brushWindow, rectangle);
				g.DrawLine(penBorder, rectangle.Left, rectangle.Top, rectangle.Left, rectangle.Bottom);
			}

			if (this.right != null)
			{
				rectangle = new System.Drawing.Rectangle(this.right.X, this.right.Y, this.right.Width, this.right.Height);

				g.FillRectangle(brushWindow, rectangle);
				g.DrawLine(penBorder, rectangle.Right, rectangle.Top, rectangle.Right, rectangle.Bottom);
			}

			if (this.bottomLeft != null)
			{
				rectangle = new System.Drawing.Rectangle(this.bottomLeft.X, this.bottomLeft.Y, this.bottomLeft.Width, this.bottomLeft.Height);

				g.FillRectangle(brushWindow, rectangle);
				g.DrawRectangle(penBorder, rectangle);
			}

			if (this.bottom != null)
			{
				rectangle = new System.Drawing.Rectangle(this.bottom.X, this.bottom.Y, this.bottom.Width, this.bottom.Height);

				g.FillRectangle(brushWindow, rectangle);
				g.DrawLine(penBorder, rectangle.Left, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
			}

			if (this.bottomRight != null)
			{
				rectangle = new System.Drawing.Rectangle(this.bottomRight.X, this.bottomRight.Y, this.bottomRight.Width, this.bottomRight.Height);

				g.FillRectangle(brushWindow, rectangle);
				g.DrawRectangle(penBorder, rectangle);
			}

			if (this.decal != null)
			{
				rectangle = new System.Drawing.Rectangle(this.decal.X, this.decal.Y, this.decal.Width, this.decal.Height);
				// The decal is filled like the border areas but outlined in green to set it apart.
				Pen penDecal = new Pen(Color.DarkGreen);
				penDecal.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				g.FillRectangle(brushWindow, rectangle);
				g.DrawRectangle(penDecal, rectangle);
				penDecal.Dispose();
			}

			if (this.middle != null)
			{
				// The middle is not filled, only outlined with a solid pen.
				rectangle = new System.Drawing.Rectangle(this.middle.X, this.middle.Y, this.middle.Width, this.middle.Height);
				Pen penMiddle = new Pen(Color.Black);
				penMiddle.Width = 1.0f;

				g.DrawRectangle(penMiddle, rectangle);
				penMiddle.Dispose();
			}

			// While DragNew is set, no selection outline is drawn. The rubber band follows mouseX
			// and mouseY, which the mouse-move handler updates before each Refresh.
			if (this.dragNewFrame)
			{
				// Ordered per axis, so a drag up or to the left is outlined too.
				Rectangle frame = this.GetNewFrameRectangle(this.mouseDownPoint, new Point(this.mouseX, this.mouseY));
				System.Drawing.Rectangle newFrame = new System.Drawing.Rectangle(frame.X, frame.Y, frame.Width, frame.Height);
				Pen penNewFrame = new Pen(Color.Green);
				penNewFrame.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
				g.DrawRectangle(penNewFrame, newFrame);
				penNewFrame.Dispose();
			}
			else
			{
				if (this.selectedRectangle != null)
				{
					Pen selectionPen = new Pen(Color.Red);
					selectionPen.Width = 1.0f;
					selectionPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					rectangle = new System.Drawing.Rectangle(this.selectedRectangle.X, this.selectedRectangle.Y, this.selectedRectangle.Width, this.selectedRectangle.Height);
					g.DrawRectangle(selectionPen, rectangle);
					selectionPen.Dispose();
				}
			}

			brushWindow.Dispose();
			penBorder.Dispose();
		}
		#endregion

		#region Rectangles
		/// <summary>
		/// Nested class allowing each rectangle to parse its position within the overall control boundary
		/// </summary>
		public class Rectangle
		{
			/// <summary>
			/// Possible positions of a point relative to a rectangle
			/// </summary>
			public enum PointPosition
			{
				/// <summary>
				/// None means outside the rectangle and beyond the edge tolerance; Middle means
				/// inside but away from every edge.
				/// </summary>
				None = 0,
				TopLeft = 1,
				Top=2,
				TopRight = 3,
				Left = 4,
				Middle = 5,
				Right = 6,
				BottomLeft = 7,
				Bottom = 8,
				BottomRight = 9
			}
		
			#region Rectangle Fields
			/// <summary>
			/// Public mutable fields on a reference type, so every holder of an instance sees the
			/// edits made during a drag.
			/// </summary>
			public int X;
			public int Y;
			public int Width;
			public int Height;
			#endregion
			#region Getter/Setter properties
			public int Left
			{
				get { return this.X; }
			}
			public int Top
			{
				get { return this.Y; }
			}
			public int Right
			{
				// Inclusive last column: X 10 and Width 20 give Right 29. A Width of 0 gives a
				// Right below Left, so ContainsPoint is false for every x.
				get { return this.X + this.Width - 1; }
			}
			public int Bottom
			{
				get { return this.Y + this.Height - 1; }
			}
			#endregion
			#region Constructors
			public Rectangle()
			{
			}

			public Rectangle(int x, int y, int width, int height)
			{
				this.X = x;
				this.Y = y;
				this.Width = width;
				this.Height = height;
			}
			#endregion
			#region Methods
			/// <summary>
			/// Returns true if the point x,y is within the bounds of this rectangle, false otherwise
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public bool ContainsPoint(int x, int y)
			{
				// Both bounds are inclusive, matching Right and Bottom.
				if (x < this.Left || x > this.Right)
				{
					return false;
				}
				if (y < this.Top || y > this.Bottom)
				{
					return false;
				}
				return true;
			}

			/// <summary>
			/// Determines if a point is on the edge of this rectangle, and if so, determines which edge it is on allowing
			/// for an error of +/- variance pixels. Returns either an enum value identifying the point as being on a
			/// position withing or without this rectangle's boundary (NW, N, NE, W, C, E, SW, S, SE).
			/// </summary>
			/// <param name="x">X coordinate of the point</param>
			/// <param name="y">Y coordinate of the point</param>
			/// <param name="variance">+/- pixels other than the expected edge at which a value will be considered to be on the edge</param>
			/// <returns></returns>
			public PointPosition GetPointPosition(int x, int y, int variance)
			{
				bool north = false;
				bool south = false;
				bool west = false;
				bool east = false;

				// Edge tests use strict comparisons, so with variance 2 a point counts as on an
				// edge within one pixel either side: for Right 29, x values 28, 29 and 30 qualify.
				// The edge must also span the point's row or column, so a point diagonally beyond
				// a corner gets None. East is tested before west, so east wins when both match;
				// south likewise beats north.
				if (x > this.Right - variance && x < this.Right + variance && y >= this.Top && y <= this.Bottom)
				{
					east = true;
				}
				else if (x > this.Left - variance && x < this.Left + variance && y >= this.Top && y <= this.Bottom)
				{
					west = true;
				}
				
				if (y > this.Bottom - variance && y < this.Bottom + variance && x >= this.Left && x <= this.Right)
				{
					south = true;
				}
				else if (y > this.Top - variance && y < this.Top + variance && x >= this.Left && x <= this.Right)
				{
					north = true;
				}
				
				// Combines the flags: south plus east gives BottomRight. With no edge flag set, a
				// point inside gives Middle and any other point gives None.
				if (south)
				{
					if (east) return PointPosition.BottomRight;
					else if (west) return PointPosition.BottomLeft;
					else return PointPosition.Bottom;
				}
				else if (north)
				{
					if (east) return PointPosition.TopRight;
					else if (west) return PointPosition.TopLeft;
					else return PointPosition.Top;
				}
				else
				{
					if (west) return PointPosition.Left;
					else if (east) return PointPosition.Right;
					else if (this.ContainsPoint(x, y)) return PointPosition.Middle;
					else return PointPosition.None;
				}
			}

			/// <summary>
			/// Always allocates a new Rectangle and writes it into the caller's variable, which is
			/// why the argument is passed by ref. The object the variable pointed to before is left
			/// untouched, so a snapshot never shares an instance with a live area.
			/// </summary>
			internal void CopyTo(ref Syvezo.RuleForge.Imaging.FrameGuideControl.Rectangle frame)
			{
				frame = new Rectangle();
				frame.X = this.X;
				frame.Y = this.Y;
				frame.Width = this.Width;
				frame.Height = this.Height;
				
			}
			#endregion
		}
		#endregion
		#region NewFrame
		/// <summary>
		/// Determines whether or not clicking in an empty area of the frame guide will start a new frame or select
		/// an individual area in the frame guide
		/// </summary>
		[Browsable(false)]
		public bool DragNew
		{
			get { return this.dragNewFrame; }
			// The mouse-up handler sets this back to false once the new frame has been created.
			set { this.dragNewFrame = value; }
		}

		private void InitNewFrame()
		{
			// Pushed first, so it sits below the entry that NullifyRectangle's setter adds.
			this.CreateUndoData(this.selectedRectangleArea, this.selectedRectangle);
			// Removes the area so that only the rubber band shows while dragging. With no selected
			// area the setter isn't reached, so only the snapshot above is pushed.
			this.NullifyRectangle(this.selectedRectangleArea);
		}

		private void NullifyRectangle(RectangleAreas selectedRectangleArea)
		{
			// The selection reference is cleared first. The area is then assigned through its
			// setter, which pushes the area's current rectangle before setting it to null.
			this.selectedRectangle = null;

			if (selectedRectangleArea == RectangleAreas.TopLeft)
				this.TopLeft = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.Top)
				this.TopRect = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.TopRight)
				this.TopRight = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.Left)
				this.LeftRect = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.Middle)
				this.Middle = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.Right)
				this.RightRect = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.BottomLeft)
				this.BottomLeft = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.Bottom)
				this.BottomRect = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.BottomRight)
				this.BottomRight = this.selectedRectangle;
			else if (selectedRectangleArea == RectangleAreas.Decal)
				this.Decal = this.selectedRectangle;
		
		}

		private void CreateNewFrame(Point newFrameStart, Point newFrameEnd)
		{
			// Without a selected area there is nothing to receive the new frame
			if (this.selectedRectangleArea == RectangleAreas.None)
			{
				return;
			}
			// The new instance becomes both the selection and, through the setter below, the
			// area's field.
			this.selectedRectangle = this.GetNewFrameRectangle(newFrameStart, newFrameEnd);

			if (this.selectedRectangleArea == RectangleAreas.TopLeft)
				this.TopLeft = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Top)
				this.TopRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.TopRight)
				this.TopRight = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Left)
				this.LeftRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Middle)
				this.Middle = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Right)
				this.RightRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.BottomLeft)
				this.BottomLeft = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Bottom)
				this.BottomRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.BottomRight)
				this.BottomRight = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Decal)
				this.Decal = this.selectedRectangle;

			// The setter above and the one in NullifyRectangle each pushed an entry. The entry
			// InitNewFrame pushed at mouse down is the one that undoes the whole drag.
			this.undoData.Pop();
			this.undoData.Pop();

			this.Refresh();

			// SelectedAreaModified is raised before NewFrameComplete, and listeners of either
			// event see the new area already in place.
			if (this.SelectedAreaModified != null)
			{
				this.SelectedAreaModified(this, new EventArgs());
			}

			if (this.NewFrameComplete != null)
			{
				this.NewFrameComplete(this, new EventArgs());
			}
		}



		private Rectangle GetNewFrameRectangle(Point newFrameStart, Point newFrameEnd)
		{
			// Orders each axis independently, so a drag in any direction gives the same rectangle.
			// Example: start (50,40) and end (20,70) give X 20, Width 30, Y 40, Height 30. Equal
			// coordinates take the else branch and give a width or height of 0.
			Rectangle frame = new Rectangle();

			if (newFrameStart.X < newFrameEnd.X)
			{
				frame.X = newFrameStart.X;
				frame.Width = newFrameEnd.X - newFrameStart.X;
			}
			else
			{
				frame.X = newFrameEnd.X;
				frame.Width = newFrameStart.X - newFrameEnd.X;
			}

			if (newFrameStart.Y < newFrameEnd.Y)
			{
				frame.Y = newFrameStart.Y;
				frame.Height = newFrameEnd.Y - newFrameStart.Y;
			}
			else
			{
				frame.Y = newFrameEnd.Y;
				frame.Height = newFrameStart.Y - newFrameEnd.Y;
			}

			return frame;
		}

		/// <summary>
		/// Raised after a drag-created frame and after each Undo that pops an entry.
		/// </summary>
		public event System.EventHandler NewFrameComplete;

		/// <summary>
		/// Unlike the drag overload, this doesn't check for a selected area. With none, the copy
		/// becomes the selection, but no area receives it and no snapshot is pushed. Otherwise it
		/// pushes one snapshot through the setter, pops nothing and doesn't raise NewFrameComplete.
		/// A null argument is ignored.
		/// </summary>
		public void CreateNewFrame(Rectangle newFrame)
		{
			if (newFrame == null) return;

			// Copies into a fresh instance, so the caller's object is never shared with the
			// control and later drags don't change it.
			newFrame.CopyTo(ref this.selectedRectangle);

			if (this.selectedRectangleArea == RectangleAreas.TopLeft)
				this.TopLeft = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Top)
				this.TopRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.TopRight)
				this.TopRight = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Left)
				this.LeftRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Middle)
				this.Middle = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Right)
				this.RightRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.BottomLeft)
				this.BottomLeft = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Bottom)
				this.BottomRect = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.BottomRight)
				this.BottomRight = this.selectedRectangle;
			else if (this.selectedRectangleArea == RectangleAreas.Decal)
				this.Decal = this.selectedRectangle;

			this.Refresh();

			if (this.SelectedAreaModified != null)
			{
				this.SelectedAreaModified(this, new EventArgs());
			}
		}
		#endregion
		#region DeleteArea
		/// <summary>
		/// Remove the currently selected area
		/// </summary>
		internal void DeleteSelectedArea()
		{
			// Each setter pushes the area's old rectangle, so Undo brings a deleted area back.
			// With no selected area, nothing is removed and only the selection is cleared.
			if (this.selectedRectangleArea == RectangleAreas.TopLeft)
				this.TopLeft = null;
			else if (this.selectedRectangleArea == RectangleAreas.Top)
				this.TopRect = null;
			else if (this.selectedRectangleArea == RectangleAreas.TopRight)
				this.TopRight = null;
			else if (this.selectedRectangleArea == RectangleAreas.Left)
				this.LeftRect = null;
			else if (this.selectedRectangleArea == RectangleAreas.Middle)
				this.Middle = null;
			else if (this.selectedRectangleArea == RectangleAreas.Right)
				this.RightRect = null;
			else if (this.selectedRectangleArea == RectangleAreas.BottomLeft)
				this.BottomLeft = null;
			else if (this.selectedRectangleArea == RectangleAreas.Bottom)
				this.BottomRect = null;
			else if (this.selectedRectangleArea == RectangleAreas.BottomRight)
				this.BottomRight = null;
			else if (this.selectedRectangleArea == RectangleAreas.Decal)
				this.Decal = null;

			// Clears selectedRectangle, so no drag can reach the removed instance.
			this.SelectArea(RectangleAreas.None);
		}
		#endregion
		#region Events
		/// <summary>
		/// Raised on each mouse move while a button is down and an area is selected, and after
		/// either CreateNewFrame overload assigns a frame.
		/// </summary>
		public event System.EventHandler SelectedAreaModified;
		#endregion
		#region MouseEvents
		/// <summary>
		/// dragDirection was set by the last hover move, so the press reacts to where the pointer
		/// was relative to the selected rectangle, not to a fresh hit test.
		/// </summary>
		private void FrameGuideControl_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.mouseDown = true;
			this.mouseDownPoint = new Point(e.X, e.Y);
			// DragNew takes priority over move and resize. A press with dragDirection None pushes
			// nothing, and the moves that follow change no rectangle.
			if (this.dragNewFrame)
			{
				InitNewFrame();
			}
			else if (dragDirection == Rectangle.PointPosition.Middle)
			{
				InitMoveFrame();
			}
			else if (dragDirection != Rectangle.PointPosition.None)
			{
				InitSizeFrame();
			}
		}

		/// <summary>
		/// Move and resize only take a snapshot here; the mouse-move handler changes the rectangle
		/// itself.
		/// </summary>
		private void InitSizeFrame()
		{
			this.CreateUndoData(this.selectedRectangleArea, this.selectedRectangle);
		}

		private void InitMoveFrame()
		{
			this.CreateUndoData(this.selectedRectangleArea, this.selectedRectangle);
		}

		private void FrameGuideControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// dragDirection is kept; only the next hover move recomputes it.
			this.mouseDown = false;
			this.mouseUpPoint = new Point(e.X, e.Y);
			// Handle new rectangle

			if (this.dragNewFrame)
			{
				// Cleared before CreateNewFrame, so its Refresh paints the selection outline
				// instead of the rubber band.
				this.dragNewFrame = false;
				this.CreateNewFrame(this.mouseDownPoint, this.mouseUpPoint);
			}
		}

		private void FrameGuideControl_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Recorded first, so OnPaint's rubber band uses the current position.
			this.mouseX = e.X;
			this.mouseY = e.Y;

			if (this.mouseDown)
			{
				// Without a selected area, nothing is dragged or repainted and no event is raised.
				if (this.SelectedArea == RectangleAreas.None) return;

				if (!this.dragNewFrame && this.dragDirection != Rectangle.PointPosition.None)
				{
					// Deltas are measured from the last handled position rather than the press.
					// Example: dragging the TopLeft handle from (10,10) to (13,15) in one step
					// adds 3 to X and 5 to Y and takes 3 from Width and 5 from Height. The right
					// and bottom edges stay where they were.
					int dragDistanceWidth = this.mouseX - this.mouseDownPoint.X;
					int dragDistanceHeight = this.mouseY - this.mouseDownPoint.Y;

					// Dragging the middle moves the area, dragging a border resizes it
					if (this.dragDirection == Rectangle.PointPosition.Middle)
					{
						this.selectedRectangle.X += dragDistanceWidth;
						this.selectedRectangle.Y += dragDistanceHeight;
					}
					else
					{
						if (this.dragDirection == Rectangle.PointPosition.TopLeft || dragDirection == Rectangle.PointPosition.Top || 
							dragDirection == Rectangle.PointPosition.TopRight)
						{
							this.selectedRectangle.Y += dragDistanceHeight;
							this.selectedRectangle.Height -= dragDistanceHeight;
						}
						if (this.dragDirection == Rectangle.PointPosition.TopLeft || dragDirection == Rectangle.PointPosition.Left|| 
							dragDirection == Rectangle.PointPosition.BottomLeft)
						{
							this.selectedRectangle.X += dragDistanceWidth;
							this.selectedRectangle.Width -= dragDistanceWidth;
						}
						// Right and bottom handles change only the size, because X and Y hold the
						// top-left corner.
						if (this.dragDirection == Rectangle.PointPosition.TopRight || dragDirection == Rectangle.PointPosition.Right || 
							dragDirection == Rectangle.PointPosition.BottomRight)
						{
							this.selectedRectangle.Width += dragDistanceWidth;
						}
						if (this.dragDirection == Rectangle.PointPosition.BottomLeft || dragDirection == Rectangle.PointPosition.Bottom || 
							dragDirection == Rectangle.PointPosition.BottomRight)
						{
							this.selectedRectangle.Height += dragDistanceHeight;
						}
					}

					// Without this, each event would add the full distance since the press again,
					// and the rectangle would run ahead of the pointer.
					this.mouseDownPoint.X = mouseX;
					this.mouseDownPoint.Y = mouseY;
					
					this.Refresh();
				}
				else
				{
					// Repaints the rubber band during DragNew, and covers a press that hit no
					// handle.
					this.Refresh();
				}

				if (this.SelectedAreaModified != null)
				{
					this.SelectedAreaModified(this, new EventArgs());
				}
			}
			else
			{
				// Hovering tracks only the selected rectangle. Other areas get no cursor feedback
				// until they are selected by double-click or SelectArea.
				if (this.selectedRectangle != null)
				{
					Rectangle.PointPosition oldDragDirection = this.dragDirection;
					this.dragDirection = this.selectedRectangle.GetPointPosition(this.mouseX, this.mouseY, borderVariance);
					// The cursor changes only when the position class changes, not on every move.
					if (this.dragDirection != oldDragDirection)
						this.SetMouseCursor(this.dragDirection);
				}
				else
				{
					this.dragDirection = Rectangle.PointPosition.None;
					this.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Opposite corners share a diagonal cursor and opposite edges share a straight one. Middle
		/// shows the move cursor and None the default.
		/// </summary>
		private void SetMouseCursor(Rectangle.PointPosition pointPosition)
		{
			switch (pointPosition)
			{
				case Rectangle.PointPosition.TopLeft:
					this.Cursor = Cursors.SizeNWSE;
					break;
				case Rectangle.PointPosition.BottomRight:
					this.Cursor = Cursors.SizeNWSE;
					break;
				case Rectangle.PointPosition.Top:
					this.Cursor = Cursors.SizeNS;
					break;
				case Rectangle.PointPosition.Bottom:
					this.Cursor = Cursors.SizeNS;
					break;
				case Rectangle.PointPosition.TopRight:
					this.Cursor = Cursors.SizeNESW;
					break;
				case Rectangle.PointPosition.BottomLeft:
					this.Cursor = Cursors.SizeNESW;
					break;
				case Rectangle.PointPosition.Left:
					this.Cursor = Cursors.SizeWE;
					break;
				case Rectangle.PointPosition.Right:
					this.Cursor = Cursors.SizeWE;
					break;
				case Rectangle.PointPosition.Middle:
					this.Cursor = Cursors.SizeAll;
					break;
				default:
					this.Cursor = Cursors.Default;
					break;
			}
		}

		/// <summary>
		/// Returns the frame guide rectangle located at the specified point (if any), skipping the currently selected area
		/// </summary>
		/// <param name="x">X coordinate on the frame guide</param>
		/// <param name="y">Y coordinate on the frame guide</param>
		/// <returns></returns>
		private Rectangle GetRectangleAtPoint(int x, int y)
		{
			// Areas are tried in a fixed order and the selected one is skipped, so double-clicking
			// where two areas overlap switches to the other one. If the selected area is the only
			// one under the point, the result is null and the double-click deselects.
			if (this.selectedRectangleArea != RectangleAreas.TopLeft && PointIsInRectangle(x, y, this.topLeft))
				return this.topLeft;
			if (this.selectedRectangleArea != RectangleAreas.Top && PointIsInRectangle(x, y, this.top))
				return this.top;
			if (this.selectedRectangleArea != RectangleAreas.TopRight && PointIsInRectangle(x, y, this.topRight))
				return this.topRight;
			if (this.selectedRectangleArea != RectangleAreas.Left && PointIsInRectangle(x, y, this.left))
				return this.left;
			if (this.selectedRectangleArea != RectangleAreas.Middle && PointIsInRectangle(x, y, this.middle))
				return this.middle;
			if (this.selectedRectangleArea != RectangleAreas.Right && PointIsInRectangle(x, y, this.right))
				return this.right;
			if (this.selectedRectangleArea != RectangleAreas.BottomLeft && PointIsInRectangle(x, y, this.bottomLeft))
				return this.bottomLeft;
			if (this.selectedRectangleArea != RectangleAreas.Bottom && PointIsInRectangle(x, y, this.bottom))
				return this.bottom;
			if (this.selectedRectangleArea != RectangleAreas.BottomRight && PointIsInRectangle(x, y, this.bottomRight))
				return this.bottomRight;
			if (this.selectedRectangleArea != RectangleAreas.Decal && PointIsInRectangle(x, y, this.decal))
				return this.decal;
			return null;
		}

		private bool PointIsInRectangle(int x, int y, Rectangle rectangle)
		{
			// Undefined areas never match.
			if (rectangle == null) return false;
			return rectangle.ContainsPoint(x, y);
		}

		/// <summary>
		/// Return the rectangle specified by rectangleArea.
		/// </summary>
		/// <param name="rectangleArea"></param>
		/// <returns></returns>
		private Rectangle GetRectangleFromArea(RectangleAreas rectangleArea)
		{
			if (rectangleArea == RectangleAreas.TopLeft) return this.topLeft;
			if (rectangleArea == RectangleAreas.Top) return this.top;
			if (rectangleArea == RectangleAreas.TopRight) return this.topRight;
			if (rectangleArea == RectangleAreas.Left) return this.left;
			if (rectangleArea == RectangleAreas.Middle) return this.middle;
			if (rectangleArea == RectangleAreas.Right) return this.right;
			if (rectangleArea == RectangleAreas.BottomLeft) return this.bottomLeft;
			if (rectangleArea == RectangleAreas.Bottom) return this.bottom;
			if (rectangleArea == RectangleAreas.BottomRight) return this.bottomRight;
			if (rectangleArea == RectangleAreas.Decal) return this.decal;

			return null;
		}

		/// <summary>
		/// Return the RectangleArea corresponding to the passed rectangle
		/// </summary>
		/// <param name="rectangle"></param>
		/// <returns></returns>
		private RectangleAreas GetAreaFromRectangle(Rectangle rectangle)
		{
			// object.Equals compares references here, because the nested Rectangle does not
			// override Equals; this finds the field holding this exact instance. SelectRectangle
			// never passes null, and a null would match the first undefined area.
			if (object.Equals(rectangle, this.topLeft)) return RectangleAreas.TopLeft;
			if (object.Equals(rectangle, this.top)) return RectangleAreas.Top;
			if (object.Equals(rectangle, this.topRight)) return RectangleAreas.TopRight;
			if (object.Equals(rectangle, this.left)) return RectangleAreas.Left;
			if (object.Equals(rectangle, this.middle)) return RectangleAreas.Middle;
			if (object.Equals(rectangle, this.right)) return RectangleAreas.Right;
			if (object.Equals(rectangle, this.bottomLeft)) return RectangleAreas.BottomLeft;
			if (object.Equals(rectangle, this.bottom)) return RectangleAreas.Bottom;
			if (object.Equals(rectangle, this.bottomRight)) return RectangleAreas.BottomRight;
			if (object.Equals(rectangle, this.decal)) return RectangleAreas.Decal;

			return RectangleAreas.None;
		}

		public event System.EventHandler SelectedAreaChanged; 
		private void FrameGuideControl_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Double-clicking an empty spot passes null, which clears the selection.
			Rectangle rectangle = this.GetRectangleAtPoint(e.X, e.Y);

			this.SelectRectangle(rectangle);
		}

		/// <summary>
		/// Select the passed rectangle (deselect all others) and invalidate the area covering the old + new selection
		/// </summary>
		/// <param name="rectangle"></param>
		private void SelectRectangle(Rectangle rectangle)
		{
			System.Drawing.Rectangle selectionBounds = System.Drawing.Rectangle.Empty;
			System.Drawing.Region dirtyRegion = new System.Drawing.Region();

			// The old bounds are added before the selection changes, so both the old and the new
			// outline are covered by the invalidation.
			if (this.selectedRectangle != null)
			{
				selectionBounds = new System.Drawing.Rectangle(this.selectedRectangle.X, this.selectedRectangle.Y, this.selectedRectangle.Width, this.selectedRectangle.Height);
				dirtyRegion.Union(selectionBounds);
			}

			this.selectedRectangle = rectangle;
			// Null maps to None without calling GetAreaFromRectangle.
			this.selectedRectangleArea = rectangle == null ? RectangleAreas.None : this.GetAreaFromRectangle(rectangle);

			if (this.selectedRectangle != null)
			{
				selectionBounds = new System.Drawing.Rectangle(this.selectedRectangle.X, this.selectedRectangle.Y, this.selectedRectangle.Width, this.selectedRectangle.Height);
				dirtyRegion.Union(selectionBounds);

				// Raised only when something is selected; clearing the selection raises nothing.
				if (this.SelectedAreaChanged != null) this.SelectedAreaChanged(this, new EventArgs());
			}

			this.Invalidate(dirtyRegion);
		}
		#endregion
		
		/// <summary>
		/// Selects an area of the FrameGuide
		/// </summary>
		/// <param name="area"></param>
		public void SelectArea(RectangleAreas area)
		{
			// For an undefined area this is null, which SelectRectangle turns into None.
			Rectangle rectangle = this.GetRectangleFromArea(area);

			this.SelectRectangle(rectangle);
			// Overwrites the None set by SelectRectangle. An undefined area can therefore still be
			// selected and then filled by a new-frame drag or by CreateNewFrame.
			this.selectedRectangleArea = area;
		}

		private bool IsSelected(Rectangle rectangle)
		{
			// Compares references.
			if (rectangle != null && rectangle == this.selectedRectangle) return true;

			return false;
		}

		#region Undo
		[Browsable(false)]
		public bool UndoEnabled
		{
			get { return enableUndo; }
		}

		/// <summary>
		/// Undoes one step per call: a move, a resize, a delete, a setter call or a whole new-frame
		/// drag.
		/// </summary>
		public void Undo()
		{
			// Deselects first, so selectedRectangle can't keep pointing at an instance the restore
			// below replaces.
			this.SelectArea(RectangleAreas.None);

			if (this.undoData.Count > 0)
			{
				RectangleUndoData undoDatum = this.undoData.Pop();
				// Fields are written directly rather than through the setters, so undoing pushes
				// no new snapshot. An entry whose area matches no case, such as None, is consumed
				// without changing anything.
				switch (undoDatum.Area)
				{
					case RectangleAreas.Bottom:
						this.bottom = undoDatum.RectangleData;
						break;
					case RectangleAreas.BottomLeft:
						this.bottomLeft = undoDatum.RectangleData;
						break;
					case RectangleAreas.BottomRight:
						this.bottomRight = undoDatum.RectangleData;
						break;
					case RectangleAreas.Decal:
						this.decal = undoDatum.RectangleData;
						break;
					case RectangleAreas.Left:
						this.left = undoDatum.RectangleData;
						break;
					case RectangleAreas.Middle:
						this.middle = undoDatum.RectangleData;
						break;
					case RectangleAreas.Right:
						this.right = undoDatum.RectangleData;
						break;
					case RectangleAreas.Top:
						this.top = undoDatum.RectangleData;
						break;
					case RectangleAreas.TopLeft:
						this.topLeft = undoDatum.RectangleData;
						break;
					case RectangleAreas.TopRight:
						this.topRight = undoDatum.RectangleData;
						break;

				}

				// Raised after any popped entry, not only one from a new-frame drag.
				if (this.NewFrameComplete != null)
				{
					this.NewFrameComplete(this, new EventArgs());
				}
			}
			// Also reached when the stack was already empty, so an Undo with nothing to undo only
			// deselects and repaints.
			if (this.undoData.Count < 1)
			{
				this.enableUndo = false;
			}

			this.Refresh();
		}

		private void CreateUndoData(RectangleAreas area, Rectangle rectangle)
		{
			// Null stays null. Restoring it makes the area undefined again, which is how a newly
			// created area is undone.
			Rectangle undoBox = null;
			if (rectangle != null)
			{
				rectangle.CopyTo(ref undoBox);
			}

			RectangleUndoData undoDatum = new RectangleUndoData(area, undoBox);
			this.undoData.Push(undoDatum);
			// Any snapshot, even one for an unchanged area, enables Undo and marks the control
			// modified.
			this.enableUndo = true;
			this.modified = true;
		}
		#endregion
		#region Modified
		[Browsable(false)]
		public bool Modified
		{
			get { return this.modified; }
		}

		/// <summary>
		/// Needs a prior ParseElement call, because every write goes into sourceElement.
		/// </summary>
		public void Save()
		{
			// Without a recorded change, nothing is written and no event is raised.
			if (this.modified)
			{
				// For each area that has been defined, get the existing element (if any) and set attributes; create & add new element if none exists
				Syvezo.Xml.Element element;
				// An area that is now undefined but whose element still holds a rectangle was
				// deleted, so its element is removed. Elements without a rectangle stay.
				foreach (RectangleAreas area in Enum.GetValues(typeof(RectangleAreas)))
				{
					// Looks up an element by the enum member's ToString value; the None member is
					// excluded by the test below.
					element = this.sourceElement.FindFirstElement(area.ToString(), false);
					if (area != RectangleAreas.None && element != null && this.GetRectangleFromArea(area) == null && element.FindAttribute("rect") != null)
					{
						this.sourceElement.ChildElements.Remove(element);
					}
				}
				// Each defined area then updates the first child element with its lowercase name,
				// or gets a new child element appended.
				if (this.topLeft != null)
				{
					element = this.sourceElement.FindFirstElement("topleft", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.topLeft);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.topLeft, "topleft"));
					}
				}
				if (this.top != null)
				{
					element = this.sourceElement.FindFirstElement("top", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.top);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.top, "top"));
					}
				}
				if (this.topRight != null)
				{
					element = this.sourceElement.FindFirstElement("topright", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.topRight);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.topRight, "topright"));
					}
				}
				if (this.left != null)
				{
					element = this.sourceElement.FindFirstElement("left", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.left);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.left, "left"));
					}
				}
				if (this.middle != null)
				{
					element = this.sourceElement.FindFirstElement("middle", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.middle);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.middle, "middle"));
					}
				}
				if (this.right != null)
				{
					element = this.sourceElement.FindFirstElement("right", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.right);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.right, "right"));
					}
				}
				if (this.bottomLeft != null)
				{
					element = this.sourceElement.FindFirstElement("bottomleft", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.bottomLeft);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.bottomLeft, "bottomleft"));
					}
				}
				if (this.bottom != null)
				{
					element = this.sourceElement.FindFirstElement("bottom", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.bottom);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.bottom, "bottom"));
					}
				}
				if (this.bottomRight != null)
				{
					element = this.sourceElement.FindFirstElement("bottomright", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.bottomRight);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.bottomRight, "bottomright"));
					}
				}
				if (this.decal != null)
				{
					element = this.sourceElement.FindFirstElement("decal", false);
					if (element != null)
					{
						this.SetElementRectangle(element, this.decal);
					}
					else
					{
						this.sourceElement.ChildElements.Add(CreateElementFromRectangle(this.decal, "decal"));
					}
				}
				// Announces the edited element through EventBroker before the state is reset.
				EventBroker.FireElementPropertyChanged(this.sourceElement);
				this.modified = false;
				// The snapshots describe changes that are now written, so the stack is emptied and
				// its storage trimmed.
				this.undoData.Clear();
				this.undoData.TrimExcess();
			}
		}

		/// <summary>
		/// Writes the same comma-separated order that ParseRectangle reads, so X 4, Y 0, Width 32,
		/// Height 8 round-trips as "4,0,32,8".
		/// </summary>
		private Syvezo.Xml.Element CreateElementFromRectangle(Rectangle rectangle, string elementName)
		{
			Syvezo.Xml.Element result = new Element();
			result.Name = elementName;

			Syvezo.Xml.Attribute rectangleAttribute = new Syvezo.Xml.Attribute();
			rectangleAttribute.Name = "rect";
			rectangleAttribute.Value = rectangle.X + "," + rectangle.Y + "," + rectangle.Width + "," + rectangle.Height;
			result.Attributes.Add(rectangleAttribute);

			return result;
		}

		/// <summary>
		/// Changes only the rect attribute; any other attributes of the element are kept.
		/// </summary>
		private void SetElementRectangle(Syvezo.Xml.Element element, Rectangle rectangle)
		{
			Syvezo.Xml.Attribute rectangleAttribute = element.FindAttribute("rect");
			// An element without a rect attribute gets one.
			if (rectangleAttribute == null)
			{
				rectangleAttribute = new Syvezo.Xml.Attribute();
				rectangleAttribute.Name = "rect";
				element.Attributes.Add(rectangleAttribute);
			}
			// Same format as CreateElementFromRectangle.
			rectangleAttribute.Value = rectangle.X + "," + rectangle.Y + "," + rectangle.Width + "," + rectangle.Height;
		}
		#endregion

		/// <summary>
		/// Keeps the control one pixel larger than the image whenever the image is replaced,
		/// including by ParseElement.
		/// </summary>
		private void FrameGuideControl_BackgroundImageChanged(object sender, EventArgs e)
		{
			this.Width = this.BackgroundImage.Width + 1;
			this.Height = this.BackgroundImage.Height + 1;
		}

		private void FrameGuideControl_BackgroundImageLayoutChanged(object sender, EventArgs e)
		{
			// Forced back to None, so the base background painting keeps the image unscaled at the
			// origin. That is where OnPaint draws it and where area coordinates are measured.
			this.BackgroundImageLayout = ImageLayout.None;
		}

		private void FrameGuideControl_Resize(object sender, EventArgs e)
		{
			// Undoes any resize coming from layout or the designer, so the size always follows the
			// image.
			this.Width = this.BackgroundImage.Width + 1;
			this.Height = this.BackgroundImage.Height + 1;
		}

		/// <summary>
		/// Edge tolerance for hover hit tests. With the strict comparisons in GetPointPosition, it
		/// accepts points up to one pixel either side of an edge.
		/// </summary>
		private const int borderVariance = 2;
	}
}
