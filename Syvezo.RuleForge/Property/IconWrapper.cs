/*
 * Wraps an icon element, exposing its name and file attributes, both found on the element itself,
 * as two editable grid properties.
 */
using Syvezo.Xml;
using System.ComponentModel;
using Syvezo.RuleForge.Interfaces;
using Syvezo.RuleForge;
namespace Syvezo.RuleForge.Property
{
	public class IconWrapper : IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element element;
		private Attribute nameAttribute, fileAttribute;
		
		#region Element properties
		[Category("Icon"),
		Description("The name of the icon. This is the name that other elements refer to.")]
		public string Name
		{
			// Name and File have no null check, so reading or setting them depends on both
			// attributes having been found in the constructor.
			get {return this.nameAttribute.Value;}
			set { nameAttribute.Value = value; }
		}
		[Category("Icon"),
		Description("The relative path of the icon file.")]
		public string File
		{
			get {return this.fileAttribute.Value;}
			set { fileAttribute.Value = value; }
		}
		#endregion
		#region Ctor
		public IconWrapper(Syvezo.Xml.Element element) {
			this.hasChanged= false;
			this.element = element;
			// The attributes are fetched once; setters then write into these same attribute
			// objects.
			this.nameAttribute = element.FindAttribute("name");
			this.fileAttribute = element.FindAttribute("file");
			
			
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
