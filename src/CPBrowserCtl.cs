/*
 * Hosts an embedded web browser with a toolbar and a collapsible project sidebar, and turns clicks
 * on zip links into a background download that is unpacked and loaded into the IDE. Initialize
 * must be called with the DTE object after construction, because the busy helpers, the loader and
 * the download handlers all use it. Navigating intercepts zip URLs and starts the
 * BackgroundWorker; DoWork downloads and unzips off the UI thread, and RunWorkerCompleted, back on
 * the UI thread, loads the result and adds it to the tree or deletes the unzip folder. ShowBusy
 * and ShowNotBusy bracket both page loads and downloads, and the m_navigating flag ties browser
 * progress to the status bar. WhidbeyColorTable supplies the colors for the shared toolstrip
 * renderer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;

using Microsoft.VisualStudio.CommandBars;
using EnvDTE;
using EnvDTE80;

namespace CPBrowser
{
    public partial class CPBrowserCtl : UserControl
    {
        /// <summary>
        /// Set only by Initialize; null until then, so any handler that touches the status bar
        /// before Initialize runs will throw.
        /// </summary>
        private DTE m_dte;
        /// <summary>
        /// Created in Initialize and used from both the worker thread (download and unzip) and the
        /// UI thread (loading the project).
        /// </summary>
        private ProjectLoader m_projectLoader;
        /// <summary>
        /// Starts as Projects rather than None so that the SetViewStyle(None) call in Initialize
        /// differs from it and actually collapses the sidebar; starting at None would leave the
        /// panel open.
        /// </summary>
        private SidebarView m_currentView = SidebarView.Projects;
        /// <summary>
        /// A single worker serves every download, so only one zip can be in flight; Navigating
        /// checks IsBusy before starting another.
        /// </summary>
        private BackgroundWorker m_downloadWorkerThread;
        /// <summary>
        /// True from the Navigating event of an article page until its DocumentCompleted; while
        /// true, browser progress is mirrored into the IDE status bar.
        /// </summary>
        private bool m_navigating = false;

        /// <summary>
        /// Which pane the left side of the splitter shows; None collapses it.
        /// </summary>
        enum SidebarView
        {
            None,
            Projects,
        }

        /// <summary>
        /// Sets up the layout, the process-wide toolstrip renderer and the download worker, but
        /// touches no DTE member; the DTE-dependent setup is left to Initialize.
        /// </summary>
        public CPBrowserCtl()
        {
            // Required for Windows.Forms Class Composition Designer support
            InitializeComponent();

            // Create whidbey like look for menubars
            ToolStripManager.Renderer = new ToolStripProfessionalRenderer(new WhidbeyColorTable());

            // Configure the background download worker thread
            m_downloadWorkerThread = new BackgroundWorker();
            // Needed so DoWork and the loader can call ReportProgress; without it ReportProgress
            // throws InvalidOperationException.
            m_downloadWorkerThread.WorkerReportsProgress = true;
            // There is no cancel path: with this false, calling CancelAsync would throw, so a
            // started download always runs to completion.
            m_downloadWorkerThread.WorkerSupportsCancellation = false;
            // DoWork runs on a thread-pool thread, while ProgressChanged and RunWorkerCompleted
            // are raised on the thread that called RunWorkerAsync, here the UI thread.
            m_downloadWorkerThread.DoWork += new DoWorkEventHandler(DownloadWorkerThread_DoWork);
            m_downloadWorkerThread.ProgressChanged += new ProgressChangedEventHandler(DownloadWorkerThread_ProgressChanged);
            m_downloadWorkerThread.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DownloadWorkerThread_RunWorkerCompleted);
        }

        /// <summary>
        /// Accessors exposing the host objects and the sidebar tree to other classes.
        /// </summary>
        public DTE DTE { get { return m_dte; } }
        public ProjectLoader ProjectLoader { get { return m_projectLoader; } }
        public ProjectTreeView ProjectTree { get { return this.ProjectTreeViewCtl; } }
        /// <summary>
        /// Call once after construction with the IDE automation object; any exception from the
        /// steps below is caught and shown in a message box instead of propagating to the host.
        /// </summary>
        public void Initialize(DTE dte)
        {
            try
            {
                // Stored first because ShowBusy, ShowNotBusy and the loader all read it.
                m_dte = dte;

                // Create whidbey like look for buttons
                InitializeCommandBarUI();

                // Built before the tree is given this control, so the ProjectLoader property is
                // already set by then.
                m_projectLoader = new ProjectLoader(m_dte);

                this.ProjectTreeViewCtl.Initialize(this);

                // Starts with the sidebar collapsed; it is reopened by the toolbar button or when
                // a downloaded project is added.
                SetViewStyle(SidebarView.None);
            }
            catch (Exception e)
            {
                MessageBox.Show("Unable to initialize: " + e.Message, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Paints a vertical gradient into a bitmap and uses it as the toolbar background; any
        /// failure is swallowed and the toolbar keeps its default look.
        /// </summary>
        private void InitializeCommandBarUI()
        {
            // Declared outside the try so the finally block can dispose whatever was created
            // before a failure.
            Bitmap imgCommandBar = null;
            Graphics graphCommandBar = null;
            Brush brushCommandBar = null;
            try
            {
                // Create old school gradient background for toolbar
                Color clrTop = Color.FromArgb(250, 250, 250);
                Color clrBot = Color.FromArgb(190, 190, 160);
                // The bitmap is as wide as the primary screen's working area so the background
                // covers the toolbar at any width up to that without tiling.
                imgCommandBar = new Bitmap(Screen.PrimaryScreen.WorkingArea.Width, this.ToolStripCtl.Height);
                Rectangle rectImage = new Rectangle(new Point(0, 0), imgCommandBar.Size);
                graphCommandBar = Graphics.FromImage(imgCommandBar);
                brushCommandBar = new LinearGradientBrush(rectImage, clrTop, clrBot, LinearGradientMode.Vertical);
                graphCommandBar.FillRectangle(brushCommandBar, rectImage);
                // The bitmap is deliberately not disposed in the finally block, because the
                // toolbar keeps drawing from it; only the brush and graphics object are released.
                this.ToolStripCtl.BackgroundImage = imgCommandBar;
            }
            catch
            {
            }
            finally
            {
                if (brushCommandBar != null)
                {
                    brushCommandBar.Dispose();
                }
                if (graphCommandBar != null)
                {
                    graphCommandBar.Dispose();
                }
            }
        }
        /// <summary>
        /// Runs before every browser navigation; it diverts zip links into the download worker and
        /// marks article pages as loading.
        /// </summary>
        private void WebBrowserCtl_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                // Is the URL the user is trying to navigate to a code project  Zip
                // file that they want us to open?
                string url = e.Url.ToString();
                string extension = Path.GetExtension(url);
                if (String.Compare(extension, ".zip", true) == 0)
                {
                    // Already busy?  Cancel...
                    if (this.m_downloadWorkerThread.IsBusy)
                    {
                        // Calling RunWorkerAsync while the worker is busy would throw, so a second
                        // zip click during a download is simply dropped.
                        e.Cancel = true;
                        return;
                    }

                    // Yes downloads through the worker, Cancel stops the navigation, and No falls
                    // through without setting Cancel so the browser handles the link itself.
                    DialogResult msgRes = MessageBox.Show("Would you like to open this with the Code Project Browser?",
                                                          "Code Project Browser",
                                                          MessageBoxButtons.YesNoCancel,
                                                          MessageBoxIcon.Question);
                    if (msgRes == DialogResult.Yes)
                    {
                        try
                        {
                            // Indicate that we are doing something
                            ShowBusy();
                            // Set after ShowBusy, because ShowBusy clears the status bar text.
                            m_dte.StatusBar.Text = "Downloading Code Project file...";

                            // Collect the article's URL cookie
                            DownloadInfo info = new DownloadInfo(e.Url,
                                                                 WebBrowserCtl.Url,
                                                                 WebBrowserCtl.Document);
                            // Returns at once; the download continues in
                            // DownloadWorkerThread_DoWork with this info as its argument.
                            m_downloadWorkerThread.RunWorkerAsync(info);
                        }
                        catch (Exception ex)
                        {
                            // Downloader failed, cancel everything...
                            ShowNotBusy();
                            // Reached when DownloadInfo construction or RunWorkerAsync throws; the
                            // busy state is undone before the message so the UI is not left in the
                            // wait cursor.
                            String msg = "Error: " + ex.Message;
                            MessageBox.Show(msg, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Cancel the navigation activity in case the downloader
                        // did not work or if it is still working...
                        e.Cancel = true;
                    }
                    else if (msgRes == DialogResult.Cancel)
                    {
                        // Cancel the user's navigation request
                        e.Cancel = true;
                    }
                }
                else if (this.IsArticleURL(e.Url))
                {
                    // Show busy cursor and show URL in combobox
                    ShowBusy();
                    // Shows the destination before it loads; the combo list itself is only
                    // extended once the page completes.
                    this.ComboURL.Text = url;
                    this.m_navigating = true;
                }
            }
            catch (Exception ex)
            {
                // Downloader failed, cancel everything...
                ShowNotBusy();
                MessageBox.Show("Unable to navigate: " + ex.Message, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Switches the control to a wait cursor and starts the IDE status bar animation;
        /// ShowNotBusy reverses each step.
        /// </summary>
        private void ShowBusy()
        {
            // Show busy cursor
            this.Cursor = Cursors.WaitCursor;

            // Disable the status bar commands to prevent a lockup
            m_dte.StatusBar.Clear();
            // The animation keeps running until ShowNotBusy passes false with the same animation
            // kind.
            m_dte.StatusBar.Animate(true, vsStatusAnimation.vsStatusAnimationSync);
        }
        private void ShowNotBusy()
        {
            // Restores the cursor and stops the animation started by ShowBusy.
            this.Cursor = Cursors.Default;

            // Disable the status bar commands to prevent a lockup
            m_dte.StatusBar.Clear();
            m_dte.StatusBar.Animate(false, vsStatusAnimation.vsStatusAnimationSync);
            // Passing false hides the status bar progress meter that ProgressChanged or the
            // download worker may have shown.
            m_dte.StatusBar.Progress(false, "", 1, 1);
        }

        /// <summary>
        /// Browser progress is forwarded only for article navigations, so pages that never set
        /// m_navigating do not drive the status bar meter.
        /// </summary>
        private void WebBrowserCtl_ProgressChanged(object sender, WebBrowserProgressChangedEventArgs e)
        {
            if (this.m_navigating)
            {
                // The browser reports progress as long values; they are cast to int for the status
                // bar meter.
                m_dte.StatusBar.Progress(true,
                                       "Navigating...",
                                       (int)e.CurrentProgress,
                                       (int)e.MaximumProgress);
            }
        }

        /// <summary>
        /// Completes the article-navigation cycle begun in Navigating: restores the cursor, records
        /// the URL and clears m_navigating.
        /// </summary>
        private void WebBrowserCtl_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Uses the same test as Navigating, so only navigations that called ShowBusy call
            // ShowNotBusy here.
            if (this.IsArticleURL(e.Url))
            {
                // Show normal cursor
                ShowNotBusy();

                // Add URL to list of possible URLs
                if (!this.ComboURL.Items.Contains(e.Url.OriginalString))
                {
                    // Duplicates are skipped, so revisiting a page does not grow the list; entries
                    // are compared by their exact original string.
                    this.ComboURL.Items.Add(e.Url.OriginalString);
                }
                // Cleared last, so browser progress events for this page keep updating the meter
                // until the document completes.
                this.m_navigating = false;
            }
        }

        /// <summary>
        /// True when the host equals the loader's host constant, compared case-insensitively, and
        /// the URL text contains no "/script/"; any other host, or a path such as "/script/x",
        /// returns false.
        /// </summary>
        private bool IsArticleURL(Uri uri)
        {
            if (String.Compare(uri.Host, ProjectLoader.CODE_PROJECT_HOST, true) != 0)
            {
                return false;
            }
            if (uri.OriginalString.Contains("/script/"))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Also used by the Home toolbar button.
        /// </summary>
        public void NavigateHome()
        {
            WebBrowserCtl.Navigate(ProjectLoader.CODE_PROJECT_HOME);
        }

        /// <summary>
        /// Runs on the worker thread: downloads, unzips, deletes the temporary zip and passes the
        /// info on as the result. An exception thrown here is not caught; BackgroundWorker delivers
        /// it to RunWorkerCompleted as e.Error.
        /// </summary>
        private void DownloadWorkerThread_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reports 1 percent at once so the status bar meter appears before the download sends
            // its own progress.
            this.m_downloadWorkerThread.ReportProgress(1);
            DownloadInfo info = e.Argument as DownloadInfo;
            // With no info the result stays null, and RunWorkerCompleted returns after only
            // clearing the busy state.
            if (info == null)
            {
                return;
            }
            // Try to download the zip file
            String zipFilename = this.ProjectLoader.DownloadZipFile(info, this.m_downloadWorkerThread);
            
            // Try to unzip the zip file
            info.UnzipDirectory = m_projectLoader.UnzipDownloadedFile(zipFilename);

            // Delete the tempory zip file no matter what the results
            if (File.Exists(zipFilename))
            {
                // A failed delete is ignored so that cleanup cannot cause the result to be lost.
                try
                {
                    File.Delete(zipFilename);
                }
                catch
                {
                }
            }

            // Return everything
            e.Result = info;
        }
        /// <summary>
        /// Raised on the UI thread for each ReportProgress call; the percentage is shown against a
        /// maximum of 100.
        /// </summary>
        private void DownloadWorkerThread_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            m_dte.StatusBar.Progress(true,
                                   "Downloading Code Project file...",
                                   e.ProgressPercentage,
                                   100);
        }

        // Runs on the GUI Thread
        private void DownloadWorkerThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Stays false on every early exit and failure path, which lets the final block delete
            // the unzip folder.
            bool projectFound = false;

            // Stop busy cursor
            ShowNotBusy();

            // Check for errors
            if (e.Error != null)
            {
                // Errors raised inside DoWork arrive here; the message is shown and nothing is
                // cleaned up.
                MessageBox.Show(e.Error.Message, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Check for result, confirm that it worked
            DownloadInfo info = e.Result as DownloadInfo;
            // Null when DoWork returned early because it had no DownloadInfo.
            if (info == null)
            {
                return;
            }

            try
            {
                // Make sure that the unzip worked
                if (!Directory.Exists(info.UnzipDirectory))
                {
                    // No unzip folder means nothing to load or delete.
                    return;
                }
                // Looks in the unzipped folder for something to open; a true result keeps the
                // folder and adds it to the tree.
                projectFound = this.m_projectLoader.LoadProjectOrSolutionFromDirectory(info.UnzipDirectory);
                if (projectFound)
                {
                    // Records the folder together with the article URL taken from the download
                    // info.
                    ProjectEntry newProject = new ProjectEntry(info.UnzipDirectory, info.ArticleUrl.AbsoluteUri);
                    this.ProjectTreeViewCtl.AddProjectToTree(newProject);

                    // Only show the projects tool window if something was unzipped...
                    SetViewStyle(SidebarView.Projects);
                }
                else
                {
                    // Informational
                    String msg = "Unable to find any projects, solutions or executables in the zip file.";
                    // The folder is removed just below, so the tree never refers to an empty
                    // extraction.
                    MessageBox.Show(msg, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    // Cleanup unzip directory...
                    if (Directory.Exists(info.UnzipDirectory))
                    {
                        Directory.Delete(info.UnzipDirectory, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Downloader failed, cancel everything...
                String msg = "Error: " + ex.Message;
                MessageBox.Show(msg, "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Cleanup the files created if the user cancelled the open,
            // if an error occurred, or if no projects where found.
            if (!projectFound && Directory.Exists(info.UnzipDirectory))
            {
                try
                {
                    Directory.Delete(info.UnzipDirectory, true);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Does nothing when the requested view is already current, so repeated clicks of the same
        /// button cause no layout change.
        /// </summary>
        private void SetViewStyle(SidebarView view)
        {
            if (view != m_currentView)
            {
                switch (view)
                {
                    case SidebarView.None:
                        // Collapsing Panel1 gives the browser panel the full width.
                        this.SplitterCtl.Panel1Collapsed = true;
                        break;
                    case SidebarView.Projects:
                        this.SplitterCtl.Panel1Collapsed = false;
                        // Makes the tree visible again in case it was hidden while the panel was
                        // open.
                        this.ProjectTreeViewCtl.Visible = true;
                        break;
                }
                // Recorded after the switch so the next call can tell whether anything would
                // change.
                m_currentView = view;
            }
        }
        private void ButtonPrev_Click(object sender, EventArgs e)
        {
            WebBrowserCtl.GoBack();
        }
        private void ButtonNext_Click(object sender, EventArgs e)
        {
            WebBrowserCtl.GoForward();
        }
        private void ButtonHome_Click(object sender, EventArgs e)
        {
            this.NavigateHome();
        }
        private void ButtonProjectsView_Click(object sender, EventArgs e)
        {
            this.SetViewStyle(SidebarView.Projects);
        }
        private void ButtonNoView_Click(object sender, EventArgs e)
        {
            this.SetViewStyle(SidebarView.None);
        }
        /// <summary>
        /// Prints the current page with the browser's own print support, then shows a confirmation
        /// message.
        /// </summary>
        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            WebBrowserCtl.Print();
            MessageBox.Show("The page has been sent to the printer.", "Code Project Browser", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ButtonGo_Click(object sender, EventArgs e)
        {
            // Clears the text selection that autocomplete may have left before navigating to the
            // typed text.
            ComboURL.SelectionStart = 0;
            ComboURL.SelectionLength = 0;

            // Navigating here triggers WebBrowserCtl_Navigating, so a typed zip URL takes the same
            // download path as a clicked link.
            WebBrowserCtl.Navigate(ComboURL.Text);
        }

        private void ComboURL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an entry from the drop-down navigates to it at once, through the same path
            // as the Go button.
            this.ButtonGo.PerformClick();
        }

        private void ComboURL_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the URL box acts like pressing Go; other keys are left alone.
            if (e.KeyCode == Keys.Return)
            {
                this.ButtonGo.PerformClick();
            }
        }

        /// <summary>
        /// Raised by the tree control when it is closed; this collapses the sidebar through the
        /// same view logic as the toolbar.
        /// </summary>
        private void Sidebar_OnClosed(object sender, EventArgs e)
        {
            this.SetViewStyle(SidebarView.None);
        }

        private void PictureLogo_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo();
                // With UseShellExecute the URL is opened by the shell's default handler rather
                // than run as an executable; any failure to start it is ignored.
                psi.FileName = ProjectLoader.CALTEBEX_HOME;
                psi.LoadUserProfile = true;
                psi.UseShellExecute = true;
                System.Diagnostics.Process.Start(psi);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps the URL box filling the toolbar: width minus 350, but never under 150. At a width
        /// of 665 it becomes 315; at 400 it would be 50, so it is held at 150.
        /// </summary>
        private void CPBrowserCtl_Resize(object sender, EventArgs e)
        {
            this.ComboURL.Width = Math.Max(this.Width - 350, 150);
        }
    }
    /// <summary>
    /// Color table for a Whidbey like look
    /// </summary>
    public class WhidbeyColorTable : ProfessionalColorTable
    {

        /// <summary>
        /// FromWin32 reads each hex value in Win32 COLORREF order, with red in the lowest byte,
        /// unlike the Color.FromArgb calls used for two of the members below.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get
            {
                // Each override returns a fixed color that the professional renderer uses to paint
                // the matching part of a menu or toolstrip.
                return ColorTranslator.FromWin32(0xd7e5e5);
            }
        }

        public override Color MenuStripGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xe7f2f3);
            }
        }


        public override Color MenuItemSelected
        {
            get
            {
                return ColorTranslator.FromWin32(0xeed2c1);
            }
        }

        public override Color MenuBorder
        {
            get
            {
                return ColorTranslator.FromWin32(0x7a868a);
            }
        }

        public override Color MenuItemBorder
        {
            get
            {
                return ColorTranslator.FromWin32(0xc56a31);
            }
        }

        public override Color ToolStripDropDownBackground
        {
            get
            {
                return ColorTranslator.FromWin32(0xf9fcfc);
            }
        }



        public override Color ImageMarginGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xfbfefe);
            }
        }

        public override Color ImageMarginGradientMiddle
        {
            get
            {
                return Color.FromArgb(0xf2, 0xf2, 0xee);
            }
        }

        public override Color ImageMarginGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xacc3c4);
            }
        }




        public override Color MenuItemSelectedGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xefd3c6);
            }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xefd3c6);
            }
        }

        public override Color MenuItemPressedGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xf9fcfc);
            }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xf9fcfc);
            }
        }

        public override Color SeparatorDark
        {
            get
            {
                return ColorTranslator.FromWin32(0xb8c2c5);
            }
        }

        public override Color ToolStripGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xf5f9fa);
            }
        }

        public override Color ToolStripGradientMiddle
        {
            get
            {
                return ColorTranslator.FromWin32(0xebeeef);
            }
        }

        public override Color ToolStripGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xa8c0c0);
            }
        }

        public override Color ButtonSelectedGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xefd3c6);
            }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get
            {
                return ColorTranslator.FromWin32(0xefd3c6);
            }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xefd3c6);
            }
        }

        public override Color ButtonSelectedBorder
        {
            get
            {
                return ColorTranslator.FromWin32(0xc56a31);
            }
        }

        public override Color ButtonPressedGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xe2b598);
            }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get
            {
                return ColorTranslator.FromWin32(0xe2b598);
            }
        }

        public override Color ButtonPressedGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xe2b598);
            }
        }

        public override Color ToolStripPanelGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xd7e5e5);
            }
        }

        public override Color ToolStripPanelGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xe7f2f3);
            }
        }

        public override Color ToolStripBorder
        {
            get
            {
                return ColorTranslator.FromWin32(0x828f92);
            }
        }

        public override Color OverflowButtonGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xebeeef);
            }
        }

        public override Color OverflowButtonGradientMiddle
        {
            get
            {
                return Color.FromArgb(0xd3, 0xd3, 0xc2);
            }
        }

        public override Color OverflowButtonGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0x7e9898);
            }
        }

        public override Color StatusStripGradientBegin
        {
            get
            {
                return ColorTranslator.FromWin32(0xa8c0c0);
            }
        }

        public override Color StatusStripGradientEnd
        {
            get
            {
                return ColorTranslator.FromWin32(0xf5f9fa);
            }
        }
    }
}
