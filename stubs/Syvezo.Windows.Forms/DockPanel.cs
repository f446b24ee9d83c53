// Stand-in for the docking library's DockPanel: not the library itself. It lays its panes out in
// tab controls, one for each of the left, right and bottom strips and one for the documents.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Syvezo.Windows.Forms
{
    public class DockPanel : Panel
    {
        private Dictionary<DockState, TabControl> areas = new Dictionary<DockState, TabControl>();
        private Dictionary<DockState, Splitter> splitters = new Dictionary<DockState, Splitter>();
        private List<DockContent> contents = new List<DockContent>();
        private DockPanelExtender extender = new DockPanelExtender();
        private IDockContent activeAutoHideContent;
        private bool showDocumentIcon;
        private DocumentStyles documentStyle = DocumentStyles.DockingSdi;

        public DockPanel()
        {
            // The fill area is added first and so laid out last, in the room the strips leave.
            this.AddArea(DockState.Document, DockStyle.Fill, 0);
            this.AddArea(DockState.DockRight, DockStyle.Right, 250);
            this.AddArea(DockState.DockLeft, DockStyle.Left, 250);
            this.AddArea(DockState.DockBottom, DockStyle.Bottom, 150);
        }

        /// <summary>
        /// In this stub the flag is only stored and no tab shows an icon, whereas the library draws
        /// the form's icon on document tabs when the flag is set.
        /// </summary>
        public bool ShowDocumentIcon
        {
            get { return this.showDocumentIcon; }
            set { this.showDocumentIcon = value; }
        }

        public DocumentStyles DocumentStyle
        {
            get { return this.documentStyle; }
            set { this.documentStyle = value; }
        }

        public IDockContent ActiveAutoHideContent
        {
            get { return this.activeAutoHideContent; }
            set { this.activeAutoHideContent = value; }
        }

        public DockPanelExtender Extender
        {
            get { return this.extender; }
        }

        private void AddArea(DockState state, DockStyle dock, int size)
        {
            TabControl area = new TabControl();
            area.Dock = dock;
            area.Size = new Size(size, size);
            area.Visible = false;
            area.MouseDoubleClick += new MouseEventHandler(this.Area_MouseDoubleClick);
            this.areas.Add(state, area);

            if (dock != DockStyle.Fill)
            {
                Splitter splitter = new Splitter();
                splitter.Dock = dock;
                splitter.Visible = false;
                this.splitters.Add(state, splitter);
                this.Controls.Add(splitter);
            }
            this.Controls.Add(area);
        }

        private void Area_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TabControl area = (TabControl)sender;

            for (int i = 0; i < area.TabCount; i++)
            {
                if (area.GetTabRect(i).Contains(e.Location))
                {
                    ((DockContent)area.TabPages[i].Tag).ClosePane();
                    return;
                }
            }
        }

        /// <summary>Puts the pane into the area of the state and selects its tab.</summary>
        internal void Place(DockContent content, DockState state)
        {
            if (!this.contents.Contains(content))
            {
                this.contents.Add(content);
            }

            TabControl area;
            // Float, and any other state that has no area here, leaves the pane recorded but
            // without a tab, so it stays hidden; the library shows a floating window for Float.
            if (!this.areas.TryGetValue(state, out area))
            {
                return;
            }

            if (content.Page == null || !area.TabPages.Contains(content.Page))
            {
                this.Remove(content);

                TabPage page = new TabPage(content.TabText);
                page.Tag = content;
                content.Page = page;
                area.TabPages.Add(page);
                this.UpdateAreas();

                content.TopLevel = false;
                content.FormBorderStyle = FormBorderStyle.None;
                content.Dock = DockStyle.Fill;
                page.Controls.Add(content);
                content.Visible = true;
            }
            area.SelectedTab = content.Page;
        }

        /// <summary>Takes the pane out of its area; it stays known to the panel.</summary>
        internal void Remove(DockContent content)
        {
            if (content.Page != null)
            {
                content.Page.Controls.Remove(content);
                foreach (TabControl area in this.areas.Values)
                {
                    area.TabPages.Remove(content.Page);
                }
                content.Page.Dispose();
                content.Page = null;
                this.UpdateAreas();
            }
        }

        /// <summary>Forgets a closed pane.</summary>
        internal void Forget(DockContent content)
        {
            this.Remove(content);
            this.contents.Remove(content);
        }

        private void UpdateAreas()
        {
            foreach (KeyValuePair<DockState, TabControl> area in this.areas)
            {
                area.Value.Visible = area.Value.TabCount > 0;

                if (this.splitters.ContainsKey(area.Key))
                {
                    this.splitters[area.Key].Visible = area.Value.Visible;
                }
            }
        }

        /// <summary>Writes each pane's persist string, state and whether it is hidden.</summary>
        public void SaveAsXml(string fileName)
        {
            // Only the type name, last state and hidden flag are saved, whereas the library's
            // layout file also records pane sizes and arrangement.
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("DockPanel");
            document.AppendChild(root);

            foreach (DockContent content in this.contents)
            {
                XmlElement element = document.CreateElement("Content");
                element.SetAttribute("PersistString", content.GetType().ToString());
                element.SetAttribute("DockState", content.LastState.ToString());
                element.SetAttribute("IsHidden", content.IsHidden.ToString());
                root.AppendChild(element);
            }

            document.Save(fileName);
        }

        /// <summary>
        /// Shows each pane that the callback gives in its saved state. A missing file throws.
        /// </summary>
        public void LoadFromXml(string fileName, DeserializeDockContent deserializeContent)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);

            foreach (XmlElement element in document.DocumentElement.SelectNodes("Content"))
            {
                DockContent content = deserializeContent(element.GetAttribute("PersistString")) as DockContent;

                if (content != null)
                {
                    DockState state = (DockState)Enum.Parse(typeof(DockState), element.GetAttribute("DockState"));

                    if (Convert.ToBoolean(element.GetAttribute("IsHidden")))
                    {
                        content.LastState = state;
                    }
                    else
                    {
                        content.Show(this, state);
                    }
                }
            }
        }
    }
}
