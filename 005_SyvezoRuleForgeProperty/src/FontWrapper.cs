using System.ComponentModel;
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;

namespace Syvezo.RuleForge.Property
{
	/// <summary>
	/// Wraps a font element, exposing the name attribute of its fgffile child and the value
	/// attribute of its color child.
	/// </summary>
	public class FontWrapper : IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element element;
		private Attribute fgfFileName, colorValue;
		
		#region Element properties
		[Category("Font"),
		Description("The filename of the font file.")]
		public string File
		{
			get {return this.fgfFileName.Value;}
			set { fgfFileName.Value = value; }
		}
		[Category("Font"),
		Description("The RGB color of the font in the format #RRGGBB.")]
		public string Color
		{
			get {return this.colorValue.Value;}
			set { colorValue.Value = value; }
		}
		#endregion
		#region Ctor
		public FontWrapper(Element element) {
			this.element = element;
			// Both children must exist, because FindAttribute is called on them without null
			// checks. The attributes must also exist, since the getters dereference them.
			Element el = element.FindFirstElement("fgffile", false);
			fgfFileName = el.FindAttribute("name");
			Element el2 = element.FindFirstElement("color", false);
			colorValue = el2.FindAttribute("value");

		}
		#endregion
		#region IPropertyWrapper implementation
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
