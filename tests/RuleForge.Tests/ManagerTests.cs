/*
 * Checks the rule set manager and module manager dialogs of a running program. Rule sets written
 * under ProgramRun's folder appear in File > RuleSets once checked in RuleSetManager, and a listed
 * rule set opens in the explorer. Modules are zip files in the modules folder. Checking one in
 * ModuleManager unpacks it into the module cache and reads its definition. It is then listed under
 * File > Modules by its rule set, or under Misc when it names none. A module without
 * definition.xml is refused with an error in the output window, and checking nothing removes every
 * module.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Syvezo.RuleForge;
using Syvezo.RuleForge.Globals;
using Syvezo.RuleForge.RuleSets;
using Xunit;

namespace Syvezo.Tests
{
    public class ManagerTests
    {
        /// <summary>Zips the given files (name, text) into a module file.</summary>
        private static void WriteModule(string fileName, params string[] files)
        {
            string folder = Path.Combine(ProgramRun.Folder, Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            for (int i = 0; i < files.Length; i += 2)
            {
                File.WriteAllText(Path.Combine(folder, files[i]), files[i + 1]);
            }
            using (Bitmap thumbnail = new Bitmap(8, 8))
            {
                thumbnail.Save(Path.Combine(folder, "thumbnail.png"));
            }
            new FastZip().CreateZip(Path.Combine(ProgramRun.Modules, fileName), folder, false, "");
        }

        private static string[] RuleSetItems(MainForm form)
        {
            // The Manage... item is left out, so only rule set names remain.
            return ProgramRun.Menu(form, "File", "RuleSets").DropDownItems.OfType<ToolStripMenuItem>()
                .Select(i => i.Text).Where(t => t != "Manage...").ToArray();
        }

        [Fact]
        public void RuleSetsAreAddedToTheMenuRemovedAndOpened()
        {
            ProgramRun.WriteRuleSet("Alpha");
            ProgramRun.WriteRuleSet("Beta");
            MainForm form = ProgramRun.Start();

            Form dialog = ProgramRun.Manage(form, new RuleSetManager(), "Alpha", "Beta");
            Assert.Contains("Alpha", ProgramRun.Find<CheckedListBox>(dialog).Items.Cast<string>());
            dialog.Close();
            // Menu order is not under test, so the names are sorted first.
            Assert.Equal(new[] { "Alpha", "Beta" }, RuleSetItems(form).OrderBy(t => t).ToArray());

            // Manage sets every box by whether its name is given, so leaving Beta out removes it
            // from the menu.
            ProgramRun.Manage(form, new RuleSetManager(), "Alpha").Close();
            Assert.Equal(new[] { "Alpha" }, RuleSetItems(form));

            ProgramRun.Menu(form, "File", "RuleSets", "Alpha").PerformClick();
            Assert.NotNull(ProgramRun.Node(ProgramRun.Pane<RuleSetExplorer>(form), "Alpha", "Include Files", "graphics.xml"));
            form.Close();
        }

        [Fact]
        public void ModulesAreUnpackedListedRefusedAndRemoved()
        {
            ProgramRun.WriteRuleSet("Gamma");
            // good.mod names Gamma as its rule set and has a library categoryname. bad.mod has no
            // definition.xml. misc.mod names no rule set.
            WriteModule("good.mod",
                "definition.xml", "<root>\r\n\t<name>Good Module</name>\r\n\t<author>Me</author>\r\n\t<ruleset>Gamma</ruleset>\r\n</root>",
                "db.xml", "<root>\r\n\t<library>\r\n\t\t<categoryname>Tables</categoryname>\r\n\t</library>\r\n</root>");
            WriteModule("bad.mod", "db.xml", "<root />");
            WriteModule("misc.mod", "definition.xml", "<root>\r\n\t<name>Loose</name>\r\n</root>", "db.xml", "<root />");
            MainForm form = ProgramRun.Start();

            ProgramRun.Manage(form, new ModuleManager(), "good.mod", "misc.mod").Close();
            Assert.NotNull(ProgramRun.Menu(form, "File", "Modules", "Misc", "misc.mod"));
            Assert.True(File.Exists(Path.Combine(ProgramRun.ModuleCache, "good", "definition.xml")));
            Assert.Equal(2, Modules.Count);
            // With good.mod and misc.mod accepted, index 0 holds good.mod, and its category comes
            // from db.xml.
            ModuleInformation module = Modules.GetModule(0);
            Assert.Equal(new[] { "good.mod", "Good Module", "Me", "Gamma", "Tables" },
                new[] { module.Filename, module.Name, module.Author, module.RuleSet, module.Category });
            Assert.NotNull(module.Thumbnail);
            Assert.NotNull(ProgramRun.Menu(form, "File", "Modules", "Gamma", "good.mod"));
            RuleSetExplorer explorer = ProgramRun.Open(form, "Gamma");
            // The module appears by its name under the rule set's Modules node in the explorer.
            Assert.Equal("Good Module", ProgramRun.Node(explorer, "Gamma", "Modules").Nodes[0].Text);

            // With bad.mod checked, the dialog stays open and names the file in its label. An
            // error goes to the output window, and the count of modules is unchanged.
            Form dialog = ProgramRun.Manage(form, new ModuleManager(), "good.mod", "bad.mod", "misc.mod");
            Assert.True(dialog.Visible);
            Assert.Contains("bad.mod", ProgramRun.Find<Label>(dialog).Text);
            Assert.Contains("ERROR: Cannot find one or more module files", ProgramRun.OutputText(form));
            Assert.Equal(2, Modules.Count);
            dialog.Close();

            // Checking nothing removes both modules and their menu groups.
            ProgramRun.Manage(form, new ModuleManager()).Close();
            Assert.Equal(0, Modules.Count);
            Assert.Null(ProgramRun.Menu(form, "File", "Modules", "Gamma"));
            Assert.Null(ProgramRun.Menu(form, "File", "Modules", "Misc"));
            form.Close();
        }
    }
}
