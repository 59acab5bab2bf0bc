/*
 * Shows a small picture that swaps between two images from an embedded image list as the mouse
 * enters and leaves, and reports clicks on that picture as the control's own Click event. The
 * picture is docked to fill the control, so it receives all mouse input. Image 0 is the resting
 * look and image 1 the hover look.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CPBrowser
{
    /// <summary>
    /// Close button user control
    /// </summary>
    public class CloseButton : UserControl
    {
        private IContainer components;
        private PictureBox PictureCtl;
        private ImageList ImageListCtl;

        /// <summary>
        /// Constructor
        /// </summary>
        public CloseButton()
        {
            InitializeComponent();

            // Sets the resting image. The image list only holds images once InitializeComponent
            // has loaded its stream, so this must come after that call.
            PictureCtl.Image = ImageListCtl.Images[0];
        }

        /// <summary>
        /// On mouse enter show the red close button
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty</param>
        private void PictureCtl_MouseEnter(object sender, EventArgs e)
        {
            PictureCtl.Image = ImageListCtl.Images[1];
        }

        /// <summary>
        /// On mouse leave show the grey close button
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty</param>
        private void PictureCtl_MouseLeave(object sender, EventArgs e)
        {
            PictureCtl.Image = ImageListCtl.Images[0];
        }

        /// <summary>
        /// On click raise the clicked event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Empty</param>
        private void PictureCtl_Click(object sender, EventArgs e)
        {
            // The picture covers the whole control, so without this forwarding, subscribers to the
            // control's Click would never hear of a click.
            OnClick(new EventArgs());
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        /// <param name="disposing">disposing</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // The container owns the image list, so disposing it frees those images as well.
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CloseButton));
            this.PictureCtl = new PictureBox();
            this.ImageListCtl = new ImageList(this.components);
            ((ISupportInitialize)(this.PictureCtl)).BeginInit();
            this.SuspendLayout();
            // 
            // PictureCtl
            // 
            this.PictureCtl.Dock = DockStyle.Fill;
            this.PictureCtl.Location = new Point(0, 0);
            this.PictureCtl.Name = "PictureCtl";
            this.PictureCtl.Size = new Size(14, 14);
            this.PictureCtl.SizeMode = PictureBoxSizeMode.CenterImage;
            this.PictureCtl.TabIndex = 0;
            this.PictureCtl.TabStop = false;
            this.PictureCtl.MouseLeave += new EventHandler(this.PictureCtl_MouseLeave);
            this.PictureCtl.Click += new EventHandler(this.PictureCtl_Click);
            this.PictureCtl.MouseEnter += new EventHandler(this.PictureCtl_MouseEnter);
            // 
            // ImageListCtl
            // 
            this.ImageListCtl.ImageStream = (ImageListStreamer)resources.GetObject("ImageListCtl.ImageStream");
            this.ImageListCtl.TransparentColor = Color.Transparent;
            this.ImageListCtl.Images.SetKeyName(0, "close1.png");
            this.ImageListCtl.Images.SetKeyName(1, "close2.png");
            // 
            // CloseButton
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.PictureCtl);
            this.Name = "CloseButton";
            this.Size = new Size(14, 14);
            ((ISupportInitialize)(this.PictureCtl)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
