/*
 * Names a category of token and wraps the regular expression that recognises it, keeping case
 * sensitivity in the regex options. It can be built from a name with a regex or pattern string, or
 * from a tokenClass XML element that has a name attribute and a nested pattern element.
 */
namespace Syvezo.CodeBox {
	using System;
	using System.Text.RegularExpressions;
	using Syvezo.Xml;

	public class TokenClass {

		private Regex match = null;
		public string Name = "";
		public bool CaseSensitive {
			get {
				// Case sensitivity is read back from the IgnoreCase option rather than stored
				// separately.
				if ((match.Options & RegexOptions.IgnoreCase) == RegexOptions.IgnoreCase)
					return false;
				return true;
			}
		}
		public Regex Match {
			get {
				return match;
			}
			set {
				match = value;
			}
		}
		public string Pattern {
			get {
				return match.ToString();
			}
			set {
				// A new pattern keeps the current regex's options, so match must already be set.
				match = new Regex(value, match.Options);
			}
		}
		public string Xml {
			get {
				return "  <tokenClass name='" + Element.XmlEncode(Name) + "'>\r\n   <pattern>" + Element.XmlEncode(Pattern) + "</pattern>\r\n  </tokenClass>";
			}
			set {
				try {
					FileParser parser = new FileParser(value);
					Element first = parser.FindFirstElement("tokenClass");
					if (first != null) {
						Syvezo.Xml.Attribute attrib = first.FindAttribute("name");
						if (attrib != null) {
							Name = attrib.Value;
						}
						Element pattern = first.FindFirstElement("pattern", false);
						if (pattern != null) {
							Pattern = Element.XmlDecode(pattern.Value);
						}
					}
				}
				catch (Exception error) {
					Name = "";
					// After a failure match is null, so Pattern and CaseSensitive cannot be used
					// until a new regex is assigned.
					match = null;
					throw error;
				}
			}
		}
		internal TokenClass(string name, Regex match) {
			this.Name = name;
			this.match = match;
		}
		internal TokenClass(string name, string pattern, bool isCaseSensitive) {
			this.Name = name;
			if (isCaseSensitive)
				match = new Regex(pattern);
			else
				match = new Regex(pattern, RegexOptions.IgnoreCase);
		}
		internal TokenClass(string source, bool isCaseSensitive) {
			if (isCaseSensitive)
				match = new Regex("");
			else
				match = new Regex("", RegexOptions.IgnoreCase);
			Xml = source;
		}
		private TokenClass() { }
	}
}
