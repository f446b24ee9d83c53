/*
 * Holds a named grammar rule with an indent flag and a pattern, and converts it to and from a
 * production XML element whose text is the pattern's string form.
 */
namespace Syvezo.CodeBox {
	using System;
	using System.Text.RegularExpressions;
	using Syvezo.Xml;

	public class Production {
		public string Name;
		public bool Indents;
		public PatternList Pattern = new PatternList();
		public override string ToString() {
			return Pattern.ToString();
		}
		public string Xml {
			get {
				// Name and pattern text are XML-encoded, and the indents attribute is written only
				// when true.
				if (Indents)
					return "  <production name='" + Element.XmlEncode(Name) + "' indents='true'>" + Element.XmlEncode(ToString()) + "</production>";
				else
					return "  <production name='" + Element.XmlEncode(Name) + "'>" + Element.XmlEncode(ToString()) + "</production>";
			}
			set {
				// Runs of two or more whitespace characters collapse to one space before parsing,
				// so a pattern spread over several lines reads as one.
				value = Regex.Replace(value, "([ \t\n\r]{2,})", " ");
				try {
					FileParser parser = new FileParser(value);
					Element first = parser.FindFirstElement("production");
					if (first != null) {
						Syvezo.Xml.Attribute attrib = first.FindAttribute("name");
						if (attrib != null) {
							Name = attrib.Value;
						}
						Syvezo.Xml.Attribute indentsAttribute = first.FindAttribute("indents");
						if (indentsAttribute != null) {
							// A missing or unparsable indents attribute leaves Indents false.
							if (!bool.TryParse(indentsAttribute.Value, out Indents))
								Indents = false;
						}
						else
							Indents = false;
						Pattern.FromString(Element.XmlDecode(first.Value));
					}
				}
				catch (Exception error) {
					// On any failure the production is reset to empty before the exception is
					// rethrown.
					Name = "";
					Indents = false;
					Pattern.Clear();
					throw error;
				}
			}
		}

		public Production(string source) {
			Xml = source;
		}
	}
}
