/*
 * Plain data holder pairing a project item Guid with a filename; unset fields stay Guid.Empty and
 * null.
 */
using System;

namespace BRANELOR.Domain
{
	public class HistoryEntry
	{
		private Guid projectItemId;
		private string filename;
		
		public HistoryEntry()
		{		
		}
		
		public HistoryEntry(string filename)
		{
			this.filename = filename;
		}

		/// <summary>
		/// Chains to the filename constructor, then sets the Guid.
		/// </summary>
		public HistoryEntry(Guid projectItemId, string filename):this(filename)
		{
			this.projectItemId = projectItemId;
		}

		public Guid ProjectItemId
		{
			get{return this.projectItemId;}
			set{this.projectItemId = value;}
		}

		public string Filename
		{
			get{return this.filename;}
			set{this.filename = value;}
		}
	}
}
