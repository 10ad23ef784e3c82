/*
 * The main window shows the project tree from Program.Manifest and, under it, a list of the
 * selected project's items flattened from their nested item trees. Activating an item hands its
 * file name to Program.FormController. LoadProjects(bool) can be called from any thread, because
 * it re-posts itself onto the UI thread with BeginInvoke. Selecting a project refills the list and
 * can arm a shared timer that opens the project through FormController a moment later. Every
 * activation reloads the manifest, reselects the root and sets back/forward toolbar images, and
 * the toolbar handler switches on those same image indices.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Text;
using Microsoft.WindowsCE.Forms;
using System.Web.Services;
using BRANELOR.Domain;

namespace BRANELOR
{
	/// <summary>
	/// Form principale
	/// </summary>
	public partial class frmMain: System.Windows.Forms.Form
	{
        /// <summary>
        /// Bound to LoadProjects(bool) in the constructor, so holders of this delegate can trigger
        /// a tree rebuild.
        /// </summary>
        public MainBoolParameterDelegate boolParameterDelegate;

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmMain));

		public frmMain()
		{
			InitializeComponent();
            // The handheld keeps the toolbar below the client area; here it is docked at the bottom
            // of it, so the tree leaves it room.
            toolBar1.Dock = DockStyle.Bottom;
            toolBar1.SendToBack();
            boolParameterDelegate = new MainBoolParameterDelegate(LoadProjects);
            // With the item list hidden, the tree takes the form's height minus the header label and the toolbar.
            treeView1.Height = this.ClientSize.Height - toolBar1.Height - lblProjects.Height;
            // Forces a manifest load before the tree is built, so Main_Activated always finds a
            // root node at Nodes[0].
            LoadProjects(true);

            ProjectItemListView.Columns.Add("Name", 140, HorizontalAlignment.Left);
            ProjectItemListView.Columns.Add("Date Modified", 80, HorizontalAlignment.Left);
            // Width 0 keeps this column out of sight; AddProjectItemToList adds only the date
            // sub-item and keeps the file name on ListViewProjectItem.Filename instead.
            ProjectItemListView.Columns.Add("Filename", 0, HorizontalAlignment.Left);

            // The timer is static, so this handler is attached again for every frmMain that gets
            // constructed.
            myTimer.Tick += new EventHandler(TimerEventProcessor);
            myTimer.Interval = 200;

		}

        /// <summary>
        /// Rebuilds the whole tree under a single "Projects" root and optionally reloads the
        /// manifest first.
        /// </summary>
        public void LoadProjects(bool reloadManifest)
        {
            // Off the UI thread the call is queued with the same argument and returns at once, so
            // the caller does not wait for the rebuild.
            if (this.InvokeRequired)
            {
                MainBoolParameterDelegate d = new MainBoolParameterDelegate(LoadProjects);
                object[] args = new object[] { reloadManifest };
                this.BeginInvoke(d, args);
            }
            else
            {

                if (reloadManifest) Program.Manifest.Load(true);

                treeView1.Nodes.Clear();
                TreeNode tn = new TreeNode( "Projects" );
                tn.ImageIndex = 0;
                tn.SelectedImageIndex = 0;
                // Every node's Tag is a Guid, because treeView1_AfterSelect unboxes Tag without a
                // check; the root carries Guid.Empty.
                tn.Tag = Guid.Empty;
                int rootIndex = treeView1.Nodes.Add(tn);
                LoadProjects(Program.Manifest.ProjectList, treeView1.Nodes[rootIndex].Nodes );
            }
        }

        /// <summary>
        /// Depth-first recursion that puts each project's children under its own node; a null
        /// Projects list ends that branch.
        /// </summary>
        private void LoadProjects(List<Project> projectList, TreeNodeCollection treeNodes)
        {
            int index = 0;

            foreach (Project project in projectList)
            {
                String Title = (string.IsNullOrEmpty(project.Title) ? "<undefined>" : project.Title);          
                TreeNode tn = new TreeNode(Title);
                tn.ImageIndex = 0;
                tn.SelectedImageIndex = 0;
                tn.Tag = project.ID;
                // Add returns the new node's index, which is used to reach its child collection
                // for the recursive call.
                index = treeNodes.Add(tn);
                if (project.Projects != null)
                    LoadProjects(project.Projects, treeNodes[index].Nodes);
            }
        }

        /// <summary>
        /// Adds items in pre-order, each followed by all its descendants. For example, items A
        /// (children A1, A2) and B list as A, A1, A2, B. An id the manifest doesn't resolve adds
        /// nothing.
        /// </summary>
        private void LoadProjectItems(Guid projectId)
        {
            //Load all the projectItems for this project
            Project project = Program.Manifest.GetProject(projectId);

            if (project == null) return;

            foreach (ProjectItem projectItem in project.ProjectItems)
            {
                AddProjectItemToList(projectItem);
                LoadProjectItems(projectItem);
            }
        }

        /// <summary>
        /// Unlike Project.Projects, ProjectItems is not null-checked, so every item must carry a
        /// collection, even an empty one.
        /// </summary>
        private void LoadProjectItems(ProjectItem projectItem)
        {
            foreach (ProjectItem child in projectItem.ProjectItems)
            {
                AddProjectItemToList(child);
                LoadProjectItems(child);
            }
        }

        private void AddProjectItemToList(ProjectItem projectItem)
        {
            String Title = (string.IsNullOrEmpty(projectItem.Title) ? "<undefined>" : projectItem.Title);          
            ListViewProjectItem item = new ListViewProjectItem(Title);

            // Path.GetExtension gives an empty string when there is no extension, which falls to
            // the default case. The match is case-sensitive, so ".JPG" also gets index 0.
            string Extension = Path.GetExtension(projectItem.Filename);
            if (Extension != null)
            {
                switch(Extension)
                {
                    case ".html":
                    case ".htm":
                        // Indices 0 to 3 address the four images loaded into both list image
                        // lists, so they stay valid in every view.
                        item.ImageIndex = 0;
                        break;
                    case ".jpg":
                    case ".png":
                    case ".gif":
                        item.ImageIndex = 1;
                        break;
                    case ".wmv":
                    case ".asf":
                    case ".wma":
                    case ".mp3":
                        item.ImageIndex = 2;
                        break;
                    case ".swf":
                        item.ImageIndex = 3;
                        break;
                    default:
                        item.ImageIndex = 0;
                        break;
                }
            }
            else
            {
                    item.ImageIndex = 0;
            }

            // Every item gets the same fixed text in the Date Modified column; nothing from
            // projectItem is used for it.
            item.SubItems.Add("01/12/2005");
            // Kept on the list item so activation can open the file without looking up the project
            // item again.
            item.Filename = projectItem.Filename;
            ProjectItemListView.Items.Add(item);
        }


		#region Event handlers

        private void menuOptions_Click(object sender, EventArgs e)
        {
            Program.FormController.OpenOptions();
        }

        private void notification1_ResponseSubmitted(object sender, Microsoft.WindowsCE.Forms.ResponseSubmittedEventArgs e)
        {
            if (e.Response.StartsWith("notify"))
            {
            }
        }


		/// <summary>
		/// Affichage de la boÎte À propos
		/// </summary>
		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frm = new frmAbout();
			frm.ShowDialog();
			// ShowDialog blocks until the box closes, so disposing here happens only after the
			// user dismisses it.
			frm.Dispose();
		}

        private void mnuRestart_Click(object sender, EventArgs e)
        {

        }

        private void mnuNotify_Click(object sender, EventArgs e)
        {
            StringBuilder html = new StringBuilder();

            html.Append("<html><body>");
            html.Append("Submit data?");
            // The form action is "notify", which is the prefix notification1_ResponseSubmitted
            // tests the response for.
            html.Append("<form method='GET' action=notify>");
            html.Append("<input type='submit'>");
            html.Append("<input type=button name='cmd:2' value='Cancel'>");
            html.Append("</body></html>");

            notification1.Text = html.ToString();
            notification1.Caption = "Notification Demo";
            notification1.Critical = false;
            notification1.InitialDuration = 10;
            notification1.Visible = true;
        }

		/// <summary>
		/// Affiche la list avec des grandes icones
		/// </summary>
        private void listContextLargeIcons_Click(object sender, System.EventArgs e)
		{
			ProjectItemListView.View = View.LargeIcon;
		}

		/// <summary>
		/// Affiche la list avec des petites icones
		/// </summary>
		private void listContextSmallIcons_Click(object sender, System.EventArgs e)
		{
			ProjectItemListView.View = View.SmallIcon;
		}

		/// <summary>
		/// Affichage de la liste au standard
		/// </summary>
		private void listContextList_Click(object sender, System.EventArgs e)
		{
			ProjectItemListView.View = View.List;
		}

		/// <summary>
		/// Affichage de la liste au format details
		/// </summary>
		private void listContextDetails_Click(object sender, System.EventArgs e)
		{
			ProjectItemListView.View = View.Details;
		}

        private void treeView1_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Index 0 marks a collapsed node, matching the image LoadProjects gives new nodes;
            // index 1 marks an expanded one.
            e.Node.ImageIndex = 0;
            e.Node.SelectedImageIndex = 0;
        }

        private void treeView1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            e.Node.ImageIndex = 1;
            e.Node.SelectedImageIndex = 1;
        }

        private void ProjectItemListView_ItemActivate(object sender, EventArgs e)
        {
            // With OneClick activation, the first selected index is taken; every item is a
            // ListViewProjectItem because AddProjectItemToList creates only those.
            ListViewProjectItem item = (ListViewProjectItem)ProjectItemListView.Items[ProjectItemListView.SelectedIndices[0]];
            
            LoadItem(item.Filename);
        }

        private void LoadItem( String Filename)
        {
            // CurrentProject is set before Open, from the id saved by treeView1_AfterSelect.
            Program.FormController.CurrentProject = Program.Manifest.GetProject(selectedProjectId);
            Program.FormController.Open( Filename);
         }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode tn = e.Node;
            Guid projectId = (Guid)tn.Tag;
            // Cleared first so only the newly selected project's items remain.
            ProjectItemListView.Items.Clear();
            LoadProjectItems(projectId);

            // Saved after loading; LoadItem and TimerEventProcessor both read it later.
            selectedProjectId = projectId;

            // The project opens automatically only while the item list is hidden, the project has
            // a default item, and the node is not the root. The 200 ms timer runs the open after
            // this event handler has returned.
            if (!ProjectItemListView.Visible && Program.Manifest.GetDefaultProjectItem(projectId) != null && treeView1.SelectedNode != treeView1.Nodes[0])
            {
                myTimer.Enabled = true;
            }
        }

        private static System.Windows.Forms.Timer myTimer = new System.Windows.Forms.Timer();

        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            // Disabled first so each arming in treeView1_AfterSelect opens the project just once.
            myTimer.Enabled = false;
            Program.FormController.OpenProject(selectedProjectId, true);
 
        }

        private void Main_Load(object sender, EventArgs e)
        {
        }

        private void toolBar1_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Dispatches on the button's current image, not on its position; Main_Activated swaps
            // button 0 between 0 and 1 and button 1 between 2 and 3, so 0 and 2 mean the move is
            // unavailable.
            switch (e.Button.ImageIndex)
            {
                case 0:
                    // Can't go back.  Do nothing
                    break;
                case 1:
                    //Go back
                    Program.FormController.GoBack();
                    break;
                case 2:
                    // Can't go forward.  Do nothing
                    break;
                case 3:
                    Program.FormController.GoForward();
                    break;
                // Image 4 belongs only to the third button, which toggles the item list.
                case 4:
                    if (ProjectItemListView.Visible)
                    {
                        ProjectItemListView.Visible = false;
                        lblResource.Visible = false;
                        // Hiding gives the tree back the full height, as in the constructor;
                        // showing restores the 122 pixels set in the designer and leaves panel1 to
                        // fill the rest.
                        treeView1.Height = this.ClientSize.Height - toolBar1.Height - lblProjects.Height;
                        splitter1.Visible = false;
                        // Pushed mirrors whether the item list is showing.
                        toolBar1.Buttons[2].Pushed = false;
 
                        treeView1.SelectedNode = treeView1.Nodes[0];
                    }
                    else
                    {
                        ProjectItemListView.Visible = true;
                        lblResource.Visible = true;
                        treeView1.Height = 122;
                        splitter1.Visible = true;
                        toolBar1.Buttons[2].Pushed = true;
                    }
                    break;
            }
        }

        private void Main_Activated(object sender, EventArgs e)
        {
            // Runs on every activation, for example on returning from another form, so the tree's
            // selection is reset to the root each time.
            Program.Manifest.Load(false);
            treeView1.SelectedNode = treeView1.Nodes[0];

            // Adjust Toolbar based on state of Back/forward
            if (Program.FormController.CanGoBack)
            {
                toolBar1.Buttons[0].ImageIndex = 1;
            }
            else
            {
                toolBar1.Buttons[0].ImageIndex = 0;
            }

            // Adjust Toolbar based state of back/forward
            if (Program.FormController.CanGoForward)
            {
                toolBar1.Buttons[1].ImageIndex = 3;
            }
            else
            {
                toolBar1.Buttons[1].ImageIndex = 2;
            }
        }

        private void menuUpdateContent_Click(object sender, EventArgs e)
        {
            Program.FormController.OpenSync();
        }


		#endregion Event handlers
    }
}
