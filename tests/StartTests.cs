using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CPBrowser;
using EnvDTE;
using VisualStudio;
using Xunit;

// The tests share the test host's downloads folder and its windows.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests : IDisposable
{
    private static readonly string DownloadsRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "My Code Project Downloads");
    private readonly List<string> m_folders = new List<string>();
    private readonly List<Form> m_windows = new List<Form>();

    public void Dispose()
    {
        foreach (Form window in m_windows)
            window.Dispose();
        foreach (string folder in m_folders.Where(Directory.Exists))
            Directory.Delete(folder, true);
        File.Delete(Path.Combine(DownloadsRoot, "projects.xml"));
    }

    private string Project(params string[] files)
    {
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
        return Tree(browser).Nodes.Cast<TreeNode>().SingleOrDefault(node => node.Text == Path.GetFileName(folder));
    }

    [Fact]
    public void StartOpensTheToolWindowAndListsTheDownloadsFolder()
    {
        if (Directory.Exists(DownloadsRoot))
            Directory.Delete(DownloadsRoot, true);
        Host host = new Host();
        CPBrowserCtl browser = Start(host);
        Assert.True(host.ToolWindowForm.Visible);
        Assert.True(Directory.Exists(DownloadsRoot));

        string folder = Project("bin/App.exe", "src/App.csproj", "App.sln");
        browser = Start(new Host());
        TreeNode node = Node(browser, folder);
        Assert.Equal(new[] { "App.sln", "App.csproj", "App.exe" }, node.Nodes.Cast<TreeNode>().Select(child => child.Text));
    }

    [Fact]
    public void OpensTheSolutionOrElseAddsTheProjectOfAFolder()
    {
        Host host = new Host();
        ProjectLoader loader = new ProjectLoader((DTE)host.DTE);
        string solution = Project("App.sln", "App.csproj");
        string project = Project("Lib/Lib.csproj");

        Assert.True(loader.LoadProjectOrSolutionFromDirectory(solution));
        Assert.True(loader.LoadProjectOrSolutionFromDirectory(project));
        Assert.Equal(new[] {
            "File.OpenProject \"" + Path.Combine(solution, "App.sln") + "\"",
            "File.AddExistingProject \"" + Path.Combine(project, "Lib", "Lib.csproj") + "\"" }, host.Commands);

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
        browser.ProjectTree.AddProjectToTree(new ProjectEntry(kept, "http://www.codeproject.com/KB/cs/App.aspx"));
        browser.ProjectTree.AddProjectToTree(new ProjectEntry(deleted, "http://www.codeproject.com/KB/cs/Old.aspx"));
        Assert.Contains("http://www.codeproject.com/KB/cs/App.aspx", File.ReadAllText(Path.Combine(DownloadsRoot, "projects.xml")));
        Directory.Delete(deleted, true);

        string unsaved = Project("New.sln");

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
        ContextMenuStrip menu = tree.ContextMenuStrip;
        menu.Show(tree, 0, 0);
        menu.Close();
        Assert.Equal(menu.Items[0].Enabled, menu.Items[1].Enabled);
        return menu.Items[0].Enabled;
    }

    [Fact]
    public void TheProjectsButtonShowsTheSidebarAndItsCloseButtonHidesIt()
    {
        CPBrowserCtl browser = Start(new Host());
        SplitContainer splitter = browser.Controls.OfType<SplitContainer>().Single();
        Assert.True(splitter.Panel1Collapsed);

        browser.Controls.OfType<ToolStrip>().Single().Items["ButtonProjectsView"].PerformClick();
        Assert.False(splitter.Panel1Collapsed);

        Control picture = browser.ProjectTree.Controls.OfType<CloseButton>().Single().Controls[0];
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picture, new object[] { EventArgs.Empty });
        Assert.True(splitter.Panel1Collapsed);
    }
}
