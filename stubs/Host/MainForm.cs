// Stand-in for the host program: the main window with the plug-in's menus, the project tree and the editor area.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.FrameApplication.ViewManager;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Utilities.BrowsableGrid;

namespace Host
{
    public class MainForm : Form, IHostUi
    {
        private static readonly string[][] s_Menus =
        {
            new[] { "Project", Commands.CommandID.ProjectMenu_New, Commands.CommandID.ProjectMenu_Open, Commands.CommandID.Application_SaveProject,
                    Commands.CommandID.ProjectMenu_SaveAs, Commands.CommandID.ProjectMenu_Close, Commands.CommandID.ProjectMenu_Delete,
                    Commands.CommandID.ProjectMenu_ImportXml, Commands.CommandID.ProjectMenu_ExportXml },
            new[] { "Configuration", Commands.CommandID.ConfigurationMenu_AddNewLink, Commands.CommandID.ConfigurationMenu_AddLinkGraphic,
                    Commands.CommandID.ConfigurationMenu_DeleteAllLinks, Commands.CommandID.ConfigurationMenu_Connect,
                    Commands.CommandID.ConfigurationMenu_ModifyConnection, Commands.CommandID.ConfigurationMenu_DeleteConnection,
                    Commands.CommandID.ConfigurationMenu_DeleteAllConnections },
            new[] { "Runtime", Commands.CommandID.RuntimeMenu_RuntimeConfiguration },
            new[] { "Help", Commands.CommandID.HelpMenu_About, Commands.CommandID.HelpMenu_ShowHelp }
        };

        /// <summary>The PNV commands, each offered on its own kind of node (the project node has no object).</summary>
        private static readonly Dictionary<string, Func<TreeNode, bool>> s_NodeCommands = new Dictionary<string, Func<TreeNode, bool>>
        {
            { Commands.CommandID.PNV_LinkNode_Delete, node => node.Tag is LinkData },
            { Commands.CommandID.PNV_LinkNode_ExportLinks, node => node.Tag is LinkData || node.Parent == null },
            { Commands.CommandID.PNV_LinkNode_AddLinksXml, node => node.Tag is LinkData || node.Parent == null },
            { Commands.CommandID.PNV_ConnectionNode_Delete, node => node.Tag is ConnectionData },
            { Commands.CommandID.PNV_ConnectionList_DeleteAllConnections, node => node.Tag is ConnectionListData }
        };

        private readonly HostEnvironment m_Host;
        private readonly MenuStrip m_Menu = new MenuStrip();
        private readonly TreeView m_Tree = new TreeView { Dock = DockStyle.Fill, AllowDrop = true, HideSelection = false };
        private readonly TabControl m_Editors = new TabControl { Dock = DockStyle.Fill, AllowDrop = true };
        private readonly Dictionary<ToolStripMenuItem, string> m_Items = new Dictionary<ToolStripMenuItem, string>();

        public MainForm(HostEnvironment host)
        {
            m_Host = host;
            host.Ui = this;
            host.ChooseFile = ChooseFile;
            Text = "WinCC IDB - host";
            Size = new Size(1200, 800);
            foreach (string[] menu in s_Menus)
            {
                ToolStripMenuItem top = new ToolStripMenuItem(menu[0]);
                foreach (string id in menu.Skip(1))
                    top.DropDownItems.Add(Item(id, () => null));
                top.DropDownOpening += (s, e) => UpdateItems();
                m_Menu.Items.Add(top);
            }
            SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
            Load += (s, e) => split.SplitterDistance = 300;
            split.Panel1.Controls.Add(m_Tree);
            split.Panel2.Controls.Add(m_Editors);
            Controls.Add(split);
            Controls.Add(m_Menu);
            MainMenuStrip = m_Menu;

            ContextMenuStrip context = new ContextMenuStrip();
            foreach (string id in s_NodeCommands.Keys)
                context.Items.Add(Item(id, () => m_Tree.SelectedNode == null ? null : m_Tree.SelectedNode.Tag));
            context.Opening += (s, e) =>
            {
                UpdateItems();
                foreach (ToolStripMenuItem item in context.Items)
                    item.Available = m_Tree.SelectedNode != null && s_NodeCommands[m_Items[item]](m_Tree.SelectedNode);
                e.Cancel = !context.Items.Cast<ToolStripItem>().Any(item => item.Available);
            };
            m_Tree.ContextMenuStrip = context;
            m_Tree.MouseDown += (s, e) => m_Tree.SelectedNode = m_Tree.GetNodeAt(e.Location) ?? m_Tree.SelectedNode;
            m_Tree.NodeMouseDoubleClick += (s, e) => { if (e.Node.Tag is ICoreObject) m_Host.Execute("Application.EditObject", new[] { e.Node.Tag }); };
            m_Tree.ItemDrag += (s, e) =>
            {
                m_Host.Clipboard.Objects.Clear();
                m_Host.Clipboard.Objects.Add(((TreeNode)e.Item).Tag);
                m_Tree.DoDragDrop(e.Item, DragDropEffects.Move);
            };
            m_Tree.DragOver += (s, e) =>
            {
                TreeNode target = m_Tree.GetNodeAt(m_Tree.PointToClient(new Point(e.X, e.Y)));
                e.Effect = target != null && target.Tag is ICoreObject && m_Host.IsEnabled("PNVNode.DragDropObject", new[] { target.Tag }) ? DragDropEffects.Move : DragDropEffects.None;
            };
            m_Tree.DragDrop += (s, e) =>
            {
                TreeNode target = m_Tree.GetNodeAt(m_Tree.PointToClient(new Point(e.X, e.Y)));
                if (target != null)
                    m_Host.Execute("PNVNode.DragDropObject", new[] { target.Tag });
            };
            m_Editors.DragOver += (s, e) =>
            {
                Point point = m_Editors.PointToClient(new Point(e.X, e.Y));
                for (int i = 0; i < m_Editors.TabCount; i++)
                    if (m_Editors.GetTabRect(i).Contains(point))
                        m_Editors.SelectedIndex = i;
            };
            m_Editors.SelectedIndexChanged += (s, e) =>
            {
                if (m_Editors.SelectedTab != null && m_Editors.SelectedTab.Tag is ViewFrame)
                    m_Host.ActiveEditor.ActiveView = (ViewFrame)m_Editors.SelectedTab.Tag;
            };
            ViewBlock.ToolbarUpdateRequested += (s, e) => UpdateItems();
            ProjectChanged();
        }

        private ToolStripMenuItem Item(string commandId, Func<object> commandObject)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(commandId);
            item.Click += (s, e) =>
            {
                object target = commandObject();
                m_Host.Execute(commandId, target == null ? null : new[] { target });
            };
            m_Items[item] = commandId;
            item.Tag = commandObject;
            return item;
        }

        private void UpdateItems()
        {
            foreach (KeyValuePair<ToolStripMenuItem, string> item in m_Items)
            {
                object target = ((Func<object>)item.Key.Tag)();
                item.Key.Enabled = m_Host.IsEnabled(item.Value, target == null ? null : new[] { target });
            }
        }

        private string ChooseFile(bool save)
        {
            using (FileDialog dialog = save ? (FileDialog)new SaveFileDialog() : new OpenFileDialog())
            {
                dialog.Filter = "IDB projects (*.idbproj)|*.idbproj|All files|*.*";
                dialog.InitialDirectory = m_Host.ProjectDirectory;
                return dialog.ShowDialog(this) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        private CoreObject m_ShownRoot;

        public void ProjectChanged()
        {
            if (m_ShownRoot != m_Host.Root)
            {
                if (m_ShownRoot != null)
                    m_ShownRoot.LinkCreatedEvent -= Root_LinkChanged;
                m_ShownRoot = (CoreObject)m_Host.Root;
                if (m_ShownRoot != null)
                    m_ShownRoot.LinkCreatedEvent += Root_LinkChanged;
            }
            if (m_Host.Root == null)
            {
                m_Tree.Nodes.Clear();
                m_Editors.TabPages.Clear();
                return;
            }
            m_Tree.BeginUpdate();
            m_Tree.Nodes.Clear();
            TreeNode root = m_Tree.Nodes.Add(System.IO.Path.GetFileNameWithoutExtension(m_Host.ProjectManager.CurrentProject.Path));
            AddChildren(root, (CoreObject)m_Host.Root);
            root.ExpandAll();
            m_Tree.EndUpdate();
            foreach (TabPage page in m_Editors.TabPages.Cast<TabPage>().ToList())
            {
                ViewFrame frame = page.Tag as ViewFrame;
                if (frame != null && !m_Host.OpenFrames.Contains(frame))
                    m_Editors.TabPages.Remove(page);
            }
            UpdateItems();
        }

        /// <summary>A link made outside the host's commands (e.g. in the graphical view) shows in the tree.</summary>
        private void Root_LinkChanged(object sender, Siemens.Automation.ObjectFrame.Events.CoreObjectEventArgs e)
        {
            BeginInvoke((Action)ProjectChanged);
        }

        private static void AddChildren(TreeNode node, CoreObject coreObject)
        {
            foreach (KeyValuePair<string, ICoreObject> link in coreObject.Links)
            {
                CoreObject child = (CoreObject)link.Value;
                string kind = link.Key.Substring(link.Key.LastIndexOf('.') + 1);
                string name = child.Name.Length > 0 ? child.Name : child.GetType().Name;
                TreeNode childNode = node.Nodes.Add(kind == "Connection" || kind == "LinkToProject" ? name : kind + ": " + name);
                childNode.Tag = child;
                if (!(child.GetType().Name.EndsWith("ConnectionData", StringComparison.Ordinal) && kind.StartsWith("To", StringComparison.Ordinal)))
                    AddChildren(childNode, child);
            }
        }

        public void ShowFrame(ViewFrame frame)
        {
            TabPage page = new TabPage(frame.ViewId.Substring(frame.ViewId.LastIndexOf('.') + 1)) { Tag = frame, AutoScroll = true };
            Control control = frame.Starter.Control;
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            m_Editors.TabPages.Add(page);
        }

        public void ActivateFrame(ViewFrame frame)
        {
            foreach (TabPage page in m_Editors.TabPages)
                if (page.Tag == frame)
                    m_Editors.SelectedTab = page;
        }

        public void SelectNode(ICoreObject coreObject)
        {
            ProjectChanged();
            TreeNode node = Find(m_Tree.Nodes, coreObject);
            if (node != null)
                m_Tree.SelectedNode = node;
        }

        private static TreeNode Find(TreeNodeCollection nodes, ICoreObject coreObject)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag == coreObject)
                    return node;
                TreeNode found = Find(node.Nodes, coreObject);
                if (found != null)
                    return found;
            }
            return null;
        }

        public void ShowView(string viewId)
        {
            if (viewId == "Application.ShowPNVView")
                m_Tree.Focus();
        }

        /// <summary>A plain property editor: one row per property; a row dragged onto another editor's row maps it.</summary>
        public void OpenPropertyEditor(ICoreObject coreObject)
        {
            IPropertyContainer container = CommonHelper.SingletonInstance.RetrievePropertyContainer(coreObject);
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, RowHeadersVisible = false, AllowDrop = true };
            grid.Columns.Add("Property", "Property");
            grid.Columns.Add("Value", "Value");
            grid.Columns[0].ReadOnly = true;
            grid.Columns[0].Width = 380;
            grid.Columns[1].Width = 260;
            List<string> keys = container.Properties.ToList();
            foreach (string key in keys)
            {
                IPropertyAdapter adapter = container[key];
                grid.Rows.Add(key, Convert.ToString(adapter.PropertyValue));
                grid.Rows[grid.Rows.Count - 1].ReadOnly = adapter.ReadOnly || adapter.PropertyValue is ICoreObject;
            }
            grid.CellEndEdit += (s, e) =>
            {
                IPropertyAdapter adapter = container[keys[e.RowIndex]];
                try { adapter.PropertyValue = Convert.ToString(grid.Rows[e.RowIndex].Cells[1].Value); }
                catch (Exception ex) { System.Windows.Forms.MessageBox.Show(this, ex.Message, Text); }
                grid.Rows[e.RowIndex].Cells[1].Value = Convert.ToString(adapter.PropertyValue);
                ProjectChanged();
            };
            grid.MouseDown += (s, e) =>
            {
                if (e.Button != MouseButtons.Left || grid.HitTest(e.X, e.Y).ColumnIndex != 0)
                    return;
                m_Host.Clipboard.Objects.Clear();
                m_Host.Clipboard.Objects.Add(coreObject);
                grid.DoDragDrop(coreObject, DragDropEffects.Link);
            };
            grid.DragOver += (s, e) =>
            {
                BrowsableItem item = RowAt(grid, coreObject, e);
                e.Effect = item != null && m_Host.IsEnabled("MyCommand.DragObject", new[] { item }) ? DragDropEffects.Link : DragDropEffects.None;
            };
            grid.DragDrop += (s, e) =>
            {
                BrowsableItem item = RowAt(grid, coreObject, e);
                if (item != null)
                    m_Host.Execute("MyCommand.DragObject", new[] { item });
            };
            TabPage page = new TabPage(coreObject.GetObjectType().Name) { Tag = coreObject };
            page.VisibleChanged += (s, e) =>
            {
                for (int row = 0; row < keys.Count; row++)
                    grid.Rows[row].Cells[1].Value = Convert.ToString(container[keys[row]].PropertyValue);
            };
            page.Controls.Add(grid);
            m_Editors.TabPages.Add(page);
            m_Editors.SelectedTab = page;
        }

        private static BrowsableItem RowAt(DataGridView grid, ICoreObject coreObject, DragEventArgs e)
        {
            Point point = grid.PointToClient(new Point(e.X, e.Y));
            int row = grid.HitTest(point.X, point.Y).RowIndex;
            return row < 0 ? null : new BrowsableItem(coreObject, row);
        }
    }
}
