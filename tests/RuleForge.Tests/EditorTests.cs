/*
 * Drives the editor panes of a running program. Rule sets are written to disk, the main form is
 * started, and panes are opened by double-clicking explorer nodes through ProgramRun. The frame
 * editor test moves, resizes, creates, deletes and undoes areas of a nine-part frame. It then
 * checks the include file in memory, the explorer's modified icon and the file that Save RuleSet
 * writes. The pane's own Save must come before Save RuleSet for the edit to reach disk. Other
 * tests cover a frame guide without a bitmap, the layout and painting of a window class, and the
 * custom die script editor.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syvezo.RuleForge;
using Syvezo.RuleForge.Imaging;
using Syvezo.RuleForge.RuleSets;
using Syvezo.RuleForge.Windowing;
using Xunit;

namespace Syvezo.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Gives an area as X,Y,Width,Height, the same form as the rect attributes in the XML. A
        /// missing area gives "none".
        /// </summary>
        private static string Area(FrameGuideControl.Rectangle rectangle)
        {
            return rectangle == null ? "none" : rectangle.X + "," + rectangle.Y + "," + rectangle.Width + "," + rectangle.Height;
        }

        /// <summary>Points at a spot with the button up, then drags from it by the given distance.</summary>
        private static void Drag(FrameGuideControl frame, int x, int y, int dx, int dy)
        {
            // A move with no button pressed comes before the press, as a user's pointer would.
            // Raise pumps messages after each event.
            ProgramRun.Raise(frame, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
            ProgramRun.Raise(frame, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            ProgramRun.Raise(frame, "MouseMove", new MouseEventArgs(MouseButtons.Left, 0, x + dx, y + dy, 0));
            ProgramRun.Raise(frame, "MouseUp", new MouseEventArgs(MouseButtons.Left, 1, x + dx, y + dy, 0));
        }

        [Fact]
        public void TheFrameEditorMovesResizesCreatesDeletesUndoesAndSavesAreas()
        {
            // The graphics.xml written here holds the 48 by 48 frame 'box', whose middle is
            // 8,8,32,32.
            string folder = ProgramRun.WriteRuleSet("Frames");
            MainForm form = ProgramRun.Start();
            RuleSetExplorer explorer = ProgramRun.Open(form, "Frames");
            ProgramRun.DoubleClick(explorer, ProgramRun.Node(explorer, "Frames", "Include Files", "graphics.xml", "box"));

            FrameEditor editor = ProgramRun.Pane<FrameEditor>(form);
            Assert.Equal("box", editor.TabText);
            FrameGuideControl frame = ProgramRun.Find<FrameGuideControl>(editor);
            // The guide is 49 by 49 for the 48 by 48 bitmap.
            Assert.Equal(new Size(49, 49), frame.Size);
            ToolStrip toolStrip = ProgramRun.Find<ToolStrip>(editor);
            ToolStripComboBox areas = toolStrip.Items.OfType<ToolStripComboBox>().Single();
            ToolStripItem undo = toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Undo");

            areas.SelectedItem = RectangleAreas.Middle;
            // The last label on the tool strip shows the selected area's rectangle.
            Assert.Equal("8,8,32,32", toolStrip.Items.OfType<ToolStripLabel>().Last().Text);
            // Dragging from inside the middle moves the whole area: 8,8 plus 3,2 gives 11,10, and
            // the size is kept.
            Drag(frame, 20, 20, 3, 2);
            Assert.Equal("11,10,32,32", Area(frame.Middle));
            // The press at x 42 is near the right edge at 11+32=43, so only that edge moves and
            // the width grows by 4 to 36.
            Drag(frame, 42, 20, 4, 0);
            Assert.Equal("11,10,36,32", Area(frame.Middle));
            // 46,10 is near the top-right corner (right edge 47, top 10). The width grows by 2 to
            // 38, the top rises by 3 to 7, and the height grows by 3 to 35.
            Drag(frame, 46, 10, 2, -3);
            Assert.Equal("11,7,38,35", Area(frame.Middle));
            Assert.Equal("11,7,38,35", toolStrip.Items.OfType<ToolStripLabel>().Last().Text);
            // 11,41 is near the bottom-left corner (left 11, bottom 7+35=42). Dragging it by 1,1
            // moves the left edge to 12 and shrinks the width to 37, while the bottom moves down
            // and the height becomes 36.
            Drag(frame, 11, 41, 1, 1);
            Assert.Equal("12,7,37,36", Area(frame.Middle));

            // Each drag is one undo step, so four undos bring back the loaded 8,8,32,32 and
            // disable Undo.
            undo.PerformClick();
            Assert.Equal("11,7,38,35", Area(frame.Middle));
            undo.PerformClick();
            Assert.Equal("11,10,36,32", Area(frame.Middle));
            undo.PerformClick();
            undo.PerformClick();
            Assert.Equal("8,8,32,32", Area(frame.Middle));
            Assert.False(undo.Enabled);

            areas.SelectedItem = RectangleAreas.Decal;
            ToolStripItem newFrame = toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "New frame");
            // New frame lets a drag draw the selected area from the press point, here 10,12 with
            // size 10,18.
            newFrame.PerformClick();
            Drag(frame, 10, 12, 10, 18);
            Assert.Equal("10,12,10,18", Area(frame.Decal));
            areas.SelectedItem = RectangleAreas.Middle;
            newFrame.PerformClick();
            // A drag up and to the left is normalised: from 30,30 by -10,-20 gives 20,10,10,20.
            Drag(frame, 30, 30, -10, -20);
            Assert.Equal("20,10,10,20", Area(frame.Middle));
            // One undo restores the middle that was drawn over. The decal drawn before it stays,
            // as the saved file shows later.
            undo.PerformClick();
            Assert.Equal("8,8,32,32", Area(frame.Middle));

            areas.SelectedItem = RectangleAreas.Top;
            // Deleting an area makes it null and can be undone. The top-left delete is not undone,
            // so the saved file has no topleft element.
            toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Delete area").PerformClick();
            Assert.Null(frame.TopRect);
            Assert.True(undo.Enabled);
            undo.PerformClick();
            Assert.Equal("8,0,32,8", Area(frame.TopRect));
            areas.SelectedItem = RectangleAreas.TopLeft;
            toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Delete area").PerformClick();

            areas.SelectedItem = RectangleAreas.Middle;
            // The pane's Save writes the rect into the graphics.xml that FileBroker holds in
            // memory and marks the explorer node as modified. Save RuleSet then writes the file to
            // disk.
            Drag(frame, 20, 20, 1, 1);
            toolStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Save").PerformClick();
            Assert.Equal("9,9,32,32", FileBroker.Files["graphics.xml"].FindFirstElement("middle").FindAttribute("rect").Value);
            Assert.Equal("includefile_modified", ProgramRun.Node(explorer, "Frames", "Include Files", "graphics.xml").ImageKey);

            ProgramRun.Menu(form, "File", "Save RuleSet").PerformClick();
            string saved = File.ReadAllText(Path.Combine(folder, "graphics.xml"));
            Assert.Contains("<middle rect=\"9,9,32,32\" />", saved);
            Assert.Contains("<decal rect=\"10,12,10,18\" />", saved);
            Assert.Contains("<top rect=\"8,0,32,8\" />", saved);
            Assert.DoesNotContain("<topleft", saved);

            // The window class node in windows.xml opens a WindowClassEditor.
            ProgramRun.DoubleClick(explorer, ProgramRun.Node(explorer, "Frames", "Include Files", "windows.xml", "sheet"));
            Assert.NotNull(ProgramRun.Pane<WindowClassEditor>(form));
            form.Close();
        }

        [Fact]
        public void AFrameGuideTakesAFrameWithoutABitmapAndThenAnotherFrame()
        {
            // This framedef has no bitmap element. After Width is set to 50, the guide's width
            // reads 201.
            FrameGuideControl frame = new FrameGuideControl(new Syvezo.Xml.FileParser(
                "<framedef name=\"a\">\r\n<topleft rect=\"0,0,8,8\" />\r\n</framedef>").FindFirstElement("framedef"));
            frame.Width = 50;
            Assert.Equal(201, frame.Width);
            Assert.Equal("0,0,8,8", Area(frame.TopLeft));

            // ParseElement on a second framedef replaces the areas, so the first frame's top left
            // is gone.
            frame.ParseElement(new Syvezo.Xml.FileParser(
                "<framedef name=\"b\">\r\n<middle rect=\"8,8,4,4\" />\r\n</framedef>").FindFirstElement("framedef"));
            Assert.Equal("none", Area(frame.TopLeft));
            Assert.Equal("8,8,4,4", Area(frame.Middle));
        }

        [Fact]
        public void TheWindowClassViewShowsItsFrameAndControlsInPlace()
        {
            // The window class 'sheet' is 300 by 200 and uses frame box. It holds three controls,
            // and the third has no bounds.
            ProgramRun.WriteRuleSet("Windows");
            MainForm form = ProgramRun.Start();
            RuleSetExplorer explorer = ProgramRun.Open(form, "Windows");
            ProgramRun.DoubleClick(explorer, ProgramRun.Node(explorer, "Windows", "Include Files", "windows.xml", "sheet"));

            WindowClassEditor editor = ProgramRun.Pane<WindowClassEditor>(form);
            Assert.Equal("sheet", editor.TabText);
            // The editor's panel holds a single inner panel, the window surface, with one
            // component per control.
            WindowControlComponent[] controls = ProgramRun.Find<Panel>(editor).Controls.OfType<Panel>().Single()
                .Controls.OfType<WindowControlComponent>().ToArray();
            Control surface = controls[0].Parent;
            Assert.Equal(new Size(300, 200), surface.Size);
            Assert.Equal(3, controls.Length);
            // Only the first two controls have a bounds element, so only their bounds are
            // compared.
            Assert.Equal(new[] { new Rectangle(20, 20, 100, 50), new Rectangle(150, 60, 120, 100) }, controls.Take(2).Select(c => c.Bounds).ToArray());

            // The surface frame is stretched to 300 by 200. Its 8-pixel navy border shows at 3,3,
            // 150,3 and 3,100. The light blue middle shows at 150,30, a point outside both bounded
            // controls.
            using (Bitmap picture = new Bitmap(300, 200))
            {
                surface.DrawToBitmap(picture, new Rectangle(0, 0, 300, 200));
                Assert.Equal(ProgramRun.FrameColor.ToArgb(), picture.GetPixel(3, 3).ToArgb());
                Assert.Equal(ProgramRun.FrameColor.ToArgb(), picture.GetPixel(150, 3).ToArgb());
                Assert.Equal(ProgramRun.FrameColor.ToArgb(), picture.GetPixel(3, 100).ToArgb());
                Assert.Equal(Color.LightBlue.ToArgb(), picture.GetPixel(150, 30).ToArgb());
            }
            using (Bitmap picture = new Bitmap(100, 50))
            {
                // Control a draws its own box frame, with the border at 3,3.
                controls[0].DrawToBitmap(picture, new Rectangle(0, 0, 100, 50));
                Assert.Equal(ProgramRun.FrameColor.ToArgb(), picture.GetPixel(3, 3).ToArgb());
            }
            using (Bitmap picture = new Bitmap(100, 50))
            using (Graphics graphics = Graphics.FromImage(picture))
            {
                // The clip covers only the top-left 20 by 20. Painting inside it still fills
                // 15,15, which lies past the 8-pixel border, with the middle colour.
                graphics.SetClip(new Rectangle(0, 0, 20, 20));
                ProgramRun.Raise(controls[0], "Paint", new PaintEventArgs(graphics, new Rectangle(0, 0, 20, 20)));
                Assert.Equal(Color.LightBlue.ToArgb(), picture.GetPixel(15, 15).ToArgb());
            }
            // The icon element of control b is still present in windows.xml as FileBroker holds
            // it.
            Assert.NotNull(FileBroker.Files["windows.xml"].FindFirstElement("icon"));
            form.Close();
        }

        [Fact]
        public void TheCustomDieEditorShowsTheScriptAndSavesAnEdit()
        {
            string folder = ProgramRun.WriteRuleSet("Dice");
            MainForm form = ProgramRun.Start();
            RuleSetExplorer explorer = ProgramRun.Open(form, "Dice");
            ProgramRun.DoubleClick(explorer, ProgramRun.Node(explorer, "Dice", "Include Files", "graphics.xml", "customdie"));

            CustomDieEditor editor = ProgramRun.Pane<CustomDieEditor>(form);
            // The tab shows the die's name, d3. The script, stored flat in graphics.xml, is shown
            // reindented.
            Assert.Equal("d3", editor.TabText);
            RichTextBox script = ProgramRun.Find<RichTextBox>(editor);
            Assert.Equal(new[] { "function onValue(result)", "  if result > 3 then", "    return 2", "  end", "  return 1 -- low", "end" }, script.Lines);
            script.Select(0, 1);
            // The first character of 'function' is coloured as a keyword, in dark blue.
            Assert.Equal(Color.DarkBlue, script.SelectionColor);

            // The first '2' in the text is the one in 'return 2'. Saving writes the reindented
            // script back, with CRLF line ends, into the customdie's script element.
            script.Select(script.Text.IndexOf("2"), 1);
            script.SelectedText = "3";
            SaveButton(editor).PerformClick();
            Assert.Contains("    return 3\r\n", FileBroker.Files["graphics.xml"].FindFirstElement("customdie").FindFirstElement("script", false).Value);

            ProgramRun.Menu(form, "File", "Save RuleSet").PerformClick();
            Assert.Contains("    return 3\r\n", File.ReadAllText(Path.Combine(folder, "graphics.xml")));
            form.Close();
        }

        /// <summary>
        /// The Save item on the editor's tool strip. Single throws unless exactly one item is named
        /// Save.
        /// </summary>
        private static ToolStripItem SaveButton(Control editor)
        {
            return ProgramRun.Find<ToolStrip>(editor).Items.Cast<ToolStripItem>().Single(i => i.Text == "Save");
        }
    }
}
