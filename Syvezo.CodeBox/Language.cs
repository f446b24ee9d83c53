/*
 * Holds a language definition read from XML: a name, a case-sensitivity flag, lists of keywords,
 * indent words and outdent words, and named token classes and productions. Setting Xml clears the
 * object, parses the language element, fills the dictionaries, and then Check verifies that every
 * pattern item in every production refers to something that exists; Check's result becomes
 * IsLoaded. Reading Xml writes the same shape back, but returns an empty string unless the last
 * load passed Check. Any failure during a load empties the object again and is rethrown wrapped in
 * a single exception.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Syvezo.Xml;

namespace Syvezo.CodeBox
{
    public class Language
    {
        private string name;
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Set only from Check's result at the end of a load; the Xml getter and callers rely on it
        /// to know the dictionaries are complete and consistent.
        /// </summary>
        private bool isLoaded;
        public bool IsLoaded
        {
            get
            {
                return isLoaded;
            }
        }


        private Dictionary<string, Production> productions = new Dictionary<string, Production>();
        /// <summary>
        /// The same dictionary instance is returned every time, so a reload empties and refills
        /// what callers already hold.
        /// </summary>
        public Dictionary<string, Production> Productions
        {
            get
            {
                return productions;
            }
        }

        private Dictionary<string, TokenClass> tokenClasses = new Dictionary<string, TokenClass>();
        public Dictionary<string, TokenClass> TokenClasses
        {
            get
            {
                return tokenClasses;
            }
        }

        /// <summary>
        /// The key is the lookup form, lowercased when the language is not case-sensitive, and the
        /// value is the spelling as written; for example "While" is stored under the key "while".
        /// </summary>
        private Dictionary<string, string> keywords = new Dictionary<string, string>();
        public Dictionary<string, string> Keywords
        {
            get
            {
                return keywords;
            }
        }

        /// <summary>
        /// Indents and outdents follow the same key and value rule as keywords.
        /// </summary>
        private Dictionary<string, string> indents = new Dictionary<string, string>();
        public Dictionary<string, string> Indents
        {
            get
            {
                return indents;
            }
        }

        private Dictionary<string, string> outdents = new Dictionary<string, string>();
        public Dictionary<string, string> Outdents
        {
            get
            {
                return outdents;
            }
        }

        private bool isCaseSensitive;
        public bool IsCaseSensitive
        {
            get
            {
                return isCaseSensitive;
            }
        }

        /// <summary>
        /// The production named "$start$" is the entry point; Check throws when productions exist
        /// but this one does not.
        /// </summary>
        public Production Start
        {
            get
            {
                if (productions.ContainsKey("$start$"))
                {
                    return productions["$start$"];
                }
                return null;
            }
        }

        /// <summary>
        /// The token class named "operator"; CheckPat tests operator items against it.
        /// </summary>
        public TokenClass Operators
        {
            get
            {
                if (tokenClasses.ContainsKey("operator"))
                {
                    return tokenClasses["operator"];
                }
                return null;
            }
        }


        public string Xml
        {
            get
            {
                string s = "";
                string list = "";

                // An empty string, rather than partial XML, is returned whenever the last load did
                // not pass Check.
                if (!IsLoaded)
                {
                    return "";
                }


                s = "<language name='" + Element.XmlEncode(Name, false) + "' caseSensitive='" + IsCaseSensitive.ToString() + "'>\r\n";
                s += " <keywords>";
                // Only keys are written, joined with '|', so a case-insensitive language emits the
                // lowercased forms rather than the original spellings; keys "if" and "else" give
                // "<keywords>if|else</keywords>".
                foreach (KeyValuePair<string, string> pair in keywords)
                {
                    if (list == "")
                    {
                        list += Element.XmlEncode(pair.Key);
                    }
                    else
                    {
                        list += "|" + Element.XmlEncode(pair.Key);
                    }
                }
                s += list + "</keywords>\r\n";

                list = "";
                s += " <indents>";
                foreach (KeyValuePair<string, string> pair in indents)
                {
                    if (list == "")
                    {
                        list += Element.XmlEncode(pair.Key);
                    }
                    else
                    {
                        list += "|" + Element.XmlEncode(pair.Key);
                    }
                }
                s += list + "</indents>\r\n";

                list = "";
                s += " <outdents>";
                foreach (KeyValuePair<string, string> pair in outdents)
                {
                    if (list == "")
                    {
                        list += Element.XmlEncode(pair.Key);
                    }
                    else
                    {
                        list += "|" + Element.XmlEncode(pair.Key);
                    }
                }
                s += list + "</outdents>\r\n";

                s += " <tokenClasses>\r\n";
                foreach (KeyValuePair<string, TokenClass> pair in tokenClasses)
                {
                    // Each token class and production serializes itself, in the dictionary's
                    // enumeration order.
                    s += pair.Value.Xml + "\r\n";
                }
                s += " </tokenClasses>\r\n";

                s += " <productions>\r\n";
                foreach (KeyValuePair<string, Production> pair in productions)
                {
                    s += pair.Value.Xml + "\r\n";
                }
                s += " </productions>\r\n";


                return s + "</language>";
            }

            set
            {
                // Clearing first ensures a failed load never leaves the previous definition mixed
                // with partially parsed data.
                Clear();
                try
                {
                    FileParser p = new FileParser(value);
                    Element e = p.FindFirstElement("language");
                    this.name = e.FindAttribute("name").Value;
                    // Convert.ToBoolean accepts "True" or "False" in any letter case, which
                    // matches what the getter writes; any other text throws a FormatException that
                    // the catch below wraps.
                    this.isCaseSensitive = Convert.ToBoolean( e.FindAttribute("caseSensitive").Value);

                    // get keywords
                    Element item = e.FindFirstElement("keywords", false);
                    string list = Element.XmlDecode(item.Value);
                    // An empty list splits into one empty string, which is then added as a key; a
                    // word that appears twice makes Dictionary.Add throw, and that exception ends
                    // the load through the catch.
                    string[] ary = list.Split('|');
                    foreach (string s in ary)
                    {
                        if (this.IsCaseSensitive)
                            this.keywords.Add(s, s);
                        else
                            this.keywords.Add(s.ToLower(), s);
                    }

                    // get indents
                    item = e.FindFirstElement("indents", false);
                    list = Element.XmlDecode(item.Value);
                    ary = list.Split('|');
                    foreach (string s in ary)
                    {
                        if (this.IsCaseSensitive)
                            this.indents.Add(s, s);
                        else
                            this.indents.Add(s.ToLower(), s);
                    }

                    // outdents
                    item = e.FindFirstElement("outdents", false);
                    list = Element.XmlDecode(item.Value);
                    ary = list.Split('|');
                    foreach (string s in ary)
                    {
                        if (this.IsCaseSensitive)
                            this.outdents.Add(s, s);
                        else
                            this.outdents.Add(s.ToLower(), s);
                    }


                    // get the token classes
                    List<Element> tokenClassElements = e.FindAll("tokenClass", true);
                    foreach (Element tokenClassElement in tokenClassElements)
                    {
                        // Token classes receive the case-sensitivity flag, while productions are
                        // built without it; a repeated name makes Add throw.
                        TokenClass tokenClass = new TokenClass(tokenClassElement.ToString(), IsCaseSensitive);
                        this.tokenClasses.Add(tokenClass.Name, tokenClass);
                    }
                    // load productions
                    List<Element> productionElements = e.FindAll("production", true);
                    foreach (Element productionElement in productionElements)
                    {
                        Production production = new Production(productionElement.ToString());
                        this.productions.Add(production.Name, production);
                    }

                    // Check can return false, which leaves the dictionaries filled but IsLoaded
                    // false. It can also throw on a missing start production or a missing
                    // reference, and the catch then clears everything.
                    this.isLoaded = Check();
                }
                catch (Exception ex)
                {
                    // The inner exception keeps the specific cause, such as "Missing keyword: x",
                    // beneath the generic message.
                    this.Clear();
                    throw new Exception("Invalid language definition", ex);
                }
            }
        }

        public Language(string sourceXml)
        {
           // Loading runs through the Xml setter, so an invalid definition makes this constructor
           // throw.
           this.Xml = sourceXml;
        }

        public Language()
        {
            // Leaves the name "(None)", no entries, and IsLoaded false.
            this.Clear();
        }

        private void Clear()
        {
            this.name = "(None)";
            this.isLoaded = false;
            this.isCaseSensitive = false;
            this.keywords.Clear();
            this.indents.Clear();
            this.outdents.Clear();
            this.tokenClasses.Clear();
            this.productions.Clear();
        }

        private bool Check()
        {
            // A definition with no productions counts as valid, so a set of keywords and token
            // classes alone still loads.
            if (this.productions.Count == 0)
                return true;

            if (this.Start == null)
            {
                // check to see if the start is ok
                throw new Exception("The language definition does not contain a starting production");
            }
            // Each production is checked once here. CheckPat checks production references only by
            // name, so a grammar that refers to itself does not make the check recurse without
            // end.
            foreach (KeyValuePair<string, Production> pair in productions)
            {
                if (!CheckPat(pair.Value.Pattern))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every item is checked in turn. A missing reference throws with the name that is
        /// missing. Unknown item types, and an empty list, return false.
        /// </summary>
        private bool CheckPat(PatternList pat)
        {
            foreach (PatternItem item in pat)
            {
                switch (item.Type)
                {
                    case PatternItem.ItemType.Keyword:
                        // In case-insensitive mode the keys are lowercased, so the lookup is too.
                        if (this.keywords.ContainsKey(this.IsCaseSensitive ? item.Value : item.Value.ToLower()))
                            break;
                        throw new Exception("Missing keyword: " + item.Value);
                    case PatternItem.ItemType.Operator:
                        // Without an "operator" token class, any operator item in a pattern fails
                        // the load.
                        if (Operators == null)
                        {
                            throw new Exception("Missing operator: " + item.Value);
                        }
                        // The item's text must give at least one match against the operator
                        // class's Match member.
                        if (Operators.Match.Matches(item.Value).Count > 0)
                            break;
                        throw new Exception("Missing operator: " + item.Value);
                    case PatternItem.ItemType.Production:
                        // Production names are looked up exactly as written, with no case folding
                        // even when the language is case-insensitive.
                        if (this.productions.ContainsKey(item.Value))
                            break;
                        throw new Exception("Missing production: " + item.Value);
                    case PatternItem.ItemType.Token:
                        if (this.tokenClasses.ContainsKey(item.Value))
                            break;
                        throw new Exception("Missing token class: " + item.Value);
                    // Option and Repeat recurse into their nested list, so an empty nested list
                    // returns false and makes the whole production fail.
                    case PatternItem.ItemType.Option:
                        if (!CheckPat(item.Pattern))
                            return false;
                        break;
                    case PatternItem.ItemType.Repeat:
                        if (!CheckPat(item.Pattern))
                            return false;
                        break;
                    // Every alternate must pass, and any single failing or empty alternate makes
                    // this pattern fail.
                    case PatternItem.ItemType.Alternation:
                        foreach (PatternList p in item.Alternates)
                        {
                            if (!CheckPat(p))
                                return false;
                        }
                        break;
                    default:
                        return false;
                }
            }
            return pat.Length > 0;
        }
    }
}
