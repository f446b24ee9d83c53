/*
 * Represents one element of a grammar pattern, with its kind chosen from the first character of
 * its text. A quote marks an operator, $ a production reference, ! a token reference, [ an option,
 * { a repeat and ( an alternation, and any other text is a keyword. ToString writes the same
 * markers back. Option, Repeat and Alternation items hold nested PatternList objects instead of a
 * Value.
 */
namespace Syvezo.CodeBox {
	using System;
	using System.Collections.Generic;

	public class PatternItem {
		public enum ItemType { 
			Keyword, 
			Operator, 
			Production, 
			Token, 
			Alternation,
			Option,
			Repeat
		};

		public ItemType Type;
		public string Value;
		public PatternList Pattern = new PatternList();
		public List<PatternList> Alternates = new List<PatternList>();
		public void FromString(string source) {
			switch (source[0]) {
				case '\'':
					Type = ItemType.Operator;
					// Strips the surrounding quotes, so "'+'" gives Value "+".
					Value = source.Substring(1, source.Length - 2);
					break;
				case '$':
					Type = ItemType.Production;
					// "$expr" gives Value "expr"; the ! case strips its marker the same way.
					Value = source.Substring(1);
					break;
				case '!':
					Type = ItemType.Token;
					Value = source.Substring(1);
					break;
				case '[':
					Type = ItemType.Option;
					// The text between the brackets is parsed as a nested pattern, so "[a b]"
					// parses "a b".
					Pattern.FromString(source.Substring(1, source.Length - 2));
					break;
				case '{':
					Type = ItemType.Repeat;
					Pattern.FromString(source.Substring(1, source.Length - 2));
					break;
				case '(':
					Type = ItemType.Alternation;
					// PatternList.Parse returns the text it did not consume. That text must start
					// with ")" to end the alternation or "|" to begin another alternate.
					while (true) {
						PatternList alternate = new PatternList();
						source = alternate.Parse(source);
						Alternates.Add(alternate);
						if (source[0] == ')') {
							source = source.Substring(1);
							break;
						}
						else if(source[0] != '|') {
							// Any other character stops parsing with an exception.
							throw new Exception("Expected | or ) in alternation pattern");
						}
						else {
							source = source.Substring(1);
						}
					}
					break;
				default:
					Type = ItemType.Keyword;
					Value = source;
					break;
			}
		}
		public override string ToString() {
			switch(Type) {
				case ItemType.Keyword:
					return Value;
				case ItemType.Operator:
					return "'" + Value + "'";
				case ItemType.Production:
					return "$" + Value;
				case ItemType.Token:
					return "!" + Value;
				case ItemType.Option:
					return "[ " + Pattern.ToString() + " ]";
				case ItemType.Repeat:
					return "{ " + Pattern.ToString() + " }";
				case ItemType.Alternation:
					string str = "";
					foreach (PatternList alternate in Alternates) {
						// Alternates are joined with " | ", so alternates a and b print as "( a |
						// b )".
						if (str == "")
							str = alternate.ToString();
						else
							str += " | " + alternate.ToString();
					}
					return "( " + str + " )";
				default:
					return "#ERR#";
			}
		}
	}
}
