/*
 * Wraps one file path and exposes its creation time. Reading returns the file system's creation
 * time, while writing stamps the same value as the creation, last-access and last-write time. A
 * nested class declares native file-time and file-handle entry points from coredll.dll, with
 * access and creation-mode constants.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace FileCreationTime
{
	public class FileInfo
	{
		private string fileName;

		public FileInfo(string fileName)
		{
			this.fileName = fileName;
		}

		public DateTime CreationTime
		{
			get { return File.GetCreationTime(this.fileName); }
			// The three times are set by separate calls in this order. If a later call throws, the
			// earlier times are already changed.
			set
			{
				File.SetCreationTime(this.fileName, value);
				File.SetLastAccessTime(this.fileName, value);
				File.SetLastWriteTime(this.fileName, value);
			}
		}

		/// <summary>
		/// The constants match the native CreateFile flag values for access rights, creation
		/// disposition and file attributes.
		/// </summary>
		private class Win32
		{
			public static uint GENERIC_READ                                = 0x80000000;
			public static uint GENERIC_WRITE                               = 0x40000000;
			public static uint CREATE_NEW                                  = 1;
			public static uint CREATE_ALWAYS                               = 2;
			public static uint OPEN_EXISTING                               = 3;
			public static uint FILE_ATTRIBUTE_NORMAL                       = 0x00000080;

			[DllImport("coredll.dll", EntryPoint = "SetFileTime")]
			public static extern bool SetFileTime(IntPtr hFile, ref Int64 lpCreationTime, ref Int64 lpLastAccessTime, ref Int64 lpLastWriteTime);

			[DllImport("coredll.dll", EntryPoint = "GetFileTime")]
			public static extern bool GetFileTime(IntPtr hFile, ref Int64 lpCreationTime, ref Int64 lpLastAccessTime, ref Int64 lpLastWriteTime);

			[DllImport("coredll.dll", EntryPoint = "CreateFile")]
			public static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, uint lpSecurityAttributes, uint dwCreationDispostion, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

			[DllImport("coredll.dll", EntryPoint = "CloseHandle")]
			public static extern bool CloseHandle(IntPtr hObject);
		}
	}
}
