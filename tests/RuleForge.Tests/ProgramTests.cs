/*
 * Drives the RuleForge main window end to end through the ProgramRun helpers. Each test starts the
 * form, works its menus and panes as a user would, and checks what the explorer tree, property
 * grid, image viewer and output pane show. Several tests touch files on disk and static state: the
 * window layout file, rule set folders from WriteRuleSet, saved include files,
 * FantasyGroundsPaths.CurrentRuleSet and FileBroker's collections. The results therefore depend on
 * what earlier steps left behind. Each test closes its form at the end, and the layout test relies
 * on that close to write the layout.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syvezo.RuleForge;
using Syvezo.RuleForge.Globals;
using Syvezo.RuleForge.Property;
using Syvezo.RuleForge.RuleSets;
using Syvezo.Windows.Forms;
using Syvezo.Xml;
using Xunit;

namespace Syvezo.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void TheProgramStartsAndTheViewMenuShowsItsPanes()
        {
            // The title, the three top-level menus and the dock panel's background image are the
            // checks that Start built the window.
            MainForm form = ProgramRun.Start();

            Assert.Equal("RuleForge - Syvezo Inc.", form.Text);
            Assert.Equal(new[] { "&File", "&View", "&Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
            Assert.NotNull(form.Controls.OfType<DockPanel>().Single().BackgroundImage);

            // Each View item opens its pane. The asserts below check where each one docks: the
            // explorer on the right, the image viewer as a document tab and the output pane at the
            // bottom.
            ProgramRun.Menu(form, "View", "RuleSet Explorer").PerformClick();
            ProgramRun.Menu(form, "View", "Image Viewer").PerformClick();
            ProgramRun.Menu(form, "View", "Output Window").PerformClick();
            Assert.Equal(DockState.DockRight, ProgramRun.Pane<RuleSetExplorer>(form).DockState);
            Assert.Equal(DockState.Document, ProgramRun.Pane<ImageViewer>(form).DockState);
            Assert.Equal(DockState.DockBottom, ProgramRun.Pane<OutputForm>(form).DockState);
            form.Close();
        }

        [Fact]
        public void ThePaneLayoutIsSavedOnExitAndRestoredOnTheNextStart()
        {
            // Deleting the layout file makes this start behave like a first run, with no Output
            // pane open. Without this, a layout left by an earlier test could already show one.
            File.Delete("RuleForge.Window.config");
            MainForm form = ProgramRun.Start();
            Assert.Null(ProgramRun.Pane<OutputForm>(form));
            ProgramRun.Menu(form, "View", "Output Window").PerformClick();
            // This close writes the layout. The second start then has only the Output pane, docked
            // at the bottom, and no explorer, because the explorer was never opened.
            form.Close();

            form = ProgramRun.Start();
            Assert.Equal(DockState.DockBottom, ProgramRun.Pane<OutputForm>(form).DockState);
            Assert.Null(ProgramRun.Pane<RuleSetExplorer>(form));
            form.Close();
        }

        [Fact]
        public void ARuleSetOpensIntoTheExplorerEachTimeItIsOpened()
        {
            // The assertions below name the nodes of the rule set that WriteRuleSet puts on disk
            // when given only a name.
            ProgramRun.WriteRuleSet("Open");
            MainForm form = ProgramRun.Start();

            // The same rule set is opened twice to check that a second open rebuilds the same
            // tree. The current rule set name and the loading errors are reset before each pass,
            // so the open starts afresh and Assert.Empty sees only this pass's errors.
            for (int time = 0; time < 2; time++)
            {
                FantasyGroundsPaths.CurrentRuleSet = "";
                FileBroker.LoadingExceptions.Clear();
                RuleSetExplorer explorer = ProgramRun.Open(form, "Open");

                Assert.Equal(new[] { "Properties", "Include Files", "Scripts", "Modules" },
                    ProgramRun.Node(explorer, "Open").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "Desktop", "Token Root", "Import Info" },
                    ProgramRun.Node(explorer, "Open", "Properties").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(new[] { "d20", "Core" },
                    ProgramRun.Node(explorer, "Open", "Properties", "Import Info").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                TreeNode graphics = ProgramRun.Node(explorer, "Open", "Include Files", "graphics.xml");
                // The comment from graphics.xml is listed first, keeps its trailing space in
                // "frames ", and is colored CornflowerBlue to set it apart from the element nodes.
                Assert.Equal(new[] { "frames ", "box", "dot", "t1", "customdie" }, graphics.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                Assert.Equal(Color.CornflowerBlue, graphics.Nodes[0].ForeColor);
                Assert.Equal("sheet", ProgramRun.Node(explorer, "Open", "Include Files", "windows.xml").Nodes[0].Text);
                Assert.Equal("Global", ProgramRun.Node(explorer, "Open", "Scripts").Nodes[0].Text);
                Assert.Empty(FileBroker.LoadingExceptions);
            }
            form.Close();
        }

        [Fact]
        public void ANodeIsShownAndEditedAndTheRuleSetSaved()
        {
            string folder = ProgramRun.WriteRuleSet("Edit");
            MainForm form = ProgramRun.Start();
            RuleSetExplorer explorer = ProgramRun.Open(form, "Edit");

            // Selecting a node fills the image viewer and the property grid. The box and dot icons
            // are told apart by their image sizes, 48x48 and 16x16.
            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Edit", "Include Files", "graphics.xml", "box"));
            Assert.Equal(new Size(48, 48), ProgramRun.Find<PictureBox>(ProgramRun.Pane<ImageViewer>(form)).Image.Size);

            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Edit", "Include Files", "graphics.xml", "dot"));
            Assert.Equal(new Size(16, 16), ProgramRun.Find<PictureBox>(ProgramRun.Pane<ImageViewer>(form)).Image.Size);
            PropertyGrid grid = ProgramRun.Find<PropertyGrid>(ProgramRun.Pane<PropertyForm<Element>>(form));
            IconWrapper wrapper = Assert.IsType<IconWrapper>(grid.SelectedObject);

            // Setting Name through the wrapper does not raise the grid's event. So the test calls
            // the non-public OnPropertyValueChanged by reflection, passing the old value "dot", as
            // the grid would after a user edit.
            wrapper.Name = "spot";
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(grid.SelectedGridItem, "dot") });

            // After the change event, the wrapper is flagged as changed and the include file's
            // node shows the modified image. Saving then writes the new name into graphics.xml
            // with double-quoted attributes.
            Assert.True(wrapper.HasChanged);
            Assert.Equal("includefile_modified", ProgramRun.Node(explorer, "Edit", "Include Files", "graphics.xml").ImageKey);
            ProgramRun.Menu(form, "File", "Save RuleSet").PerformClick();
            Assert.Contains("<icon name=\"spot\" file=\"icons/dot.png\" />", File.ReadAllText(Path.Combine(folder, "graphics.xml")));

            // With dot.png deleted, selecting box and then dot again makes the viewer load the
            // image afresh. It ends with no image and a "Cannot show" line in the output pane.
            File.Delete(Path.Combine(folder, "icons", "dot.png"));
            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Edit", "Include Files", "graphics.xml", "box"));
            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Edit", "Include Files", "graphics.xml", "dot"));
            Assert.Null(ProgramRun.Find<PictureBox>(ProgramRun.Pane<ImageViewer>(form)).Image);
            Assert.Contains("Cannot show", ProgramRun.OutputText(form));
            form.Close();
        }

        [Fact]
        public void LoadErrorsAreWrittenToTheOutputPane()
        {
            // The third argument is graphics.xml content with an unquoted attribute. Opening the
            // rule set reports the error in the output pane, under the file's name with the
            // parser's message, instead of failing the Open call.
            ProgramRun.WriteRuleSet("Broken", ProgramRun.BaseFile, "<root>\r\n\t<icon name=dot />\r\n</root>");
            MainForm form = ProgramRun.Start();
            ProgramRun.Open(form, "Broken");

            Assert.Contains("Error opening graphics.xml:" + System.Environment.NewLine + "Unquoted Attribute found.", ProgramRun.OutputText(form));

            // Here graphics.xml includes broken.xml, which starts with a closing tag.
            // ProgramRun.Answer is set to No before the open, and selecting the broken.xml node is
            // what shows that file's parse error.
            string folder = ProgramRun.WriteRuleSet("Nested", ProgramRun.BaseFile, "<root>\r\n\t<includefile source=\"broken.xml\" />\r\n</root>");
            File.WriteAllText(Path.Combine(folder, "broken.xml"), "</root>\r\n");
            ProgramRun.Answer("No");
            RuleSetExplorer explorer = ProgramRun.Open(form, "Nested");
            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Nested", "Include Files", "graphics.xml", "broken.xml"));
            Assert.Contains("Error opening broken.xml:" + System.Environment.NewLine + "End element without start element.", ProgramRun.OutputText(form));
            form.Close();
        }

        [Fact]
        public void ElementsMissingTheirPartsAreShownAndEdited()
        {
            // Each element lacks a part its wrapper reads: diebox and pollbox have no frame, the
            // font has no color and the framedef has no bitmap. The wrappers give empty strings
            // for these parts.
            ProgramRun.WriteRuleSet("Parts", ProgramRun.BaseFile, "<root>\r\n\t<diebox />\r\n\t<pollbox />\r\n" +
                "\t<font name=\"f\"><fgffile name=\"x.fgf\" /></font>\r\n\t<framedef name=\"plain\" />\r\n</root>");
            MainForm form = ProgramRun.Start();
            RuleSetExplorer explorer = ProgramRun.Open(form, "Parts");
            PropertyGrid grid = ProgramRun.Find<PropertyGrid>(ProgramRun.Pane<PropertyForm<Element>>(form));

            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Parts", "Include Files", "graphics.xml", "diebox"));
            Assert.Equal("", Assert.IsType<DieBoxWrapper>(grid.SelectedObject).FrameName);
            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Parts", "Include Files", "graphics.xml", "pollbox"));
            Assert.Equal("", Assert.IsType<PollBoxWrapper>(grid.SelectedObject).FrameName);
            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Parts", "Include Files", "graphics.xml", "f"));
            Assert.Equal("", Assert.IsType<FontWrapper>(grid.SelectedObject).Color);

            ProgramRun.Select(explorer, ProgramRun.Node(explorer, "Parts", "Include Files", "graphics.xml", "plain"));
            FrameDefWrapper frame = Assert.IsType<FrameDefWrapper>(grid.SelectedObject);
            Assert.Equal("", frame.Bitmap);
            // Setting Bitmap on a framedef that has none leaves a bitmap child carrying the file
            // attribute, as the FindFirstElement check shows.
            frame.Bitmap = "frames/plain.png";
            Assert.Equal("frames/plain.png", frame.Data.FindFirstElement("bitmap", false).FindAttribute("file").Value);
            form.Close();
        }

        [Fact]
        public void ClosingARuleSetAsksToSaveItAndEmptiesTheExplorer()
        {
            string folder = ProgramRun.WriteRuleSet("Close");
            MainForm form = ProgramRun.Start();
            RuleSetExplorer explorer = ProgramRun.Open(form, "Close");
            // Changing an attribute straight in FileBroker's parsed file leaves the rule set with
            // an unsaved change, so closing it raises the save question.
            FileBroker.Files["graphics.xml"].FindFirstElement("icon").FindAttribute("name").Value = "spot";

            // With Cancel, the rule set stays open and its tree is kept. With Yes, the tree is
            // cleared, CurrentRuleSet becomes empty, and the saved file holds the new name.
            ProgramRun.Answer("Cancel");
            ProgramRun.Menu(form, "File", "Close RuleSet").PerformClick();
            Assert.NotEmpty(ProgramRun.Find<TreeView>(explorer).Nodes);

            ProgramRun.Answer("Yes");
            ProgramRun.Menu(form, "File", "Close RuleSet").PerformClick();
            Assert.Empty(ProgramRun.Find<TreeView>(explorer).Nodes);
            Assert.Equal("", FantasyGroundsPaths.CurrentRuleSet);
            Assert.Contains("name=\"spot\"", File.ReadAllText(Path.Combine(folder, "graphics.xml")));
            form.Close();
        }
    }
}
