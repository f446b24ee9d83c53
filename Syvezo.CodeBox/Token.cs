/*
 * Holds a lexed token's type and text, with a debug string form and an XML form read from and
 * written to a token element.
 */
namespace Syvezo.CodeBox {
	using Syvezo.Xml;
	using System;

	public class Token {
		public string Type = "", Value = null;
		public override string ToString() {
			switch (Type) {
				case "whitespace":
					// Whitespace prints as its raw text, and other tokens print as "{type:
					// value}".
					return (Value);
				default:
					return "{" + Type + ": " + Value + "}";
			}
		}
		public string Xml {
			get {
				return "<token type='" + Element.XmlEncode(Type) + "'>" + Element.XmlEncode(Value, true) + "</token>";
			}
			set {
				try {
					FileParser parser = new FileParser(value);
					Element temp = parser.FindFirstElement("token");
					// A missing element or type attribute throws, and the catch below resets the
					// token before rethrowing.
					Type = temp.FindAttribute("type").Value;
					Value = Element.XmlDecode(temp.Value);
				}
				catch (Exception error) {
					Type = "";
					Value = null;
					throw error;
				}
			}
		}
		public Token(string type, string value) {
			Type = type;
			Value = value;
		}
	}
}
