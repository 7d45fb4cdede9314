/*
 * Shows a top-most dialog with a marquee progress bar and a message label. It has no control box
 * or taskbar entry. Its texts and layout come from the form's resources, and its title is set to
 * the assembly title when it loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FenveLia.FA1010.Updater
{
    public class WaitDialog : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ProgressBar barAnime;
        private System.Windows.Forms.Label lblMsg;

        public WaitDialog()
        {
            InitializeComponent();
        }

        private void WaitDialog_Load(object sender, EventArgs e)
        {
            this.Text = Utility.AssemblyTitle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitDialog));
            this.barAnime = new System.Windows.Forms.ProgressBar();
            this.lblMsg = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // barAnime
            // 
            resources.ApplyResources(this.barAnime, "barAnime");
            this.barAnime.Name = "barAnime";
            this.barAnime.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // lblMsg
            // 
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // WaitDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.barAnime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "WaitDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.WaitDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
