/*
 * Holds a sequence of pattern items and builds it from a space-separated grammar notation. Parse
 * reads one word at a time, turning quoted operators, $productions, !tokens and bare keywords into
 * single items, and bracket groups into items whose nested lists it fills by calling itself. A
 * closing bracket or bar ends a nested list and is handed back in the returned text for the caller
 * to check.
 */
using System;
using System.Collections.Generic;

namespace Syvezo.CodeBox
{
    public class PatternList : System.Collections.IEnumerable
    {
        private List<PatternItem> items = new List<PatternItem>();

        public void Add(PatternItem item)
        {
            items.Add(item);
        }
        public void Clear()
        {
            items.Clear(); 
        }

        /// <summary>
        /// The live list, not a copy, so changes made through it change this pattern.
        /// </summary>
        public List<PatternItem> Items { get { return items; } }

        public int Length { get { return items.Count; } }

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion

        public PatternList()
        {
            Clear();
        }

        /// <summary>
        /// Joins each item's own text with single spaces.
        /// </summary>
        public override string ToString()
        {
            string result = "";
            foreach (PatternItem item in items)
            {
                result = result + " " + item.ToString();
            }
            return result.Trim();
        }

        /// <summary>
        /// Parses source onto the end of the current items and throws when Parse leaves text over,
        /// such as a stray ) or | at the top level; items added before the error stay in the list.
        /// </summary>
        public void FromString(string source)
        {
            if (Parse(source) != "")
            {
                throw new Exception("Error in pattern: " + source);
            }
        }

        /// <summary>
        /// Returns the unread rest of source, starting with the closer or bar that stopped it, or
        /// an empty string once all input is read. Words split on spaces, and an opening bracket is
        /// read from the first character of its word only, so each opener must stand as its own
        /// word.
        /// </summary>
        internal string Parse(string source)
        {
            string str;
            int c;

            source = source.Trim();

            while (source != "")
            {
                c = source.IndexOf(" ");
                if (c > 0)
                {
                    str = source.Substring(0, c);
                    source = source.Substring(c + 1);
                }
                else
                {
                    str = source;
                    source = "";
                }
                PatternItem p = new PatternItem();
                switch (str[0])
                {
                    case ')':
                    case ']':
                    case '}':
                    case '|':
                        // The closer or bar is put back in front of the rest so the caller can see
                        // which one ended the list.
                        return str + " " + source;
                    case '\'':
                        p.Type = PatternItem.ItemType.Operator;
                        // One character is dropped from each end, so '+' gives +.
                        p.Value = str.Substring(1, str.Length - 2);
                        Add(p);
                        break;
                    case '$':
                        p.Type = PatternItem.ItemType.Production;
                        p.Value = str.Substring(1);
                        Add(p);
                        break;
                    case '!':
                        p.Type = PatternItem.ItemType.Token;
                        p.Value = str.Substring(1);
                        Add(p);
                        break;
                    case '[':
                        p.Type = PatternItem.ItemType.Option;
                        // The nested list parses up to its closer, which must be the very next
                        // character or the pattern is rejected.
                        source = p.Pattern.Parse(source);
                        if (source[0] == ']') { source = source.Substring(1); } else { throw new Exception("Missing ] from option pattern"); }
                        Add(p);
                        break;
                    case '{':
                        p.Type = PatternItem.ItemType.Repeat;
                        source = p.Pattern.Parse(source);
                        if (source[0] == '}') { source = source.Substring(1); } else { throw new Exception("Missing } from repeat pattern"); }
                        Add(p);
                        break;
                    case '(':
                        p.Type = PatternItem.ItemType.Alternation;
                        // Each branch is parsed into its own list until ) ends the group: for "( a
                        // | b )" the first branch stops with rest "| b )", the bar is stripped,
                        // and the second stops at ), giving two one-item branches.
                        while (true)
                        {
                            PatternList alternate = new PatternList();
                            source = alternate.Parse(source);
                            p.Alternates.Add(alternate);
                            if (source[0] == ')') { source = source.Substring(1); break; }
                            if (source[0] != '|') { throw new Exception("Expected | or ) in alternation pattern"); }
                            else { source = source.Substring(1); }
                        }
                        Add(p);
                        break;
                    default:
                        p.Type = PatternItem.ItemType.Keyword;
                        p.Value = str;
                        Add(p);
                        break;
                }
                source = source.Trim();
            }
            return "";
        }

    }
}
