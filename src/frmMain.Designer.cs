using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Web.Services;
using BRANELOR.Domain;

namespace BRANELOR
{
	public partial class frmMain : System.Windows.Forms.Form
	{

		private Microsoft.WindowsCE.Forms.Notification notification1;
		private System.Windows.Forms.ImageList listSmallImageList;
		private System.Windows.Forms.ImageList listLargeImageList;
		private System.Windows.Forms.ImageList treeImageList;
		private System.Windows.Forms.ContextMenu listContextMenu;
		private System.Windows.Forms.MenuItem listContextLargeIcons;
		private System.Windows.Forms.MenuItem listContextSmallIcons;
		private System.Windows.Forms.MenuItem listContextList;
		private System.Windows.Forms.MenuItem listContextDetails;
		private System.Windows.Forms.Label lblProjects;
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView ProjectItemListView;
		private System.Windows.Forms.Label lblResource;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuAbout;		
		private System.Windows.Forms.MainMenu mainMenu2;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private MenuItem menuUpdateContent;
		
		private Guid selectedProjectId;

		#region Declarations

		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#endregion Declarations

		#region Dispose

		/// <summary> 
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion Dispose

		#region Windows Forms Designer generated code

		/// <summary> 
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuUpdateContent = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.mainMenu2 = new System.Windows.Forms.MainMenu();
			this.notification1 = new Microsoft.WindowsCE.Forms.Notification();
			this.listContextMenu = new System.Windows.Forms.ContextMenu();
			this.listContextLargeIcons = new System.Windows.Forms.MenuItem();
			this.listContextSmallIcons = new System.Windows.Forms.MenuItem();
			this.listContextList = new System.Windows.Forms.MenuItem();
			this.listContextDetails = new System.Windows.Forms.MenuItem();
			this.listLargeImageList = new System.Windows.Forms.ImageList();
			this.listSmallImageList = new System.Windows.Forms.ImageList();
			this.treeImageList = new System.Windows.Forms.ImageList();
			this.lblProjects = new System.Windows.Forms.Label();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ProjectItemListView = new System.Windows.Forms.ListView();
			this.lblResource = new System.Windows.Forms.Label();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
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
			// notification1
			// 
			this.notification1.Icon = ((System.Drawing.Icon)(resources.GetObject("notification1.Icon")));
			this.notification1.Text = "notification1";
			this.notification1.ResponseSubmitted += new Microsoft.WindowsCE.Forms.ResponseSubmittedEventHandler(this.notification1_ResponseSubmitted);
			// 
			// listContextMenu
			// 
			this.listContextMenu.MenuItems.Add(this.listContextLargeIcons);
			this.listContextMenu.MenuItems.Add(this.listContextSmallIcons);
			this.listContextMenu.MenuItems.Add(this.listContextList);
			this.listContextMenu.MenuItems.Add(this.listContextDetails);
			// 
			// listContextLargeIcons
			// 
			this.listContextLargeIcons.Text = "Large Icons";
			this.listContextLargeIcons.Click += new System.EventHandler(this.listContextLargeIcons_Click);
			// 
			// listContextSmallIcons
			// 
			this.listContextSmallIcons.Text = "Small Icons";
			this.listContextSmallIcons.Click += new System.EventHandler(this.listContextSmallIcons_Click);
			// 
			// listContextList
			// 
			this.listContextList.Text = "List";
			this.listContextList.Click += new System.EventHandler(this.listContextList_Click);
			// 
			// listContextDetails
			// 
			this.listContextDetails.Text = "Details";
			this.listContextDetails.Click += new System.EventHandler(this.listContextDetails_Click);
			// 
			// listLargeImageList
			// 
			this.listLargeImageList.ImageSize = new System.Drawing.Size(32, 32);
			this.listLargeImageList.Images.Clear();
			this.listLargeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.listLargeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			this.listLargeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
			this.listLargeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource3"))));
			// 
			// listSmallImageList
			// 
			this.listSmallImageList.Images.Clear();
			this.listSmallImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource4"))));
			this.listSmallImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource5"))));
			this.listSmallImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource6"))));
			this.listSmallImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource7"))));
			// 
			// treeImageList
			// 
			this.treeImageList.Images.Clear();
			this.treeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource8"))));
			this.treeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource9"))));
			this.treeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource10"))));
			this.treeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource11"))));
			this.treeImageList.Images.Add(((System.Drawing.Image)(resources.GetObject("resource12"))));
			// 
			// lblProjects
			// 
			this.lblProjects.BackColor = System.Drawing.SystemColors.Control;
			this.lblProjects.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblProjects.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblProjects.Location = new System.Drawing.Point(0, 0);
			this.lblProjects.Name = "lblProjects";
			this.lblProjects.Size = new System.Drawing.Size(240, 14);
			this.lblProjects.Text = "Projects";
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Top;
			this.treeView1.Location = new System.Drawing.Point(0, 14);
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size(240, 122);
			this.treeView1.TabIndex = 8;
			this.treeView1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCollapse);
			this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
			this.treeView1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterExpand);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.GrayText;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 136);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(240, 3);
			this.splitter1.Visible = false;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Info;
			this.panel1.Controls.Add(this.ProjectItemListView);
			this.panel1.Controls.Add(this.lblResource);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 139);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 129);
			// 
			// ProjectItemListView
			// 
			this.ProjectItemListView.Activation = System.Windows.Forms.ItemActivation.OneClick;
			this.ProjectItemListView.ContextMenu = this.listContextMenu;
			this.ProjectItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ProjectItemListView.FullRowSelect = true;
			this.ProjectItemListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.ProjectItemListView.LargeImageList = this.listLargeImageList;
			this.ProjectItemListView.Location = new System.Drawing.Point(0, 14);
			this.ProjectItemListView.Name = "ProjectItemListView";
			this.ProjectItemListView.Size = new System.Drawing.Size(240, 115);
			this.ProjectItemListView.SmallImageList = this.listSmallImageList;
			this.ProjectItemListView.TabIndex = 19;
			this.ProjectItemListView.View = System.Windows.Forms.View.SmallIcon;
			this.ProjectItemListView.Visible = false;
			this.ProjectItemListView.ItemActivate += new System.EventHandler(this.ProjectItemListView_ItemActivate);
			// 
			// lblResource
			// 
			this.lblResource.BackColor = System.Drawing.SystemColors.Control;
			this.lblResource.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblResource.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.lblResource.Location = new System.Drawing.Point(0, 0);
			this.lblResource.Name = "lblResource";
			this.lblResource.Size = new System.Drawing.Size(240, 14);
			this.lblResource.Text = "Project Items";
			this.lblResource.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource13"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource14"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource15"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource16"))));
			this.imageList1.Images.Add(((System.Drawing.Icon)(resources.GetObject("resource17"))));
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.Add(this.toolBarButton1);
			this.toolBar1.Buttons.Add(this.toolBarButton2);
			this.toolBar1.Buttons.Add(this.toolBarButton3);
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 0;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 2;
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 4;
			// 
			// frmMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.treeView1);
			this.Controls.Add(this.lblProjects);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "Main";
			this.Text = "BRANELOR";
			this.Activated += new System.EventHandler(this.Main_Activated);
			this.Load += new System.EventHandler(this.Main_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion Windows Forms Designer generated code

	}
}
