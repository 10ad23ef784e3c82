/*
 * About window showing a picture, a link label, a notice and the running assembly's version.
 * InitializeComponent builds and places the controls, loading the picture and icon from resources.
 * The Load handler then fills in the version text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BRANELOR
{
    public class frmAbout : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelVersion;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public frmAbout()
        {
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Disposes the designer-managed components only on an explicit Dispose call, not on
            // the finalizer path.
            if( disposing )
            {
                if( components != null )
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
        	this.mainMenu1 = new System.Windows.Forms.MainMenu();
        	this.pictureBox1 = new System.Windows.Forms.PictureBox();
        	this.linkLabel = new System.Windows.Forms.LinkLabel();
        	this.label2 = new System.Windows.Forms.Label();
        	this.label4 = new System.Windows.Forms.Label();
        	this.labelVersion = new System.Windows.Forms.Label();
        	this.SuspendLayout();
        	// 
        	// pictureBox1
        	// 
        	this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
        	this.pictureBox1.Location = new System.Drawing.Point(3, 23);
        	this.pictureBox1.Name = "pictureBox1";
        	this.pictureBox1.Size = new System.Drawing.Size(234, 84);
        	// 
        	// linkLabel
        	// 
        	this.linkLabel.Location = new System.Drawing.Point(63, 232);
        	this.linkLabel.Name = "linkLabel";
        	this.linkLabel.Size = new System.Drawing.Size(112, 20);
        	this.linkLabel.TabIndex = 1;
        	this.linkLabel.Text = "www.vendor.example";
        	// 
        	// label2
        	// 
        	this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
        	this.label2.Location = new System.Drawing.Point(15, 252);
        	this.label2.Name = "label2";
        	this.label2.Size = new System.Drawing.Size(211, 16);
        	this.label2.Text = "Copyright Example Vendor Ltd 2006";
        	// 
        	// label4
        	// 
        	this.label4.BackColor = System.Drawing.SystemColors.ScrollBar;
        	this.label4.Dock = System.Windows.Forms.DockStyle.Top;
        	this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
        	this.label4.Location = new System.Drawing.Point(0, 0);
        	this.label4.Name = "label4";
        	this.label4.Size = new System.Drawing.Size(240, 20);
        	this.label4.Text = "About";
        	// 
        	// labelVersion
        	// 
        	this.labelVersion.Location = new System.Drawing.Point(65, 197);
        	this.labelVersion.Name = "labelVersion";
        	this.labelVersion.Size = new System.Drawing.Size(100, 18);
        	this.labelVersion.Text = "Version:";
        	// 
        	// frmAbout
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        	this.AutoScroll = true;
        	this.ClientSize = new System.Drawing.Size(240, 268);
        	this.Controls.Add(this.labelVersion);
        	this.Controls.Add(this.label4);
        	this.Controls.Add(this.label2);
        	this.Controls.Add(this.linkLabel);
        	this.Controls.Add(this.pictureBox1);
        	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        	this.Menu = this.mainMenu1;
        	this.MinimizeBox = false;
        	this.Name = "About";
        	this.Text = "BRANELOR";
        	this.Load += new System.EventHandler(this.About_Load);
        	this.ResumeLayout(false);

        }
        #endregion

        private void About_Load(object sender, System.EventArgs e)
        {  
            labelVersion.Text = "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
    	}
	}
}
