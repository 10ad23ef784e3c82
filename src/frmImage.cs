using System.IO;
using System.Windows.Forms;

namespace BRANELOR
{
	/// <summary>
	/// Shows a picture (.jpg, .png, .gif).
	/// </summary>
	public class frmImage : frmViewer
	{
		private System.Windows.Forms.PictureBox pictureBox;

		public frmImage()
		{
			this.pictureBox = new System.Windows.Forms.PictureBox();
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox.Name = "pictureBox";
			this.pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
			this.Controls.Add(this.pictureBox);
		}

		public void Open(string filename)
		{
			OpenPage(filename);
			// Read through a stream: GDI+ does not map the backslash paths the program builds.
			pictureBox.Image = System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(filename)));
		}
	}
}
