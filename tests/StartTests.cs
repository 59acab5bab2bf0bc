/*
 * Drives the add-in end to end through the test Host. Start loads CPBrowser.AddIn from the test
 * binaries and takes the browser control from the host's form. The tests then work its project
 * tree, menus, toolbar, browser events, download worker, Delete key and resizing, mostly by
 * calling the controls' protected On... methods through reflection. All tests share the downloads
 * folder in the user's documents: Project makes uniquely named project folders there and records
 * them, and Dispose disposes the forms, deletes those folders and removes projects.xml.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CPBrowser;
using EnvDTE;
using ICSharpCode.SharpZipLib.Zip;
using VisualStudio;
using Xunit;

// The tests share the test host's downloads folder and its windows.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests : IDisposable
{
    /// <summary>
    /// Expected to be the add-in's downloads folder, since the tests read the tree and the
    /// projects.xml it produces there.
    /// </summary>
    private static readonly string DownloadsRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Code Project Downloads");
    private readonly List<string> m_folders = new List<string>();
    private readonly List<Form> m_windows = new List<Form>();

    public void Dispose()
    {
        foreach (Form window in m_windows)
            window.Dispose();
        // Where skips folders a test has already deleted, such as the removed projects in the
        // saved-list and Delete tests.
        foreach (string folder in m_folders.Where(Directory.Exists))
            Directory.Delete(folder, true);
        // The next test starts without a saved project list.
        File.Delete(Path.Combine(DownloadsRoot, "projects.xml"));
    }

    private string Project(params string[] files)
    {
        // The GUID keeps folder names unique, which Node relies on: its SingleOrDefault would
        // throw on two top-level nodes with the same text.
        string folder = Path.Combine(DownloadsRoot, "Project" + Guid.NewGuid().ToString("N"));
        m_folders.Add(folder);
        Directory.CreateDirectory(folder);
        foreach (string file in files)
        {
            string path = Path.Combine(folder, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "x");
        }
        return folder;
    }

    /// <summary>Starts the add-in as the Visual Studio stand-in does.</summary>
    private CPBrowserCtl Start(Host host)
    {
        // Connecting the add-in makes the host create the tool window and its control.
        host.LoadAddIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CPBrowser.AddIn"));
        m_windows.Add(host.ToolWindowForm);
        return (CPBrowserCtl)host.ToolWindowForm.Controls[0];
    }

    private static TreeView Tree(CPBrowserCtl browser)
    {
        return browser.ProjectTree.Controls.OfType<TreeView>().Single();
    }

    private static TreeNode Node(CPBrowserCtl browser, string folder)
    {
        // Projects appear as top-level nodes named after their folder; null means the folder isn't
        // listed.
        return Tree(browser).Nodes.Cast<TreeNode>().SingleOrDefault(node => node.Text == Path.GetFileName(folder));
    }

    [Fact]
    public void StartOpensTheToolWindowAndListsTheDownloadsFolder()
    {
        // The folder is removed first so that starting the add-in has to create it.
        if (Directory.Exists(DownloadsRoot))
            Directory.Delete(DownloadsRoot, true);
        Host host = new Host();
        CPBrowserCtl browser = Start(host);
        Assert.True(host.ToolWindowForm.Visible);
        Assert.True(Directory.Exists(DownloadsRoot));

        string folder = Project("bin/App.exe", "src/App.csproj", "App.sln");
        // A second start on a new Host rebuilds the tree from the disk; the children come
        // solution, project, program, whatever the files' depth or creation order.
        browser = Start(new Host());
        TreeNode node = Node(browser, folder);
        Assert.Equal(new[] { "App.sln", "App.csproj", "App.exe" }, node.Nodes.Cast<TreeNode>().Select(child => child.Text));
    }

    [Fact]
    public void OpensTheSolutionOrElseAddsTheProjectOfAFolder()
    {
        Host host = new Host();
        // Because the loader is bound to the host's DTE, each ExecuteCommand call it makes is
        // recorded in host.Commands.
        ProjectLoader loader = new ProjectLoader((DTE)host.DTE);
        string solution = Project("App.sln", "App.csproj");
        string project = Project("Lib/Lib.csproj");

        // The first folder opens its .sln though it also holds a .csproj. The second has only a
        // project, and the host reports a solution open once File.OpenProject has run, so that
        // project is added with File.AddExistingProject.
        Assert.True(loader.LoadProjectOrSolutionFromDirectory(solution));
        Assert.True(loader.LoadProjectOrSolutionFromDirectory(project));
        Assert.Equal(new[] {
            "File.OpenProject \"" + Path.Combine(solution, "App.sln") + "\"",
            "File.AddExistingProject \"" + Path.Combine(project, "Lib", "Lib.csproj") + "\"" }, host.Commands);

        // A folder with just a program still counts as loaded but runs no command; an empty folder
        // returns false; the count stays at 2.
        Assert.True(loader.LoadProjectOrSolutionFromDirectory(Project("App.exe")));
        Assert.False(loader.LoadProjectOrSolutionFromDirectory(Project()));
        Assert.Equal(2, host.Commands.Count);
    }

    [Fact]
    public void TheSavedListKeepsArticleUrlsAndDropsDeletedFolders()
    {
        CPBrowserCtl browser = Start(new Host());
        string kept = Project("App.sln");
        string deleted = Project("Old.sln");
        // Adding a project stores its article URL in projects.xml in the downloads folder.
        browser.ProjectTree.AddProjectToTree(new ProjectEntry(kept, "http://www.codeproject.com/KB/cs/App.aspx"));
        browser.ProjectTree.AddProjectToTree(new ProjectEntry(deleted, "http://www.codeproject.com/KB/cs/Old.aspx"));
        Assert.Contains("http://www.codeproject.com/KB/cs/App.aspx", File.ReadAllText(Path.Combine(DownloadsRoot, "projects.xml")));
        // Removed after it was saved, so the next start must drop it from the list.
        Directory.Delete(deleted, true);

        // Exists on disk but was never added, so it has no saved article URL.
        string unsaved = Project("New.sln");

        // A fresh start reads the saved list back: the deleted folder has no node, the kept
        // project's article items are enabled, and the unsaved one's are disabled.
        browser = Start(new Host());
        Assert.Null(Node(browser, deleted));
        Assert.True(ArticleItemsEnabled(browser, kept));
        Assert.False(ArticleItemsEnabled(browser, unsaved));
    }

    /// <summary>Opens the tree's menu on a project, as a right click does.</summary>
    private static bool ArticleItemsEnabled(CPBrowserCtl browser, string folder)
    {
        TreeView tree = Tree(browser);
        tree.SelectedNode = Node(browser, folder);
        // The menu is shown and closed so its items' Enabled state reflects the selected node.
        ContextMenuStrip menu = tree.ContextMenuStrip;
        menu.Show(tree, 0, 0);
        menu.Close();
        // The first two items are expected to be enabled or disabled together.
        Assert.Equal(menu.Items[0].Enabled, menu.Items[1].Enabled);
        return menu.Items[0].Enabled;
    }

    [Fact]
    public void TheProjectsButtonShowsTheSidebarAndItsCloseButtonHidesIt()
    {
        CPBrowserCtl browser = Start(new Host());
        // The project sidebar is Panel1 of the control's only SplitContainer, and it is collapsed
        // at start.
        SplitContainer splitter = browser.Controls.OfType<SplitContainer>().Single();
        Assert.True(splitter.Panel1Collapsed);

        browser.Controls.OfType<ToolStrip>().Single().Items["ButtonProjectsView"].PerformClick();
        Assert.False(splitter.Panel1Collapsed);

        // The click is raised on the CloseButton's first child, the control it lands on.
        Control picture = browser.ProjectTree.Controls.OfType<CloseButton>().Single().Controls[0];
        Raise(picture, typeof(Control), "OnClick", EventArgs.Empty);
        Assert.True(splitter.Panel1Collapsed);
    }

    /// <summary>Raises one of a control's protected On... methods, as its window or engine would.</summary>
    private static void Raise(Control control, Type owner, string method, EventArgs args)
    {
        // The method is looked up on the declaring type, and Invoke dispatches virtually, so the
        // control's own override and its event handlers run.
        owner.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
    }

    private static ToolStripComboBox UrlBox(CPBrowserCtl browser)
    {
        return (ToolStripComboBox)browser.Controls.OfType<ToolStrip>().Single().Items["ComboURL"];
    }

    [Fact]
    public void AnArticlePageShowsBusyUntilLoadedThenJoinsTheUrlHistoryOnce()
    {
        CPBrowserCtl browser = Start(new Host());
        ToolStripComboBox urlBox = UrlBox(browser);
        // Neither a foreign host nor a codeproject page outside /KB/ counts as an article: they
        // leave the URL box, the cursor and the history untouched.
        foreach (string other in new[] { "http://www.example.com/KB/cs/App.aspx", "http://www.codeproject.com/script/Membership/Profiles.aspx" })
        {
            Raise(browser.WebBrowserCtl, typeof(WebBrowser), "OnNavigating", new WebBrowserNavigatingEventArgs(new Uri(other), ""));
            Raise(browser.WebBrowserCtl, typeof(WebBrowser), "OnDocumentCompleted", new WebBrowserDocumentCompletedEventArgs(new Uri(other)));
            Assert.NotEqual(other, urlBox.Text);
            Assert.Equal(Cursors.Default, browser.Cursor);
            Assert.Empty(urlBox.Items);
        }

        string article = "http://www.codeproject.com/KB/cs/App.aspx";
        Raise(browser.WebBrowserCtl, typeof(WebBrowser), "OnNavigating", new WebBrowserNavigatingEventArgs(new Uri(article), ""));
        // The host prints status-bar calls to the console, so the output is captured around the
        // progress event and restored before asserting.
        StringWriter statusBar = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(statusBar);
        Raise(browser.WebBrowserCtl, typeof(WebBrowser), "OnProgressChanged", new WebBrowserProgressChangedEventArgs(50, 100));
        Console.SetOut(console);
        Assert.Contains("StatusBar.Progress(True, Navigating..., 50, 100)", statusBar.ToString());
        Assert.Equal(article, urlBox.Text);
        Assert.Equal(Cursors.WaitCursor, browser.Cursor);

        // Raised twice for the same URL: the cursor returns to default and the URL joins the
        // history only once.
        Raise(browser.WebBrowserCtl, typeof(WebBrowser), "OnDocumentCompleted", new WebBrowserDocumentCompletedEventArgs(new Uri(article)));
        Raise(browser.WebBrowserCtl, typeof(WebBrowser), "OnDocumentCompleted", new WebBrowserDocumentCompletedEventArgs(new Uri(article)));
        Assert.Equal(Cursors.Default, browser.Cursor);
        Assert.Equal(new object[] { article }, urlBox.Items.Cast<object>());
    }

    [Fact]
    public void ADownloadedArchiveIsUnpackedOpenedAndListedWithItsArticle()
    {
        Host host = new Host();
        CPBrowserCtl browser = Start(host);
        // The archive's folder is named Sample after the served URL; it is recorded so Dispose
        // removes it.
        string folder = Path.Combine(DownloadsRoot, "Sample");
        m_folders.Add(folder);
        // A one-entry archive built in memory; disposing the ZipOutputStream finishes the archive,
        // and ToArray still works on the closed MemoryStream.
        MemoryStream zip = new MemoryStream();
        using (ZipOutputStream zipStream = new ZipOutputStream(zip))
        {
            zipStream.PutNextEntry(new ZipEntry("Sample.sln"));
            zipStream.WriteByte((byte)'x');
        }

        // The worker gets what the Navigating handler builds from a .zip link and the page's cookies.
        BackgroundWorker worker = (BackgroundWorker)typeof(CPBrowserCtl).GetField("m_downloadWorkerThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(browser);
        // RunWorkerCompleted is raised through this thread's message loop, so the loop below pumps
        // messages until it fires or 30 seconds pass.
        bool completed = false;
        worker.RunWorkerCompleted += (sender, e) => completed = true;
        ProjectLoaderTests.Serve(200, zip.ToArray(), url =>
        {
            DownloadInfo info = ProjectLoaderTests.Download(url, new System.Net.Cookie("LoginKey", "1"));
            // This article URL is what the project's tree node should keep.
            info.ArticleUrl = new Uri("http://www.codeproject.com/KB/cs/Sample.aspx");
            worker.RunWorkerAsync(info);
            DateTime end = DateTime.Now.AddSeconds(30);
            while (!completed && DateTime.Now < end)
                Application.DoEvents();
        });

        // When the worker is done, the solution is open, the node keeps the article URL, the
        // sidebar is shown and the temporary Sample.zip is deleted.
        Assert.Contains("File.OpenProject \"" + Path.Combine(folder, "Sample.sln") + "\"", host.Commands);
        Assert.Equal("http://www.codeproject.com/KB/cs/Sample.aspx", ((ProjectEntry)Node(browser, folder).Tag).Url);
        Assert.False(browser.Controls.OfType<SplitContainer>().Single().Panel1Collapsed);
        Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "Sample.zip")));
    }

    [Fact]
    public void DoubleClickOpensAProjectsSolutionOrTheProjectFileClicked()
    {
        Host host = new Host();
        CPBrowserCtl browser = Start(host);
        string folder = Project("App.sln", "src/App.csproj");
        browser.ProjectTree.AddProjectToTree(new ProjectEntry(folder, ""));
        TreeNode project = Node(browser, folder);

        // Double-clicking the project node opens its solution; double-clicking its second child,
        // the project file after the solution, opens that file.
        foreach (TreeNode node in new[] { project, project.Nodes[1] })
            Raise(Tree(browser), typeof(TreeView), "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0));
        Assert.Equal(new[] {
            "File.OpenProject \"" + Path.Combine(folder, "App.sln") + "\"",
            "File.OpenProject \"" + Path.Combine(folder, "src", "App.csproj") + "\"" }, host.Commands);
    }

    /// <summary>Presses Delete on a node and answers the confirmation box.</summary>
    private static void DeleteAnswering(CPBrowserCtl browser, TreeNode node, DialogResult answer)
    {
        Tree(browser).SelectedNode = node;
        // A WinForms Timer ticks on this thread, so it runs inside the confirmation's modal loop
        // and closes it by setting DialogResult on the first modal form.
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal)
                    {
                        form.DialogResult = answer;
                        break;
                    }
                }
            };
            timer.Start();
            Raise(Tree(browser), typeof(Control), "OnKeyUp", new KeyEventArgs(Keys.Delete));
        }
    }

    [Fact]
    public void DeleteRemovesTheFileOrProjectFolderOnlyAfterYes()
    {
        CPBrowserCtl browser = Start(new Host());
        string folder = Project("App.sln", "App.csproj");
        browser.ProjectTree.AddProjectToTree(new ProjectEntry(folder, ""));
        TreeNode project = Node(browser, folder);
        // Children come solution first, so Nodes[1] is App.csproj.
        TreeNode file = project.Nodes[1];

        // No keeps the file and its node. Yes deletes the file and detaches its node. Yes on the
        // project node deletes the whole folder and its node.
        DeleteAnswering(browser, file, DialogResult.No);
        Assert.True(File.Exists(Path.Combine(folder, "App.csproj")));
        Assert.Equal(project, file.Parent);

        DeleteAnswering(browser, file, DialogResult.Yes);
        Assert.False(File.Exists(Path.Combine(folder, "App.csproj")));
        Assert.Null(file.Parent);

        DeleteAnswering(browser, project, DialogResult.Yes);
        Assert.False(Directory.Exists(folder));
        Assert.Null(Node(browser, folder));
    }

    [Fact]
    public void ResizingTheWindowResizesTheUrlBoxDownToAMinimum()
    {
        Host host = new Host();
        CPBrowserCtl browser = Start(host);
        // At a client width of 1000 the URL box is 650 wide; at 400 it would fall below the
        // minimum, so it stops at 150.
        host.ToolWindowForm.ClientSize = new System.Drawing.Size(1000, 600);
        Assert.Equal(650, UrlBox(browser).Width);
        host.ToolWindowForm.ClientSize = new System.Drawing.Size(400, 600);
        Assert.Equal(150, UrlBox(browser).Width);
    }
}
