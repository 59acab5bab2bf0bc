/*
 * Tests ProjectLoader's file-name rules, its folder scan, how it names and unzips archives, and
 * its download over HTTP. Each test gets its own instance, so the constructor makes a fresh
 * temporary folder that Dispose deletes with its contents. Download builds a DownloadInfo holding
 * only a URL and cookies. Serve answers one request from a local HTTP listener while a callback
 * fetches from it; StartTests uses both helpers too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using CPBrowser;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

public class ProjectLoaderTests : IDisposable
{
    /// <summary>
    /// Built with null for the DTE; the members these tests call work on files, archives and
    /// downloads.
    /// </summary>
    private readonly ProjectLoader m_loader = new ProjectLoader(null);
    /// <summary>
    /// A GUID in "N" form keeps each test's folder name unique.
    /// </summary>
    private readonly string m_work = Path.Combine(Path.GetTempPath(), "cpbrowser-" + Guid.NewGuid().ToString("N"));

    public ProjectLoaderTests()
    {
        Directory.CreateDirectory(m_work);
    }

    public void Dispose()
    {
        Directory.Delete(m_work, true);
    }

    /// <summary>
    /// Creates the file and any missing parent folders, and returns its full path so it can be
    /// compared with the scan's lists.
    /// </summary>
    private string Touch(string relative)
    {
        string path = Path.Combine(m_work, relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, "x");
        return path;
    }

    [Fact]
    public void SignificantFilesAreSolutionsProjectsAndPrograms()
    {
        // Extensions match without regard to case, as "b.DSW" and "app.EXE" show.
        foreach (string name in new[] { "a.sln", "b.DSW", "c.vsw" })
            Assert.True(m_loader.IsSolutionFile(name), name);
        foreach (string name in new[] { "a.csproj", "b.vcproj", "c.vbp" })
            Assert.True(m_loader.IsProjectFile(name), name);
        Assert.True(m_loader.IsExecutableFile("app.EXE"));
        Assert.False(m_loader.IsExecutableFile("app.vshost.exe"));
        // Only the last extension counts: "a.sln.bak" ends in .bak, so it is no solution.
        foreach (string name in new[] { "readme.txt", "a.sln.bak", "proj.cs" })
            Assert.False(m_loader.IsSolutionFile(name) || m_loader.IsProjectFile(name) || m_loader.IsExecutableFile(name), name);

        string sln = Touch("App.sln");
        string proj = Touch("src/App/App.csproj");
        string exe = Touch("src/App/bin/App.exe");
        Touch("src/App/bin/App.vshost.exe");
        Touch("src/App/Program.cs");

        // The lists start null and are passed by ref, so GetSignificantFiles has to create them;
        // the scan reaches nested folders but leaves out the vshost program and source files.
        List<string> solutions = null, projects = null, programs = null;
        m_loader.GetSignificantFiles(m_work, ref solutions, ref projects, ref programs);
        Assert.Equal(new[] { sln }, solutions);
        Assert.Equal(new[] { proj }, projects);
        Assert.Equal(new[] { exe }, programs);
    }

    [Fact]
    public void NameIsTheArchiveFolderOfTheUrl()
    {
        // The name is the folder segment just before the archive's file name:
        // .../cs/WebBrowser/WebBrowser_src.zip gives "WebBrowser".
        Assert.Equal("WebBrowser", m_loader.ExtractNameFromUrl("http://www.codeproject.com/KB/cs/WebBrowser/WebBrowser_src.zip"));
    }

    [Fact]
    public void UnzipsIntoAFolderNamedAfterTheArchiveAndSkipsEntriesLeavingIt()
    {
        // The random suffix gives a target folder under DownloadsRoot that no earlier run left
        // behind.
        string zip = Path.Combine(m_work, "Sample" + Guid.NewGuid().ToString("N") + ".zip");
        using (ZipOutputStream zipStream = new ZipOutputStream(File.Create(zip)))
        {
            // "../escaped.txt" would resolve outside the extraction folder, into DownloadsRoot
            // itself.
            foreach (string name in new[] { "Sample.sln", "src/Sample/Sample.csproj", "../escaped.txt" })
            {
                zipStream.PutNextEntry(new ZipEntry(name));
                byte[] data = Encoding.ASCII.GetBytes(name);
                zipStream.Write(data, 0, data.Length);
            }
        }

        string folder = m_loader.UnzipDownloadedFile(zip);
        try
        {
            Assert.Equal(Path.Combine(m_loader.DownloadsRoot, Path.GetFileNameWithoutExtension(zip)), folder);
            Assert.Equal("Sample.sln", File.ReadAllText(Path.Combine(folder, "Sample.sln")));
            Assert.Equal("src/Sample/Sample.csproj", File.ReadAllText(Path.Combine(folder, "src", "Sample", "Sample.csproj")));
            Assert.False(File.Exists(Path.Combine(m_loader.DownloadsRoot, "escaped.txt")));
        }
        finally
        {
            // The extracted folder lies under DownloadsRoot, not m_work, so Dispose would not
            // remove it.
            Directory.Delete(folder, true);
        }
    }

    internal static DownloadInfo Download(string url, params Cookie[] cookies)
    {
        // DownloadInfo's constructor reads the browser's HtmlDocument, which Mono's WebBrowser never has.
        DownloadInfo info = (DownloadInfo)FormatterServices.GetUninitializedObject(typeof(DownloadInfo));
        // GetUninitializedObject left every field at its default; only the URL and the cookies are
        // set.
        info.ProjectUrl = new Uri(url);
        info.Cookies = new CookieCollection();
        foreach (Cookie cookie in cookies)
            info.Cookies.Add(cookie);
        return info;
    }

    internal static string Serve(int status, byte[] body, Action<string> fetch)
    {
        // Binding port 0 makes the system choose a free loopback port; the probe is then stopped
        // to release that port to the HttpListener.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string requested = null;
        // The server thread answers exactly one request with the given status and body, and
        // records the path that was asked for.
        Thread server = new Thread(() =>
        {
            HttpListenerContext context = listener.GetContext();
            requested = context.Request.Url.AbsolutePath;
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        });
        server.Start();
        try
        {
            fetch("http://127.0.0.1:" + port + "/KB/cs/Sample/Sample_src.zip");
        }
        finally
        {
            // Waits at most ten seconds for the server thread; the listener is closed either way,
            // and requested stays null if no request came.
            server.Join(10000);
            listener.Close();
        }
        return requested;
    }

    [Fact]
    public void DownloadsTheArchiveNamedAfterTheUrlWithProgressTo100()
    {
        // A seeded Random gives the same 1200 bytes on every run, and the saved file is compared
        // with them byte for byte below.
        byte[] body = new byte[1200];
        new Random(1).NextBytes(body);
        List<int> progress = new List<int>();
        // WorkerReportsProgress must be true, or ReportProgress throws.
        BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
        worker.ProgressChanged += (s, e) => progress.Add(e.ProgressPercentage);
        string file = null;

        string requested = Serve(200, body, url => file = m_loader.DownloadZipFile(Download(url), worker));
        try
        {
            Assert.Equal("/KB/cs/Sample/Sample_src.zip", requested);
            // The file goes to the temp folder and is named after the URL's archive folder:
            // Sample.zip.
            Assert.Equal(Path.Combine(Path.GetTempPath(), "Sample.zip"), file);
            Assert.Equal(body, File.ReadAllBytes(file));
            Assert.Equal(100, progress[progress.Count - 1]);
        }
        finally
        {
            File.Delete(file);
        }
    }

    [Fact]
    public void AFailedDownloadAsksToLogInOnlyWithoutTheLoginCookie()
    {
        BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
        Exception error = null;
        // Without a LoginKey cookie a 404 turns into a request to log in; with the cookie, the
        // message carries the server's error, which names the 404.
        Serve(404, new byte[0], url => error = Record.Exception(() => m_loader.DownloadZipFile(Download(url), worker)));
        Assert.Equal("Error downloading file: Make sure you are logged in to the web site.", error.Message);

        Serve(404, new byte[0], url => error = Record.Exception(() => m_loader.DownloadZipFile(Download(url, new Cookie("LoginKey", "1")), worker)));
        Assert.StartsWith("Error downloading file: ", error.Message);
        Assert.Contains("404", error.Message);
    }
}
