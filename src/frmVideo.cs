using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BRANELOR.Domain;
using BRANELORControls;
using log4net;


namespace BRANELOR
{
	/// <summary>
	/// Form for viewing video presentations, with a navigation toolbar and a contents popup.
	/// </summary>
	public class frmVideo : System.Windows.Forms.Form
	{
        private static readonly ILog log = LogManager.GetLogger(typeof(frmVideo));

		private System.Windows.Forms.MainMenu mainMenu1;
        private AxWMPLib.AxWindowsMediaPlayer Player;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.ToolBar toolBar1;
        private System.Windows.Forms.ToolBarButton toolBarFullscreen;
        private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private MenuItem menuUpdateContent;
		private Panel panelPopup;
		private Panel panel1;
		private Label label1;
        private TreeView treeViewNav;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
        private string videoFile;
        private ImageButton imageButtonNavClose;
        private bool afterSelectRegistered;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmVideo));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuUpdateContent = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
            this.Player = new AxWMPLib.AxWindowsMediaPlayer();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarFullscreen = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.panelPopup = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.treeViewNav = new System.Windows.Forms.TreeView();
			this.panelPopup.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuUpdateContent);
			this.menuItem2.MenuItems.Add(this.menuOptions);
			this.menuItem2.MenuItems.Add(this.menuAbout);
			this.menuItem2.Text = "Menu";
			// 
			// menuUpdateContent
			// 
			this.menuUpdateContent.Text = "Update Content...";
			this.menuUpdateContent.Click += new System.EventHandler(this.menuUpdateContent_Click);
			// 
			// menuOptions
			// 
			this.menuOptions.Text = "Options...";
			this.menuOptions.Click += new System.EventHandler(this.menuOptions_Click);
			// 
			// menuAbout
			// 
			this.menuAbout.Text = "About...";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// Player
			// 
			this.Player.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Player.Location = new System.Drawing.Point(0, 0);
			this.Player.Name = "Player";
			this.Player.Size = new System.Drawing.Size(240, 268);
			this.Player.TabIndex = 1;
			this.Player.Text = "WMP 10";
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.Add(this.toolBarButton1);
			this.toolBar1.Buttons.Add(this.toolBarButton2);
			this.toolBar1.Buttons.Add(this.toolBarButton3);
			this.toolBar1.Buttons.Add(this.toolBarButton4);
			this.toolBar1.Buttons.Add(this.toolBarButton5);
			this.toolBar1.Buttons.Add(this.toolBarFullscreen);
			this.toolBar1.Buttons.Add(this.toolBarButton6);
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);

			this.toolBarButton1.ImageIndex = 1;
			this.toolBarButton2.ImageIndex = 2;
			this.toolBarButton3.ImageIndex = 4;
			this.toolBarButton4.ImageIndex = 14;
			this.toolBarButton5.ImageIndex = 12;
			this.toolBarFullscreen.ImageIndex = 7;
			this.toolBarButton6.ImageIndex = 10;
			
            // 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource1"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource2"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource3"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource4"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource5"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource6"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource7"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource8"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource9"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource10"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource11"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource12"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource13"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource14"))));
			// 
			// panelPopup
			// 
			this.panelPopup.BackColor = System.Drawing.SystemColors.Control;
			this.panelPopup.Controls.Add(this.panel1);
			this.panelPopup.Controls.Add(this.treeViewNav);
			this.panelPopup.Location = new System.Drawing.Point(124, 97);
			this.panelPopup.Name = "panelPopup";
			this.panelPopup.Size = new System.Drawing.Size(116, 171);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.ControlText;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(116, 18);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(1, 1);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(114, 16);
			this.label1.Text = "Contents";
			// 
			// treeViewNav
			// 
			this.treeViewNav.Location = new System.Drawing.Point(0, 17);
			this.treeViewNav.Name = "treeViewNav";
			this.treeViewNav.Size = new System.Drawing.Size(116, 154);
			this.treeViewNav.TabIndex = 0;
			// 
			// frmVideo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelPopup);
			this.Controls.Add(this.toolBar1);
            this.Controls.Add(this.Player);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "frmVideo";
			this.Text = "BRANELOR";
			this.Deactivate += new EventHandler(frmVideo_Deactivate);
			this.Closed += new System.EventHandler(this.Video_Closed);
			this.Activated += new EventHandler(frmVideo_Activated);
			this.panelPopup.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion 

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Creates the video form.
		/// </summary>
		public frmVideo()
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();
            afterSelectRegistered = false;
			System.Windows.Forms.Cursor.Current = Cursors.Default;
			this.imageButtonNavClose = new ImageButton();
			this.imageButtonNavClose.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("BRANELOR.cancel.png"));
			this.imageButtonNavClose.Location = new Point(this.panelPopup.Width - 17, 1);
			this.imageButtonNavClose.Size = new Size(16,16);
			this.imageButtonNavClose.Click += new EventHandler(this.imageButtonNavClose_Click);
			this.panelPopup.Controls.Add(this.imageButtonNavClose);
			this.imageButtonNavClose.BringToFront();

			this.panelPopup.Visible = false;
		}

        public void Open(string filename)
        {
			if(afterSelectRegistered)
			{
				this.treeViewNav.AfterSelect -= new TreeViewEventHandler(this.treeViewNav_AfterSelect);
				afterSelectRegistered = false;
			}
			
            this.videoFile = filename;
            Program.Manifest.PopulateProjectItemsTreeView(this.treeViewNav, Program.FormController.CurrentProject.ID , Program.FormController.CurrentFilename);
            if (filename != string.Empty)
			{
                Player.URL = filename;
            }
			
			if(!afterSelectRegistered)
			{
				this.treeViewNav.AfterSelect += new TreeViewEventHandler(this.treeViewNav_AfterSelect);
				afterSelectRegistered = true;
			}
			
			UpdateButtons();
        }

		private void Video_Closed(object sender, System.EventArgs e)
		{	
            log.Debug("Video closed");
            Player.Dispose();
			Program.FormController.CloseApp();
		}

		private void imageButtonNavClose_Click(object sender, EventArgs e)
		{
			panelPopup.Visible = false;
		}
		
		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if(afterSelectRegistered)
			{
				this.treeViewNav.AfterSelect -= new TreeViewEventHandler(this.treeViewNav_AfterSelect);
				afterSelectRegistered = false;
			}
			
			switch(e.Button.ImageIndex)
			{
				case 0: 
					break;
				case 1: 
					if(Player.playState == WMPLib.WMPPlayState.wmppsPlaying)
					{
						Player.Ctlcontrols.pause();
					}
					Program.FormController.GoBack();
					panelPopup.Visible = false;
					break;
				case 2: 
					break;
				case 3: 
					if(Player.playState == WMPLib.WMPPlayState.wmppsPlaying)
					{
						Player.Ctlcontrols.pause();
					}
					Program.FormController.GoForward();
					panelPopup.Visible = false;
					break;
				case 4: 
					if(Player.playState == WMPLib.WMPPlayState.wmppsPlaying)
					{
						Player.Ctlcontrols.pause();
					}
					Program.FormController.GoHome();
					panelPopup.Visible = false;
					break;
				case 5: 
					break;
				case 6: 
					break;
				case 7:
                    Player.fullScreen = true;
					break;
				case 8:
					break;
				case 9:
					break;
				case 10:
				    this.panelPopup.Visible = !this.panelPopup.Visible;
                    if (panelPopup.Visible) treeViewNav.Focus();
					break;
				case 11: 
					break;
				case 12: 
					if(Player.playState == WMPLib.WMPPlayState.wmppsPlaying)
					{
						Player.Ctlcontrols.pause();
					}
					Program.FormController.GoNext();
					break;
				case 13: 
					break;
				case 14: 
					if(Player.playState == WMPLib.WMPPlayState.wmppsPlaying)
					{
						Player.Ctlcontrols.pause();
					}
					Program.FormController.GoPrevious();
					break;
				default:
					break;
			}
			
			if(!afterSelectRegistered)
			{
				this.treeViewNav.AfterSelect += new TreeViewEventHandler(this.treeViewNav_AfterSelect);
				afterSelectRegistered = true;
			}
			UpdateButtons();
		}
		
		/// <summary>
		/// Updates the toolbar buttons based on the project navigation state
		/// </summary>
		private void UpdateButtons()
		{
			if (Program.FormController.CanGoBack)
			{
				this.toolBar1.Buttons[0].ImageIndex = 1;
			}
			else
			{
				this.toolBar1.Buttons[0].ImageIndex = 0;
			}
			
			if (Program.FormController.CanGoForward)
			{
				this.toolBar1.Buttons[1].ImageIndex = 3;
			}
			else
			{
				this.toolBar1.Buttons[1].ImageIndex = 2;
			}
			
			if (Program.FormController.CanGoPrevious)
			{
				this.toolBar1.Buttons[3].ImageIndex = 14;
			}
			else
			{
				this.toolBar1.Buttons[3].ImageIndex = 13;
			}
			
			if (Program.FormController.CanGoNext)
			{
				this.toolBar1.Buttons[4].ImageIndex = 12;
			}
			else
			{
				this.toolBar1.Buttons[4].ImageIndex = 11;
			}
		}
		
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frmAbout = new frmAbout();
			frmAbout.ShowDialog();
			frmAbout.Dispose();
		}
		
		private void menuOptions_Click(object sender, System.EventArgs e)
		{
			Program.FormController.OpenOptions();
		}
		
		private void menuUpdateContent_Click(object sender, System.EventArgs e)
		{
			Program.FormController.OpenSync();
		}
		
		/// <summary>
		/// Handles navigation screen selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void treeViewNav_AfterSelect(object sender, TreeViewEventArgs e)
		{
#if DEBUG
			log.DebugFormat("Selected {0}", e.Node.Tag);
#endif
			string filename = (string)e.Node.Tag;
			if (!string.IsNullOrEmpty(filename))
			{
				if(Program.FormController.CurrentProjectDirectory + filename != this.videoFile)
				{
					// go to corresponding project item
					Program.FormController.Open(filename);
					panelPopup.Visible = false;
					UpdateButtons();
				}
			}
		}

		/// <summary>
		/// Stops handling navigation selection while the form is inactive
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmVideo_Deactivate(object sender, EventArgs e)
		{
			if(afterSelectRegistered)
			{
				this.treeViewNav.AfterSelect -= new TreeViewEventHandler(this.treeViewNav_AfterSelect);
				afterSelectRegistered = false;
			}
		}

		/// <summary>
		/// Resumes handling navigation selection and refreshes the toolbar
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmVideo_Activated(object sender, EventArgs e)
		{
			log.Debug("Video activated");
			if(!afterSelectRegistered)
			{
				this.treeViewNav.AfterSelect += new TreeViewEventHandler(this.treeViewNav_AfterSelect);
				afterSelectRegistered = true;
			}
			UpdateButtons();
		}


	}
}
