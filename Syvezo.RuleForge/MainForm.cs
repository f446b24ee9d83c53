/*
 * Hosts the main window: a dock panel whose panes (output, rule-set explorer, element properties
 * and image viewer) are created on load and arranged from a saved XML layout, and a File menu
 * whose rule-set and module entries are added by AddRuleSet and AddModule. Static EventBroker
 * events, subscribed in the constructor, drive the panes: selections feed the property pane or the
 * image viewer, and double-clicks open editor documents. The state shared across the code is the
 * current rule-set path in Globals and the open files in FileBroker. Opening or closing a rule set
 * first offers to save, and saving writes every open file. The layout is written back when the
 * form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

using Syvezo.CodeBox;
using Syvezo.Xml;
using Syvezo.RuleForge.RuleSets;
using Syvezo.RuleForge.Property;
using Syvezo.RuleForge.Imaging;
using Syvezo.RuleForge.Windowing;
using Syvezo.Windows.Forms;
using Syvezo.Configuration;

namespace Syvezo.RuleForge
{
    /// <summary>Form for creating Fantasy Ground's modules.</summary>
    public class MainForm : System.Windows.Forms.Form
    {
        #region Private Vars
        /// <summary>
        /// These four panes are created in MainForm_Load, not in the constructor, so they are null
        /// until the form loads. The saved layout and the event handlers both resolve to these
        /// instances.
        /// </summary>
        OutputForm          outputForm;
        PropertyForm<Element>   elementPropertyForm;
        ImageViewer         imageViewer;
        RuleSetExplorer    ruleSetExplorer;
        #endregion

        #region Windows Generated Vars
        //Windows Generated Components
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private DockPanel dockPanel;
        private System.Windows.Forms.ToolStripMenuItem ruleSetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem manageRuleSetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem modulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem manageModulesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ruleSetExplorerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem imageViewerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem outputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveRuleSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeRuleSetToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        #endregion

        #region Dock Panel Methods
        /// <summary>
        /// Called by the dock panel while it reads the saved layout. Each persisted string is a
        /// pane's full type name, and it is mapped back to the instance already created in
        /// MainForm_Load. Any other name, including the image viewer and editor documents, yields
        /// null, so this form supplies no pane for it.
        /// </summary>
        private IDockContent GetContentFromPersistString(string persistString)
        {
            if (persistString == typeof(RuleSetExplorer).ToString())
                return ruleSetExplorer;
            else if (persistString == typeof(PropertyForm<Element>).ToString())
                return elementPropertyForm;
            else if (persistString == typeof(OutputForm).ToString())
                return outputForm;
            else
                return null;
        }
        #endregion

        #region Constructor
        //Default Constructor. 
        public MainForm()
        {
            // InitializeComponent must run first so that dockPanel exists before its icon and
            // auto-hide settings are changed.
            InitializeComponent();
            this.dockPanel.ShowDocumentIcon = true;
            this.dockPanel.Extender.AutoHideStripStyle = DockPanelExtender.AutoHideStyle.SlightlyWider;
            // EventBroker events are static, so these subscriptions hold this form for as long as
            // they stay attached. The handlers use panes created in MainForm_Load, so they rely on
            // Load having run before any event is raised.
            EventBroker.RuleSetElementSelected   += this.EventBroker_RuleSetElementSelected;
            EventBroker.FrameSelected        += this.EventBroker_FrameSelected;
            EventBroker.IconSelected         += this.EventBroker_IconSelected;
            EventBroker.FrameDoubleClicked   += this.EventBroker_FrameDoubleClicked;
            EventBroker.WindowClassDoubleClicked   += this.EventBroker_WindowClassDoubleClicked;
            EventBroker.CustomDieDoubleClicked     += this.EventBroker_CustomDieDoubleClicked;
        }
        #endregion

        #region Event Handlers
        /// <summary>Handler for WindowClassDoubleClicked</summary>
        private void EventBroker_WindowClassDoubleClicked(
                                            EventBroker.ElementEventArgs eventArgs)
        {
            // A new editor is built from the clicked element's data on each double-click and
            // opened as a document tab. No open editor is looked up first, so the same element can
            // be open in several tabs.
            WindowClassEditor editor = new WindowClassEditor(
                                                        eventArgs.ElementData);
            editor.Show(this.dockPanel, DockState.Document);
        }

        /// <summary>Handler for CustomDieDoubleClicked</summary>
        private void EventBroker_CustomDieDoubleClicked(
                                            EventBroker.ElementEventArgs eventArgs)
        {
            // Follows the same pattern as the window class handler, this time for custom dice.
            Imaging.CustomDieEditor editor = new Imaging.CustomDieEditor(
                                                        eventArgs.ElementData);
            editor.Show(this.dockPanel, DockState.Document);
        }

        /// <summary>Handler for FrameDoubleClicked</summary>
        private void EventBroker_FrameDoubleClicked(
                                            EventBroker.ElementEventArgs eventArgs)
        {
            // Follows the same pattern as the window class handler, this time for frames.
            Imaging.FrameEditor editor = new Imaging.FrameEditor(
                                                        eventArgs.ElementData);
            editor.Show(this.dockPanel, DockState.Document);
        }

        /// <summary>
        /// Icon and frame selections share one image viewer. If the user has hidden it, it is shown
        /// again in the document area before the new picture path is loaded, so a picture is never
        /// set on a hidden viewer.
        /// </summary>
        private void EventBroker_IconSelected(
                                        EventBroker.PathEventArgs pathEventArgs)
        {
            if (this.imageViewer.IsHidden)
            {
                this.imageViewer.Show(this.dockPanel);
                this.imageViewer.DockState = DockState.Document;
            }
            this.imageViewer.SetPicture(pathEventArgs.Path);
        }

        /// <summary>
        /// Same steps as the icon handler; frames and icons appear in the same viewer.
        /// </summary>
        private void EventBroker_FrameSelected(
                                        EventBroker.PathEventArgs pathEventArgs)
        {
            if (this.imageViewer.IsHidden)
            {
                this.imageViewer.Show(this.dockPanel);
                this.imageViewer.DockState = DockState.Document;
            }
            this.imageViewer.SetPicture(pathEventArgs.Path);
        }

        private void EventBroker_RuleSetElementSelected(
                                  EventBroker.ElementPropertyWrapperEventArgs eventArgs)
        {
            // The property pane is docked on the right when it has to be shown again. Its Wrapper
            // is replaced on every selection, so it only shows the most recently selected element.
            if (this.elementPropertyForm.IsHidden)
            {
                this.elementPropertyForm.Show(this.dockPanel);
                this.elementPropertyForm.DockState = DockState.DockRight;
            }
            this.elementPropertyForm.Wrapper = eventArgs.ElementWrapper;
        }
        #endregion

        #region Class Events
        //On Load: Create panels. 
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The panes must exist before LoadFromXml runs, because GetContentFromPersistString
            // returns these fields; if they were still null, no pane could be restored.
            this.outputForm = new OutputForm();

            this.ruleSetExplorer   = new RuleSetExplorer();
            this.elementPropertyForm     = new PropertyForm<Element>();

            this.imageViewer            = new ImageViewer();
            // HideOnClose is set so this single viewer instance is kept for reuse, which the
            // selection handlers depend on when they check IsHidden. The viewer may only dock as a
            // document.
            this.imageViewer.HideOnClose = true;
            this.imageViewer.DockableAreas = DockAreas.Document;
            this.imageViewer.ShowHint      = DockState.Document;

            DeserializeDockContent deserializeDockContent =
                new DeserializeDockContent(GetContentFromPersistString);
            // A missing or unreadable layout file throws here. The exception is ignored, and the
            // form then starts with no panes shown until a menu item or an event shows them.
            try
            {
                this.dockPanel.LoadFromXml("RuleForge.Window.config",
                                                    deserializeDockContent);
            }
            catch
            {
            }
        }
        #endregion

        #region Add/Remove RuleSet/Module
        /// <summary>Adds a ruleset to the menu of available rulesets.</summary>
        internal void AddRuleSet(string ruleSet)
        {
            // The rule set is registered in Globals before its menu item is added. The item's Name
            // is the rule-set name, so RemoveRuleSet can find it by key.
            Globals.RuleSets.AddRuleSet(ruleSet);

            ToolStripMenuItem item = new ToolStripMenuItem(ruleSet);
            item.Name = ruleSet;
            item.Click += this.ruleSetOpenMenuItem_Click;
            // Inserting at Count - 2 keeps the separator and Manage... as the last two entries.
            // With only those two present, the first rule set goes to index 0; with three items,
            // the next goes to index 1, so rule sets appear in the order they were added.
            this.ruleSetsToolStripMenuItem.DropDownItems.Insert(
                            this.ruleSetsToolStripMenuItem.DropDownItems.Count - 2, 
                            item);
        }

        /// <summary>Removes a ruleset from the menu of available rulesets.</summary>
        internal void RemoveRuleSet(string ruleSet)
        {
            // The string indexer matches an item's Name and returns null when none matches. A rule
            // set missing from the menu is therefore still removed from Globals below.
            ToolStripMenuItem item = (ToolStripMenuItem)
                        this.ruleSetsToolStripMenuItem.DropDownItems[ruleSet];
            
            if (item != null)
            {
                this.ruleSetsToolStripMenuItem.DropDownItems.Remove(item);
            }
            Globals.RuleSets.RemoveRuleSet(ruleSet);
        }

        /// <summary>Adds a module to the menu of available modules.</summary>
        internal bool AddModule(string moduleName)
        {
            // The archive is unpacked into a cache folder named after it without its extension, so
            // x.mod goes to ModuleCache\x. Its XML files are then read into this
            // ModuleInformation. Any missing or unparsable file returns false before the module is
            // registered or added to the menu.
            Globals.ModuleInformation mi = new Globals.ModuleInformation();
            mi.Filename = moduleName;

            //Unzip to cache...
            string modulePath = Globals.FantasyGroundsPaths.Modules + 
                                "\\" + moduleName;

            string moduleCachePath = Globals.RuleForgePaths.ModuleCache + 
                            "\\" + Path.GetFileNameWithoutExtension(moduleName);

            // The archive is read from the modules folder. An extraction failure is not caught in
            // this method and passes to the caller.
            FastZip fastZip = new FastZip();
            fastZip.ExtractZip(modulePath, moduleCachePath, "");

            //Parse module files for information.
            string dataFileName = "";
            // db.xml takes precedence over client.xml, so when both are present db.xml is parsed.
            // When neither exists, dataFileName stays empty and the check below fails.
            if (File.Exists(moduleCachePath + "\\db.xml"))
            {
                dataFileName = "db.xml";
            }
            else if (File.Exists(moduleCachePath + "\\client.xml"))
            {
                dataFileName = "client.xml";
            }

            // definition.xml is required as well. The message reports whether it exists and shows
            // an empty data file name when neither data file was found.
            if (!File.Exists(moduleCachePath + "\\definition.xml") ||
                String.IsNullOrEmpty(dataFileName))
            {
                EventBroker.MessageEventArgs messageEventArgs = new EventBroker.MessageEventArgs(
                           "ERROR: Cannot find one or more module files:\n ModuleName: "
                            + moduleName + "\n ModuleCache: " + moduleCachePath
                            + "\n definition.xml: " + File.Exists(moduleCachePath + "\\definition.xml")
                            + "\n DataFileName: " + dataFileName);

                EventBroker.FireDebugMessage(messageEventArgs);

                return false;
            }

            FileParser definitionFileParser;
            // FileFormatException is caught before Exception because it carries the line number
            // and text of the bad line, while the general catch reports only the message. Both
            // paths send a debug message and return false.
            try
            {
                definitionFileParser = new FileParser(moduleCachePath + "\\definition.xml");
            }
            catch (FileFormatException fileFormatException)
            {
                string message = string.Format("ERROR: Cannot parse {0}\n ...on line {1}: {2}",
                            moduleCachePath + "\\definition.xml",
                            fileFormatException.LineNumber,
                            fileFormatException.Line);

                EventBroker.MessageEventArgs messageEventArgs = new EventBroker.MessageEventArgs(message);

                EventBroker.FireDebugMessage(messageEventArgs);

                return false;
            }
            catch (Exception e)
            {
                EventBroker.MessageEventArgs messageEventArgs = new EventBroker.MessageEventArgs(
                                "ERROR: Cannot parse " + moduleCachePath + "\\definition.xml\nINFO: " + e.Message);

                EventBroker.FireDebugMessage(messageEventArgs);

                return false;
            }

            // name and author are optional; when either is absent, the matching ModuleInformation
            // field keeps its default.
            Element element = definitionFileParser.FindFirstElement("name");
            if (element != null)
            {
                mi.Name = element.Value;
            }

            element = definitionFileParser.FindFirstElement("author");
            if (element != null)
            {
                mi.Author = element.Value;
            }

            Element ruleSetElement = definitionFileParser.FindFirstElement("ruleset");
            // A module whose definition names no rule set is grouped under Misc in the menu, and
            // mi.RuleSet is left unset.
            string  ruleSetName = "Misc";
            if (ruleSetElement != null)
            {
                ruleSetName = ruleSetElement.Value;
                mi.RuleSet = ruleSetName;
            }

            FileParser dataFileParser;
            try
            {
                // The data file is parsed with the same two-level error handling as
                // definition.xml.
                dataFileParser = new FileParser(moduleCachePath + "\\" + dataFileName);
            }
            catch (FileFormatException fileFormatException)
            {
                string message = string.Format("ERROR: Cannot parse {0}\n ...on line {1}: {2}",
                            moduleCachePath + "\\" + dataFileName,
                            fileFormatException.LineNumber,
                            fileFormatException.Line);

                EventBroker.MessageEventArgs messageEventArgs = new EventBroker.MessageEventArgs(message);
                EventBroker.FireDebugMessage(messageEventArgs);

                return false;
            }
            catch (Exception e)
            {
                EventBroker.MessageEventArgs messageEventArgs = new EventBroker.MessageEventArgs(
                             "ERROR: Cannot parse " + moduleCachePath + "\\" + dataFileName + "\nINFO: " + e.Message);

                EventBroker.FireDebugMessage(messageEventArgs);

                return false;
            }

            // categoryname is the only value read from the data file.
            element = dataFileParser.FindFirstElement("categoryname");
            if (element != null)
            {
                mi.Category = element.Value;
            }

            // The thumbnail is optional. When present, it is loaded from the cache and also used
            // as the module's menu image.
            if (File.Exists(moduleCachePath + "\\thumbnail.png"))
            {
                Image image = Image.FromFile((moduleCachePath + "\\thumbnail.png").Replace('\\', Path.DirectorySeparatorChar));
                mi.Thumbnail = image;
            }

            // The module is registered only after every parse has succeeded.
            Globals.Modules.AddModule(mi);

            // Module items are grouped by rule set. The group item is looked up by Name and
            // created on first use, inserted above the separator and Manage... in the same way as
            // rule sets.
            ToolStripMenuItem item = (ToolStripMenuItem)
                        this.modulesToolStripMenuItem.DropDownItems[ruleSetName];

            if (item == null)
            {
                item = new ToolStripMenuItem(ruleSetName);
                item.Name = ruleSetName;
                this.modulesToolStripMenuItem.DropDownItems.Insert(
                            this.modulesToolStripMenuItem.DropDownItems.Count - 2, item);
            }

            // The module item is keyed by its file name, which RemoveModule later finds through
            // mi.Filename.
            ToolStripMenuItem moduleMenuItem = new ToolStripMenuItem(moduleName);
            moduleMenuItem.Name = moduleName;
            moduleMenuItem.Image = mi.Thumbnail;
            moduleMenuItem.Click += this.moduleOpenMenuItem_Click;
            item.DropDownItems.Add(moduleMenuItem);


            return true; // We have successfully added the module
        }

        /// <summary>Removes a module from the menu of available modules.</summary>
        internal void RemoveModule(Globals.ModuleInformation mi)
        {
            // A module without a rule set sits under "Misc", as AddModule put it.
            ToolStripMenuItem ruleSetMenuItem = (ToolStripMenuItem)
                        this.modulesToolStripMenuItem.DropDownItems[mi.RuleSet ?? "Misc"];
            // Either lookup can miss, and a missing group or module item is simply skipped.
            if (ruleSetMenuItem != null)
            {
                ToolStripMenuItem moduleMenuItem = (ToolStripMenuItem)
                            ruleSetMenuItem.DropDownItems[mi.Filename];

                if (moduleMenuItem != null)
                {
                    ruleSetMenuItem.DropDownItems.Remove(moduleMenuItem);
                }

                // A group left with no modules is removed, so the menu never keeps an empty
                // rule-set group.
                if (ruleSetMenuItem.DropDownItems.Count < 1)
                {
                    this.modulesToolStripMenuItem.DropDownItems.Remove(ruleSetMenuItem);
                }
            }
        }
        #endregion

        #region Event Handler
        private void ruleSetOpenMenuItem_Click(object sender, EventArgs e)
        {
            // Cancel in the save prompt stops the open. Yes saves the current files first, and No
            // goes on without saving.
            if (this.CheckRuleSetSaved())
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
                // The current rule set becomes the rule-sets folder plus the clicked item's text,
                // which is the name that was passed to AddRuleSet.
                Globals.FantasyGroundsPaths.CurrentRuleSet = 
                                    Globals.FantasyGroundsPaths.RuleSets + 
                                    "\\" + menuItem.Text;
                
                EventBroker.PathEventArgs pathEventArgs = 
                    new EventBroker.PathEventArgs(Globals.FantasyGroundsPaths.CurrentRuleSet);
                
                // Listeners receive the full path. The explorer is then docked on the right unless
                // it is already active.
                EventBroker.FireRuleSetOpen(pathEventArgs);
                this.ShowRuleSetExplorer();
            }
        }

        private void moduleOpenMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;

            // Clicking a module only displays the module's file name.
            MessageBox.Show(menuItem.Text);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void manageRuleSetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RuleSetManager ruleSetManager = new RuleSetManager();
            // ShowDialog does not dispose the form when it closes, so it is disposed explicitly
            // after the dialog returns.
            ruleSetManager.ShowDialog(this);
            ruleSetManager.Dispose();
        }

        private void manageModulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ModuleManager moduleManager = new ModuleManager();
            moduleManager.ShowDialog(this);
            moduleManager.Dispose();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The relative file name resolves against the working directory. Any error while
                // saving is ignored, so closing is never blocked by it.
                this.dockPanel.SaveAsXml("RuleForge.Window.config");
            }
            catch
            {
            }
        }

        private void outputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Show is skipped when the pane is already active; otherwise the pane docks at the
            // bottom.
            if (!this.outputForm.IsActivated)
            {
                this.outputForm.Show(this.dockPanel, DockState.DockBottom);
            }
        }

        private void ruleSetExplorerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowRuleSetExplorer();
        }

        private void ShowRuleSetExplorer()
        {
            // Shared by the View menu and by opening a rule set. Show is skipped when the explorer
            // is already active; otherwise it docks on the right.
            if (!this.ruleSetExplorer.IsActivated)
            {
                this.ruleSetExplorer.Show(this.dockPanel, DockState.DockRight);
            }
        }

        private void imageViewerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The image viewer is shown as a document only when it is not already active.
            if (!this.imageViewer.IsActivated)
            {
                this.imageViewer.Show(this.dockPanel, DockState.Document);
            }
        }

        private void closeRuleSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.CheckRuleSetSaved())
            {
                // Clearing the path disables Save and Close the next time the File menu opens. The
                // open files are dropped before listeners are told that the rule set closed.
                Globals.FantasyGroundsPaths.CurrentRuleSet = "";
                FileBroker.Files.Clear();
                EventBroker.FireRuleSetClose();
            }
        }

        private bool CheckRuleSetSaved()
        {
            // Returns true without a prompt when no rule set is open. Otherwise Cancel returns
            // false, Yes saves every open file and returns true, and No returns true without
            // saving.
            if (!String.IsNullOrEmpty(Globals.FantasyGroundsPaths.CurrentRuleSet))
            {
                DialogResult result = MessageBox.Show("Save current RuleSet?", 
                                                  "Save RuleSet",
                                                  MessageBoxButtons.YesNoCancel,
                                                  MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                    return false;

                if (result == DialogResult.Yes)
                {
                    MainForm.SaveRuleSet();
                }
            }
            return true;
        }
        #endregion

        #region Class Methods

        /// <summary>Saves all the active files in the ruleset.</summary>
        private static void SaveRuleSet()
        {
            // Saves every FileParser held by FileBroker and does nothing when none are open. An
            // exception from Save is not caught here.
            foreach (KeyValuePair<string, FileParser> file in FileBroker.Files)
            {
                file.Value.Save();
            }
        }

        #endregion

        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // This is recomputed each time the File menu opens, so the two items follow whether a
            // rule-set path is currently set.
            if (!String.IsNullOrEmpty(Globals.FantasyGroundsPaths.CurrentRuleSet))
            {
                this.saveRuleSetToolStripMenuItem.Enabled = true;
                this.closeRuleSetToolStripMenuItem.Enabled = true;
            }
            else
            {
                this.saveRuleSetToolStripMenuItem.Enabled = false;
                this.closeRuleSetToolStripMenuItem.Enabled = false;
            }
        }

        private void saveRuleSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves without a prompt. Unlike closing, it leaves the open files and the current
            // path as they are.
            MainForm.SaveRuleSet();
        }

        #region Windows Generated Code

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are disposed only when disposing is true, which is the call from
            // Dispose() rather than from a finalizer.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }


        #region Windows Form Designer generated code
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ruleSetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.manageRuleSetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.modulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.manageModulesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.saveRuleSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeRuleSetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ruleSetExplorerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageViewerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockPanel = new Syvezo.Windows.Forms.DockPanel();
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 542);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(784, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip";
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(784, 24);
            this.menuStrip.TabIndex = 1;
            this.menuStrip.Text = "menuStrip";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ruleSetsToolStripMenuItem,
            this.modulesToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveRuleSetToolStripMenuItem,
            this.closeRuleSetToolStripMenuItem,
            this.toolStripMenuItem4,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // ruleSetsToolStripMenuItem
            // 
            this.ruleSetsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.manageRuleSetsToolStripMenuItem});
            this.ruleSetsToolStripMenuItem.Name = "ruleSetsToolStripMenuItem";
            this.ruleSetsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.ruleSetsToolStripMenuItem.Text = "&RuleSets";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(123, 6);
            // 
            // manageRuleSetsToolStripMenuItem
            // 
            this.manageRuleSetsToolStripMenuItem.Name = "manageRuleSetsToolStripMenuItem";
            this.manageRuleSetsToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.manageRuleSetsToolStripMenuItem.Text = "Manage...";
            this.manageRuleSetsToolStripMenuItem.Click += new System.EventHandler(this.manageRuleSetsToolStripMenuItem_Click);
            // 
            // modulesToolStripMenuItem
            // 
            this.modulesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem3,
            this.manageModulesToolStripMenuItem});
            this.modulesToolStripMenuItem.Name = "modulesToolStripMenuItem";
            this.modulesToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.modulesToolStripMenuItem.Text = "&Modules";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(123, 6);
            // 
            // manageModulesToolStripMenuItem
            // 
            this.manageModulesToolStripMenuItem.Name = "manageModulesToolStripMenuItem";
            this.manageModulesToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.manageModulesToolStripMenuItem.Text = "Manage...";
            this.manageModulesToolStripMenuItem.Click += new System.EventHandler(this.manageModulesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(149, 6);
            // 
            // saveRuleSetToolStripMenuItem
            // 
            this.saveRuleSetToolStripMenuItem.Name = "saveRuleSetToolStripMenuItem";
            this.saveRuleSetToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.saveRuleSetToolStripMenuItem.Text = "Save RuleSet";
            this.saveRuleSetToolStripMenuItem.Click += new System.EventHandler(this.saveRuleSetToolStripMenuItem_Click);
            // 
            // closeRuleSetToolStripMenuItem
            // 
            this.closeRuleSetToolStripMenuItem.Name = "closeRuleSetToolStripMenuItem";
            this.closeRuleSetToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.closeRuleSetToolStripMenuItem.Text = "Close RuleSet";
            this.closeRuleSetToolStripMenuItem.Click += new System.EventHandler(this.closeRuleSetToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(149, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ruleSetExplorerToolStripMenuItem,
            this.imageViewerToolStripMenuItem,
            this.outputToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // ruleSetExplorerToolStripMenuItem
            // 
            this.ruleSetExplorerToolStripMenuItem.Name = "ruleSetExplorerToolStripMenuItem";
            this.ruleSetExplorerToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.ruleSetExplorerToolStripMenuItem.Text = "&RuleSet Explorer";
            this.ruleSetExplorerToolStripMenuItem.Click += new System.EventHandler(this.ruleSetExplorerToolStripMenuItem_Click);
            // 
            // imageViewerToolStripMenuItem
            // 
            this.imageViewerToolStripMenuItem.Name = "imageViewerToolStripMenuItem";
            this.imageViewerToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.imageViewerToolStripMenuItem.Text = "&Image Viewer";
            this.imageViewerToolStripMenuItem.Click += new System.EventHandler(this.imageViewerToolStripMenuItem_Click);
            // 
            // outputToolStripMenuItem
            // 
            this.outputToolStripMenuItem.Name = "outputToolStripMenuItem";
            this.outputToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.outputToolStripMenuItem.Text = "&Output Window";
            this.outputToolStripMenuItem.Click += new System.EventHandler(this.outputToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.BackColor = System.Drawing.Color.White;
            this.dockPanel.BackgroundImage = global::Syvezo.RuleForge.Properties.Resources.RuleForge_BG;
            this.dockPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DocumentStyle = Syvezo.Windows.Forms.DocumentStyles.DockingSdi;
            this.dockPanel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.dockPanel.Location = new System.Drawing.Point(0, 24);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(784, 518);
            this.dockPanel.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 564);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "RuleForge - Syvezo Inc.";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
