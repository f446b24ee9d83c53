/*
 * Tests the code-editing library from end to end. A small language definition written as XML is
 * loaded, written back and loaded again. Tokens, token classes and productions are copied through
 * their Xml properties, and pattern strings are parsed into items. The Lua definition in the
 * test's base directory drives the lexer test and the code box test, so Lua.xml must be next to
 * the test assembly. The code box test shows a real form and checks the indenting and colouring of
 * the box's inner RichTextBox.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syvezo.CodeBox;
using Xunit;

namespace Syvezo.Tests
{
    public class CodeBoxTests
    {
        /// <summary>
        /// The keywords are matched without case. 'then' indents and 'end' outdents. Three token
        /// classes are given by regular expressions, and $start$ repeats the stat production. The
        /// operator pattern is written with the entity &amp;lt;, so once loaded it reads ^[-+&lt;].
        /// </summary>
        private const string Definition =
            "<language name='Test' caseSensitive='False'>\r\n" +
            " <keywords>If|then|end</keywords>\r\n" +
            " <indents>then</indents>\r\n" +
            " <outdents>end</outdents>\r\n" +
            " <tokenClasses>\r\n" +
            "  <tokenClass name='whitespace'>\r\n   <pattern>^\\s+</pattern>\r\n  </tokenClass>\r\n" +
            "  <tokenClass name='identifier'>\r\n   <pattern>^[a-z]+</pattern>\r\n  </tokenClass>\r\n" +
            "  <tokenClass name='operator'>\r\n   <pattern>^[-+&lt;]</pattern>\r\n  </tokenClass>\r\n" +
            " </tokenClasses>\r\n" +
            " <productions>\r\n" +
            "  <production name='$start$'>{ $stat }</production>\r\n" +
            "  <production name='stat' indents='true'>if !identifier then [ '+' !identifier ] end</production>\r\n" +
            " </productions>\r\n" +
            "</language>";

        /// <summary>The Lua definition that ships with the program.</summary>
        private static readonly string LuaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lua.xml");

        [Fact]
        public void ALanguageDefinitionLoadsWritesAndLoadsAgain()
        {
            Language language = new Language(Definition);

            Assert.True(language.IsLoaded);
            Assert.Equal("Test", language.Name);
            // The key is the lower-case 'if', while the value keeps the spelling 'If' from the
            // definition.
            Assert.Equal("If", language.Keywords["if"]);
            Assert.Equal("if !identifier then [ '+' !identifier ] end", language.Productions["stat"].Pattern.ToString());
            Assert.True(language.Productions["stat"].Indents);
            // Operators is the class named 'operator', and its pattern comes back with the XML
            // entity decoded.
            Assert.Equal("^[-+<]", language.Operators.Pattern);

            // Loading the written Xml must give the same Xml again, so the output is stable after
            // one round trip.
            Language again = new Language(language.Xml);
            Assert.True(again.IsLoaded);
            Assert.Equal(language.Xml, again.Xml);

            // A bad definition throws a plain Exception with a fixed message, and the cause is in
            // InnerException. Here $missing names a production that does not exist.
            Exception error = Assert.Throws<Exception>(
                () => new Language(Definition.Replace("{ $stat }", "{ $missing }")));
            Assert.Equal("Invalid language definition", error.Message);
            Assert.Equal("Missing production: missing", error.InnerException.Message);
            // A '!' item names a token class, and an undefined class gives its own inner message.
            error = Assert.Throws<Exception>(
                () => new Language(Definition.Replace("{ $stat }", "{ $stat } !missing")));
            Assert.Equal("Missing token class: missing", error.InnerException.Message);
            // Renaming $start$ also makes loading fail; only the exception type is checked.
            Assert.Throws<Exception>(() => new Language(Definition.Replace("$start$", "first")));
        }

        [Fact]
        public void TokensTokenClassesAndProductionsRoundTripThroughXml()
        {
            // The value holds the XML-special characters < and > and a newline, so the Xml round
            // trip must escape them and restore them.
            Token token = new Token("whitespace", "a <b>\n");
            Token tokenAgain = new Token("", "");
            tokenAgain.Xml = token.Xml;
            Assert.Equal("whitespace", tokenAgain.Type);
            Assert.Equal("a <b>\n", tokenAgain.Value);

            TokenClass operators = new Language(Definition).Operators;
            TokenClass identifiers = new Language(Definition).TokenClasses["identifier"];
            // Setting Xml replaces the whole class, so the identifier class takes the operator
            // class's name, pattern and case setting.
            identifiers.Xml = operators.Xml;
            Assert.Equal("operator", identifiers.Name);
            Assert.Equal("^[-+<]", identifiers.Pattern);
            Assert.False(identifiers.CaseSensitive);

            Production production = new Production("<production name='sum'>$term { '+' $term }</production>");
            Production productionAgain = new Production(production.Xml);
            Assert.Equal("sum", productionAgain.Name);
            Assert.Equal("$term { '+' $term }", productionAgain.Pattern.ToString());
            Assert.Equal(production.Xml, productionAgain.Xml);
        }

        [Fact]
        public void PatternsAreParsedIntoItems()
        {
            // [ ] is an option, { } a repeat and ( | ) an alternation. A bare word is a keyword, $
            // names a production and ! names a token class. ToString gives back the text with the
            // same spacing.
            PatternList option = new PatternList();
            option.FromString("[ 'x' ] $y");
            Assert.Equal(new[] { PatternItem.ItemType.Option, PatternItem.ItemType.Production }, option.Items.Select(i => i.Type).ToArray());
            // A group item holds its own PatternList, and a quoted literal keeps its value without
            // the quotes.
            Assert.Equal("x", option.Items[0].Pattern.Items[0].Value);
            Assert.Equal("y", option.Items[1].Value);
            Assert.Equal("[ 'x' ] $y", option.ToString());

            PatternList repeat = new PatternList();
            repeat.FromString("{ $stat } !number");
            Assert.Equal(new[] { PatternItem.ItemType.Repeat, PatternItem.ItemType.Token }, repeat.Items.Select(i => i.Type).ToArray());
            Assert.Equal("{ $stat } !number", repeat.ToString());

            PatternList alternation = new PatternList();
            alternation.FromString("( a | b ) c");
            Assert.Equal(2, alternation.Items[0].Alternates.Count);
            Assert.Equal(PatternItem.ItemType.Keyword, alternation.Items[1].Type);
            Assert.Equal("( a | b ) c", alternation.ToString());

            // A closing bracket with no opener throws, and so does one that does not match its
            // opener.
            Assert.Throws<Exception>(() => new PatternList().FromString("a ) b"));
            Assert.Throws<Exception>(() => new PatternList().FromString("[ a } b"));
        }

        [Fact]
        public void LuaTextIsLexedIntoTokens()
        {
            // Tokens are pulled one at a time. A typed token prints as {type: value}, whitespace
            // prints as its bare text, and a Lua comment runs to the end of its line.
            LanguageParser parser = new LanguageParser(LuaPath);
            parser.Source = "function onValue(x)\n  return x + 1 -- one\nend";

            string[] expected =
            {
                "{keyword: function}", " ", "{identifier: onValue}", "{operator: (}", "{identifier: x}", "{operator: )}", "\n  ",
                "{keyword: return}", " ", "{identifier: x}", " ", "{operator: +}", " ", "{number: 1}", " ", "{comment: -- one}", "\n",
                "{keyword: end}"
            };
            foreach (string text in expected)
            {
                Assert.Equal(text, parser.LexNext().ToString());
            }
            Assert.True(parser.IsFinished);

            // UnLex pushes a token back, so the next LexNext returns it and the lexer is no longer
            // finished.
            parser.UnLex(new Token("keyword", "end"));
            Assert.False(parser.IsFinished);
            Assert.Equal("end", parser.LexNext().Value);

            // Rewind starts again from the first token of the source.
            parser.Rewind();
            Assert.Equal("function", parser.LexNext().Value);
        }

        [Fact]
        public void TheCodeBoxIndentsAndColoursItsText()
        {
            // The code box is placed on a shown form, and the RichTextBox it wraps is reached as
            // its first child control.
            Form form = new Form();
            CodeBox.CodeBox codeBox = new CodeBox.CodeBox();
            codeBox.Dock = DockStyle.Fill;
            form.Controls.Add(codeBox);
            form.Show();
            codeBox.Parser = new LanguageParser(LuaPath);
            RichTextBox innerBox = (RichTextBox)codeBox.Controls[0];

            // Setting Text reindents it. Lines inside 'function' and 'then' blocks gain two spaces
            // per level, and 'end' takes them back.
            codeBox.Text = "function f(x)\nif x then\nreturn x -- x\nend\nend";

            Assert.Equal(new[] { "function f(x)", "  if x then", "    return x -- x", "  end", "end" }, innerBox.Lines);
            // Colours are read from the selection, and each token type has its own entry in
            // Colors.
            innerBox.Select(innerBox.Text.IndexOf("then"), 1);
            Assert.Equal(codeBox.Colors["keyword"], innerBox.SelectionColor);
            innerBox.Select(innerBox.Text.IndexOf("--"), 1);
            Assert.Equal(codeBox.Colors["comment"], innerBox.SelectionColor);
            innerBox.Select(innerBox.Text.IndexOf("f("), 1);
            Assert.Equal(codeBox.Colors["identifier"], innerBox.SelectionColor);

            // Inserting a line break before the comment triggers a reindent. The new line gets the
            // depth of the if body, and the comment moves with the text after the caret.
            innerBox.Select(innerBox.Text.IndexOf(" -- x"), 0);
            innerBox.SelectedText = "\nx = 1";
            Assert.Equal(new[] { "function f(x)", "  if x then", "    return x", "    x = 1 -- x", "  end", "end" }, innerBox.Lines);
            form.Close();
        }
    }
}
