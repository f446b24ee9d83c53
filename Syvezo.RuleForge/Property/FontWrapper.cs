/*
 * Shows a font element's file and color as two grid properties, read from the name attribute of
 * its fgffile child and the value attribute of its color child.
 */
using System.ComponentModel;
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;

namespace Syvezo.RuleForge.Property
{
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
			get {if(this.fgfFileName != null) return this.fgfFileName.Value; return "";}
			set {if(this.fgfFileName != null) fgfFileName.Value = value; }
		}
		[Category("Font"),
		Description("The RGB color of the font in the format #RRGGBB.")]
		public string Color
		{
			get {if(this.colorValue != null) return this.colorValue.Value; return "";}
			// Color text is stored as given; nothing here checks the #RRGGBB form.
			set {if(this.colorValue != null) colorValue.Value = value; }
		}
		#endregion
		#region Ctor
		/// <summary>
		/// hasChanged is not assigned here and keeps its default of false.
		/// </summary>
		public FontWrapper(Element element) {
			this.element = element;
			Element el = element.FindFirstElement("fgffile", false);
			// Either child may be absent; the matching property then reads empty and ignores
			// writes, with no markup added.
			if(el != null){
				fgfFileName = el.FindAttribute("name");
			}
			Element colorElement = element.FindFirstElement("color", false);
			if(colorElement != null){
				colorValue = colorElement.FindAttribute("value");
			}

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
