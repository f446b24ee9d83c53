/*
 * Fallback wrapper that shows any element generically: its tag name, inner value, attribute list
 * and child list, all read straight from the element it holds.
 */
using System;
using System.Collections.Generic;
using Syvezo.Xml;
using System.ComponentModel;
using Syvezo.RuleForge.Interfaces;

namespace Syvezo.RuleForge.Property
{
	public sealed class ElementPropertyWrapper : IPropertyWrapper<Element>
	{
		private bool hasChanged;
		private Element dataElement;
		
		public ElementPropertyWrapper(Element element) {
			this.hasChanged = false;
			dataElement = element;
		}
		[Category("Element"),
		Description("The tag name of this element."),
		DisplayName("Name")]
		public string ElementName
		{ 
			// Read-only, so the tag cannot be renamed through the grid.
			get
			{
				return dataElement.Name;
			}
		}
		
		[Category("Element"),
		Description("The inner value of this element, if any."),
		DisplayName("Value")]
		public string ElementValue
		{ 
			get
			{
				return dataElement.Value;
			}
			set
			{
				// Sets the element's inner value directly; HasChanged is not touched.
				dataElement.Value = value;
			} 
		}
		
		[Category("Element"),
		Description("A collection of this element's attributes.")]
		public List<Syvezo.Xml.Attribute> Attributes
		{ 
			// Attributes and Children have getters only, so the lists themselves cannot be
			// replaced through this wrapper.
			get
			{
				return dataElement.Attributes;
			}
		}
		
		[Category("Element"),
		Description("All child elements within this element.")]
		public List<Element>Children
		{
			get {return dataElement.ChildElements;}
		}
		#region IPropertyWrapper implementation
		[Browsable(false)]
		public bool HasChanged{
			get{return this.hasChanged;}
			set{hasChanged = value;}
		}
		
		[Browsable(false)]
		public Syvezo.Xml.Element Data
		{
			get { return dataElement; }
		}
		#endregion
	}
}
