/*
 * Wraps an include file element so its source attribute can be read and edited as a single grid
 * property.
 */
using Syvezo.RuleForge;
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;


namespace Syvezo.RuleForge.Property
{
	public class IncludeFileWrapper : IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element element;
		private Attribute sourceAttribute;
		
		#region Element properties
		[System.ComponentModel.Category("IncludeFile"),
		System.ComponentModel.Description("The filename of the xml file to include.")]
		public string Source
		{
			get {if(this.sourceAttribute != null) { return sourceAttribute.Value;} return "";}
			set {
				// When the element had no source attribute, the first set creates one and adds it
				// to the element itself; later sets reuse it, so only one is added.
				if(this.sourceAttribute == null) {
					sourceAttribute = new Attribute();
					sourceAttribute.Name = "source";
					element.Attributes.Add(sourceAttribute);
				}
				sourceAttribute.Value = value;
			}
		}
		#endregion
		#region Ctor
		public IncludeFileWrapper(Element element) {
			this.element = element;
			// hasChanged keeps its default of false.
			sourceAttribute = element.FindAttribute("source");

		}
		#endregion
		#region IPropertyWrapper implementation
		[System.ComponentModel.Browsable(false)]
		public bool HasChanged{
			get{return this.hasChanged;}
			set{hasChanged = value;}
		}
		
		[System.ComponentModel.Browsable(false)]
		public Syvezo.Xml.Element Data
		{
			get { return element; }
		}
		#endregion
		
	}
}
