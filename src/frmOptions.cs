/*
 * Edits the server, user name, password and update-check settings held in the static AppSettings
 * fields. Each time the form becomes visible, its fields are filled from those values. OK copies
 * the fields back, persists them with AppSettings.Save and hands control back through
 * FormController.CloseOptions. Closing the form instead ends the whole application.
 */
using System;
using System.Windows.Forms;

namespace BRANELOR
{
	/// <summary>
	/// Options screen: the content server, the user's name and password, and whether to check for
	/// content updates in the background.
	/// </summary>
	public class frmOptions : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuOK;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label labelServer;
		private System.Windows.Forms.TextBox textServer;
		private System.Windows.Forms.Label labelUserName;
		private System.Windows.Forms.TextBox textUserName;
		private System.Windows.Forms.Label labelPassword;
		private System.Windows.Forms.TextBox textPassword;
		private System.Windows.Forms.CheckBox checkContentUpdates;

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
			this.menuOK = new System.Windows.Forms.MenuItem();
			this.label4 = new System.Windows.Forms.Label();
			this.labelServer = new System.Windows.Forms.Label();
			this.textServer = new System.Windows.Forms.TextBox();
			this.labelUserName = new System.Windows.Forms.Label();
			this.textUserName = new System.Windows.Forms.TextBox();
			this.labelPassword = new System.Windows.Forms.Label();
			this.textPassword = new System.Windows.Forms.TextBox();
			this.checkContentUpdates = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuOK);
			// 
			// menuOK
			// 
			this.menuOK.Text = "OK";
			this.menuOK.Click += new System.EventHandler(this.menuOK_Click);
			// 
			// label4
			// 
			this.label4.BackColor = System.Drawing.SystemColors.ScrollBar;
			this.label4.Dock = System.Windows.Forms.DockStyle.Top;
			this.label4.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.label4.Location = new System.Drawing.Point(0, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(240, 20);
			this.label4.Text = "Options";
			// 
			// labelServer
			// 
			this.labelServer.Location = new System.Drawing.Point(4, 28);
			this.labelServer.Name = "labelServer";
			this.labelServer.Size = new System.Drawing.Size(233, 16);
			this.labelServer.Text = "Server";
			// 
			// textServer
			// 
			this.textServer.Location = new System.Drawing.Point(4, 46);
			this.textServer.Name = "textServer";
			this.textServer.Size = new System.Drawing.Size(233, 21);
			this.textServer.TabIndex = 0;
			// 
			// labelUserName
			// 
			this.labelUserName.Location = new System.Drawing.Point(4, 74);
			this.labelUserName.Name = "labelUserName";
			this.labelUserName.Size = new System.Drawing.Size(233, 16);
			this.labelUserName.Text = "User name";
			// 
			// textUserName
			// 
			this.textUserName.Location = new System.Drawing.Point(4, 92);
			this.textUserName.Name = "textUserName";
			this.textUserName.Size = new System.Drawing.Size(233, 21);
			this.textUserName.TabIndex = 1;
			// 
			// labelPassword
			// 
			this.labelPassword.Location = new System.Drawing.Point(4, 120);
			this.labelPassword.Name = "labelPassword";
			this.labelPassword.Size = new System.Drawing.Size(233, 16);
			this.labelPassword.Text = "Password";
			// 
			// textPassword
			// 
			this.textPassword.Location = new System.Drawing.Point(4, 138);
			this.textPassword.Name = "textPassword";
			this.textPassword.PasswordChar = '*';
			this.textPassword.Size = new System.Drawing.Size(233, 21);
			this.textPassword.TabIndex = 2;
			// 
			// checkContentUpdates
			// 
			this.checkContentUpdates.Location = new System.Drawing.Point(4, 168);
			this.checkContentUpdates.Name = "checkContentUpdates";
			this.checkContentUpdates.Size = new System.Drawing.Size(233, 20);
			this.checkContentUpdates.TabIndex = 3;
			this.checkContentUpdates.Text = "Check for content updates";
			// 
			// frmOptions
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.checkContentUpdates);
			this.Controls.Add(this.textPassword);
			this.Controls.Add(this.labelPassword);
			this.Controls.Add(this.textUserName);
			this.Controls.Add(this.labelUserName);
			this.Controls.Add(this.textServer);
			this.Controls.Add(this.labelServer);
			this.Controls.Add(this.label4);
			this.Menu = this.mainMenu1;
			this.Name = "Options";
			this.Text = "BRANELOR";
			this.VisibleChanged += new System.EventHandler(this.Options_VisibleChanged);
			this.Closed += new System.EventHandler(this.Options_Closed);
			this.ResumeLayout(false);

		}

		private System.ComponentModel.IContainer components = null;

		public frmOptions()
		{
			this.InitializeComponent();
		}

		private void Options_VisibleChanged(object sender, System.EventArgs e)
		{
			// The fields show the current settings each time the screen is shown.
			if (!this.Visible) return;
			// Because the fields are refilled on every showing, text changed without pressing OK
			// is replaced by the saved values the next time the screen is shown.
			textServer.Text = AppSettings.ServerName;
			textUserName.Text = AppSettings.UserName;
			textPassword.Text = AppSettings.Password;
			checkContentUpdates.Checked = AppSettings.CheckForContentUpdates;
		}

		private void menuOK_Click(object sender, System.EventArgs e)
		{
			// The static fields are set before Save, which reads them to write the four values
			// into the program's config file.
			AppSettings.ServerName = textServer.Text;
			AppSettings.UserName = textUserName.Text;
			AppSettings.Password = textPassword.Text;
			AppSettings.CheckForContentUpdates = checkContentUpdates.Checked;
			AppSettings.Save();
			// Control returns to the form controller only after the settings have been saved.
			Program.FormController.CloseOptions();
		}

		private void Options_Closed(object sender, System.EventArgs e)
		{
			// Reaching Closed ends the application, not just this screen.
			Program.FormController.CloseApp();
		}
	}
}
