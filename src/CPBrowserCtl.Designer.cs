namespace CPBrowser
{
    partial class CPBrowserCtl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CPBrowserCtl));
            this.WebBrowserCtl = new System.Windows.Forms.WebBrowser();
            this.ToolStripCtl = new System.Windows.Forms.ToolStrip();
            this.ButtonProjectsView = new System.Windows.Forms.ToolStripButton();
            this.Separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ButtonPrev = new System.Windows.Forms.ToolStripButton();
            this.ButtonNext = new System.Windows.Forms.ToolStripButton();
            this.ButtonHome = new System.Windows.Forms.ToolStripButton();
            this.Separator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.ComboURL = new System.Windows.Forms.ToolStripComboBox();
            this.ButtonGo = new System.Windows.Forms.ToolStripButton();
            this.SplitterCtl = new System.Windows.Forms.SplitContainer();
            this.ProjectTreeViewCtl = new ProjectTreeView();
            this.PanelBrowser = new System.Windows.Forms.Panel();
            this.PictureLogo = new System.Windows.Forms.PictureBox();
            this.ToolTipCtl = new System.Windows.Forms.ToolTip(this.components);
            this.ToolStripCtl.SuspendLayout();
            this.SplitterCtl.Panel1.SuspendLayout();
            this.SplitterCtl.Panel2.SuspendLayout();
            this.SplitterCtl.SuspendLayout();
            this.PanelBrowser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PictureLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // WebBrowserCtl
            // 
            this.WebBrowserCtl.AllowWebBrowserDrop = false;
            this.WebBrowserCtl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WebBrowserCtl.Location = new System.Drawing.Point(0, 0);
            this.WebBrowserCtl.MinimumSize = new System.Drawing.Size(20, 20);
            this.WebBrowserCtl.Name = "WebBrowserCtl";
            this.WebBrowserCtl.Size = new System.Drawing.Size(452, 408);
            this.WebBrowserCtl.TabIndex = 0;
            this.WebBrowserCtl.ProgressChanged += new System.Windows.Forms.WebBrowserProgressChangedEventHandler(this.WebBrowserCtl_ProgressChanged);
            this.WebBrowserCtl.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.WebBrowserCtl_Navigating);
            this.WebBrowserCtl.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.WebBrowserCtl_DocumentCompleted);
            // 
            // ToolStripCtl
            // 
            this.ToolStripCtl.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.ToolStripCtl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ButtonProjectsView,
            this.Separator1,
            this.ButtonPrev,
            this.ButtonNext,
            this.ButtonHome,
            this.Separator2,
            this.ButtonPrint,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.ComboURL,
            this.ButtonGo});
            this.ToolStripCtl.Location = new System.Drawing.Point(0, 0);
            this.ToolStripCtl.Name = "ToolStripCtl";
            this.ToolStripCtl.Size = new System.Drawing.Size(665, 25);
            this.ToolStripCtl.TabIndex = 1;
            // 
            // ButtonProjectsView
            // 
            this.ButtonProjectsView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonProjectsView.Image = ((System.Drawing.Image)(resources.GetObject("ButtonProjectsView.Image")));
            this.ButtonProjectsView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonProjectsView.Name = "ButtonProjectsView";
            this.ButtonProjectsView.Size = new System.Drawing.Size(23, 22);
            this.ButtonProjectsView.Text = "Downloaded Projects View";
            this.ButtonProjectsView.Click += new System.EventHandler(this.ButtonProjectsView_Click);
            // 
            // Separator1
            // 
            this.Separator1.Name = "Separator1";
            this.Separator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ButtonPrev
            // 
            this.ButtonPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonPrev.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPrev.Image")));
            this.ButtonPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonPrev.Name = "ButtonPrev";
            this.ButtonPrev.Size = new System.Drawing.Size(23, 22);
            this.ButtonPrev.Text = "Back";
            this.ButtonPrev.Click += new System.EventHandler(this.ButtonPrev_Click);
            // 
            // ButtonNext
            // 
            this.ButtonNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonNext.Image = ((System.Drawing.Image)(resources.GetObject("ButtonNext.Image")));
            this.ButtonNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonNext.Name = "ButtonNext";
            this.ButtonNext.Size = new System.Drawing.Size(23, 22);
            this.ButtonNext.Text = "Forward";
            this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
            // 
            // ButtonHome
            // 
            this.ButtonHome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonHome.Image = ((System.Drawing.Image)(resources.GetObject("ButtonHome.Image")));
            this.ButtonHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonHome.Name = "ButtonHome";
            this.ButtonHome.Size = new System.Drawing.Size(23, 22);
            this.ButtonHome.Text = "Code Project Home";
            this.ButtonHome.Click += new System.EventHandler(this.ButtonHome_Click);
            // 
            // Separator2
            // 
            this.Separator2.Name = "Separator2";
            this.Separator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ButtonPrint
            // 
            this.ButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("ButtonPrint.Image")));
            this.ButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonPrint.Name = "ButtonPrint";
            this.ButtonPrint.Size = new System.Drawing.Size(23, 22);
            this.ButtonPrint.Text = "Print Current Page";
            this.ButtonPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(30, 22);
            this.toolStripLabel1.Text = "URL:";
            // 
            // ComboURL
            // 
            this.ComboURL.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ComboURL.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.HistoryList;
            this.ComboURL.AutoSize = false;
            this.ComboURL.DropDownWidth = 250;
            this.ComboURL.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.ComboURL.Name = "ComboURL";
            this.ComboURL.Size = new System.Drawing.Size(300, 21);
            this.ComboURL.SelectedIndexChanged += new System.EventHandler(this.ComboURL_SelectedIndexChanged);
            this.ComboURL.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboURL_KeyDown);
            // 
            // ButtonGo
            // 
            this.ButtonGo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonGo.Image = ((System.Drawing.Image)(resources.GetObject("ButtonGo.Image")));
            this.ButtonGo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonGo.Name = "ButtonGo";
            this.ButtonGo.Size = new System.Drawing.Size(23, 22);
            this.ButtonGo.Text = "Navigate to URL";
            this.ButtonGo.Click += new System.EventHandler(this.ButtonGo_Click);
            // 
            // SplitterCtl
            // 
            this.SplitterCtl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitterCtl.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitterCtl.Location = new System.Drawing.Point(0, 25);
            this.SplitterCtl.Name = "SplitterCtl";
            // 
            // SplitterCtl.Panel1
            // 
            this.SplitterCtl.Panel1.Controls.Add(this.ProjectTreeViewCtl);
            // 
            // SplitterCtl.Panel2
            // 
            this.SplitterCtl.Panel2.Controls.Add(this.PanelBrowser);
            this.SplitterCtl.Size = new System.Drawing.Size(665, 410);
            this.SplitterCtl.SplitterDistance = 207;
            this.SplitterCtl.TabIndex = 2;
            // 
            // ProjectTreeViewCtl
            // 
            this.ProjectTreeViewCtl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProjectTreeViewCtl.Location = new System.Drawing.Point(0, 0);
            this.ProjectTreeViewCtl.Name = "ProjectTreeViewCtl";
            this.ProjectTreeViewCtl.Size = new System.Drawing.Size(207, 410);
            this.ProjectTreeViewCtl.TabIndex = 1;
            this.ProjectTreeViewCtl.OnClosed += new ProjectTreeView.ClosedDelegate(this.Sidebar_OnClosed);
            // 
            // PanelBrowser
            // 
            this.PanelBrowser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PanelBrowser.Controls.Add(this.WebBrowserCtl);
            this.PanelBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelBrowser.Location = new System.Drawing.Point(0, 0);
            this.PanelBrowser.Name = "PanelBrowser";
            this.PanelBrowser.Size = new System.Drawing.Size(454, 410);
            this.PanelBrowser.TabIndex = 1;
            // 
            // PictureLogo
            // 
            this.PictureLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PictureLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PictureLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PictureLogo.Image = CommandBar.caltebex_logo;
            this.PictureLogo.Location = new System.Drawing.Point(585, -1);
            this.PictureLogo.Name = "PictureLogo";
            this.PictureLogo.Size = new System.Drawing.Size(80, 26);
            this.PictureLogo.TabIndex = 3;
            this.PictureLogo.TabStop = false;
            this.ToolTipCtl.SetToolTip(this.PictureLogo, "Visit caltebex.com");
            this.PictureLogo.Click += new System.EventHandler(this.PictureLogo_Click);
            // 
            // CPBrowserCtl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PictureLogo);
            this.Controls.Add(this.SplitterCtl);
            this.Controls.Add(this.ToolStripCtl);
            this.Name = "CPBrowserCtl";
            this.Size = new System.Drawing.Size(665, 435);
            this.Resize += new System.EventHandler(this.CPBrowserCtl_Resize);
            this.ToolStripCtl.ResumeLayout(false);
            this.ToolStripCtl.PerformLayout();
            this.SplitterCtl.Panel1.ResumeLayout(false);
            this.SplitterCtl.Panel2.ResumeLayout(false);
            this.SplitterCtl.ResumeLayout(false);
            this.PanelBrowser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PictureLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public System.Windows.Forms.WebBrowser WebBrowserCtl;
        private System.Windows.Forms.ToolStrip ToolStripCtl;
        private System.Windows.Forms.SplitContainer SplitterCtl;
        private System.Windows.Forms.Panel PanelBrowser;
        private System.Windows.Forms.ToolStripButton ButtonPrev;
        private System.Windows.Forms.ToolStripButton ButtonNext;
        private System.Windows.Forms.ToolStripButton ButtonHome;
        private System.Windows.Forms.ToolStripButton ButtonPrint;
        private System.Windows.Forms.ToolStripSeparator Separator1;
        private ProjectTreeView ProjectTreeViewCtl;
        private System.Windows.Forms.ToolStripSeparator Separator2;
        private System.Windows.Forms.ToolStripButton ButtonProjectsView;
        private System.Windows.Forms.PictureBox PictureLogo;
        private System.Windows.Forms.ToolTip ToolTipCtl;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox ComboURL;
        private System.Windows.Forms.ToolStripButton ButtonGo;
    }
}
