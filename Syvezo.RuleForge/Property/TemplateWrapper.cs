/*
 * Wraps a template element so its name attribute can be viewed and edited in a property grid.
 */
using Syvezo.RuleForge;
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;


namespace Syvezo.RuleForge.Property
{
	public class TemplateWrapper: IPropertyWrapper<Element>
	{
		private Element element;
		private Attribute nameAttribute;
		
		
		#region Element properties
		[System.ComponentModel.Category("Template"),
		System.ComponentModel.Description("The template name.")]
		public string Name
		{
			// No null check: reading or writing Name depends on the element having had a name
			// attribute when the wrapper was built.
			get {return this.nameAttribute.Value;}
			set { nameAttribute.Value = value; }
		}
		#endregion
		
		#region Ctor
		public TemplateWrapper(Element element) {
			this.element = element;

			this.nameAttribute = element.FindAttribute("name");

		}
		#endregion
		#region IPropertyWrapper implementation
		[System.ComponentModel.Browsable(false)]
		public bool HasChanged{
			get{return hasChanged;}
			set{hasChanged = value;}
		}
		/// <summary>
		/// Declared after the property that uses it; the initializer sets it to false before the
		/// constructor body runs.
		/// </summary>
		private bool hasChanged = false;
		
		[System.ComponentModel.Browsable(false)]
		public Syvezo.Xml.Element Data
		{
			get { return element; }
		}
		#endregion
		
	}
}
