/*
 * Shows an opened rule set as a dockable tree and reports which of its XML elements the user
 * picks. A RuleSetOpen event from the broker rebuilds the group skeleton and clears
 * FileBroker.Files. It then parses base.xml into that cache and fills the groups from base.xml,
 * the include files it lists, and the global module list. Include files are expanded into element
 * nodes the first time their node is filled, and the parsed files are shared through the cache.
 * Selecting a node broadcasts a property wrapper for its element, or null, plus icon or frame
 * paths. Errors from opening files are collected in FileBroker.LoadingExceptions instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syvezo.Windows.Forms;
using Syvezo.Xml;
using Syvezo.RuleForge.Interfaces;
using Syvezo.RuleForge.Property;
using Attribute = Syvezo.Xml.Attribute;

namespace Syvezo.RuleForge.RuleSets
{
	public class RuleSetExplorer : DockContent
	{
		/// <summary>
		/// Group nodes under the root; they are null until a rule set opens and again after it
		/// closes, and the Load methods add into them, so InitializeTreeView must run first.
		/// </summary>
		private TreeNode rootNode;
		private TreeNode includeFileNode;
		private TreeNode modulesNode;
		private TreeNode scriptsNode;
		private TreeNode propertyNode;
		private TreeView treeView;
		private ImageList imageList;
		
		/// <summary>
		/// Folder of the open rule set; every relative path is built as basePath + a backslash +
		/// the attribute value, and it is empty while no rule set is open.
		/// </summary>
		private string basePath = "";
		/// <summary>
		/// Last segment of basePath; it is the root node's text and is compared with each module's
		/// RuleSet in LoadModules.
		/// </summary>
		private string ruleSetName = "";

		private System.ComponentModel.IContainer components = null;
		
		public RuleSetExplorer()
		{
			InitializeComponent();
			
            // The explorer rebuilds itself only from broker events, so opening, closing and edits
            // made in the property view reach it through these three handlers.
            EventBroker.RuleSetOpen += new EventBroker.PathEventHandler(EventBroker_RuleSetOpen);
            EventBroker.ElementPropertyChanged += new EventHandler(EventBroker_ElementPropertyChanged);
            EventBroker.RuleSetClose += new EventHandler(EventBroker_RuleSetClose);
        }

        private void EventBroker_RuleSetClose(object sender, EventArgs e)
        {
            // FileBroker.Files is not cleared here; the next RuleSetOpen clears it before loading.
            basePath = "";
            ruleSetName = "";
			CurrentRuleSet.Path = null;
			
            rootNode = null;
            includeFileNode = null;
            modulesNode = null;
            scriptsNode = null;
            propertyNode = null;
            treeView.Nodes.Clear();
        }

        /// <summary>
        /// Marks the include file that owns the edited element as modified by switching its icon
        /// key to the "_modified" variant. The key is either the selected includefile node itself
        /// or the direct parent of the selected element. The IndexOf test keeps a second edit from
        /// producing "includefile_modified_modified". The ContainsKey test skips keys that have no
        /// modified image.
        /// </summary>
        private void EventBroker_ElementPropertyChanged(object sender, EventArgs e)
        {
			if (treeView.SelectedNode != null)
			{
				if (treeView.SelectedNode.Tag is Element)
				{
					Element element = (Element)treeView.SelectedNode.Tag;
					
					if (element.Name == "includefile")
					{
						string imageKey = treeView.SelectedNode.ImageKey;
						
						if (imageKey.IndexOf("_modified") < 0)
						{
                            if (imageList.Images.ContainsKey(imageKey + "_modified"))
                            {
                                treeView.SelectedNode.ImageKey += "_modified";
                                treeView.SelectedNode.SelectedImageKey += "_modified";
                            }
						}
					}
					else
					{
						// Only the direct parent is checked, so an element nested two levels below
						// an include file leaves that file's icon unchanged.
						if (treeView.SelectedNode.Parent.Tag is Element)
						{
							Element parentElement = (Element)treeView.SelectedNode.Parent.Tag;
							
							if (parentElement.Name == "includefile")
							{
								string imageKey = treeView.SelectedNode.Parent.ImageKey;
								
								if (imageKey.IndexOf("_modified") < 0)
								{
                                    if (imageList.Images.ContainsKey(imageKey + "_modified"))
                                    {
                                        treeView.SelectedNode.Parent.ImageKey += "_modified";
                                        treeView.SelectedNode.Parent.SelectedImageKey += "_modified";
                                    }
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Responds to the RuleSetOpen event as broadcast by the <see cref="EventBroker"/>.
        /// </summary>
        /// <param name="pathEventArgs">Holds the path to the rule set being opened.</param>
        private void EventBroker_RuleSetOpen(EventBroker.PathEventArgs pathEventArgs)
        {
            basePath = pathEventArgs.Path;
            ruleSetName = System.IO.Path.GetFileName(basePath);
			CurrentRuleSet.Path = basePath;

            // The skeleton must exist before the Load calls, because each of them adds nodes to a
            // group node.
            InitializeTreeView();
            // Cleared here so entries from the previously opened rule set do not remain among the
            // keys this load adds.
            FileBroker.Files.Clear();
			
			LoadBaseFile();
            // Include files are keyed by their raw source value, which lets ParseIncludeFile find
            // them already parsed instead of reading them again.
            LoadIncludeFiles(FileBroker.Files["base.xml"], includeFileNode);
            LoadScriptFiles();
            LoadModules();
			
			// Only the root is expanded, so the four groups are visible while their contents stay
			// collapsed.
			rootNode.Expand();
        }

        private void LoadBaseFile()
        {
            // If base.xml cannot be opened, the error is recorded and the Properties group stays
            // empty; the later loaders then read the cache entry for base.xml themselves.
            try
            {
                FileBroker.Files.Add("base.xml", new FileParser(basePath + @"\base.xml"));
            }
            catch (Exception ex)
            {
                FileBroker.Debug.WriteLine("Error opening base.xml:\n{0}", ex.Message);
                Exception exception = new Exception("Error opening base.xml", ex);
                FileBroker.LoadingExceptions.Add(exception);
                return;
            }
			
			// Desktop Frame ->
			Element desktopElement = FileBroker.Files["base.xml"].FindFirstElement("desktopframe");
			
			TreeNode desktopNode = new TreeNode("Desktop");
			desktopNode.Name = "Desktop";
			desktopNode.ImageKey = "image";
			desktopNode.SelectedImageKey = "image";
			desktopNode.Tag = desktopElement;
			                                        
			propertyNode.Nodes.Add(desktopNode);
			
			// TokenRoot ->
			Element tokenRootElement = FileBroker.Files["base.xml"].FindFirstElement("tokenroot");
			
			TreeNode tokenRootNode = new TreeNode("Token Root");
			tokenRootNode.Name = "TokenRoot";
			tokenRootNode.ImageKey = "folder";
			tokenRootNode.SelectedImageKey = "folder";
			tokenRootNode.Tag = tokenRootElement;
			
			propertyNode.Nodes.Add(tokenRootNode);
			
			// ImportInfo ->
			Element importInfoElement = FileBroker.Files["base.xml"].FindFirstElement("importinfo");
			
			TreeNode importInfoNode = new TreeNode("Import Info");
			importInfoNode.Name = "ImportInfo";
			importInfoNode.ImageKey = "database";
			importInfoNode.SelectedImageKey = "database";
			importInfoNode.Tag = importInfoElement;
			
			propertyNode.Nodes.Add(importInfoNode);
			
			// Each acceptfrom element with a ruleset attribute becomes a child of Import Info
			// named "Import_" plus that value, and elements without the attribute are skipped.
			List<Element> elements = FileBroker.Files["base.xml"].FindAll("acceptfrom", "ruleset");
			
             foreach (Element element in elements)
             {
                 Attribute attribute = element.FindAttribute("ruleset");
                 if (attribute != null)
                 {
                     TreeNode node = new TreeNode(attribute.Value);
                     node.Name = "Import_" + attribute.Value;
                     node.ImageKey = "ruleset";
                     node.SelectedImageKey = "ruleset";
                     node.Tag = element;
                     importInfoNode.Nodes.Add(node);
                 }
             }
        }

        /// <summary>
        /// Adds one node per includefile element of the given file whose source resolves to an
        /// existing file under basePath. A missing file is skipped silently, with no node and no
        /// recorded exception. Only a failure while parsing or adding the file is recorded.
        /// </summary>
        private void LoadIncludeFiles(FileParser file, TreeNode parentNode)
        {
            if (file == null)
                return;
			
            List<Element> elements = file.FindAll("includefile");

            if (elements != null)
            {
                foreach (Element element in elements)
                {
                    Attribute attribute = element.FindAttribute("source");

                    if (attribute != null)
                    {
                        string path = attribute.Value;
						string fullPath = basePath + @"\" + attribute.Value;

                        try
                        {
							if (System.IO.File.Exists(fullPath))
							{
								FileParser includeFile = new FileParser(fullPath);
								FileBroker.Files.Add(path, includeFile);
								
								// The node shows only the file name, while the cache key remains
								// the full source value.
								TreeNode node = new TreeNode(System.IO.Path.GetFileName(fullPath));
								node.Name = "includefile";
								node.ImageKey = "includefile";
								node.SelectedImageKey = "includefile";
								node.Tag = element;
								
								parentNode.Nodes.Add(node);
								
								// The new node has no children yet, so ParseIncludeFile fills it
								// at once from the file just cached.
								ParseIncludeFile(element, node.Nodes);
							}
                        }
                        catch (Exception ex)
                        {
                            FileBroker.Debug.WriteLine("Error opening {0}:\n{1}", path, ex.Message);
                            Exception exception = new Exception("Error opening " + path, ex);
                            FileBroker.LoadingExceptions.Add(exception);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every script element in base.xml gets a node, and one without a name attribute gets
        /// placeholder text.
        /// </summary>
        private void LoadScriptFiles()
        {
            if (FileBroker.Files["base.xml"] == null)
                return;
			
            List<Element> elements = FileBroker.Files["base.xml"].FindAll("script");

            if (elements != null)
            {
                foreach (Element element in elements)
                {
                    string name = "script [no name attribute]";
                    Attribute attribute = element.FindAttribute("name");
					
                    if (attribute != null)
                    {
                        name = attribute.Value;
                    }
					
					TreeNode node = new TreeNode(name);
					node.Name = "script";
					node.ImageKey = "script";
					node.SelectedImageKey = "script";
					node.Tag = element;
					
					scriptsNode.Nodes.Add(node);
				}
			}
        }

        /// <summary>
        /// Module membership is decided by exact, case-sensitive equality of module.RuleSet with
        /// the folder name.
        /// </summary>
        private void LoadModules()
        {
            for (int i = 0; i < Globals.Modules.Count; i++)
            {
                Globals.ModuleInformation module = Globals.Modules.GetModule(i);
				
				if (module.RuleSet == ruleSetName)
				{
    				TreeNode node = new TreeNode(module.Name);
    				node.Name = "module";
    				node.ImageKey = "module";
    				node.SelectedImageKey = "module";
    				// The tag is a module record, not an Element, so selecting a module node sends
    				// a null wrapper in treeView_AfterSelect.
    				node.Tag = module;
					
    				modulesNode.Nodes.Add(node);
				}
            }
        }
		
		/// <summary>
		/// Order of the Add calls fixes the display order: Properties, Include Files, Scripts,
		/// Modules.
		/// </summary>
		private void InitializeTreeView()
		{
            treeView.Nodes.Clear();
			
			rootNode = new TreeNode(ruleSetName);
			rootNode.Name = "Root";
			rootNode.ImageKey = "ruleset";
			rootNode.SelectedImageKey = "ruleset";
			treeView.Nodes.Add(rootNode);
			
			propertyNode = new TreeNode("Properties");
			propertyNode.Name = "Properties";
			propertyNode.ImageKey = "propertygroup";
			propertyNode.SelectedImageKey = "propertygroup";
			rootNode.Nodes.Add(propertyNode);
			
			includeFileNode = new TreeNode("Include Files");
			includeFileNode.Name = "IncludeFiles";
			includeFileNode.ImageKey = "includefilegroup";
			includeFileNode.SelectedImageKey = "includefilegroup";
			rootNode.Nodes.Add(includeFileNode);
			
			scriptsNode = new TreeNode("Scripts");
			scriptsNode.Name = "Scripts";
			scriptsNode.ImageKey = "scriptgroup";
			scriptsNode.SelectedImageKey = "scriptgroup";
			rootNode.Nodes.Add(scriptsNode);
			
			modulesNode = new TreeNode("Modules");
			modulesNode.Name = "Modules";
			modulesNode.ImageKey = "modulegroup";
			modulesNode.SelectedImageKey = "modulegroup";
			rootNode.Nodes.Add(modulesNode);
		}
		
		/// <summary>
		/// For an Element node, it first builds the property wrapper. It then applies any
		/// type-specific action and finally broadcasts the selection, so icon and frame listeners
		/// are notified before the element-selected listeners.
		/// </summary>
		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Tag is Element)
			{
                IPropertyWrapper<Element> wrapper;
				Element element = (Element)e.Node.Tag;
                wrapper = ElementPropertyWrapperProvider.CreateInstance(element);

                // Element names are compared here in lower case, unlike the exact "includefile"
                // test in EventBroker_ElementPropertyChanged.
                if (element.Name.ToLower() == "includefile")
                {
                    // Lazy expansion; it does nothing if the node already has children.
                    ParseIncludeFile(element, e.Node.Nodes);
                }
                else if (element.Name.ToLower() == "icon")
                {
                    Attribute attribute = element.FindAttribute("file");

                    if (attribute != null)
                    {
                        // Forward slashes become backslashes, so file "graphics/icons/a.png" under
                        // basePath C:\rs yields C:\rs\graphics\icons\a.png.
                        string path = (basePath + @"\" + attribute.Value.Replace("/", @"\"));
						
						EventBroker.PathEventArgs args = new EventBroker.PathEventArgs(path);
						EventBroker.FireIconSelected(args);
					}
				}
                else if (element.Name.ToLower() == "framedef")
                {
                    Element bitmapElement = element.FindFirstElement("bitmap", false);

                    // The frame event is raised only when a bitmap child with a file attribute
                    // exists, and the selection event below still fires either way.
                    if (bitmapElement != null && bitmapElement.FindAttribute("file") != null)
                    {
                        string path = (basePath + @"\" + bitmapElement.FindAttribute("file").Value.Replace("/", @"\"));

                        EventBroker.PathEventArgs args = new EventBroker.PathEventArgs(path);
                        EventBroker.FireFrameSelected(args);
                    }
                }

                EventBroker.ElementPropertyWrapperEventArgs eventArgs = new EventBroker.ElementPropertyWrapperEventArgs(wrapper);
                
                EventBroker.FireRuleSetElementSelected(eventArgs);
			}
			else
			{
				// Group, root and module nodes carry no Element, so listeners receive a null
				// wrapper for them.
				EventBroker.ElementPropertyWrapperEventArgs args = new EventBroker.ElementPropertyWrapperEventArgs(null);
                EventBroker.FireRuleSetElementSelected(args);
			}
		}

        /// <summary>
        /// Fills an empty node collection with one node per child of the include file's "root"
        /// element. The Count guard makes repeated calls harmless once the node has children. An
        /// include file without a root element, or with an empty one, is parsed again from the
        /// cache on each call. The file is read from disk only when its source key is not yet
        /// cached.
        /// </summary>
        private void ParseIncludeFile(Element element, TreeNodeCollection treeNodeCollection)
        {
            if (treeNodeCollection.Count < 1)
            {
                Attribute attribute = element.FindAttribute("source");

                if (attribute != null)
                {
                    FileParser file;

                    if (!FileBroker.Files.ContainsKey(attribute.Value))
                    {
                        string key = attribute.Value;
                        string path = (basePath + @"\" + attribute.Value.Replace("/", @"\"));

                        // A file that cannot be parsed is reported like one met while loading,
                        // and its node stays empty.
                        try
                        {
                            file = new FileParser(path);
                        }
                        catch (Exception ex)
                        {
                            FileBroker.Debug.WriteLine("Error opening {0}:\n{1}", key, ex.Message);
                            FileBroker.LoadingExceptions.Add(new Exception("Error opening " + key, ex));
                            return;
                        }
                        // Added only after a successful parse, so a failed file is retried the
                        // next time the node is filled.
                        FileBroker.Files.Add(key, file);
                    }
                    else
                    {
                        file = FileBroker.Files[attribute.Value];
                    }

                    Element rootElement = file.Root.FindFirstElement("root", false);

                    if (rootElement == null)
                        return;

                    // CreateElementNode expands nested includefile elements itself, so a chain of
                    // includes is loaded depth first here.
                    foreach (Element childElement in rootElement.ChildElements)
                    {
                        treeNodeCollection.Add(this.CreateElementNode(childElement));
                    }
                }
            }
        }
		
        /// <summary>
        /// Builds one node for an XML element, choosing its text from the attribute that identifies
        /// it. The icon key is the element name, so names that match an image-list key get their
        /// own picture. Creating a node also registers named framedef, icon and template elements
        /// in CurrentRuleSet. Those collections therefore grow only as include files are expanded.
        /// </summary>
        private TreeNode CreateElementNode(Element element)
        {
			TreeNode node = new TreeNode();
			
			// An element that is neither Element nor Comment gets back an empty node with no text
			// and no tag.
			if (element.Type == ElementType.Element)
			{
				node.Name = element.Name;
				node.ImageKey = element.Name;
				node.SelectedImageKey = element.Name;
				node.Tag = element;
				node.ToolTipText = element.Name;
				
				if (element.Name.ToLower() == "includefile")
				{
					Attribute attribute = element.FindAttribute("source");

					if (attribute != null)
					{
						node.Text = attribute.Value;
					}
					else
					{
						node.Text = "includefile [no source attribute]";
					}
					
					// Recursive expansion of a nested include, sharing the same file cache.
					ParseIncludeFile(element, node.Nodes);
				}
                else if (element.Name.ToLower() == "script")
                {
                    Attribute attribute = element.FindAttribute("file");

                    if (attribute != null)
                    {
                        // Shows only the file name, so "scripts/dice.lua" appears as "dice.lua".
                        node.Text = System.IO.Path.GetFileName(attribute.Value.Replace("/", @"\"));
                    }
                    else
                    {
                        node.Text = "script [no file attribute]";
                    }
				}
                else if (element.Name.ToLower() == "framedef")
                {
                    Attribute attribute = element.FindAttribute("name");

                    if (attribute != null)
                    {
                        node.Text = attribute.Value;
                        // Registration happens on every node creation for a named framedef, not
                        // only the first.
                        CurrentRuleSet.Frames.Add(attribute.Value, element);
                    }
                    else
                    {
                        node.Text = element.Name + " [no name attribute]";
                    }
                }
                else if (element.Name.ToLower() == "icon")
				{
					Attribute attribute = element.FindAttribute("name");
					
					if (attribute != null)
					{
					    node.Text = attribute.Value;
					    CurrentRuleSet.Icons.Add(attribute.Value, element);
					}
					else
					{
					    node.Text = element.Name + " [no name attribute]";
					}
				}
                else if (element.Name.ToLower() == "template")
                {
                    Attribute attribute = element.FindAttribute("name");

                    if (attribute != null)
                    {
                        node.Text = attribute.Value;
                        CurrentRuleSet.Templates.Add(attribute.Value, element);
                    }
                    else
                    {
                        node.Text = element.Name + " [no name attribute]";
                    }
                }
                else if (element.Name.ToLower() == "windowclass"
                      || element.Name.ToLower() == "font"
                      || element.Name.ToLower() == "panel"
                      || element.Name.ToLower() == "portraitset"
                      || element.Name.ToLower() == "die")
				{
                    Attribute attribute = element.FindAttribute("name");

                    if (attribute != null)
                    {
                        node.Text = attribute.Value;
                    }
                    else
                    {
                        node.Text = element.Name + " [no name attribute]";
                    }
				}
				else
				{
				    node.Text = element.Name;
				}
			}
			else if (element.Type == ElementType.Comment)
			{
			    node.Name = "comment";
			    node.ImageKey = "comment";
			    node.SelectedImageKey = "comment";
			    node.Tag = element;
			    node.ToolTipText = element.Value;
			     
			    node.Text = element.Value;
			    
			    // Comment nodes use their comment text as both label and tooltip and are coloured
			    // to set them apart from element nodes.
			    node.ForeColor = Color.CornflowerBlue;
			}
			
			return node;
		}
		
		/// <summary>
		/// Only framedef, windowclass and customdie elements raise a double-click event; other
		/// nodes ignore double-clicks.
		/// </summary>
		private void treeView_DoubleClick(object sender, EventArgs e)
		{
			if (treeView.SelectedNode != null && treeView.SelectedNode.Tag is Element)
			{
				Element element = (Element)treeView.SelectedNode.Tag;
				
				if (element.Name.ToLower() == "framedef")
				{
					EventBroker.ElementEventArgs args = new EventBroker.ElementEventArgs(element);
					EventBroker.FireFrameDoubleClicked(args);
				}
                else if (element.Name.ToLower() == "windowclass")
                {
                    EventBroker.ElementEventArgs args = new EventBroker.ElementEventArgs(element);
                    EventBroker.FireWindowClassDoubleClicked(args);
                }
                else if (element.Name.ToLower() == "customdie")
                {
                    EventBroker.ElementEventArgs args = new EventBroker.ElementEventArgs(element);
                    EventBroker.FireCustomDieDoubleClicked(args);
                }
			}
		}
		
        #region Component Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Image keys match the element names that CreateElementNode uses as ImageKey. Only
		/// unknown, windowclass, framedef, image, database, script, module and includefile have
		/// "_modified" variants. The default key "unknown" is set on the tree itself.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RuleSetExplorer));
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// treeView
			// 
			this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView.ImageKey = "unknown";
			this.treeView.ImageList = this.imageList;
			this.treeView.Location = new System.Drawing.Point(0, 0);
			this.treeView.Name = "treeView";
			this.treeView.SelectedImageKey = "unknown";
			this.treeView.ShowNodeToolTips = true;
			this.treeView.Size = new System.Drawing.Size(284, 264);
			this.treeView.TabIndex = 0;
			this.treeView.DoubleClick += new System.EventHandler(this.treeView_DoubleClick);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "unknown");
			this.imageList.Images.SetKeyName(1, "unknown_modified");
			this.imageList.Images.SetKeyName(2, "ruleset");
			this.imageList.Images.SetKeyName(3, "windowclass");
			this.imageList.Images.SetKeyName(4, "windowclass_modified");
			this.imageList.Images.SetKeyName(5, "framedef");
			this.imageList.Images.SetKeyName(6, "framedef_modified");
			this.imageList.Images.SetKeyName(7, "image");
			this.imageList.Images.SetKeyName(8, "image_modified");
			this.imageList.Images.SetKeyName(9, "icon");
			this.imageList.Images.SetKeyName(10, "lock");
			this.imageList.Images.SetKeyName(11, "database");
			this.imageList.Images.SetKeyName(12, "database_modified");
			this.imageList.Images.SetKeyName(13, "script");
			this.imageList.Images.SetKeyName(14, "script_modified");
			this.imageList.Images.SetKeyName(15, "module");
			this.imageList.Images.SetKeyName(16, "module_modified");
			this.imageList.Images.SetKeyName(17, "includefilegroup");
			this.imageList.Images.SetKeyName(18, "modulegroup");
			this.imageList.Images.SetKeyName(19, "scriptgroup");
			this.imageList.Images.SetKeyName(20, "propertygroup");
			this.imageList.Images.SetKeyName(21, "folder");
			this.imageList.Images.SetKeyName(22, "font");
			this.imageList.Images.SetKeyName(23, "portraitset");
			this.imageList.Images.SetKeyName(24, "die");
			this.imageList.Images.SetKeyName(25, "customdie");
			this.imageList.Images.SetKeyName(26, "diebox");
			this.imageList.Images.SetKeyName(27, "pollbox");
			this.imageList.Images.SetKeyName(28, "viewerlistsettings");
			this.imageList.Images.SetKeyName(29, "hotkeybar");
			this.imageList.Images.SetKeyName(30, "categoryselectionsettings");
			this.imageList.Images.SetKeyName(31, "tooltip");
			this.imageList.Images.SetKeyName(32, "panel");
			this.imageList.Images.SetKeyName(33, "includefile");
			this.imageList.Images.SetKeyName(34, "includefile_modified");
			this.imageList.Images.SetKeyName(35, "template");
			this.imageList.Images.SetKeyName(36, "comment");
			// 
			// RuleSetExplorer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 264);
			this.Controls.Add(this.treeView);
			this.DockableAreas = Syvezo.Windows.Forms.DockAreas.Float | Syvezo.Windows.Forms.DockAreas.DockLeft | Syvezo.Windows.Forms.DockAreas.DockRight;
			this.HideOnClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "RuleSetExplorer";
			this.ShowHint = Syvezo.Windows.Forms.DockState.DockRight;
			this.TabText = "RuleSet Explorer";
			this.Text = "RuleSet Explorer";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
