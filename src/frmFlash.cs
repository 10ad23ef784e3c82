/*
 * Hosts a Flash movie player window with a menu, a navigation toolbar and a pop-up contents tree,
 * and relays commands between the movie and the shared form controller. Open records the file to
 * show, fills the tree from the manifest and starts a shared one-second timer. When the timer
 * fires, it shows the error panel if the player could not be created, or else loads the wrapper
 * movie, which later asks for the real file through an FSCommand. FSCommand strings from the movie
 * switch full screen, navigate, or read, append and delete files under the data location. The
 * afterSelectRegistered flag keeps the tree's AfterSelect handler attached at most once, and
 * detaches it while the form is inactive and while toolbar actions and Open run.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using BRANELORControls;
using System.Text.RegularExpressions;
using log4net;

namespace BRANELOR
{
	public class frmFlash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuOptions;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private System.Windows.Forms.MenuItem menuUpdateContent;
		private System.Windows.Forms.Panel panelPopup;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TreeView treeViewNav;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.Panel pnlFlashError;
		private System.Windows.Forms.Label label2;

		/// <summary>
		/// Path last passed to Open. It is sent to the wrapper as the movie to load, and tree
		/// selections are compared against it to skip reopening the current file.
		/// </summary>
		private string flashFile;
		private BRANELORControls.ImageButton imageButtonNavClose;
		/// <summary>
		/// True while treeViewNav_AfterSelect is subscribed. Every add or remove of that handler
		/// checks and flips this flag, so the handler is never attached twice.
		/// </summary>
		private bool afterSelectRegistered;
		/// <summary>
		/// Static, so one timer is shared by every instance of this form. Open removes its handler
		/// before adding it, so repeated calls leave a single subscription.
		/// </summary>
		private static Timer myTimer = new Timer();
		AxShockwaveFlashObjects.AxShockwaveFlash FlashPlayer;
		/// <summary>
		/// Set when the ActiveX player could not be created. The timer and the full-screen button
		/// check it before touching FlashPlayer.
		/// </summary>
		private bool flashPlayerError = false;

		/// <summary>
		/// Disposes the designer component container. Controls added to Controls are disposed by
		/// the base Form.
		/// </summary>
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFlash));
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuUpdateContent = new System.Windows.Forms.MenuItem();
			this.menuOptions = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.panelPopup = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.treeViewNav = new System.Windows.Forms.TreeView();
			this.pnlFlashError = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.panelPopup.SuspendLayout();
			this.panel1.SuspendLayout();
			this.pnlFlashError.SuspendLayout();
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
			this.toolBar1.Buttons.Add(this.toolBarButton6);
			this.toolBar1.Buttons.Add(this.toolBarButton4);
			this.toolBar1.Buttons.Add(this.toolBarButton5);
			this.toolBar1.Buttons.Add(this.toolBarButton7);
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 1;
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 2;
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 4;
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 7;
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 14;
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 12;
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.ImageIndex = 10;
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
			// pnlFlashError
			// 
			this.pnlFlashError.Controls.Add(this.label2);
			this.pnlFlashError.Location = new System.Drawing.Point(0, 0);
			this.pnlFlashError.Name = "pnlFlashError";
			this.pnlFlashError.Size = new System.Drawing.Size(240, 268);
			this.pnlFlashError.Visible = false;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(56, 114);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.Text = "Flash Plugin Not Found";
			// 
			// frmFlash
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panelPopup);
			this.Controls.Add(this.toolBar1);
			this.Controls.Add(this.pnlFlashError);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "frmFlash";
			this.Text = "BRANELOR";
			this.Deactivate += new System.EventHandler(this.Flash_Deactivate);
			this.Closed += new System.EventHandler(this.Flash_Closed);
			this.Activated += new System.EventHandler(this.Flash_Activated);
			this.panelPopup.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.pnlFlashError.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components = null;
		#endregion

		public frmFlash()
		{
			InitializeComponent();
			// If creating or configuring the ActiveX control throws, the catch only records the
			// failure. The error panel is shown later by the timer.
			try
			{
				FlashPlayer = new AxShockwaveFlashObjects.AxShockwaveFlash();
				this.FlashPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
				this.FlashPlayer.Location = new System.Drawing.Point(0, 0);
				this.FlashPlayer.Name = "FlashPlayer";
				this.FlashPlayer.Size = new System.Drawing.Size(240, 268);
				this.FlashPlayer.TabIndex = 0;
				this.FlashPlayer.Text = "axShockwaveFlash1";
				this.FlashPlayer.OnReadyStateChange += new AxShockwaveFlashObjects._IShockwaveFlashEvents_OnReadyStateChangeEventHandler(this.FlashPlayer_OnReadyStateChange);
				this.FlashPlayer.FSCommand += new AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEventHandler(this.FlashPlayer_FSCommand);
				this.Controls.Add(this.FlashPlayer);
			}
			catch (Exception)
			{
            	flashPlayerError = true;
            }

			afterSelectRegistered = false;

			Cursor.Current = Cursors.Default;
			imageButtonNavClose = new ImageButton();
			imageButtonNavClose.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream( "BRANELOR.cancel.png" ));
			// Places the 16-pixel close button in the popup's header row: with the 116-pixel-wide
			// popup it sits at x = 99, one pixel in from the right edge.
			imageButtonNavClose.Location = new Point( panelPopup.Width - 17, 1);
			imageButtonNavClose.Size = new Size( 16, 16 );
			imageButtonNavClose.Click += new EventHandler( imageButtonNavClose_Click );
			panelPopup.Controls.Add( imageButtonNavClose );
			imageButtonNavClose.BringToFront();
			panelPopup.Visible = false;
		}

		private static readonly ILog log = LogManager.GetLogger(typeof(frmFlash));
		public void Open(string filename)
		{
			log.DebugFormat("Open {0}", filename);
			// Detaches the tree handler while the tree is refilled, so any selection change raised
			// during filling does not call Open; it is reattached below.
			if ( afterSelectRegistered )
			{
				treeViewNav.AfterSelect -= new TreeViewEventHandler( treeViewNav_AfterSelect );
				afterSelectRegistered = false;
			}

			flashFile = filename;
			Program.Manifest.PopulateProjectItemsTreeView( treeViewNav, Program.FormController.CurrentProject.ID, Program.FormController.CurrentFilename );		
			// Removing before adding keeps exactly one Tick handler on the shared timer, however
			// many times Open is called.
			myTimer.Tick -= new EventHandler(TimerEventProcessor);
			myTimer.Tick += new EventHandler(TimerEventProcessor);
			myTimer.Interval = 1000;
			myTimer.Enabled = true;
			if ( !afterSelectRegistered )
			{
				treeViewNav.AfterSelect += new TreeViewEventHandler( treeViewNav_AfterSelect );
				afterSelectRegistered = true;
			}
			UpdateButtons();
		}

		private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
		{
			// Stopping first makes the timer one-shot, so each Open produces one load one second
			// later.
			myTimer.Stop();
			if (flashPlayerError)
			{
				if (FlashPlayer!=null) this.FlashPlayer.Visible = false;
				pnlFlashError.Visible = true;
			}
			else
			{
				// wrapper.swf is expected in the directory of the executing assembly's code base.
				string assemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
				// Only the wrapper movie is loaded here. The lesson file is handed over later,
				// when the wrapper sends __branelor_playerready.
				FlashPlayer.Movie = "file://"+assemblyDirectory+"//wrapper.swf";
				FlashPlayer.Play();
			}
		}

		private void toggleFullScreen()
		{
			WindowState=FormWindowState.Maximized;
			Menu=null;
		}

		private void FlashPlayer_FSCommand(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_FSCommandEvent e)
		{
			switch(e.command)
			{
				// Leaving full screen through __branelor_fit or __branelor_fill restores the same menu and
				// toolbar.
				case ("__branelor_fullscreen"):
					WindowState=FormWindowState.Maximized;
					Menu=null;
					this.Controls.Remove(this.toolBar1);
					break;
				case ("__branelor_fit"):
					WindowState=FormWindowState.Normal;
					Menu=this.mainMenu1;
					this.Controls.Add(this.toolBar1);
					break;
				case ("__branelor_fill"):
					WindowState=FormWindowState.Normal;
					Menu=this.mainMenu1;
					this.Controls.Add(this.toolBar1);
					break;
				case ("__branelor_playerready"):
					FlashPlayer.SetVariable("__branelor_projectRoot", "file://" + Program.FormController.CurrentProjectDirectory);
					FlashPlayer.SetVariable("__branelor_loadMovie", "file://" + flashFile);
					break; 
				case ("__branelor_open"):
					// args holds the file name to open, which is passed to the controller
					// unchanged.
					Program.FormController.Open(e.args.ToString());
					break;
				case ("__branelor_gohome"):
					Program.FormController.GoHome();
					break;
				case ("__branelor_goback"):
					Program.FormController.GoBack();
					break;
				case ("__branelor_goforward"):
					Program.FormController.GoForward();
					break;
				case ("__branelor_godefault"):
					Program.FormController.GoDefault();
					break;
				case ("__branelor_file_write"):
					FileWrite(e.args.ToString());
					break;
				case ("__branelor_file_read"):
					FileRead(e.args.ToString());
					break;
				case ("__branelor_file_delete"):
					FileDelete(e.args.ToString());
					break;
				default:
					break;				
			}
		}

		private void FileWrite(string Args)
		{
			// args comes in as <filename>|<content to write>

			int pos = Args.IndexOf('|');
			if (pos<0) return;
			string filename = Args.Substring(0,pos);

			// remove any special chars from the filename
			filename=Regex.Replace(filename,"[^\\p{L}\\p{N}\\p{Zs}\\p{Pd}]",string.Empty);

			// The pattern keeps only letters, digits, space separators and dash punctuation, so
			// "my-notes.txt" becomes "my-notestxt" and "../.." becomes empty, in which case
			// nothing is written.
			if (String.IsNullOrEmpty(filename)) return; 
			string output = Args.Substring(pos+1);
			// Empty content returns before the data directory is created or any file is touched.
			if (String.IsNullOrEmpty(output)) return;

			string filepath = AppSettings.DataLocation+filename;

			// if the data directory doesn't exist, create it
			CreateDataDirectory();
			// AppendText adds to an existing file rather than replacing it, so repeated writes to
			// the same name accumulate.
			TextWriter tw = File.AppendText(filepath);
			tw.Write(output);
			tw.Close();
		}

		private void FileRead(string Args)
		{
			// args comes in as <filename>|<variable name to set>

			int pos = Args.IndexOf('|');
			// A missing separator, an empty stripped name, an empty variable name or an absent
			// file each return without setting any movie variable.
			if (pos<0) return;
			string filename = Args.Substring(0,pos);

			// remove any special chars from the filename
			filename=Regex.Replace(filename,"[^\\p{L}\\p{N}\\p{Zs}\\p{Pd}]",string.Empty);

			if (String.IsNullOrEmpty(filename)) return;
			string varname = Args.Substring(pos+1);
			if (String.IsNullOrEmpty(varname)) return;

			string filepath = AppSettings.DataLocation+filename;
			if (!File.Exists(filepath)) return;

			// read the entire content of the file into a temporary variable
			StreamReader tr = File.OpenText(filepath);
			// The whole file is read and handed to the movie in a single variable named by the
			// movie itself.
			string data = tr.ReadToEnd();
			tr.Close();

			// set the variable
			FlashPlayer.SetVariable(varname, data);
		}

		private void FileDelete(string Args)
		{
			// Unlike read and write, the whole argument is the file name. It is stripped with the
			// same pattern before the data location is prefixed.
			string filename = Regex.Replace(Args,"[^\\p{L}\\p{N}\\p{Zs}\\p{Pd}]",string.Empty);
            filename = AppSettings.DataLocation+filename;
			if (String.IsNullOrEmpty(filename)) return;
			if (!File.Exists(filename)) return;
			File.Delete(filename);
		}
		
		private void CreateDataDirectory()
		{
			if (Directory.Exists(AppSettings.DataLocation)) return;

			// create the path incrementally
			string[] parts = AppSettings.DataLocation.Split('\\');
			// Rebuilds the path from the root one segment at a time, skipping empty segments:
			// "\\Data\\App\\" yields "\\Data" and then "\\Data\\App", creating each one that is
			// missing.
			string pathsofar = "";
			foreach (string part in parts)
			{
				if (part=="") continue;
				pathsofar+="\\"+part;
				if (Directory.Exists(pathsofar)) continue;
				Directory.CreateDirectory(pathsofar);
			}
		}

		private void Flash_Closed(object sender, System.EventArgs e)
		{
			// Closing this window ends the whole application through the controller.
			Program.FormController.CloseApp();
		}

		private void FlashPlayer_OnReadyStateChange(object sender, AxShockwaveFlashObjects._IShockwaveFlashEvents_OnReadyStateChangeEvent e)
		{
			// once the flash player says it's done loading, start playing
			// the first movie (if we don't do this, it won't start playing
			// until it's been manually pressed).
			if (e.newState==4)
			{
				FlashPlayer.Play();
			}
		}

		private void menuFlashSend_Click(object sender, System.EventArgs e)
		{
			FlashPlayer.SetVariable("__branelor_incomingEvent", "rotate=270");
		}

		private void imageButtonNavClose_Click( object sender, EventArgs e )
		{
			panelPopup.Visible = false;
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Detaches the tree handler for the duration of the action, so navigation started here
			// does not also arrive through AfterSelect. It is reattached at the end.
			if ( afterSelectRegistered )
			{
				treeViewNav.AfterSelect -= new TreeViewEventHandler( treeViewNav_AfterSelect );
				afterSelectRegistered = false;
			}

			// Buttons are identified by their current image, which UpdateButtons swaps between
			// enabled and disabled images. For example, button 0 shows image 0 when CanGoBack is
			// false, so clicking it falls into the empty case 0.
			switch (e.Button.ImageIndex) 
			{
				case 0:	// Back Disabled
				{
					break;
				}

				case 1:	// Back Enabled
				{
					Program.FormController.GoBack();
					break;
				}
				
				case 2:	// Next Disabled
				{
					break;
				}
				
				case 3:	// Next Enabled
				{
					Program.FormController.GoForward();
					break;
				}
				
				case 4:	// Home Enabled
				{
					Program.FormController.GoHome();
					break;
				}
				
				// This also tells the movie it is now full screen. The __branelor_fullscreen command
				// path does not set this variable.
				case 7:	// Full Screen
				{
					WindowState=FormWindowState.Maximized;
					Menu=null;
					this.Controls.Remove(this.toolBar1);
					// Skipped when the player failed to load, because FlashPlayer may then be
					// null.
					if (!flashPlayerError) FlashPlayer.SetVariable("__branelor_fullScreen", "1");
					break;
				}
				
				case 8:
				{
					break;
				}
				
				case 9:
				{
					break;
				}
				
				case 10:	// History
				{
					// Toggles the contents popup. Focus goes to the tree only when the popup is
					// opening.
					panelPopup.Visible = !panelPopup.Visible;
					if ( panelPopup.Visible ) treeViewNav.Focus();
					UpdateButtons();
					break;
				}
				
				case 11:	// Next in manifest Disabled
				{
					break;
				}

				case 12:	// Next in manifest
				{
					Program.FormController.GoNext();
					break;
				}
				
				case 13:	// Previous Disabled
				{
					break;
				}

				case 14:	// Previous in manifest
				{
					Program.FormController.GoPrevious();
					break;
				}
			}

			if ( !afterSelectRegistered )
			{
				treeViewNav.AfterSelect += new TreeViewEventHandler( treeViewNav_AfterSelect );
				afterSelectRegistered = true;
			}
		}

		private void Flash_Activated(object sender, System.EventArgs e)
		{
			log.Debug("Flash activated");
			// Reattaches the tree handler that Flash_Deactivate removed, then refreshes the
			// buttons in case navigation state changed while the form was inactive.
			if ( !afterSelectRegistered )
			{
				treeViewNav.AfterSelect += new TreeViewEventHandler( treeViewNav_AfterSelect );
				afterSelectRegistered = true;
			}
			UpdateButtons();
		}

		private void UpdateButtons()
		{
			// Button positions 0, 1, 4 and 5 carry back, forward, previous and next. Each gets its
			// enabled image (1, 3, 14, 12) or its disabled image (0, 2, 13, 11), and
			// toolBar1_ButtonClick dispatches on these values.
			if ( Program.FormController.CanGoBack )
			{
				toolBar1.Buttons[0].ImageIndex = 1;
			}
			else
			{
				toolBar1.Buttons[0].ImageIndex = 0;
			}

			if ( Program.FormController.CanGoForward )
			{
				toolBar1.Buttons[1].ImageIndex = 3;
			}
			else
			{
				toolBar1.Buttons[1].ImageIndex = 2;
			}

			if ( Program.FormController.CanGoPrevious )
			{
				toolBar1.Buttons[4].ImageIndex = 14;
			}
			else
			{
				toolBar1.Buttons[4].ImageIndex = 13;
			}

			if ( Program.FormController.CanGoNext )
			{
				toolBar1.Buttons[5].ImageIndex = 12;
			}
			else
			{
				toolBar1.Buttons[5].ImageIndex = 11;
			}
		}

		private void menuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout frm = new frmAbout();
			// ShowDialog blocks until the About form closes, and the form is disposed right after.
			frm.ShowDialog();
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
			log.DebugFormat("Selected {0}", e.Node.Tag);
			string filename = (string) e.Node.Tag;
			if (!String.IsNullOrEmpty(filename))
			{
				// Skips reopening when the node names the file already shown. With project
				// directory "C:\\P\\" and tag "a.swf", it compares "C:\\P\\a.swf" with flashFile.
				if (Program.FormController.CurrentProjectDirectory + filename != flashFile)
				{
					Program.FormController.Open(filename);
					panelPopup.Visible = false;
					UpdateButtons();
				}
			}
		}

		private void Flash_Deactivate(object sender, System.EventArgs e)
		{
			// Detaching while inactive means tree selections can only navigate while this form is
			// active.
			if ( afterSelectRegistered )
			{
				treeViewNav.AfterSelect -= new TreeViewEventHandler( treeViewNav_AfterSelect );
				afterSelectRegistered = false;
			}
		}
	}
}
