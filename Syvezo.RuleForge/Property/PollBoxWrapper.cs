/*
 * Presents a poll box element to a property grid as five string properties, taken from attributes
 * on its frame, margin and icons children. The constructor looks up each child once and stores the
 * attribute objects, and every get or set then goes through those stored objects. A property whose
 * attribute was not found reads as an empty string and drops writes, adding no markup.
 */
using System.ComponentModel;
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;
using Syvezo.RuleForge;

namespace Syvezo.RuleForge.Property
{
	public class PollBoxWrapper : IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element element;
		/// <summary>
		/// Null entries mean the child element was absent when the wrapper was built.
		/// </summary>
		private Attribute frameName, marginValue, marginNumberTail, emptyIcon, checkedIcon;
		
		#region Element properties
		[Category("Poll Box"),
		Description("The name of the frame to use for the poll box."),
		DisplayName("Frame Name")]
		public string FrameName
		{
			get {if(this.frameName != null) return this.frameName.Value; return "";}
			// Assignment to a missing attribute is a silent no-op.
			set {if(this.frameName != null) frameName.Value = value; }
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
		
		[Category("Icons"),
		Description(""),
		DisplayName("Empty")]
		public string EmptyIcon
		{
			get {if(this.emptyIcon != null) return this.emptyIcon.Value; return "";}
			set {if(this.emptyIcon != null) emptyIcon.Value = value; }
		}
		
		[Category("Icons"),
		Description(""),
		DisplayName("Checked")]
		public string CheckedIcon
		{
			get {if(this.checkedIcon != null) return this.checkedIcon.Value; return "";}
			set {if(this.checkedIcon != null) checkedIcon.Value = value; }
		}
		#endregion
		#region Ctor
		public PollBoxWrapper(Element element) {
			this.hasChanged= false;
			this.element = element;
			// Each child is optional. A missing child leaves its fields null, and the matching
			// properties then read as empty.
			Element el = element.FindFirstElement("frame", false);
			if(el != null){
				this.frameName = el.FindAttribute("name");
			}
			
			el = element.FindFirstElement("margin", false);
			if(el != null){
				this.marginValue = el.FindAttribute("value");
				this.marginNumberTail = el.FindAttribute("numbertailmargin");
			}
			
			// One icons child supplies both the empty and checked attributes, so a missing icons
			// child leaves both icon properties empty at once.
			el = element.FindFirstElement("icons", false);
			if(el != null){
				this.emptyIcon = el.FindAttribute("empty");
				this.checkedIcon = el.FindAttribute("checked");
			}

		}
		#endregion
		#region IPropertyWrapper implementation
		/// <summary>
		/// The setters do not raise this flag; callers assign it themselves.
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
