using System.Windows.Forms;

namespace BRANELOR
{
	/// <summary>
	/// List item carrying a filename besides its displayed text; null until set.
	/// </summary>
	public class ListViewProjectItem : ListViewItem
	{
		private string filename;
		
		public ListViewProjectItem()
		{		
		}

		public ListViewProjectItem(string text):base(text)
		{
		}

		/// <summary>
		/// Gets or sets the value of the filename
		/// </summary>
		public string Filename
		{
			set{this.filename = value;}
			get{return this.filename;}
		}
	}
}
