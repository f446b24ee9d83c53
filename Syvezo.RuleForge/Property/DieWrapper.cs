/*
 * Exposes a die element's name attribute and its icon and position children as grid properties,
 * looked up once in the constructor and then read and written in place.
 */
using Syvezo.Xml;
using System.ComponentModel;
using Syvezo.RuleForge.Interfaces;
namespace Syvezo.RuleForge.Property
{
	public class DieWrapper : IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element element;
		private Attribute nameAttribute;
		private Element iconElement, positionElement;
		
		#region Element properties
		[Category("Die"),
		Description("The name of the built-in die. (d4, d6, d8, d10, d12, d20, d100 or dmdie)"),
		ReadOnly(true)]
		public string Name
		{
			// Name and Icon have no null check, so they depend on the element carrying a name
			// attribute and an icon child; only Position has a fallback.
			get {return this.nameAttribute.Value;}
			set { nameAttribute.Value = value; }
		}
		[Category("Die"),
		Description("The icon to use in the chatwindow when the die is rolled.")]
		public string Icon
		{
			// Icon edits the icon child's inner value, not an attribute.
			get {return this.iconElement.Value;}
			set { iconElement.Value = value; }
		}
		
		[Category("Die"),
		Description("The initial starting position (x,y) of the die on the desktop. A negative value seems to be measured from the opposite edge. Eg. A -10 y value is 10 pixels from the bottom of the desktop.")]
		public string Position
		{
			// A missing position child reads as the text "None." and ignores writes rather than
			// adding a child.
			get {if(this.positionElement != null) return this.positionElement.Value; return "None.";}
			set {if(this.positionElement != null){ this.positionElement.Value = value;}}
		}
		#endregion
		#region Ctor
		public DieWrapper(Element element) {
			this.hasChanged= false;
			this.element = element;
			this.nameAttribute = element.FindAttribute("name");
			iconElement = element.FindFirstElement("icon", false);
			this.positionElement = element.FindFirstElement("position", false);
			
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
