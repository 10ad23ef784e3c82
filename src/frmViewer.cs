/*
 * Base form for the viewers, holding the menu, a six-button toolbar and a contents popup with a
 * tree of the current project's pages. A subclass calls OpenPage to fill the tree and then shows
 * the file. Toolbar clicks and tree selections are passed to Program.FormController, which does
 * the navigation. UpdateButtons then swaps in enabled or disabled images from the controller's
 * CanGo flags. The AfterSelect handler is detached while the tree is refilled, while a toolbar
 * action runs and while the form is inactive, so selections raised during those times do not open
 * pages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BRANELORControls;
using log4net;

namespace BRANELOR
{
	/// <summary>
	/// Screen shared by the HTML and picture viewers: the menu, the navigation toolbar and the
	/// contents popup. frmReader and frmImage add the control that shows the page.
	/// </summary>
	public class frmViewer : System.Windows.Forms.Form
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(frmViewer));

		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuUpdateContent;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panelPopup;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TreeView treeViewNav;
		private ImageButton imageButtonNavClose;
		/// <summary>
		/// Tracks whether treeViewNav_AfterSelect is attached. Every attach checks it first,
		/// because adding the delegate twice would run the handler twice for each selection.
		/// </summary>
		private bool afterSelectRegistered;
		/// <summary>
		/// Full path of the page last passed to OpenPage; AfterSelect compares against it.
		/// </summary>
		private string pageFile;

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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmViewer));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuUpdateContent = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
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
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			// 
			// menuItem1
			// 
			this.menuItem1.MenuItems.Add(this.menuUpdateContent);
			this.menuItem1.MenuItems.Add(this.menuOptions);
			this.menuItem1.MenuItems.Add(this.menuAbout);
			this.menuItem1.Text = "Menu";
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
			// toolBar1
			// 
			this.toolBar1.Buttons.Add(this.toolBarButton1);
			this.toolBar1.Buttons.Add(this.toolBarButton2);
			this.toolBar1.Buttons.Add(this.toolBarButton3);
			this.toolBar1.Buttons.Add(this.toolBarButton4);
			this.toolBar1.Buttons.Add(this.toolBarButton5);
			this.toolBar1.Buttons.Add(this.toolBarButton6);
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			this.toolBarButton1.ImageIndex = 1;
			this.toolBarButton2.ImageIndex = 3;
			this.toolBarButton3.ImageIndex = 4;
			this.toolBarButton4.ImageIndex = 14;
			this.toolBarButton5.ImageIndex = 12;
			this.toolBarButton6.ImageIndex = 10;
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			for (int i = 0; i < 15; i++)
			{
				this.imageList1.Images.Add((System.Drawing.Icon)resources.GetObject(i == 0 ? "resource" : "resource" + i));
			}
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
			// frmViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelPopup);
			this.Controls.Add(this.toolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "frmViewer";
			this.Text = "BRANELOR";
			this.Deactivate += new System.EventHandler(this.Viewer_Deactivate);
			this.Closed += new System.EventHandler(this.Viewer_Closed);
			this.Activated += new System.EventHandler(this.Viewer_Activated);
			this.panelPopup.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		private System.ComponentModel.IContainer components = null;

		public frmViewer()
		{
			InitializeComponent();
			afterSelectRegistered = false;
			Cursor.Current = Cursors.Default;
			imageButtonNavClose = new ImageButton();
			imageButtonNavClose.Image = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("BRANELOR.cancel.png"));
			// Places the close button at the popup's top right: a width of 116 gives x = 99, so
			// the 16-pixel button ends at 115, inside the 18-pixel header.
			imageButtonNavClose.Location = new Point(panelPopup.Width - 17, 1);
			imageButtonNavClose.Size = new Size(16, 16);
			imageButtonNavClose.Click += new EventHandler(imageButtonNavClose_Click);
			panelPopup.Controls.Add(imageButtonNavClose);
			// The button was added after panel1, which puts it below panel1 in the z-order; panel1
			// docks across the top and would otherwise cover it.
			imageButtonNavClose.BringToFront();
			// The popup stays hidden until the contents button (image 10) toggles it.
			panelPopup.Visible = false;
		}

		/// <summary>
		/// Fills the contents popup for the page being opened; the subclass then shows the page.
		/// </summary>
		protected void OpenPage(string filename)
		{
			log.DebugFormat("Open {0}", filename);
			if (afterSelectRegistered)
			{
				treeViewNav.AfterSelect -= new TreeViewEventHandler(treeViewNav_AfterSelect);
				afterSelectRegistered = false;
			}
			pageFile = filename;
			// The tree is built from the controller's current project and file name, not from the
			// filename argument.
			Program.Manifest.PopulateProjectItemsTreeView(treeViewNav, Program.FormController.CurrentProject.ID, Program.FormController.CurrentFilename);
			if (!afterSelectRegistered)
			{
				treeViewNav.AfterSelect += new TreeViewEventHandler(treeViewNav_AfterSelect);
				afterSelectRegistered = true;
			}
			// Refreshes the buttons so their images match the controller's state for the newly
			// opened page.
			UpdateButtons();
		}

		private void Viewer_Closed(object sender, System.EventArgs e)
		{
			Program.FormController.CloseApp();
		}

		private void imageButtonNavClose_Click(object sender, EventArgs e)
		{
			panelPopup.Visible = false;
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (afterSelectRegistered)
			{
				treeViewNav.AfterSelect -= new TreeViewEventHandler(treeViewNav_AfterSelect);
				afterSelectRegistered = false;
			}
			// The image index, not the button position, picks the action; disabled images
			// (0, 2, 11, 13) do nothing.
			switch (e.Button.ImageIndex)
			{
				case 1:
					Program.FormController.GoBack();
					break;
				case 3:
					Program.FormController.GoForward();
					break;
				case 4:
					Program.FormController.GoHome();
					break;
				case 10:
					panelPopup.Visible = !panelPopup.Visible;
					// When the popup opens, the tree gets the focus.
					if (panelPopup.Visible) treeViewNav.Focus();
					break;
				case 12:
					Program.FormController.GoNext();
					break;
				case 14:
					Program.FormController.GoPrevious();
					break;
			}
			if (!afterSelectRegistered)
			{
				treeViewNav.AfterSelect += new TreeViewEventHandler(treeViewNav_AfterSelect);
				afterSelectRegistered = true;
			}
			// The action may have moved to another page, so the enabled states are read again.
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			// Example: on the first page CanGoBack is false, so button 0 shows image 0 and a click
			// on it matches no case.
			toolBar1.Buttons[0].ImageIndex = Program.FormController.CanGoBack ? 1 : 0;
			toolBar1.Buttons[1].ImageIndex = Program.FormController.CanGoForward ? 3 : 2;
			toolBar1.Buttons[3].ImageIndex = Program.FormController.CanGoPrevious ? 14 : 13;
			toolBar1.Buttons[4].ImageIndex = Program.FormController.CanGoNext ? 12 : 11;
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frm = new frmAbout();
			frm.ShowDialog();
			// The About dialog is modal, so it is disposed only after the user closes it.
			frm.Dispose();
		}

		private void menuOptions_Click(object sender, System.EventArgs e)
		{
			Program.FormController.OpenOptions();
		}

		private void menuUpdateContent_Click(object sender, System.EventArgs e)
		{
			Program.FormController.OpenSync();
		}

		private void treeViewNav_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// A node whose Tag is null or empty opens nothing.
			string filename = (string)e.Node.Tag;
			if (!String.IsNullOrEmpty(filename))
			{
				// Selecting the page already shown does not reopen it.
				if (Program.FormController.CurrentProjectDirectory + filename != pageFile)
				{
					Program.FormController.Open(filename);
					// The popup is hidden only when another page is actually opened.
					panelPopup.Visible = false;
					UpdateButtons();
				}
			}
		}

		private void Viewer_Activated(object sender, System.EventArgs e)
		{
			if (!afterSelectRegistered)
			{
				// Reattaches the handler that Viewer_Deactivate removed, then refreshes the
				// buttons from the controller's current state.
				treeViewNav.AfterSelect += new TreeViewEventHandler(treeViewNav_AfterSelect);
				afterSelectRegistered = true;
			}
			UpdateButtons();
		}

		private void Viewer_Deactivate(object sender, System.EventArgs e)
		{
			if (afterSelectRegistered)
			{
				// While another form is active, selections in this tree cannot reach
				// FormController.Open.
				treeViewNav.AfterSelect -= new TreeViewEventHandler(treeViewNav_AfterSelect);
				afterSelectRegistered = false;
			}
		}
	}
}
