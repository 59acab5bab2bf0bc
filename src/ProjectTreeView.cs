/*
 * Lists downloaded projects as a tree. Each project folder gets one top-level node tagged with its
 * ProjectEntry, with child nodes for the solution, project and executable files found in it,
 * tagged with their paths. Initialize stores the browser control and fills the tree, first from
 * the saved projects.xml list and then from the folders under the downloads root. Every add
 * rebuilds that folder's children and rewrites projects.xml from the top-level nodes.
 * Double-click, the Delete key and the context menu act on the selected node, branching on whether
 * its Tag is a ProjectEntry or a file path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace CPBrowser
{
    /// <summary>
    /// Displays a treeview with downloaded projects
    /// </summary>
    public class ProjectTreeView : UserControl
    {
        private IContainer components;
        private TreeView ProjectTreeCtl;
        private ImageList ImageListCtl;
        private Label label1;
        private CloseButton CloseButtonCtl;
        private ContextMenuStrip ContextMenuCtl;
        private ToolStripMenuItem MenuGoToArticle;
        private ToolStripMenuItem MenuDelete;
        private ToolStripMenuItem MenuBrowseDirectory;
        private ToolStripMenuItem MenuOpenSeperateBrowser;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Set only by Initialize. Every load, save, open and navigation path reaches through it,
        /// so Initialize must run before the tree is used.
        /// </summary>
        private CPBrowserCtl m_cpBrowserCtl;
        public delegate void ClosedDelegate(object sender, EventArgs e);
        /// <summary>
        /// Raised when the embedded close button is clicked; this control takes no other action on
        /// close.
        /// </summary>
        public event ClosedDelegate OnClosed;

        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Create and lay out the child controls
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProjectTreeView));
            this.ProjectTreeCtl = new TreeView();
            this.ContextMenuCtl = new ContextMenuStrip(this.components);
            this.MenuGoToArticle = new ToolStripMenuItem();
            this.MenuOpenSeperateBrowser = new ToolStripMenuItem();
            this.MenuBrowseDirectory = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.MenuDelete = new ToolStripMenuItem();
            this.ImageListCtl = new ImageList(this.components);
            this.label1 = new Label();
            this.CloseButtonCtl = new CloseButton();
            this.ContextMenuCtl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ProjectTreeCtl
            // 
            this.ProjectTreeCtl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ProjectTreeCtl.ContextMenuStrip = this.ContextMenuCtl;
            this.ProjectTreeCtl.HideSelection = false;
            this.ProjectTreeCtl.ImageIndex = 0;
            this.ProjectTreeCtl.ImageList = this.ImageListCtl;
            this.ProjectTreeCtl.Location = new Point(0, 20);
            this.ProjectTreeCtl.Name = "ProjectTreeCtl";
            this.ProjectTreeCtl.SelectedImageIndex = 0;
            this.ProjectTreeCtl.Size = new Size(219, 216);
            this.ProjectTreeCtl.TabIndex = 0;
            this.ProjectTreeCtl.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.ProjectTreeCtl_NodeMouseDoubleClick);
            this.ProjectTreeCtl.MouseDown += new MouseEventHandler(this.ProjectTreeCtl_MouseDown);
            this.ProjectTreeCtl.KeyUp += new KeyEventHandler(this.ProjectTreeCtl_KeyUp);
            // 
            // ContextMenuCtl
            // 
            this.ContextMenuCtl.Items.AddRange(new ToolStripItem[] {
                this.MenuGoToArticle,
                this.MenuOpenSeperateBrowser,
                this.MenuBrowseDirectory,
                this.toolStripSeparator1,
                this.MenuDelete});
            this.ContextMenuCtl.Name = "ContextMenuCtl";
            this.ContextMenuCtl.Size = new Size(243, 98);
            this.ContextMenuCtl.Opening += new CancelEventHandler(this.ContextMenuCtl_Opening);
            // 
            // MenuGoToArticle
            // 
            this.MenuGoToArticle.Image = CommandBar.PublishPlanHS;
            this.MenuGoToArticle.Name = "MenuGoToArticle";
            this.MenuGoToArticle.Size = new Size(242, 22);
            this.MenuGoToArticle.Text = "&Go to article";
            this.MenuGoToArticle.Click += new EventHandler(this.MenuGoToArticle_Click);
            // 
            // MenuOpenSeperateBrowser
            // 
            this.MenuOpenSeperateBrowser.Image = CommandBar.PublishToWebHS;
            this.MenuOpenSeperateBrowser.Name = "MenuOpenSeperateBrowser";
            this.MenuOpenSeperateBrowser.Size = new Size(242, 22);
            this.MenuOpenSeperateBrowser.Text = "&Open article in seperate browser";
            this.MenuOpenSeperateBrowser.Click += new EventHandler(this.MenuOpenSeperateBrowser_Click);
            // 
            // MenuBrowseDirectory
            // 
            this.MenuBrowseDirectory.Image = CommandBar.openfolderHS;
            this.MenuBrowseDirectory.Name = "MenuBrowseDirectory";
            this.MenuBrowseDirectory.Size = new Size(242, 22);
            this.MenuBrowseDirectory.Text = "&Browse directory";
            this.MenuBrowseDirectory.Click += new EventHandler(this.MenuBrowseDirectory_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(239, 6);
            // 
            // MenuDelete
            // 
            this.MenuDelete.Image = CommandBar.DeleteHS;
            this.MenuDelete.Name = "MenuDelete";
            this.MenuDelete.Size = new Size(242, 22);
            this.MenuDelete.Text = "&Delete";
            this.MenuDelete.Click += new EventHandler(this.MenuDelete_Click);
            // 
            // ImageListCtl
            // 
            this.ImageListCtl.ImageStream = (ImageListStreamer)resources.GetObject("ImageListCtl.ImageStream");
            this.ImageListCtl.TransparentColor = Color.Transparent;
            this.ImageListCtl.Images.SetKeyName(0, "Folder");
            this.ImageListCtl.Images.SetKeyName(1, "File");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(2, 4);
            this.label1.Name = "label1";
            this.label1.Size = new Size(127, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Downloaded Projects";
            // 
            // CloseButtonCtl
            // 
            this.CloseButtonCtl.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.CloseButtonCtl.Location = new Point(201, 4);
            this.CloseButtonCtl.Name = "CloseButtonCtl";
            this.CloseButtonCtl.Size = new Size(14, 14);
            this.CloseButtonCtl.TabIndex = 3;
            this.CloseButtonCtl.Click += new EventHandler(this.CloseButtonCtl_Click);
            // 
            // ProjectTreeView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CloseButtonCtl);
            this.Controls.Add(this.ProjectTreeCtl);
            this.Name = "ProjectTreeView";
            this.Size = new Size(219, 236);
            this.ContextMenuCtl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Initialize the control
        /// </summary>
        /// <param name="cpBrowserCtl">CPBrowser</param>
        public void Initialize(CPBrowserCtl cpBrowserCtl)
        {
            m_cpBrowserCtl = cpBrowserCtl;
            // The browser control is stored first because populating reads the downloads root
            // through it.
            PopulateTree();
        }

        /// <summary>
        /// Load list of projects from disk
        /// </summary>
        private void PopulateTree()
        {
            try
            {
                // BeginUpdate suppresses redraws while the nodes are rebuilt. The matching
                // EndUpdate sits in finally, so the tree repaints even if listing the folders
                // throws.
                ProjectTreeCtl.BeginUpdate();
                ProjectTreeCtl.Nodes.Clear();

                // Saved entries go in first. When the folder scan below meets the same folder
                // name, AddProjectToTree reuses the existing node and keeps its Tag, so an entry
                // loaded from projects.xml is not replaced by the scan's new entry.
                LoadProjects();

                // Folders that are present on disk but absent from projects.xml are picked up
                // here, so the tree still fills when that file is missing or unreadable.
                string[] directories = Directory.GetDirectories(m_cpBrowserCtl.ProjectLoader.DownloadsRoot);
                foreach (string name in directories)
                {
                    ProjectEntry newproject = new ProjectEntry(name, "");
                    AddProjectToTree(newproject);
                }

                // Each add expands its own node, so everything is collapsed again once loading
                // finishes.
                ProjectTreeCtl.CollapseAll();
            }
            catch
            {
            }
            finally
            {
                ProjectTreeCtl.EndUpdate();
            }
        }

        /// <summary>
        /// Load list of projects from disk
        /// </summary>
        private void LoadProjects()
        {
            FileStream fs = null;
            StreamReader reader = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<ProjectEntry>));
                string filename = Path.Combine(m_cpBrowserCtl.ProjectLoader.DownloadsRoot, "projects.xml");

                // If the file doesn't exist then exit
                if (!File.Exists(filename))
                    return;

                fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
                reader = new StreamReader(fs);

                // With DTD processing ignored and no resolver, the reader fetches no external
                // entities while parsing the saved list.
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;

                List<ProjectEntry> projects = (List<ProjectEntry>)serializer.Deserialize(XmlReader.Create(reader, settings));
                // Each add saves the list, so the file is closed before the adds
                reader.Close();
                // Each entry goes through AddProjectToTree, which skips folders that no longer
                // exist. Stale entries therefore drop out of the tree and out of the next save.
                foreach (ProjectEntry project in projects)
                {
                    AddProjectToTree(project);
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on every path, including the early return and a failed parse. Closing the
                // reader again after the explicit close above has no further effect.
                if (reader != null)
                    reader.Close();

                if (fs != null)
                    fs.Close();
            }
        }

        /// <summary>
        /// Save list of projects to disk
        /// </summary>
        private void SaveProjects()
        {
            StreamWriter writer = null;

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<ProjectEntry>));
                List<ProjectEntry> projects = new List<ProjectEntry>();
                string filename = Path.Combine(m_cpBrowserCtl.ProjectLoader.DownloadsRoot, "projects.xml");

                // Only top-level nodes tagged with a ProjectEntry are written. Child file nodes
                // are rebuilt from disk by AddProjectToTree on each load, so they are not stored.
                foreach (TreeNode topNode in ProjectTreeCtl.Nodes)
                {
                    if (topNode.Tag is ProjectEntry)
                        projects.Add((ProjectEntry)topNode.Tag);
                }

                // StreamWriter creates or overwrites the file, so the saved list becomes exactly
                // the current set of top-level projects.
                writer = new StreamWriter(filename);
                serializer.Serialize(writer, projects);
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to save the project list: " + e.Message, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
        }

        /// <summary>
        /// Add a project to the list
        /// </summary>
        /// <param name="project">Project entry</param>
        public void AddProjectToTree(ProjectEntry project)
        {
            // If the directory doesn't exist then ignore it
            if (!Directory.Exists(project.RootFolder))
                return;

            // The node text is the folder's last path segment; a RootFolder ending in
            // Downloads\MyApp, for example, gives MyApp. That text is the identity used to find an
            // existing node.
            string text = Path.GetFileName(project.RootFolder);

            // Find entry if it already exists
            TreeNode topNode = null;
            // Matching is case-insensitive, so MyApp and myapp share one node. A matched node
            // keeps its original Tag and only has its children cleared for the rebuild below.
            foreach (TreeNode treeNode in ProjectTreeCtl.Nodes)
            {
                if (String.Compare(treeNode.Text, text, true) == 0)
                {
                    topNode = treeNode;
                    topNode.Nodes.Clear();
                    break;
                }
            }

            if (topNode == null)
            {
                topNode = new TreeNode(text);
                topNode.ImageKey = "Folder";
                topNode.SelectedImageKey = "Folder";
                topNode.Tag = project;
                ProjectTreeCtl.Nodes.Add(topNode);
            }

            // Add significant files
            List<string> solutions = new List<string>();
            List<string> projfiles = new List<string>();
            List<string> executables = new List<string>();
            // The loader fills the three lists by reference with paths found under the folder. The
            // children are then added as solutions first, then project files, then executables.
            m_cpBrowserCtl.ProjectLoader.GetSignificantFiles(project.RootFolder, ref solutions, ref projfiles, ref executables);

            foreach (string filename in solutions)
            {
                text = Path.GetFileName(filename);
                TreeNode node = new TreeNode(text);
                // Both keys come from the same call. The second call finds the extension already
                // in the image list and skips the shell lookup.
                node.ImageKey = GetImageKeyForFile(filename);
                node.SelectedImageKey = GetImageKeyForFile(filename);
                node.Tag = filename;
                topNode.Nodes.Add(node);
            }

            foreach (string filename in projfiles)
            {
                text = Path.GetFileName(filename);
                TreeNode node = new TreeNode(text);
                node.ImageKey = GetImageKeyForFile(filename);
                node.SelectedImageKey = GetImageKeyForFile(filename);
                node.Tag = filename;
                topNode.Nodes.Add(node);
            }

            foreach (string filename in executables)
            {
                text = Path.GetFileName(filename);
                TreeNode node = new TreeNode(text);
                node.ImageKey = GetImageKeyForFile(filename);
                node.SelectedImageKey = GetImageKeyForFile(filename);
                node.Tag = filename;
                topNode.Nodes.Add(node);
            }

            // Selecting and expanding the node shows the project just added. SaveProjects then
            // rewrites projects.xml, which is why LoadProjects closes its reader before adding
            // entries.
            ProjectTreeCtl.SelectedNode = topNode;

            topNode.Expand();
            SaveProjects();
        }

        /// <summary>
        /// Given a filename return the key for the image to display
        /// </summary>
        /// <param name="filename">filename</param>
        /// <returns>key for the image list</returns>
        private string GetImageKeyForFile(string filename)
        {
            try
            {
                // The extension itself is the image key, so all files that share an extension, say
                // two .sln files, share one icon that is fetched once.
                string ext = Path.GetExtension(filename);

                // If an image for this extension doesn't exist in the image list
                // then load it.
                if (!ImageListCtl.Images.ContainsKey(ext))
                {
                    // Get the icon
                    Win32.SHFILEINFO shinfo = new Win32.SHFILEINFO(true);
                    int shInfoSize = Marshal.SizeOf(shinfo);
                    Win32.SHGFI shgfi = Win32.SHGFI.Icon | Win32.SHGFI.SmallIcon | Win32.SHGFI.UseFileAttributes;

                    // Get the icon and use it.
                    int ret = Win32.SHGetFileInfo(filename, 256, out shinfo, (uint)shInfoSize, shgfi);
                    // Only a return of 1 adds the icon. Otherwise nothing is cached, the next file
                    // with this extension asks the shell again, and the extension is still
                    // returned below as the key.
                    if (ret == 1)
                    {
                        Icon icon = Icon.FromHandle(shinfo.hIcon);
                        ImageListCtl.Images.Add(ext, icon);
                        // The image list holds its own copy, so the shell's handle is released
                        Win32.DestroyIcon(shinfo.hIcon);
                    }
                }

                return ext;
            }
            catch
            {
                // Any failure falls back to the generic File image loaded in InitializeComponent.
                return "File";
            }        
        }

        private void ProjectTreeCtl_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedNode();
            }
        }

        /// <summary>
        /// Shared by the Delete key and the Delete menu item, and both paths ask Yes/No first. A
        /// project node deletes its whole folder recursively, while a file node deletes that one
        /// file. The node leaves the tree only after the delete succeeds; on failure the error is
        /// shown and the node stays.
        /// </summary>
        private void DeleteSelectedNode()
        {
            TreeNode node = ProjectTreeCtl.SelectedNode;
            if (node == null)
                return;

            string filename = "";
            if (node.Tag is ProjectEntry)
            {
                filename = ((ProjectEntry)node.Tag).RootFolder;
                string text = "Are you sure you want to delete the '" + node.Text + "' directory?";

                DialogResult result = MessageBox.Show(text, "Code Project Browser",
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        Directory.Delete(filename, true);
                        node.Remove();
                    }
                    catch (Exception e)
                    {
                        text = "Unable to delete the directory: " + e.Message;
                        MessageBox.Show(text, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
            else
            {
                // Any node that is not a project is a child whose Tag holds its file path.
                filename = (string)node.Tag;
                string text = "Are you sure you want to delete this file?";
                DialogResult result = MessageBox.Show(text, "Code Project Browser",
                                                      MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    try
                    {
                        File.Delete(filename);
                        node.Remove();
                    }
                    catch (Exception e)
                    {
                        text = "Unable to delete the file: " + e.Message;
                        MessageBox.Show(text, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }

        /// <summary>
        /// A project node hands its folder to the loader. A file node is started as a process when
        /// the loader classes it as executable, and is otherwise opened as a project or solution.
        /// </summary>
        private void ProjectTreeCtl_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            string filename = "";
            if (e.Node.Tag is ProjectEntry)
            {
                filename = ((ProjectEntry)e.Node.Tag).RootFolder;
                m_cpBrowserCtl.ProjectLoader.LoadProjectOrSolutionFromDirectory(filename);
                return;
            }

            filename = (string)e.Node.Tag;
            if (m_cpBrowserCtl.ProjectLoader.IsExecutableFile(filename))
            {
                try
                {
                    Process.Start(filename);
                }
                catch(Exception ex)
                {
                    MessageBox.Show("Error running program: " + ex.Message, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                m_cpBrowserCtl.ProjectLoader.OpenProjectOrSolution(filename);
            }
        }

        /// <summary>
        /// CloseButton forwards clicks on its picture as its own Click, which lands here and is
        /// passed on to OnClosed subscribers; with none attached, nothing happens.
        /// </summary>
        private void CloseButtonCtl_Click(object sender, EventArgs e)
        {
            if (OnClosed != null)
                OnClosed(this, new EventArgs());        
        }

        private void MenuDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedNode();
        }

        private void ContextMenuCtl_Opening(object sender, CancelEventArgs e)
        {
            TreeNode node = ProjectTreeCtl.SelectedNode;
            if (node == null)
                return;

            // For a file node both flags stay false, which hides the two article items. Browse
            // directory and Delete are never changed here, so they show for every node.
            bool visible = false;
            bool enabled = false;

            // Show context menu items if it's a project
            if (node.Tag is ProjectEntry)
            {
                ProjectEntry project = (ProjectEntry)node.Tag;
                // A project with an empty URL still shows the article items, but greyed out.
                enabled = project.Url != "";
                visible = true;
            }

            MenuGoToArticle.Visible = visible;
            MenuGoToArticle.Enabled = enabled;

            MenuOpenSeperateBrowser.Visible = visible;
            MenuOpenSeperateBrowser.Enabled = enabled;
        }

        private void ProjectTreeCtl_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click first moves the selection to the node under the pointer. The Opening
            // handler and the menu items then act on that node rather than on the one selected
            // before.
            if (e.Button == MouseButtons.Right)
            {
                // Select the node under the mouse
                TreeNode node = ProjectTreeCtl.GetNodeAt(e.Location);
                if (node != null)
                    ProjectTreeCtl.SelectedNode = node;
            }
        }

        private void MenuGoToArticle_Click(object sender, EventArgs e)
        {
            TreeNode node = ProjectTreeCtl.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is ProjectEntry)
            {
                ProjectEntry project = (ProjectEntry)node.Tag;
                // Navigates the embedded browser, whereas the separate-browser item hands the same
                // URL to Process.Start.
                if (project.Url != "")
                    m_cpBrowserCtl.WebBrowserCtl.Navigate(project.Url);
            }
        }

        private void MenuBrowseDirectory_Click(object sender, EventArgs e)
        {
            TreeNode node = ProjectTreeCtl.SelectedNode;
            if (node == null)
                return;

            string folder = "";
            if (node.Tag is ProjectEntry)
            {
                folder = ((ProjectEntry) node.Tag).RootFolder;
            }
            else
            {
                // A file node opens the folder that contains it.
                folder = Path.GetDirectoryName((string)node.Tag);
            }

            // The existence check skips folders deleted since the tree was built. Process.Start
            // then hands the folder path to the shell to open.
            if (Directory.Exists(folder))
                Process.Start(folder);
        }

        private void MenuOpenSeperateBrowser_Click(object sender, EventArgs e)
        {
            TreeNode node = ProjectTreeCtl.SelectedNode;
            if (node == null)
                return;

            if (node.Tag is ProjectEntry)
            {
                ProjectEntry project = (ProjectEntry)node.Tag;
                // Process.Start with a URL lets the shell open it in the default browser, outside
                // this application.
                if (project.Url != "")
                    Process.Start(project.Url);
            }
        }
    }
}
