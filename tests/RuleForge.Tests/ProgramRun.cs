/*
 * Runs the whole program against temporary folders for the tests. The static constructor creates
 * the rule set and module folders and saves their paths in the program's configuration before any
 * test starts the program. WriteRuleSet lays out a rule set with three XML files, a 48 by 48 frame
 * bitmap and an icon. Start clears the static state left by earlier forms and shows a new
 * MainForm. The other helpers reach menus, panes, controls and tree nodes by text or type, and
 * fire protected On methods by reflection. They pump the message loop after a step so the form has
 * updated before the next assertion.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Syvezo.Configuration;
using Syvezo.RuleForge;
using Syvezo.RuleForge.RuleSets;
using Syvezo.Windows.Forms;

namespace Syvezo.Tests
{
    /// <summary>
    /// Starts the program on temporary game folders and reaches its parts the way its forms hold
    /// them.
    /// </summary>
    internal static class ProgramRun
    {
        /// <summary>
        /// The folder gets a random name when the class is first used, and every test in the
        /// process shares it.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "ruleforge-" + Path.GetRandomFileName());
        public static readonly string RuleSets = Path.Combine(Folder, "rulesets");
        public static readonly string Modules = Path.Combine(Folder, "modules");
        public static readonly string ModuleCache = Path.Combine(Folder, "modulecache");

        /// <summary>
        /// base.xml names graphics.xml and windows.xml as include files, and the explorer lists
        /// them under Include Files.
        /// </summary>
        public const string BaseFile =
            "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n<root version=\"2.0\">\r\n" +
            "\t<desktopframe>desktop</desktopframe>\r\n\t<tokenroot>tokens</tokenroot>\r\n" +
            "\t<importinfo>\r\n\t\t<acceptfrom ruleset=\"d20\" />\r\n\t\t<acceptfrom ruleset=\"Core\" />\r\n\t</importinfo>\r\n" +
            "\t<includefile source=\"graphics.xml\" />\r\n\t<includefile source=\"windows.xml\" />\r\n" +
            "\t<script name=\"Global\" file=\"scripts/global.lua\" />\r\n</root>\r\n";

        /// <summary>
        /// The frame box cuts the 48 by 48 bitmap into nine areas: 8-pixel corners and edges around
        /// a 32 by 32 middle at 8,8. The die script is stored unindented, with CRLF line ends.
        /// </summary>
        public const string GraphicsFile =
            "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n<root>\r\n\t<!-- frames -->\r\n" +
            "\t<framedef name=\"box\">\r\n\t\t<bitmap file=\"frames/box.png\" />\r\n" +
            "\t\t<topleft rect=\"0,0,8,8\" />\r\n\t\t<top rect=\"8,0,32,8\" />\r\n\t\t<topright rect=\"40,0,8,8\" />\r\n" +
            "\t\t<left rect=\"0,8,8,32\" />\r\n\t\t<middle rect=\"8,8,32,32\" />\r\n\t\t<right rect=\"40,8,8,32\" />\r\n" +
            "\t\t<bottomleft rect=\"0,40,8,8\" />\r\n\t\t<bottom rect=\"8,40,32,8\" />\r\n\t\t<bottomright rect=\"40,40,8,8\" />\r\n" +
            "\t</framedef>\r\n\t<icon name=\"dot\" file=\"icons/dot.png\" />\r\n\t<template name=\"t1\"><foo /></template>\r\n" +
            "\t<customdie name=\"d3\">\r\n\t\t<model>d6</model>\r\n\t\t<script>\r\nfunction onValue(result)\r\nif result > 3 then\r\n" +
            "return 2\r\nend\r\nreturn 1 -- low\r\nend\r\n\t\t</script>\r\n\t</customdie>\r\n</root>\r\n";

        /// <summary>
        /// Controls a and b have bounds, b also has a frame offset and an icon, and c has only a
        /// frame.
        /// </summary>
        public const string WindowsFile =
            "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n<root>\r\n\t<windowclass name=\"sheet\">\r\n\t\t<frame>box</frame>\r\n" +
            "\t\t<placement>\r\n\t\t\t<size>\r\n\t\t\t\t<width>300</width>\r\n\t\t\t\t<height>200</height>\r\n\t\t\t</size>\r\n\t\t</placement>\r\n" +
            "\t\t<sheetdata>\r\n\t\t\t<genericcontrol name=\"a\">\r\n\t\t\t\t<bounds>20,20,100,50</bounds>\r\n\t\t\t\t<frame><name>box</name></frame>\r\n" +
            "\t\t\t</genericcontrol>\r\n\t\t\t<genericcontrol name=\"b\">\r\n\t\t\t\t<bounds>150,60,120,100</bounds>\r\n" +
            "\t\t\t\t<frame><name>box</name><offset>2,2,2,2</offset></frame>\r\n\t\t\t\t<icon>dot</icon>\r\n\t\t\t</genericcontrol>\r\n" +
            "\t\t\t<genericcontrol name=\"c\">\r\n\t\t\t\t<frame><name>box</name></frame>\r\n\t\t\t</genericcontrol>\r\n" +
            "\t\t</sheetdata>\r\n\t</windowclass>\r\n</root>\r\n";

        /// <summary>
        /// The border colour of box.png, against which the tests compare pixels.
        /// </summary>
        public static readonly Color FrameColor = Color.FromArgb(0, 0, 128);

        /// <summary>
        /// Runs before ProgramRun is first used, so the configuration beside the program's assembly
        /// points at the temporary folders before any MainForm reads it. The module cache folder is
        /// not created here.
        /// </summary>
        static ProgramRun()
        {
            Directory.CreateDirectory(RuleSets);
            Directory.CreateDirectory(Modules);
            ConfigurationWorker settings = new ConfigurationWorker(typeof(MainForm).Assembly.Location);
            settings["RuleSets"] = RuleSets;
            settings["Modules"] = Modules;
            settings["ModuleCache"] = ModuleCache;
            settings.Save();
        }

        /// <summary>
        /// Writes a rule set: base.xml, graphics.xml (a frame with a navy border and an icon) and
        /// windows.xml, or the files given.
        /// </summary>
        public static string WriteRuleSet(string name, string baseFile = BaseFile, string graphicsFile = GraphicsFile)
        {
            // The frames and icons subfolders match the bitmap paths given in GraphicsFile.
            string folder = Path.Combine(RuleSets, name);
            Directory.CreateDirectory(Path.Combine(folder, "frames"));
            Directory.CreateDirectory(Path.Combine(folder, "icons"));
            File.WriteAllText(Path.Combine(folder, "base.xml"), baseFile);
            File.WriteAllText(Path.Combine(folder, "graphics.xml"), graphicsFile);
            File.WriteAllText(Path.Combine(folder, "windows.xml"), WindowsFile);

            using (Bitmap frame = new Bitmap(48, 48))
            using (Graphics graphics = Graphics.FromImage(frame))
            {
                // The whole bitmap is filled navy, then the 32 by 32 middle at 8,8 is painted
                // light blue. This leaves an 8-pixel border that matches the frame's areas.
                graphics.Clear(FrameColor);
                graphics.FillRectangle(Brushes.LightBlue, 8, 8, 32, 32);
                frame.Save(Path.Combine(folder, "frames", "box.png"), ImageFormat.Png);
            }
            using (Bitmap icon = new Bitmap(16, 16))
            {
                icon.Save(Path.Combine(folder, "icons", "dot.png"), ImageFormat.Png);
            }
            return folder;
        }

        /// <summary>
        /// Starts the program anew: what an earlier start left in the program's static events and
        /// lists is cleared first, as a new process would have it.
        /// </summary>
        public static MainForm Start()
        {
            // Every non-public static field of EventBroker is set to null, which drops what forms
            // from earlier tests registered there.
            foreach (FieldInfo field in typeof(EventBroker).GetFields(BindingFlags.NonPublic | BindingFlags.Static))
            {
                field.SetValue(null, null);
            }
            // The current rule set is cleared, and every rule set folder on disk is removed from
            // the program's list, so each test lists what it needs through Manage.
            Syvezo.RuleForge.Globals.FantasyGroundsPaths.CurrentRuleSet = "";
            foreach (string folder in Directory.GetDirectories(RuleSets))
            {
                Syvezo.RuleForge.Globals.RuleSets.RemoveRuleSet(Path.GetFileName(folder));
            }
            // Modules are removed from the front one at a time until none remain.
            while (Syvezo.RuleForge.Globals.Modules.Count > 0)
            {
                Syvezo.RuleForge.Globals.Modules.RemoveModule(Syvezo.RuleForge.Globals.Modules.GetModule(0));
            }

            MainForm form = new MainForm();
            form.Show();
            // DoEvents lets the shown form finish processing its pending messages before tests
            // touch it.
            Application.DoEvents();
            return form;
        }

        /// <summary>The menu item reached through the given texts, "&" left out.</summary>
        public static ToolStripMenuItem Menu(MainForm form, params string[] texts)
        {
            // Walks one menu level per text and compares with '&' removed, so access keys do not
            // matter. It returns null as soon as a level lacks the text, and null when no texts
            // are given. Two items with the same text make SingleOrDefault throw.
            ToolStripItemCollection items = form.MainMenuStrip.Items;
            ToolStripMenuItem item = null;
            foreach (string text in texts)
            {
                item = items.OfType<ToolStripMenuItem>().SingleOrDefault(i => i.Text.Replace("&", "") == text);
                if (item == null)
                {
                    return null;
                }
                items = item.DropDownItems;
            }
            return item;
        }

        /// <summary>The shown pane of the type, or null.</summary>
        public static T Pane<T>(MainForm form) where T : DockContent
        {
            // Panes are found through the tab pages of the dock panel, whose Tag holds the pane.
            // The first one of the type is returned.
            DockPanel dockPanel = form.Controls.OfType<DockPanel>().Single();
            return dockPanel.Controls.OfType<TabControl>().SelectMany(area => area.TabPages.Cast<TabPage>())
                .Select(page => page.Tag).OfType<T>().FirstOrDefault();
        }

        /// <summary>The first control of the type inside the control that matches, or null.</summary>
        public static T Find<T>(Control control, Func<T, bool> match = null) where T : Control
        {
            // Depth first: a matching child is returned before its own children are searched, and
            // a child that does not match is searched inside.
            foreach (Control child in control.Controls)
            {
                T found = (child is T && (match == null || match((T)child))) ? (T)child : Find<T>(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Raises a control's event through its protected On method.</summary>
        public static void Raise(Control control, string eventName, EventArgs args)
        {
            // The On method is looked up on Control by the exact runtime type of args, so
            // MouseEventArgs selects OnMouseMove(MouseEventArgs). Invoke dispatches virtually, so
            // the control's own override runs.
            typeof(Control).GetMethod("On" + eventName, BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { args.GetType() }, null).Invoke(control, new object[] { args });
            Application.DoEvents();
        }

        /// <summary>Checks the named entries of a manager dialog and clicks OK; gives the dialog.</summary>
        public static Form Manage(MainForm form, Form dialog, params string[] checkedNames)
        {
            // The dialog is owned by the main form and shown before its list is set. Every item is
            // checked or cleared by whether its text is among checkedNames. The dialog is returned
            // after OK, in whatever state OK left it.
            dialog.Owner = form;
            dialog.Show();
            CheckedListBox list = Find<CheckedListBox>(dialog);
            for (int i = 0; i < list.Items.Count; i++)
            {
                list.SetItemChecked(i, checkedNames.Contains((string)list.Items[i]));
            }
            Find<Button>(dialog, b => b.Text == "OK").PerformClick();
            return dialog;
        }

        /// <summary>Lists the rule set through File > RuleSets > Manage... and opens it.</summary>
        public static RuleSetExplorer Open(MainForm form, string name)
        {
            // A rule set has to be listed in the menu before its item can be clicked to open it.
            Manage(form, new RuleSetManager(), name).Close();
            Menu(form, "File", "RuleSets", name).PerformClick();
            Application.DoEvents();
            return Pane<RuleSetExplorer>(form);
        }

        /// <summary>The explorer's node reached through the given texts.</summary>
        public static TreeNode Node(RuleSetExplorer explorer, params string[] texts)
        {
            TreeNodeCollection nodes = Find<TreeView>(explorer).Nodes;
            TreeNode node = null;
            foreach (string text in texts)
            {
                // Takes the first node with the text at each level, and throws if a level has
                // none.
                node = nodes.Cast<TreeNode>().First(n => n.Text == text);
                nodes = node.Nodes;
            }
            return node;
        }

        public static void Select(RuleSetExplorer explorer, TreeNode node)
        {
            Find<TreeView>(explorer).SelectedNode = node;
            Application.DoEvents();
        }

        public static void DoubleClick(RuleSetExplorer explorer, TreeNode node)
        {
            // The node is selected first, so the double-click raised on the tree acts on it.
            Select(explorer, node);
            Raise(Find<TreeView>(explorer), "DoubleClick", EventArgs.Empty);
        }

        /// <summary>Clicks the button of the next message box once it shows.</summary>
        public static void Answer(string button)
        {
            // A Windows Forms timer ticks on the UI thread, so it still fires while a modal box
            // runs its own message loop. It must be started before the call that shows the box. It
            // checks all open forms every 100 ms and stops after one click.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                {
                    Button found = Find<Button>(open, b => b.Text.Replace("&", "") == button);
                    if (found != null)
                    {
                        timer.Stop();
                        found.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }

        public static string OutputText(MainForm form)
        {
            // Opens the output window through the View menu, then reads its text box.
            Menu(form, "View", "Output Window").PerformClick();
            return Find<TextBox>(Pane<OutputForm>(form)).Text;
        }
    }
}
