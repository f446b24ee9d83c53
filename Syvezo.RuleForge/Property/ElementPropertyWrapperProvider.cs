/*
 * Chooses a wrapper type for an element by its tag name, so callers get a property grid object
 * matched to that kind of element.
 */
using Syvezo.RuleForge.Interfaces;
using Syvezo.Xml;
using System;
using Syvezo.RuleForge;
namespace Syvezo.RuleForge.Property
{
	public static class ElementPropertyWrapperProvider
	{
		public static IPropertyWrapper<Element> CreateInstance(Element element) {
			IPropertyWrapper<Element> result = null;
			
			// Names are lowered before comparing, so "DieBox" and "diebox" both yield a
			// DieBoxWrapper; each branch hands the same element to the chosen constructor.
			if(element.Name.ToLower() == "includefile") {
				result = new IncludeFileWrapper(element);
			} else if(element.Name.ToLower() == "font") {
				result = new FontWrapper(element);
			} else if(element.Name.ToLower() == "template") {
				result = new TemplateWrapper(element);
			} else if(element.Name.ToLower() == "framedef") {
				result = new FrameDefWrapper(element);
			} else if(element.Name.ToLower() == "icon") {
				result = new IconWrapper(element);
			} else if(element.Name.ToLower() == "portraitset") {
				result = new PortraitSetWrapper(element);
			} else if(element.Name.ToLower() == "die") {
				result = new DieWrapper(element);
			} else if(element.Name.ToLower() == "customdie") {
				result = new CustomDieWrapper(element);
			} else if(element.Name.ToLower() == "diebox") {
				result = new DieBoxWrapper(element);
			} else if(element.Name.ToLower() == "pollbox") {
				result = new PollBoxWrapper(element);
			} else {
				// Any tag not listed, such as "bitmap", falls back to the generic wrapper, so the
				// result is never null.
				result = new ElementPropertyWrapper(element);
			}
			
			return result;
		}
	}
}
