/*
 * Runs the synchronization screen: background threads execute the ServerSync download or check
 * while the form shows status and progress and toggles its menu items. ServerSync is given this
 * form, and the public delegates and Update methods re-post themselves to the UI thread with
 * BeginInvoke when called from another thread. A pop-up notification offers an update; submitting
 * it opens the sync form and starts a download through a one-shot timer. Closing the form blocks
 * until any running download and check have stopped, then closes the application.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Microsoft.WindowsCE.Forms;

namespace BRANELOR
{
	public class frmSync : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuSync;
		private System.Windows.Forms.CheckBox checkForceOverwrite;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.MenuItem menuOK;
		private Microsoft.WindowsCE.Forms.Notification notificationSync;
		private System.Windows.Forms.TextBox output;

		/// Windows Form Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuSync = new System.Windows.Forms.MenuItem();
			this.menuOK = new System.Windows.Forms.MenuItem();
			this.checkForceOverwrite = new System.Windows.Forms.CheckBox();
			this.labelStatus = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.notificationSync = new Microsoft.WindowsCE.Forms.Notification();
			this.output = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuSync);
			this.mainMenu1.MenuItems.Add(this.menuOK);
			// 
			// menuSync
			// 
			this.menuSync.Enabled = false;
			this.menuSync.Text = "Sync";
			this.menuSync.Click += new System.EventHandler(this.menuSync_Click);
			// 
			// menuOK
			// 
			this.menuOK.Text = "OK";
			this.menuOK.Click += new System.EventHandler(this.menuOK_Click);
			// 
			// checkForceOverwrite
			// 
			this.checkForceOverwrite.Location = new System.Drawing.Point(0, 245);
			this.checkForceOverwrite.Name = "checkForceOverwrite";
			this.checkForceOverwrite.Size = new System.Drawing.Size(233, 20);
			this.checkForceOverwrite.TabIndex = 3;
			this.checkForceOverwrite.Text = "Force overwrite of projects on device";
			this.checkForceOverwrite.CheckStateChanged += new System.EventHandler(this.checkForceOverwrite_CheckStateChanged);
			// 
			// labelStatus
			// 
			this.labelStatus.Location = new System.Drawing.Point(4, 28);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(233, 20);
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.label4.Dock = System.Windows.Forms.DockStyle.Top;
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(0, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(240, 20);
			this.label4.Text = "Synchronization";
			// 
			// notificationSync
			// 
			this.notificationSync.Text = "notificationSync";
			// 
			// output
			// 
			this.output.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
			this.output.Location = new System.Drawing.Point(4, 51);
			this.output.Multiline = true;
			this.output.Name = "output";
			this.output.ReadOnly = true;
			this.output.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.output.Size = new System.Drawing.Size(233, 188);
			this.output.TabIndex = 14;
			// 
			// frmSync
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.output);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.checkForceOverwrite);
			this.Menu = this.mainMenu1;
			this.Name = "Sync";
			this.Text = "BRANELOR";
			this.Closed += new System.EventHandler(this.Sync_Closed);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Sync_Closing);
			this.Load += new System.EventHandler(this.Sync_Load);
			this.ResumeLayout(false);

		}

		#region Variables
		private IContainer components = null;

		// for updating window
		[DllImport("coredll", EntryPoint="SendMessage")]
		private static extern int SendMessage(IntPtr hWnd, uint Msg, bool WParam, string LParam);

		private const uint EM_REPLACESEL = 0x00C2;

		/// <summary>
		/// Static, so both timers are shared by every frmSync instance; each acts as a one-shot
		/// trigger that its Tick handler disables before acting.
		/// </summary>
		private static System.Windows.Forms.Timer startCheckTimer = new System.Windows.Forms.Timer();
		private static System.Windows.Forms.Timer startDownloadTimer = new System.Windows.Forms.Timer();

		// variables
		public ServerSync serverSync;
		private Thread serverSyncCheckThread;
		private Thread serverSyncThread;

		public StringParameterDelegate stringParameterDelegate;
		public BoolParameterDelegate boolParameterDelegate;
		public IntParameterDelegate intParameterDelegate;
		public ThreadFinishedDelegate serverThreadFinishedDelegate;
		public BoolReturnDelegate boolReturnDelegate;

		/// <summary>
		/// Only ServerThreadFinished sets this, and only to true; nothing in this form sets it back
		/// to false.
		/// </summary>
		private bool contentDownloaded;
		private bool forceOverwrite;
		#endregion

		public frmSync()
		{
			Debug.WriteLine("Sync:constructor called");

			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// setup variables
			this.contentDownloaded = false;

			// setup delegates and timers
			this.stringParameterDelegate += new StringParameterDelegate(UpdateServerStatus);
			// The second handler makes the delegate multicast, so one invocation both sets the
			// status label and appends the same text to the output box.
			this.stringParameterDelegate += new StringParameterDelegate(UpdateServerProgress);
			this.serverThreadFinishedDelegate = new ThreadFinishedDelegate(ServerThreadFinished);
			this.boolParameterDelegate = new BoolParameterDelegate(SetNotificationVisibility);
			this.intParameterDelegate = new IntParameterDelegate(SetNotificationDuration);
			this.boolReturnDelegate = new BoolReturnDelegate(GetFormVisibility);
			startCheckTimer.Tick += new EventHandler(ServerSyncStartCheckTimerEvent);
			startDownloadTimer.Tick += new EventHandler(ServerSyncStartTimerEvent);

			this.ConfigureNotification();

			// make it so
			this.serverSync = new ServerSync(this, notificationSync);
			// The Sync menu item starts disabled in InitializeComponent and is enabled here only
			// if a connection exists when the form is built.
			if (this.serverSync.IsConnected)
			{
				this.UpdateButtonServerSync(true);
				this.UpdateButtonServerSyncText("Sync");
				this.UpdateServerStatus("Connection available");
			}
			else
			{
				this.UpdateServerStatus("Connection unavailable");
			}
		}

		private void Sync_Load( object sender, System.EventArgs e)
		{
		}

		private void NotificationSync_ResponseSubmitted( object sender, ResponseSubmittedEventArgs e )
		{
			// The notification's HTML form uses the action notify, so a response from its Update
			// Now button begins with that word.
			if ( e.Response.Substring( 0, 6 ) == "notify" )
			{
				// show sync form
				Program.FormController.OpenSync();

				// reset notification
				notificationSync.InitialDuration = 0;
				notificationSync.Visible = false;
				this.Invalidate();

				// start download
				ServerSyncStartDownloadDelayed();
			}
		}

		public void SetNotificationVisibility( bool Bool )
		{
			// From a worker thread this queues itself on the UI thread without waiting; the queued
			// call then takes the else branch. The other Update and Set methods follow the same
			// pattern.
			if ( this.InvokeRequired )
			{
				BoolParameterDelegate boolParameterDelegate = new BoolParameterDelegate(SetNotificationVisibility);
				this.BeginInvoke( boolParameterDelegate, new object[]{ Bool } );
			}
			else
			{
				notificationSync.Visible = Bool;
			}
		}

		public void SetNotificationDuration( int IntValue )
		{
			if ( this.InvokeRequired )
			{
				IntParameterDelegate intParameterDelegate = new IntParameterDelegate(SetNotificationDuration);
				this.BeginInvoke( intParameterDelegate, new object[]{ IntValue } );
			}
			else
			{
				notificationSync.InitialDuration = IntValue;
			}
		}

		public Boolean GetFormVisibility()
		{
			if ( this.InvokeRequired )
			{
				// Uses the blocking Invoke instead of BeginInvoke because the caller needs the
				// returned visibility value.
				return (bool) this.Invoke( new BoolReturnDelegate(GetFormVisibility) );
			}
			else
			{
				return this.Visible;
			}
		}

		private void ConfigureNotification()
		{
			// initially clear
			notificationSync.Visible = false;

			// 'infinite' duration
			notificationSync.InitialDuration = 0;

			// add handler for user selection of choice
	 		notificationSync.ResponseSubmitted += new ResponseSubmittedEventHandler(this.NotificationSync_ResponseSubmitted);

			// create Html DOM content
			StringBuilder sb = new StringBuilder();

			sb.Append("<html><body>" );
			sb.Append("<font color=\"#0000FF\"><b>Content updates now available</b></font>" );
			sb.Append("<br><form method=\"GET\" action=notify>" );
			sb.Append("<br><input type='submit' value='Update Now'>" );
	 		sb.Append("<input type=button name='cmd:2' value='Cancel'>" );
			sb.Append("</form></body></html>" );

			notificationSync.Text = sb.ToString();

			// set notification icon
			Assembly assembly = Assembly.GetExecutingAssembly();
			// The resource name must match the embedded icon's namespace-qualified name in the
			// assembly.
			Stream stream = assembly.GetManifestResourceStream( "BRANELOR.logonotify.ico" );
			notificationSync.Icon = new Icon( stream );
			stream.Close();
			notificationSync.Caption = "BRANELOR Content Update";
			notificationSync.Critical = false;

			// initial config done
			notificationSync.InitialDuration = 10;
			notificationSync.Visible = false;
		}

		private void menuSync_Click(object sender, System.EventArgs e)
		{
			// One menu item serves as both start and stop; serverSyncStartDownload changes its
			// text to Stop.
			if ( !this.serverSync.IsDownloading )
			{
				// start download
				this.serverSyncStartDownload();
			}
			else
			{
				// already downloading, stop it
				this.serverSyncStopDownload();
			}
		}

		public Boolean ForceOverwrite
		{
			get
			{
				return this.forceOverwrite;
			}
			set
			{
				this.forceOverwrite = value;
			}
		}

		private void serverSyncStartDownload()
		{
			Debug.WriteLine("Sync:serverSyncStart called");

			// update button
			this.UpdateButtonServerSync(true);
			this.UpdateButtonServerSyncText("Stop");

			// disable ok
			this.UpdateButtonOK(false);

			// create thread
			serverSyncThread = new Thread( new ThreadStart( this.serverSync.StartDownload ) );
			// A background thread does not keep the process alive if the application exits while
			// it runs.
			serverSyncThread.IsBackground = true;
			serverSyncThread.Name = "Server sync download thread";
			serverSyncThread.Start();
		}

		public void ServerSyncStartCheckDelayed()
		{
			Debug.WriteLine("Sync:ServerSyncStartCheckDelayed called");

			// The 10 ms timer defers the check until the message loop handles the Tick, so it
			// starts on the UI thread after the current caller has returned.
			startCheckTimer.Interval = 10;
			startCheckTimer.Enabled = true;
		}

		private void ServerSyncStartCheckTimerEvent( Object myObject, EventArgs myEventArgs )
		{
			Debug.WriteLine("Sync:ServerSyncStartCheckTimerEvent called");

			// The timer is disabled first so that it fires only once for each request.
			startCheckTimer.Enabled = false;
			serverSyncStartCheck();
		}

		public void ServerSyncStartDownloadDelayed()
		{
			Debug.WriteLine("Sync:ServerSyncStartDownloadDelayed called");

			startDownloadTimer.Interval = 10;
			startDownloadTimer.Enabled = true;
		}

		private void ServerSyncStartTimerEvent( Object myObject, EventArgs myEventArgs )
		{
			Debug.WriteLine("Sync:ServerSyncStartTimerEvent called");

			startDownloadTimer.Enabled = false;
			// The download starts only if ServerSync still reports a connection when the timer
			// fires.
			if ( this.serverSync.IsConnected )
				serverSyncStartDownload();
		}

		private void serverSyncStartCheck()
		{
			Debug.WriteLine("Sync:serverSyncStartCheck called");

			// update button
			this.UpdateButtonServerSync(false);
			this.UpdateButtonServerSyncText("Sync");

			// create thread
			serverSyncCheckThread = new Thread( new ThreadStart( this.serverSync.StartCheck ) );
			serverSyncCheckThread.IsBackground = true;
			serverSyncCheckThread.Name = "Server sync check thread";
			serverSyncCheckThread.Start();
		}

		public void serverSyncStopDownload()
		{
			Debug. WriteLine("Sync:serverSyncStopDownload called");

			// request stop
			if ( this.serverSync.IsDownloading )
			{
				// This is a cooperative stop: the flag asks the worker to finish, and the loop
				// polls every 250 ms, blocking the calling thread until IsDownloading turns false.
				this.serverSync.StopDownloadRequested = true;

				// wait until thread has stopped
				while ( this.serverSync.IsDownloading )
				{
					Thread.Sleep( 250 );
				}
			}

			// update button
			this.UpdateButtonServerSync(true);
			this.UpdateButtonServerSyncText("Sync");
		}

		public void serverSyncStopCheck()
		{
			Debug. WriteLine("Sync:serverSyncStop called");

			// request stop
			if ( this.serverSync.IsCheckRunning )
			{
				// The check thread is stopped the same way: the flag is set, and the loop polls
				// until IsCheckRunning turns false.
				this.serverSync.StopCheckRequested = true;

				// wait until thread has stopped
				while ( this.serverSync.IsCheckRunning )
				{
					Thread.Sleep( 250 );
				}
			}
		}

		private void ServerThreadFinished( bool ContentDownloaded )
		{
			Debug. WriteLine("Sync:ServerThreadFinished called");
			// Only a true result changes the flag, so after one successful download
			// contentDownloaded stays true. The button updates marshal themselves, so this can run
			// on the worker thread.
			if ( ContentDownloaded )
				contentDownloaded = true;
			this.UpdateButtonServerSync(true);
			this.UpdateButtonServerSyncText("Sync");
		}

		public void UpdateButtonServerSync(bool Bool)
		{
			if ( this.InvokeRequired )
			{
				BoolParameterDelegate boolParameterDelegate = new BoolParameterDelegate(UpdateButtonServerSync);
				this.BeginInvoke( boolParameterDelegate, new object[]{ Bool } );
			}
			else
			{
				this.menuSync.Enabled = Bool;
			}
		}

		public void UpdateButtonServerSyncText(String Text)
		{
			if ( this.InvokeRequired )
			{
				StringParameterDelegate stringParameterDelegate = new StringParameterDelegate(UpdateButtonServerSyncText);
				this.BeginInvoke( stringParameterDelegate, new object[]{ Text } );
			}
			else
			{
				this.menuSync.Text = Text;
			}
		}

		public void UpdateButtonOK( bool Bool )
		{
			if ( this.InvokeRequired )
			{
				BoolParameterDelegate boolParameterDelegate = new BoolParameterDelegate( this.UpdateButtonOK );
				this.BeginInvoke( boolParameterDelegate, new object[]{ Bool } );
			}
			else
			{
				this.menuOK.Enabled = Bool;
			}
		}

		public void UpdateServerStatus( String StatusText )
		{
			if ( this.InvokeRequired )
			{
				StringParameterDelegate stringParameterDelegate = new StringParameterDelegate( this.UpdateServerStatus );
				this.BeginInvoke( stringParameterDelegate, new object[]{ StatusText } );
			}
			else
			{
				this.labelStatus.Text = StatusText;
			}
		}

		public void UpdateServerProgress( String ProgressText )
		{
			if ( this.InvokeRequired )
			{
				StringParameterDelegate stringParameterDelegate = new StringParameterDelegate( this.UpdateServerProgress );
				this.BeginInvoke( stringParameterDelegate, new object[]{ ProgressText } );
			}
			else
			{
				// The text is appended instead of replaced, so the box collects one line per
				// progress message.
				output.AppendText( ProgressText + "\r\n" );
			}
		}

		private void Sync_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// cleanup	
			serverSyncStopDownload();
			serverSyncStopCheck();
			notificationSync.Dispose();
		}

		private void Sync_Closed(object sender, System.EventArgs e)
		{
			// Closing this form closes the whole application through the form controller.
			Program.FormController.CloseApp();
		}

		private void menuOK_Click(object sender, System.EventArgs e)
		{
			Program.FormController.CloseSync( false );
			Program.FormController.RefreshMainProjectList();
		}


		private void checkForceOverwrite_CheckStateChanged(object sender, System.EventArgs e)
		{
			// Keeps ForceOverwrite in step with the checkbox each time its state changes.
			this.ForceOverwrite = checkForceOverwrite.Checked;
		}
	}
}
