/*
 * Presents a die box element to a property grid as six string properties in named categories, by
 * holding the attributes of its frame, secreticon, margin and tracker children. The constructor
 * looks up each child once and keeps the attribute objects. Every later get or set then reads or
 * writes those attributes directly rather than searching the element again. A setter whose
 * attribute was not found does nothing and adds no markup, so that property stays empty in the
 * grid. HasChanged and Data give the caller an edit flag and the wrapped element.
 */
using System.ComponentModel;
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;
using Syvezo.RuleForge;

namespace Syvezo.RuleForge.Property
{
	public class DieBoxWrapper : IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element element;
		/// <summary>
		/// Attribute objects taken from the element's children at construction; each stays null
		/// when its child element is absent.
		/// </summary>
		private Attribute frameName, secretIcon, marginValue, marginNumberTail, dieCountMargin, dieCountFont;
		
		#region Element properties
		
		[Category("Die Box"),
		Description("The name of the frame to use for the die box."),
		DisplayName("Frame Name")]
		public string FrameName
		{
			get {if(this.frameName != null) return this.frameName.Value; return "";}
			// Writes go straight into the attribute object, so the element's markup changes at
			// once; a null attribute makes the assignment a silent no-op.
			set {if(this.frameName != null) frameName.Value = value; }
		}
		
		[Category("Die Box"),
		Description(""),
		DisplayName("Secret Icon")]
		public string SecretIcon
		{
			get {if(this.secretIcon != null) return this.secretIcon.Value; return "";}
			set {if(this.secretIcon != null) secretIcon.Value = value; }
		}
		
		[Category("Margins"),
		Description(""),
		DisplayName("Margin")]
		public string MarginValue
		{
			get {if(this.marginValue != null) return this.marginValue.Value; return "";}
			set {if(this.marginValue != null) marginValue.Value = value; }
		}
		
		[Category("Margins"),
		Description(""),
		DisplayName("Number Tail")]
		public string MarginNumberTail
		{
			get {if(this.marginNumberTail != null) return this.marginNumberTail.Value; return "";}
			set {if(this.marginNumberTail != null) marginNumberTail.Value = value; }
		}
		
		[Category("Die Count Tracker"),
		Description(""),
		DisplayName("Margin")]
		public string DieCountMargin
		{
			get {if(this.dieCountMargin != null) return this.dieCountMargin.Value; return "";}
			set {if(this.dieCountMargin != null) dieCountMargin.Value = value; }
		}
		
		[Category("Die Count Tracker"),
		Description(""),
		DisplayName("Font")]
		public string DieCountFont
		{
			get {if(this.dieCountFont != null) return this.dieCountFont.Value; return "";}
			set {if(this.dieCountFont != null) dieCountFont.Value = value; }
		}
		#endregion
		#region Ctor
		public DieBoxWrapper(Element element) {
			this.hasChanged= false;
			this.element = element;
			// Each child is optional. A missing child leaves its fields null, and the matching
			// properties then read as empty.
			Element el = element.FindFirstElement("frame", false);
			if(el != null){
				this.frameName = el.FindAttribute("name");
			}
			
			el = element.FindFirstElement("secreticon", false);
			if(el != null){
				this.secretIcon = el.FindAttribute("name");
			}
			
			// One margin child feeds two properties, MarginValue and MarginNumberTail, from its
			// value and numbertailmargin attributes.
			el = element.FindFirstElement("margin", false);
			if(el != null){
				this.marginValue = el.FindAttribute("value");
				this.marginNumberTail = el.FindAttribute("numbertailmargin");
			}
			
			el = element.FindFirstElement("tracker", false);
			if(el != null){
				this.dieCountMargin = el.FindAttribute("diecountmargin");
				this.dieCountFont = el.FindAttribute("diecountfont");
			}

		}
		#endregion
		#region IPropertyWrapper implementation
		/// <summary>
		/// None of the setters above raise this flag; it changes only when a caller assigns it.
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
