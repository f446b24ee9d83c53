/*
 * Presents one custom-dice XML element as string properties that a property grid can show and
 * edit. The constructor looks up the name attribute and the model, menuicon and script child
 * elements once and caches them. Every property getter and setter then reads or writes the cached
 * node directly. A node whose lookup gave null reads as an empty string, and writes to it are
 * silently dropped. The grid shows the Name, Model and Icon properties but hides Script.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using Syvezo.Xml;
using Syvezo.Windows.Forms;
using Syvezo.RuleForge;
using Syvezo.RuleForge.Interfaces;
using Attribute = Syvezo.Xml.Attribute;

namespace Syvezo.RuleForge.Property
{
	public class CustomDieWrapper:IPropertyWrapper<Element>
	{
		private bool hasChanged;
		[Category("Custom Dice"),
		Description("The name of the custom dice, shown in the custom dice menu.")]
		public string Name
		{
			get
			{
				if(nameAttribute!=null)
				return nameAttribute.Value;
				return "";
			}
			set
			{
				if(nameAttribute!=null)
				nameAttribute.Value=value;
			}
		}
		
		[Description("The model on which the custom dice will be available. (d4, d6, d8, d10, d12, d20)"),
		Category("Custom Dice")]
		public string Model
		{
			get
			{
				if(modelElement!=null)
				return modelElement.Value;
				return "";
			}
			set{
				if(modelElement!=null)
				modelElement.Value=value;
			}
		}
		
		[Description("The icon to use in the radial menu."),
		DisplayName("Menu Icon"),
		Category("Custom Dice")]
		public string Icon
		{
			get
			{
				if(iconElement!=null)
				return iconElement.Value;
				return "";
			}
			set{
				if(iconElement!=null)
				iconElement.Value=value;
			}
		}
		
		/// <summary>
		/// Browsable(false) keeps this property out of the grid, but code can still read and write
		/// the script text through it.
		/// </summary>
		[Description("The Lua script handling onValue and other events (using in-line Lua syntax)."),
		Browsable(false),
		Category("Custom Dice")]
		public string Script
		{
			get
			{
				if(scriptElement!=null)
				return scriptElement.Value;
				return "";
			}
			set{
				if(scriptElement!=null)
				scriptElement.Value=value;
			}
		}
		
		private Element element;
		
		private Attribute nameAttribute;
		private Element modelElement;
		private Element iconElement;
		private Element scriptElement;
		
		/// <summary>
		/// The lookups run only here, so child nodes added to the element afterwards are not seen
		/// by this wrapper.
		/// </summary>
		public CustomDieWrapper(Element element)
		{
			hasChanged=false;
			this.element=element;
			
			nameAttribute=element.FindAttribute("name");
			
			modelElement=element.FindFirstElement("model", false);
			
			iconElement=element.FindFirstElement("menuicon", false);
			scriptElement=element.FindFirstElement("script", false);
		}
		
		/// <summary>
		/// Only the constructor assigns this flag, setting it to false; nothing in this class
		/// raises it, so callers must set it after an edit.
		/// </summary>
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
