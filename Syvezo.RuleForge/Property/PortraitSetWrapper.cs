/*
 * Presents one portrait-set XML element as three grid-editable strings: Name, Base and Mask. The
 * constructor caches the name attribute and the base and mask child elements. Each property then
 * reads or writes the cached node's Value. The properties have no null checks, so the wrapped
 * element must contain all three nodes for the properties to work. HasChanged starts false and is
 * changed only by callers.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;

using Syvezo.Xml;
using Syvezo.RuleForge;
using Syvezo.RuleForge.Interfaces;
using Attribute = Syvezo.Xml.Attribute;

namespace Syvezo.RuleForge.Property
{
	public class PortraitSetWrapper:IPropertyWrapper<Element>
	{
		private bool hasChanged=false;
		
		[Description("The name of the portrait set."),
		Category("Portrait Set")]
		public string Name
		{
			get{return nameAttribute.Value;}
			set{nameAttribute.Value=value;}
		}
		
		[Description("The base of the portrait set."),
		Category("Portrait Set")]
		public string Base
		{
			get{return baseElement.Value;}
			set{baseElement.Value=value;}
		}
		
		[Description("The mask of the portrait set."),
		Category("Portrait Set")]
		public string Mask
		{
			get{return maskElement.Value;}
			set{maskElement.Value=value;}
		}
		
		private Element element;
		private Attribute nameAttribute;
		private Element baseElement;
		private Element maskElement;
		
		public PortraitSetWrapper(Element element)
		{
			this.element=element;
			
			nameAttribute=element.FindAttribute("name");
			
			baseElement=element.FindFirstElement("base", false);
			maskElement=element.FindFirstElement("mask", false);
		}
		
		[Browsable(false)]
		public bool HasChanged
		{
			get{return hasChanged;}
			set{hasChanged=value;}
		}
		
		[Browsable(false)]
		public Element Data
		{
			get{return element;}
		}
	}
}
