/*
 * Checks the Syvezo.Xml parser and the object wrappers built on parsed elements. FileParser is
 * given either a file path or raw markup. The tests read elements, attributes, comments and script
 * bodies back out, save the file, and expect malformed input to throw FileFormatException with a
 * line number. Each wrapper (placement, size limits, anchors, tooltips, tab targets, state frames,
 * scripts, sheet data) is built from one parsed element and then committed. The Rebuilt helper
 * flattens the result, so the expected markup shows which children are kept, dropped, reordered or
 * normalized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Syvezo.Xml;
using Syvezo.Xml.Objects;
using Syvezo.Xml.Objects.Controls;
using Xunit;

namespace Syvezo.Tests
{
    public class XmlTests
    {
        /// <summary>
        /// The sample mixes single- and double-quoted attributes, a declaration, a comment, a child
        /// nested on the same line and a script body holding "&lt;" and a tag-like "&lt;x&gt;".
        /// This lets the test check how each of these is parsed and rewritten on save.
        /// </summary>
        private const string RuleSetFile =
            "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n" +
            "<root version='2.0'>\r\n" +
            "\t<!-- frames -->\r\n" +
            "\t<icon name=\"dot\" file='icons/dot.png' />\r\n" +
            "\t<font name=\"f\"><fgffile name=\"x.fgf\" /></font>\r\n" +
            "\t<desktopframe>desktop</desktopframe>\r\n" +
            "\t<script>\r\n" +
            "\t\tif a < b then\r\n" +
            "\t\t\t<x>\r\n" +
            "\t\tend\r\n" +
            "\t</script>\r\n" +
            "</root>\r\n";

        /// <summary>Parses markup text (not a path) and gives its first node.</summary>
        private static Element Parse(string text)
        {
            // Root is the parser's own top node, so ChildElements[0] is the first element of the
            // text, such as the token in "<token ...>if</token>".
            return new FileParser(text).Root.ChildElements[0];
        }

        /// <summary>Commits the object and gives its element on one line, without tabs.</summary>
        private static string Rebuilt(IElementContainer container)
        {
            // The expected strings reflect the wrapper's values only after Commit. Stripping CRLF
            // and tabs lets the expected markup be written on one line.
            container.Commit();
            return container.SourceElement.ToString().Replace("\r\n", "").Replace("\t", "");
        }

        [Fact]
        public void ARuleSetFileIsParsedAndSavedBack()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, RuleSetFile);

            FileParser parser = new FileParser(path);
            // The declaration is Root's first child, ahead of the root element, and has the
            // Definition type.
            Element declaration = parser.Root.ChildElements[0];
            Assert.Equal(ElementType.Definition, declaration.Type);
            Assert.Equal("iso-8859-1", declaration.FindAttribute("encoding").Value);
            Element root = parser.FindFirstElement("root");
            Assert.Equal("2.0", root.FindAttribute("version").Value);
            Assert.Equal(ElementType.Comment, root.ChildElements[0].Type);
            Assert.Equal("frames ", root.ChildElements[0].Value);
            Assert.Equal("icons/dot.png", parser.FindFirstElement("icon").FindAttribute("file").Value);
            Assert.Equal("x.fgf", parser.FindFirstElement("fgffile").FindAttribute("name").Value);
            Assert.Equal("desktop", parser.FindFirstElement("desktopframe").Value);
            // The script body keeps "<" and "<x>" as raw text. The line break after <script> and
            // the line break and tab before </script> are dropped.
            Assert.Equal("\t\tif a < b then\r\n\t\t\t<x>\r\n\t\tend", parser.FindFirstElement("script").Value);

            // On save, the declaration gets a space before "?>", single quotes become double, and
            // the font's same-line child moves onto its own indented line. Reparsing the saved
            // file gives the same tree.
            parser.Save();
            string saved = File.ReadAllText(path);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"iso-8859-1\" ?>\r\n", saved);
            Assert.Contains("\t<!-- frames -->\r\n", saved);
            Assert.Contains("\t<icon name=\"dot\" file=\"icons/dot.png\" />\r\n", saved);
            Assert.Contains("\t<font name=\"f\">\r\n\t\t<fgffile name=\"x.fgf\" />\r\n\t</font>\r\n", saved);
            Assert.Equal(parser.Root.ToString(), new FileParser(path).Root.ToString());
            File.Delete(path);
        }

        [Fact]
        public void MalformedMarkupThrowsWithItsLineNumber()
        {
            FileFormatException unquoted = Assert.Throws<FileFormatException>(
                () => new FileParser("<root>\r\n\t<a x=1>\r\n</root>"));
            // LineNumber counts from 1, so an unquoted attribute on the second line reports 2. The
            // second case shows that a closing tag with no opening tag is also reported on its own
            // line.
            Assert.Equal(2, unquoted.LineNumber);
            Assert.Equal("Unquoted Attribute found.", unquoted.Message);

            FileFormatException unstarted = Assert.Throws<FileFormatException>(
                () => new FileParser("<root />\r\n</a>"));
            Assert.Equal(2, unstarted.LineNumber);
        }

        [Fact]
        public void ALastLineHoldingATagAndTextIsRead()
        {
            Element token = Parse("<token type='keyword'>if</token>");

            Assert.Equal("token", token.Name);
            Assert.Equal("if", token.Value);
        }

        [Fact]
        public void ACommentOverSeveralLinesAndATagWithoutASpaceBeforeItsSlashAreRead()
        {
            Element root = Parse("<root>\r\n<!-- one\r\ntwo --><a/>\r\n</root>");

            Assert.Equal("one\r\ntwo ", root.ChildElements[0].Value);
            Assert.Equal("a", root.ChildElements[1].Name);
        }

        [Fact]
        public void AnElementWithoutAValueIsCopied()
        {
            Element copy = new Element("b", null).Copy();

            Assert.Equal("b", copy.Name);
            Assert.Null(copy.Value);
        }

        [Fact]
        public void ElementsAndAttributesAreFoundAndRemoved()
        {
            FileParser parser = new FileParser(
                "<root>\r\n<a n='1'>\r\n<b n='2' />\r\n</a>\r\n<b n='3' />\r\n<B m='4' />\r\n</root>");
            Element root = parser.FindFirstElement("root");

            // "N" finds the attribute n. FindFirstElement searches in document order, so it
            // reaches the b nested in a, with n=2, first.
            Assert.Equal("2", parser.FindFirstElement("b").FindAttribute("N").Value);
            // FindAll("b") counts three elements, the upper-case B included. Requiring attribute n
            // drops B, which has only m, leaving 2.
            Assert.Equal(3, parser.FindAll("b").Count);
            Assert.Equal(2, parser.FindAll("b", "n").Count);
            Assert.Equal("3", parser.FindFirstElement("b", "n", "3").FindAttribute("n").Value);
            Assert.Equal("a", parser.FindFirstElementWithAttribute("n", "1").Name);
            // Three elements carry n: a, the nested b and the second b.
            Assert.Equal(3, parser.FindAllWithAttribute("n").Count);
            Assert.Single(parser.FindAllWithAttribute("m", "4"));
            Assert.Single(root.FindAll("b", false));
            // With false, the search stays among root's direct children, so the nested b with n=2
            // is not found.
            Assert.Null(root.FindFirstElement("b", "n", "2", false));
            Assert.Null(root.FindFirstElement("c", true));

            // Remove reports whether anything was removed: true for a found element and false for
            // a new element outside the tree. Removing Root empties its children.
            Assert.True(parser.Remove(parser.FindFirstElement("b")));
            Assert.Equal(2, parser.FindAll("b").Count);
            Assert.False(parser.Remove(new Element("b")));
            Assert.True(parser.Remove(parser.Root));
            Assert.Empty(parser.Root.ChildElements);
        }

        [Fact]
        public void TextIsEncodedDecodedAndConverted()
        {
            // XmlEncode escapes <, &, ' and "; passing true also writes the space and the newline
            // as numeric references. XmlDecode decodes one level only, so "&amp;lt;" becomes
            // "&lt;", not "<".
            Assert.Equal("a&lt;b&amp;&apos;c&apos; &quot;", Element.XmlEncode("a<b&'c' \""));
            Assert.Equal("a&#32;b&#10;", Element.XmlEncode("a b\n", true));
            Assert.Equal("<&lt; b\t", Element.XmlDecode("&lt;&amp;lt;&#32;b&#09;"));
            // list becomes ul, link becomes an anchor whose href comes from its class, linklist
            // adds no tag, and h becomes a styled div.
            Assert.Equal("<ul><a href=\"x\">y</a></ul><div style=\"font-size: 110%; margin-top: 10px; margin-bottom: 5px; font-weight: bold;\">h</div>",
                HTMLConverter.ToW3CHTML("<list><linklist><link class=\"x\">y</link></linklist></list><h>h</h>"));
        }

        [Fact]
        public void ValidElementsAreLookedUpByFileType()
        {
            // Names are registered per file type and looked up regardless of case, so "Font" is
            // found under both Graphics and Window. GetFileType gives Graphics for icon with
            // framedef, and Unknown for icon with windowclass, which span two types. Asking about
            // a type with nothing registered throws KeyNotFoundException.
            ValidElementsCollection valid = new ValidElementsCollection();
            valid.Add(FileType.Graphics, "Icon");
            valid.Add(FileType.Graphics, new List<string> { "framedef", "FONT" });
            valid.Add(FileType.Window, "windowclass");
            valid.Add(FileType.Window, "font");

            Assert.Equal(new[] { FileType.Graphics, FileType.Window }, valid["Font"].ToArray());
            Assert.Empty(valid["panel"]);
            Assert.Equal(FileType.Graphics, valid.GetFileType(new List<string> { "icon", "framedef" }));
            Assert.Equal(FileType.Unknown, valid.GetFileType(new List<string> { "icon", "windowclass" }));
            Assert.True(valid.FileTypeContains(FileType.Window, "WindowClass"));
            Assert.Throws<KeyNotFoundException>(() => valid.FileTypeContains(FileType.Base, "root"));
        }

        [Fact]
        public void WindowPlacementObjectsAreReadAndRebuilt()
        {
            // The non-numeric height "x" and y "y" are dropped on rebuild, leaving only width 300
            // and x 5.
            Assert.Equal("<placement><size><width>300</width></size><position><x>5</x></position></placement>",
                Rebuilt(new WindowClassPlacement(Parse(
                    "<placement><size><width>300</width><height>x</height></size><position><x>5</x><y>y</y></position></placement>"))));

            // The unrecognized resize value "odd" is written back as "both".
            Assert.Equal("<sizelimits><maximum><width>400</width></maximum><minimum><height>50</height></minimum>" +
                         "<dynamic><hostcontrol /><resize>both</resize></dynamic></sizelimits>",
                Rebuilt(new SizeLimits(Parse(
                    "<sizelimits><maximum><width>400</width></maximum><minimum><height>50</height></minimum>" +
                    "<dynamic><hostcontrol /><resize>odd</resize></dynamic></sizelimits>"))));

            // The children come out as to, left, top, size, relation whatever the input order, and
            // "Current" is lower-cased.
            Assert.Equal("<anchored><to>box</to><left><anchor>right</anchor></left><top><parent>p</parent><offset>5</offset></top>" +
                         "<size><width>10</width></size><relation>current</relation></anchored>",
                Rebuilt(new ControlAnchor(Parse(
                    "<anchored><to>box</to><top><parent>p</parent><offset>5</offset></top><left><anchor>right</anchor></left>" +
                    "<size><width>10</width></size><relation>Current</relation></anchored>"))));

            // The four-number rect "0, 0, 8, 9" gives TopLeft a height of 9. The three-number
            // decal rect leaves Decal null, and the missing top part leaves Top null.
            FrameDefinition frame = new FrameDefinition(Parse(
                "<framedef name='box'><bitmap file='f.png' /><topleft rect='0, 0, 8, 9' /><decal rect='1,2,3' /></framedef>"));
            Assert.Equal("box", frame.Name);
            Assert.Equal("f.png", frame.Bitmap);
            Assert.Equal(9, frame.TopLeft.Height);
            Assert.Null(frame.Decal);
            Assert.Null(frame.Top);
        }

        [Fact]
        public void ControlPartsAreReadAndRebuilt()
        {
            // A tooltip with both field and text keeps only text. One holding only an unknown
            // child throws InvalidDataException.
            Assert.Equal("<tooltip><text>t</text></tooltip>",
                Rebuilt(new WindowClassTooltip(Parse("<tooltip><field>name</field><text>t</text></tooltip>"))));
            Assert.Throws<InvalidDataException>(() => new WindowClassTooltip(Parse("<tooltip><other /></tooltip>")));

            // "Cursor" is lower-cased, and the unrecognized align value "odd" is dropped.
            Assert.Equal("<tooltip><text>Hi</text><anchor>cursor</anchor><position><x>1</x><y>2</y></position></tooltip>",
                Rebuilt(new ControlTooltip(Parse(
                    "<tooltip><text>Hi</text><anchor>Cursor</anchor><align>odd</align><position><x>1</x><y>2</y></position></tooltip>"))));

            // next is written before prev, and in the state frame hover is written before
            // drophover, whatever the input order.
            Assert.Equal("<tabtarget><next>b</next><prev>a</prev></tabtarget>",
                Rebuilt(new ControlTabTarget(Parse("<tabtarget><prev>a</prev><next>b</next></tabtarget>"))));

            Assert.Equal("<stateframe><hover><name>f1</name><offset>1,1,1,1</offset></hover><drophover><name>f2</name><nobaseframe /></drophover></stateframe>",
                Rebuilt(new ControlStateFrame(Parse(
                    "<stateframe><drophover><name>f2</name><nobaseframe /></drophover><hover><name>f1</name><offset>1,1,1,1</offset></hover></stateframe>"))));

            // A script with a file attribute is rebuilt as a self-closing tag without its inline
            // text. One without a file attribute keeps its body.
            Assert.Equal("<script file=\"a.lua\" />", Rebuilt(new Script(Parse("<script file='a.lua'>x</script>"))));
            Assert.Equal("<script>x = 1</script>", Rebuilt(new Script(Parse("<script>x = 1</script>"))));
        }

        [Fact]
        public void SheetDataReadsGenericControlsAndKeepsTheirChildren()
        {
            SheetData sheetData = new SheetData(Parse(
                "<sheetdata><genericcontrol name='a'><bounds>1,2,30,40</bounds><frame><name>box</name><offset>1,2,3,4</offset></frame>" +
                "<icon>dot</icon><unknown>x</unknown></genericcontrol><stringcontrol /><genericcontrol><anchored><to>a</to></anchored></genericcontrol></sheetdata>"));

            // The stringcontrol is not counted among the controls. The first control's bounds give
            // a ControlBounds position and the second's anchored gives a ControlAnchor. With no
            // frame part, Frame stays null.
            Assert.Equal(2, sheetData.Controls.Count);
            ControlBounds bounds = Assert.IsType<ControlBounds>(sheetData.Controls[0].Position);
            Assert.Equal(new[] { 1, 2, 30, 40 }, new[] { bounds.X, bounds.Y, bounds.Width, bounds.Height });
            Assert.Equal("box", sheetData.Controls[0].Frame.Name);
            Assert.Equal("1,2,3,4", sheetData.Controls[0].Frame.Offset);
            Assert.IsType<ControlAnchor>(sheetData.Controls[1].Position);
            Assert.Null(sheetData.Controls[1].Frame);

            // On rebuild, icon is written before bounds and frame, and the unknown child is kept
            // at the end.
            Assert.Equal("<genericcontrol><icon>dot</icon><bounds>1,2,30,40</bounds><frame><name>box</name><offset>1,2,3,4</offset></frame>" +
                         "<unknown>x</unknown></genericcontrol>",
                Rebuilt((GenericControl)sheetData.Controls[0]));
        }
    }
}
