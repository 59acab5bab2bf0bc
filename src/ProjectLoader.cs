/*
 * Fetches a project archive over HTTP, unpacks it and opens what it holds in the development
 * environment through the DTE object. DownloadZipFile streams the archive into the temp folder,
 * sending the page's cookies, and returns the file's path. UnzipDownloadedFile extracts an archive
 * into a folder named after it under the downloads root and returns that folder.
 * LoadProjectOrSolutionFromDirectory scans a folder with the file-type tests and passes its pick
 * to the File.OpenProject or File.AddExistingProject command. The downloads root is set once in
 * the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;

using EnvDTE;

using ICSharpCode.SharpZipLib.Zip;

namespace CPBrowser {
  public class ProjectLoader {
    public const string PAGE_TITLE_PREFIX = "CodeProject: ";
    public const string PAGE_TITLE_SUFFIX = "Free source code and programming help";
    public const string CODE_PROJECT_HOME = "http://www.codeproject.com";
    public const string CODE_PROJECT_HOST = "www.codeproject.com";
    public const string CALTEBEX_HOME    = "http://www.caltebex.com/index.php?WT.mc_id=CPFeature";

    private string    m_downloadsRoot = "";
    private EnvDTE.DTE m_dte;

    /// <summary>
    /// Both patterns are anchored at the end and ignore case: "App.SLN" matches the solution
    /// pattern, and "a.csproj" or "a.vbp" matches the project pattern.
    /// </summary>
    private Regex m_solutionRegex;
    private Regex m_projectRegex;

    public ProjectLoader(EnvDTE.DTE dte) {
      m_dte = dte;
      m_solutionRegex = new Regex(@"\.(?:sln|dsw|vsw)$", RegexOptions.IgnoreCase);
      m_projectRegex = new Regex(@"\.(?:[a-z]{1,4}proj|v[a-z]p)$", RegexOptions.IgnoreCase);
      InitDownloadsRoot();
    }

    /// <summary>
    /// On failure the error is shown and m_downloadsRoot stays empty, which UnzipDownloadedFile
    /// later rejects because an empty path doesn't exist.
    /// </summary>
    private void InitDownloadsRoot() {
      try {
        string docPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        docPath = Path.Combine(docPath, "My Code Project Downloads");
        if (!Directory.Exists(docPath)) {
          Directory.CreateDirectory(docPath);
        }
        m_downloadsRoot = docPath;
      } catch (Exception ex) {
        string msg = "Unable to create the download directory: " + ex.Message;
        MessageBox.Show(msg, "Code Project Browser", MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
      }
    }

    public string DownloadsRoot {
      get { return m_downloadsRoot; }
    }

    public bool IsSolutionFile(string filePath) {
      return m_solutionRegex.IsMatch(filePath);
    }

    public bool IsProjectFile(string filePath) {
      return m_projectRegex.IsMatch(filePath);
    }

    /// <summary>
    /// The ".vshost.exe" case is tested first because it would otherwise pass the extension test:
    /// "App.vshost.exe" gives false, "App.EXE" gives true.
    /// </summary>
    public bool IsExecutableFile(string filePath) {
      if (filePath.ToLower().EndsWith(".vshost.exe")) {
        return false;
      }
      string ext = Path.GetExtension(filePath);
      return (string.Compare(ext, ".exe", true) == 0);
    }

    /// <summary>
    /// A loginkey cookie, matched case-insensitively, counts as a login; this only chooses the
    /// error text in DownloadZipFile.
    /// </summary>
    private bool IsUserLoggedIn(CookieCollection cookies) {
      foreach(System.Net.Cookie cookie in cookies) {
        if (string.Compare(cookie.Name, "loginkey", true) == 0) {
          return true;
        }
      }

      return false;
    }

    public string DownloadZipFile(DownloadInfo downloadInfo, 
                                  BackgroundWorker workerThread) {
      CookieContainer      cookies      = null;
      HttpWebRequest       request      = null;
      HttpWebResponse      response     = null;
      Stream               responseStream = null;
      FileStream           outFile      = null;
      string               outFileName  = "";
      long                 estSize      = 500000;

      try {
        // The page cookies are bound to the home URI so that the container sends them with the
        // request.
        cookies = new CookieContainer();
        cookies.Add(new Uri(CODE_PROJECT_HOME), downloadInfo.Cookies);

        request = (HttpWebRequest) HttpWebRequest.Create(downloadInfo.ProjectUrl);
        request.Credentials = CredentialCache.DefaultCredentials;
        request.UserAgent = "CPBrowser";
        request.CookieContainer = cookies;

        response = (HttpWebResponse)request.GetResponse();
        responseStream = response.GetResponseStream();

        // The temp file is named from the URL's second-to-last segment plus ".zip", and
        // FileMode.Create overwrites an earlier file of the same name.
        outFileName = ExtractNameFromUrl(downloadInfo.ProjectUrl.ToString()) + ".zip";
        outFileName = Path.Combine(Path.GetTempPath(), outFileName);
        outFile = new FileStream(outFileName, FileMode.Create);

        int    bytesRead    = 0;
        int    totalRead    = 0;
        int    percentDone  = 15;
        byte[] buffer       = new byte[1000];

        do {
          bytesRead = responseStream.Read(buffer, 0, 1000);
          outFile.Write(buffer, 0, bytesRead);
          totalRead += bytesRead;

          // The real size is unknown, so the progress wraps around 
          // each time the estimated size is reached.
          if (totalRead >= estSize) {
            totalRead = 0;
          }

          // With estSize 500000, 250000 bytes read gives 49 percent; the counter resets at 500000,
          // so values stay between 0 and 98 until the final 100.
          percentDone = (int)(((float)totalRead / (float)estSize) * 99.0f);
          workerThread.ReportProgress(percentDone);
        } while (bytesRead > 0);

        workerThread.ReportProgress(100);
      } catch (Exception ex) {
        // The new exception carries only this text: without a loginkey cookie the cause is given
        // as a login problem, otherwise the original message is appended.
        string innerError = "Error downloading file: ";

        bool loggedIn = IsUserLoggedIn(downloadInfo.Cookies);
        if (loggedIn == false) { 
          innerError += "Make sure you are logged in to the web site.";
        } else {
          innerError += ex.Message;
        }

        throw new Exception(innerError);
      } finally {
        if (outFile != null) {
          outFile.Close();
          outFile.Dispose();
        }

        if (responseStream != null) {
          responseStream.Close();
          responseStream.Dispose();
        }

        if (response != null) {
          response.Close();
        }
      }

      return outFileName;
    }

    public string UnzipDownloadedFile(string zipFileName) {
      if (!Directory.Exists(m_downloadsRoot)) {
        throw new Exception("The project download directory does not exist.");
      }

      // For example, "C:\Temp\proj.zip" is extracted into "<downloads root>\proj"; an existing
      // folder is reused and files in it are overwritten.
      string projectsArchiveName = Path.GetFileName(zipFileName);
      string archiveNoExt = Path.GetFileNameWithoutExtension(projectsArchiveName);
      string projectFolder = Path.Combine(m_downloadsRoot, archiveNoExt);

      if (!Directory.Exists(projectFolder)) { 
        Directory.CreateDirectory(projectFolder);
      }

      // The trailing separator keeps the prefix test exact, so a path under "...\proj2\" does not
      // pass as starting with "...\proj\".
      string baseFull = Path.GetFullPath(projectFolder);
      if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString())) {
        baseFull += Path.DirectorySeparatorChar;
      }

      using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipFileName))) {
        ZipEntry entry;
        byte[] buffer = new byte[4096];

        while ((entry = zipStream.GetNextEntry()) != null) {
          string entryName = entry.Name.Replace('/', Path.DirectorySeparatorChar);
          // GetFullPath resolves ".." parts and Combine keeps a rooted entry name as given, so
          // entries such as "..\x.txt" land outside baseFull and are skipped.
          string targetPath = Path.GetFullPath(Path.Combine(projectFolder, entryName));

          // Entries must stay inside the project folder.
          if (!targetPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase)) {
            continue;
          }

          if (entry.IsDirectory) {
            if (!Directory.Exists(targetPath)) {
              Directory.CreateDirectory(targetPath);
            }
            continue;
          }

          string targetDir = Path.GetDirectoryName(targetPath);
          if (!Directory.Exists(targetDir)) {
            Directory.CreateDirectory(targetDir);
          }

          using (FileStream entryFile = File.Create(targetPath)) {
            int count;
            // Read returns only the current entry's bytes and returns 0 at its end, so each loop
            // writes exactly one file.
            while ((count = zipStream.Read(buffer, 0, buffer.Length)) > 0) {
              entryFile.Write(buffer, 0, count);
            }
          }
        }
      }

      return projectFolder;
    }

    public string ExtractNameFromUrl(string url) {
      int lastSlash = url.LastIndexOf('/');
      int prevSlash = url.LastIndexOf('/', lastSlash - 1) + 1;
      int nameLen   = lastSlash - prevSlash;
      return url.Substring(prevSlash, nameLen);
    }

    /// <summary>
    /// Null lists are created, and non-null lists are appended to without being cleared. Each file
    /// goes into at most one list, tested as a project, then a solution, then an executable.
    /// </summary>
    public void GetSignificantFiles(string path, 
                                    ref List<string> solutionFiles, 
                                    ref List<string> projectFiles, 
                                    ref List<string> exeFiles) {
      if (solutionFiles == null) {
        solutionFiles = new List<string>();
      }
      if (projectFiles == null) {
        projectFiles = new List<string>();
      }
      if (exeFiles == null) {
        exeFiles = new List<string>();
      }

      string[] filesUnderPath = Directory.GetFiles(path, @"*.*", 
                                   System.IO.SearchOption.AllDirectories);

      foreach (string filePath in filesUnderPath) {
        // Paths inside a "\backup\" folder are skipped; the test runs on lowercased text and
        // matches backslashes only.
        if (filePath.ToLower().IndexOf(@"\backup\") != -1) {
          continue;
        }

        if (IsProjectFile(filePath)) {
          projectFiles.Add(filePath);
        } else if (IsSolutionFile(filePath)) {
          solutionFiles.Add(filePath);
        } else if (IsExecutableFile(filePath)) {
          exeFiles.Add(filePath);
        }
      }
    }

    public bool LoadProjectOrSolutionFromDirectory(string projectDir) {
      bool isOk = true;
      try {
        List<string> solutions = new List<string>();
        List<string> projects = new List<string>();
        List<string> exePaths = new List<string>();

        GetSignificantFiles(projectDir, ref solutions, ref projects, ref exePaths);
        // An empty scan returns false; if only executables are found, nothing is opened and true
        // is still returned.
        if (solutions.Count == 0 && projects.Count == 0 && exePaths.Count == 0) {
          return false;
        }

        // The first solution found wins; a project is added to an open solution rather than
        // replacing it.
        if (solutions.Count > 0) {
          OpenProjectOrSolution(solutions[0]);
        } else if (projects.Count > 0) {
          if (m_dte.Solution.IsOpen) {
            AddProject(projects[0]);
          } else {
            OpenProjectOrSolution(projects[0]);
          }
        } 
      } catch (Exception ex) { 
        // Any failure, including one from a DTE command, is shown to the user and returned as
        // false rather than thrown.
        string msg = "Unable to load project: " + ex.Message;
        MessageBox.Show(msg, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Error);
        isOk = false;
      }

      return isOk;
    }

    public void OpenProjectOrSolution(string fileName) {
      // The quotes keep a path containing spaces as a single argument to the command.
      string param = "\"" + fileName + "\"";
      m_dte.ExecuteCommand("File.OpenProject", param);
    }

    public void AddProject(string fileName) {
      string param = "\"" + fileName + "\"";
      m_dte.ExecuteCommand("File.AddExistingProject", param);
    }
  }
}
