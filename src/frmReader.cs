using System.Windows.Forms;

namespace BRANELOR
{
	/// <summary>
	/// Shows an HTML page (and any file of a type no other viewer takes) in a WebBrowser.
	/// </summary>
	public class frmReader : frmViewer
	{
		private System.Windows.Forms.WebBrowser webBrowser;

		public frmReader()
		{
			this.webBrowser = new System.Windows.Forms.WebBrowser();
			this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser.Name = "webBrowser";
			this.Controls.Add(this.webBrowser);
		}

		public void Open(string filename)
		{
			OpenPage(filename);
			webBrowser.Navigate(filename);
		}
	}
}
