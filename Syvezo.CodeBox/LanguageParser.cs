/*
 * Splits source text into tokens by trying each token-class regex of the loaded language against
 * the text not yet consumed, and turns identifiers found in the keyword table into keywords.
 * Setting Source or calling Rewind restarts from the full text. UnLex pushes tokens onto a stack
 * that LexNext drains before it lexes any more text.
 */
namespace Syvezo.CodeBox {
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using System.IO;

	public class LanguageParser {
		private string source;

		public bool IsFinished {
			get {
				// Finished only when no text remains and no pushed-back tokens are waiting.
				return currentPass == "" && tokens.Count == 0;
			}
		}

		public Token LexNext() {
			if (tokens.Count > 0)
				return tokens.Pop();
			
			// Classes are tried in the dictionary's enumeration order, and the first class with
			// any match wins.
			foreach (KeyValuePair<string,TokenClass> tokenClass in Language.TokenClasses) {
				TokenClass aClass = tokenClass.Value;
				MatchCollection result = aClass.Match.Matches(currentPass);
				if (result.Count > 0) {
					Token retVal = new Token(aClass.Name, result[0].ToString());
					// This drops the matched text from the front.
					currentPass = currentPass.Substring(result[0].Length);
					if (retVal.Type == "identifier") {
						if (Language.IsCaseSensitive) {
							if (Language.Keywords.ContainsKey(retVal.Value)) {
								retVal.Type = "keyword";
							}
						}
						else {
							// Without case sensitivity, the lookup uses the lowered text, and the
							// value is replaced by the table's stored form, so "BEGIN" becomes
							// whatever Keywords["begin"] holds.
							if (Language.Keywords.ContainsKey(retVal.Value.ToLower())) {
								retVal.Type = "keyword";
								retVal.Value = Language.Keywords[retVal.Value.ToLower()];
							}
						}
					}
					return retVal;
				}
			}
			// When no class matches, one character is emitted as UNRECOGNISED, so each call still
			// shortens the remaining text.
			Token ret = new Token("UNRECOGNISED", currentPass[0].ToString());
			currentPass = currentPass.Substring(1);
			return ret;
		}
		public void Rewind() {
			currentPass = source;
			tokens.Clear();
			tokens.TrimExcess();
		}
		public string Source {
			set {
				source = value;
				Rewind();
			}
		}
		/// <summary>
		/// Pushed tokens come back from LexNext in reverse order of pushing.
		/// </summary>
		public void UnLex(Token Item) {
			tokens.Push(Item);
		}

		public readonly Language Language = new Language();
		private Stack<Token> tokens = new Stack<Token>();
		private string currentPass;
		
		/// <summary>
		/// Reads the whole file and builds the Language from its text, replacing the default
		/// instance.
		/// </summary>
		public LanguageParser(string FilePath) {
			StreamReader read = new StreamReader(FilePath);
			string lang = read.ReadToEnd();
			read.Close();
			Language = new Language(lang);
		}
		public LanguageParser() { }
	}
}
