/*
 * Edits a frame definition element: its name attribute, the file attribute of a bitmap child, and
 * the rect attribute of up to ten named rectangle children such as topleft, middle and decal. The
 * constructor finds the first child of each name and keeps its attribute object, so later gets and
 * sets work on that attribute without searching again. When nothing was found, setting a rectangle
 * or the bitmap builds the missing child and appends it to the element, then keeps the new
 * attribute so the next set edits it in place. Unset parts read as empty strings.
 */
using Syvezo.RuleForge;
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace Syvezo.RuleForge.Property
{
	public class FrameDefWrapper: IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element element;
		/// <summary>
		/// Each field is null until found in the constructor or created by a setter; after that it
		/// keeps pointing at the same attribute object.
		/// </summary>
		private Attribute nameAttribute, bitmapAttribute, 
						topLeft, top, topRight, left, 
						middle, right, bottomLeft,
						bottom, bottomRight, decal;
		
		#region Element properties
		[Category("Frame Definition"), 
		Description("The name of this Frame.")]
		public string Name
		{
			// Name has no null check or fallback, so it depends on the frame carrying a name
			// attribute.
			get {return this.nameAttribute.Value;}
			set { nameAttribute.Value = value; }
		}
		
		[Category("Frame Definition"),
		Description("The bitmap of this Frame.")]
		public string Bitmap
		{
			// A missing bitmap reads as empty, and setting it adds a bitmap child with a file
			// attribute, as a missing rectangle is added.
			get {if(this.bitmapAttribute == null) return ""; return this.bitmapAttribute.Value;}
			set {
				// Built by hand instead of through AddRectangle because the child is named bitmap
				// and its attribute is file, not rect.
				if(this.bitmapAttribute == null) {
					Element el = new Element("bitmap");
					this.bitmapAttribute = new Attribute();
					this.bitmapAttribute.Name = "file";
					el.Attributes.Add(this.bitmapAttribute);
					// The new child goes at the end of the element's children, after any
					// rectangles already there.
					this.element.ChildElements.Add(el);
				}
				this.bitmapAttribute.Value = value;
			}
		}
		
		[Category("Frame Rectangles"),
		Description("The top left rectangle."),
		DisplayName("Top Left")]
		public string TopLeft
		{
			get {if(this.topLeft == null) return ""; return this.topLeft.Value;}
			// Example: with no topleft child, setting TopLeft to a value appends a topleft child
			// whose rect attribute holds that value and stores the attribute; a second set then
			// only changes that attribute's value, so no duplicate child appears.
			set {if(this.topLeft != null) this.topLeft.Value = value; else { topLeft = AddRectangle("topleft", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The top rectangle."),
		DisplayName("Top")]
		public string Top
		{
			get {if(this.top == null) return ""; return this.top.Value;}
			set {if(this.top != null) this.top.Value = value; else { this.top = AddRectangle("top", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The top right rectangle."),
		DisplayName("Top Right")]
		public string TopRight
		{
			get {if(this.topRight == null) return ""; return this.topRight.Value;}
			set {if(this.topRight != null) this.topRight.Value = value; else { topRight = AddRectangle("topright", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The left rectangle."),
		DisplayName("Left")]
		public string Left
		{
			get {if(this.left == null) return ""; return this.left.Value;}
			set {if(this.left != null) this.left.Value = value; else { this.left = AddRectangle("left", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The middle rectangle."),
		DisplayName("Middle")]
		public string Middle
		{
			get {if(this.middle == null) return ""; return this.middle.Value;}
			set {if(this.middle != null) this.middle.Value = value; else { middle = AddRectangle("middle", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The right rectangle."),
		DisplayName("Right")]
		public string Right
		{
			get {if(this.right == null) return ""; return this.right.Value;}
			set {if(this.right != null) this.right.Value = value; else { right = AddRectangle("right", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The bottom left rectangle."),
		DisplayName("Bottom Left")]
		public string BottomLeft
		{
			get {if(this.bottomLeft == null) return ""; return this.bottomLeft.Value;}
			set {if(this.bottomLeft != null) this.bottomLeft.Value = value; else { bottomLeft = AddRectangle("bottomleft", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The top left rectangle."),
		DisplayName("Bottom")]
		public string Bottom
		{
			get {if(this.bottom == null) return ""; return this.bottom.Value;}
			set {if(this.bottom != null) this.bottom.Value = value; else { bottom = AddRectangle("bottom", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The top left rectangle."),
		DisplayName("Bottom Right")]
		public string BottomRight
		{
			get {if(this.bottomRight == null) return ""; return this.bottomRight.Value;}
			set {if(this.bottomRight != null) this.bottomRight.Value = value; else { bottomRight = AddRectangle("bottomright", value);} }
		}
		
		[Category("Frame Rectangles"),
		Description("The rectangle that defines the decal."),
		DisplayName("Decal")]
		public string Decal
		{
			get {if(this.decal == null) return ""; return this.decal.Value;}
			set {if(this.decal != null) this.decal.Value = value; else { decal = AddRectangle("decal", value);} }
		}
		
		#endregion
		

		#region Ctor
		
		public FrameDefWrapper(Element frameDef)
		{	
			// hasChanged is left at its default of false.
			this.element = frameDef;
			nameAttribute= frameDef.FindAttribute("name");
			// Only the first child of each name is used; any later child with the same name is
			// never read or changed.
			Element el = frameDef.FindFirstElement("bitmap", false);
			if(el != null){
				bitmapAttribute = el.FindAttribute("file");
			}
			el = frameDef.FindFirstElement("topleft", false);
			if(el != null){
				topLeft = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("top", false);
			if(el != null){
				top = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("topright", false);
			if(el != null){
				topRight = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("left", false);
			if(el != null){
				left = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("middle", false);
			if(el != null){
				middle = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("right", false);
			if(el != null){
				right = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("bottomleft", false);
			if(el != null){
				bottomLeft = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("bottom", false);
			if(el != null){
				bottom = el.FindAttribute("rect");
			}
			el = frameDef.FindFirstElement("bottomright", false);
			if(el != null){
				bottomRight = el.FindAttribute("rect");
			}
			
			el = frameDef.FindFirstElement("decal", false);
			if(el != null){
				decal = el.FindAttribute("rect");
			}			
		}
		#endregion
		#region Private
		/// <summary>
		/// Creates a child named for the rectangle with one rect attribute holding the value,
		/// appends it to the frame element, and returns the attribute so the caller can keep it in
		/// its field. It does not check for an existing child of that name; the setters call it
		/// only when their field is null.
		/// </summary>
		private Attribute AddRectangle(string name, string value) {
			Element rectangleElement = new Element();
			rectangleElement.Name = name;
			Attribute attr = new Attribute();
			attr.Name = "rect";
			attr.Value = value;
			rectangleElement.Attributes.Add(attr);
			this.element.ChildElements.Add(rectangleElement);
			return attr;
		}
		
		#endregion
		
		#region IPropertyWrapper implementation
		/// <summary>
		/// No setter in this class raises this flag, including those that add children.
		/// </summary>
		[Browsable(false)]
		public bool HasChanged{
			get{return this.hasChanged;}
			set{hasChanged = value;}
		}
		
		[Browsable(false)]
		public Syvezo.Xml.Element Data
		{
			get { return element; }
		}
		#endregion
		
	}
}
