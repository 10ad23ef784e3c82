using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using BRANELOR.ProjectService;

using Microsoft.WindowsCE.Forms;
using System.Diagnostics;
using FileCreationTime;
using BRANELOR.Domain;

namespace BRANELOR
{
	/// <summary>
	/// Checks the content server for updates and downloads them to the device.
	/// </summary>
	public class ServerSync
	{
		private const int DURATION						= 7;
				
		public BoolParameterDelegate	boolParameterDelegate;
		public IntParameterDelegate		intParameterDelegate;
		

		private FSDataSet					results;
		
		private Notification				notification;
		
		private DateTime lastUpdateCheck;
		
		private bool						isConnected						= false;
		private int							updateCheckInterval				= 3600;//60 * 60;
		private bool						isCheckRunning					= false;
		private bool						isDownloading					= false;
		private bool						stopCheckRequested				= false;
		private bool						checkNowRequested				= false;
		private bool						stopDownloadRequested			= false;
		private int							interval						= 10;
		private frmSync						formSync;									 

		public ServerSync(frmSync FormSync)
			:this(FormSync, null)
		{
			
		}
		

		public ServerSync(frmSync FormSync, Notification Notification)
		{	
			Debug.WriteLine("ServerSync:ServerSync called");
			notification = Notification;
			formSync = FormSync;
		}

		public frmSync FormSync
		{
			get{return formSync;}
			set{formSync = value;}
		}

		public bool IsCheckRunning
		{
			get{return isCheckRunning;}
		}
		
		public bool IsDownloading 
		{
			get{return isDownloading;}
		}

		public bool StopCheckRequested
		{
			set{stopCheckRequested = value;}
		}

		public bool CheckNowRequested
		{
			set{checkNowRequested = value;}
		}

		public bool StopDownloadRequested
		{
			set{stopDownloadRequested = value;}
		}

	

		bool filesDownloaded = false;

		/// <summary>
		/// Runs the whole download on the calling thread. Every exception is caught inside, so the
		/// closing steps always run. That ends with a form invoke, so this call requires a non-null
		/// formSync.
		/// </summary>
		public void StartDownload()
		{
			Debug.WriteLine("ServerSync:Start called");
			
			isDownloading = true;
				
			UpdateServerStatus("Downloading content updates");
			UpdateServerProgress("Preparing connection");
			
			// Becomes true as soon as one project needs downloading, even if GetProject then
			// returns null or every file is already up to date.
			filesDownloaded = false;
			
			try
			{
				//Create a new authentication header object
				AuthHeader authHeader = new AuthHeader();
				
				//Now fill the header's values
				authHeader.Username	= AppSettings.UserName;
				authHeader.Password	= AppSettings.Password;

				//Create an instance of the webservice proxy class
				BRANELORProjectService projectService = new BRANELORProjectService();
				
				//Set the web service URL
				if(AppSettings.ServerName != "")
				{
					projectService.Url = AppSettings.ServerName + @"/BRANELORProjectService.asmx";
				}
				
				//Specify the credentials to the webservice
				projectService.AuthHeaderValue = authHeader;
				

				XmlDocument xDoc = new XmlDocument();
				XmlNode manifestNode = projectService.GetManifest();
				// ImportNode with deep=true copies the returned node into xDoc; a node owned by
				// another document cannot be appended directly.
				xDoc.AppendChild(xDoc.ImportNode(manifestNode, true));
				Manifest serverManifest = new Manifest();
				serverManifest.LoadProjectsFromManifest(xDoc);
				Manifest devManifest = new Manifest();
				devManifest.Load(false);

				// now we have the list of current projects and their creation time
				// we need to iterate through the projects and see if we need to update
				foreach (Project proj in serverManifest.AllProjects)
				{
					if(stopDownloadRequested)
						break;
					
					// look for project in dev manifest
					bool found = false;
					foreach(Project devProj in devManifest.AllProjects)
					{
						if(devProj.ID == proj.ID)
						{
							// found it, check version
							if ((!formSync.ForceOverwrite) && (devProj.Version.CompareTo(proj.Version) >= 0))
                                found = true;
							// Only the first device project with a matching ID is compared.
							break;
						}
					}

					// if the project is already on the device and the versions are the same 
					// or device version is later than the server version, don't download it.
					if(found)
						continue;

					filesDownloaded = true;
						
					//Call the web method
					UpdateServerProgress(String.Format("{0} downloading", proj.Title));
					results = projectService.GetProject(proj.ID);			
			
					//If the web method returns NULL then
					//skip the rest of this processing
					if (results == null)
					{
						continue;
					}
					
					//Make sure the project directory exists
					CreateDeviceDirectory(Path.DirectorySeparatorChar + proj.ID.ToString());

					//Now iterate through the returned rows
					foreach (FSDataSet.FSInfoRow row in results.Tables[0].Rows)
					{
						// A stop request is seen only between files; the file in progress always
						// completes.
						if(stopDownloadRequested)
							break;

							//Skip entries whose path would leave the content folder
							if (!IsInsideContentFolder(row.FullName))
							{
								UpdateServerProgress(String.Format("{0} skipped", row.FileName));
								continue;
							}

							//If this row's a directory then
							//simply create it
							if (row.Type == "Directory")
							{
								//Make sure the local directory exists
								UpdateServerProgress(String.Format("{0} checking directory", proj.Title));
								if (Directory.Exists(AppSettings.ContentLocation + row.FullName))
									continue;
								else
								{
									UpdateServerProgress(String.Format("{0} creating",row.FileName));
									CreateDeviceDirectory(row.FullName);
								}
							}
							else
							{
								UpdateServerProgress(String.Format("{0} checking file", row.FileName));
								System.IO.FileInfo localFileInfo = new System.IO.FileInfo(AppSettings.ContentLocation + row.FullName);
								if (localFileInfo.Exists)
								{
									// The local file counts as current if it is newer than the
									// server time minus 5 seconds. Server 12:00:10 with local
									// 12:00:06 is skipped; local 12:00:05 is equal, so it is
									// downloaded again.
									if (DateTime.Compare(row.LastWriteTime.AddSeconds(-5), localFileInfo.LastWriteTime) < 0)
									{
										UpdateServerProgress(String.Format("{0} is up to date...skipping", row.FileName));
										continue;
									}
									else
									{
										// The stale copy is removed before the download, so if
										// DownloadFile throws, the file is missing until a later
										// sync.
										localFileInfo.Delete();
									}
								}
									
								UpdateServerProgress(String.Format("{0} downloading", row.FileName));
								// The whole file arrives as one byte array held in memory.
								byte[] result	= projectService.DownloadFile(row.FullName);
									
								using (Stream stream = localFileInfo.Create())
								{
									BinaryWriter writer = new BinaryWriter(stream);
									writer.Write(result);
									writer.Flush();
									writer.Close();
								}

								// update creation time of file on device
								FileCreationTime.FileInfo fileInfo = new FileCreationTime.FileInfo(AppSettings.ContentLocation + row.FullName);
								// The server's write time is stored as the device creation time,
								// while the check above compares the local last write time.
								fileInfo.CreationTime = row.LastWriteTime;
								
								Thread.Sleep(100);
							}						
					}
				}
				
				// This status is set even after a stop; the progress line below tells the cases
				// apart.
				UpdateServerStatus("Local content is up to date");
				if(stopDownloadRequested)
				{
					UpdateServerProgress(String.Format("{0:g} : Download interrupted", DateTime.Now));
				}
				else if(filesDownloaded)
				{
					UpdateServerProgress(String.Format("{0:g} : Download completed successfully", DateTime.Now));
					// finished, now delete manifest.xml
					try
					{
						File.Delete(AppSettings.ContentLocation + "manifest.xml");
					}
					catch(FileNotFoundException){}
				}
				else
					UpdateServerProgress(String.Format("{0:g} : No downloads required", DateTime.Now));
			}
			catch (SoapException soapException)
			{
				results = null;
				// Captures the text after "FSException: " up to the first character that is not a
				// letter, digit or space. For example, "FSException: Project not found. at ..."
				// yields "Project not found".
				Regex r = new Regex(@"\S*FSException: (?<Message>[a-zA-Z0-9 ]*)", RegexOptions.Multiline);
				Match match = r.Match(soapException.Message);
				if (!match.Success)
					UpdateServerProgress(soapException.Message);
				else
					UpdateServerProgress(match.Groups["Message"].Value);
			}
			catch(XmlException)
			{
				results = null;
				UpdateServerStatus("Download error");
				UpdateServerProgress("Download stopped because of error");
			}
			catch(Exception)
			{
				UpdateServerStatus("Download error");
				UpdateServerProgress("Download stopped because of error");				
			}

			// Reached on every path, so the flag never stays set after a failure.
			isDownloading = false;
			
			Manifest suiteManifest = new Manifest();
			suiteManifest.Load(true);

			FormSync.UpdateButtonServerSync(true);
			FormSync.UpdateButtonServerSyncText("Sync");
			FormSync.UpdateButtonOK(true);

			// Cleared so the next StartDownload is not stopped straight away.
			stopDownloadRequested = false;
			Debug.WriteLine("ServerSync:StartCheckThread ended");
			formSync.Invoke(formSync.serverThreadFinishedDelegate, new object[]{filesDownloaded});
		}

		private void UpdateServerStatus(string Status)
		{
			if(formSync == null)
				return;
			
			formSync.UpdateServerStatus(Status);
		}

		private void UpdateServerProgress(string Status)
		{
			if(formSync == null)
				return;
	
			formSync.UpdateServerProgress(Status);
		}

        /// <summary>
        /// Returns true at the first server project that is missing on the device or newer there.
        /// ForceOverwrite is not considered. Any error is reported and gives false.
        /// </summary>
        public bool ContentUpdateAvailable()
		{
			Debug.WriteLine("ServerSync:ContentUpdateAvailable called");
			
			UpdateServerStatus("Checking for content updates");

            try
			{
				//Create a new authentication header object
				AuthHeader authHeader = new AuthHeader();
				
				//Now fill the header's values
				authHeader.Username	= AppSettings.UserName;
				authHeader.Password	= AppSettings.Password;

				//Create an instance of the webservice proxy class
				BRANELORProjectService projectService = new BRANELORProjectService();
				
				//Set the web service URL
				if(AppSettings.ServerName != "")
				{
					projectService.Url = AppSettings.ServerName + @"/BRANELORProjectService.asmx";
				}
				
				//Specify the credentials to the webservice
				projectService.AuthHeaderValue = authHeader;
				

				XmlDocument xDoc = new XmlDocument();
				XmlNode manifestNode = projectService.GetManifest();
				xDoc.AppendChild(xDoc.ImportNode(manifestNode, true));
				Manifest serverManifest = new Manifest();
				serverManifest.LoadProjectsFromManifest(xDoc);
				Manifest devManifest = new Manifest();
				devManifest.Load(false);

				foreach(Project project in serverManifest.AllProjects)
				{
					bool found = false;
					// look for project in dev manifest
					foreach(Project devProject in devManifest.AllProjects)
					{
						if(devProject.ID == project.ID)
						{
							// yep here it is
							// check versions
							if(devProject.Version.CompareTo(project.Version) >= 0)
								found = true;
							break;
						}
					}

					// if the project is already on the device and the versions are the same 
					// or device version is later than the server version, don't download it.
					if(found)
						continue;

					UpdateServerStatus("New updates available");
					return true;
				}

				UpdateServerStatus("Local content is up to date");
			}
			catch (SoapException soapException)
			{
				results = null;
				Regex r = new Regex(@"\S*FSException: (?<Message>[a-zA-Z0-9 ]*)", RegexOptions.Multiline);
				Match match = r.Match(soapException.Message);
				UpdateServerStatus("Download error");
				if (!match.Success)
					UpdateServerProgress("Check stopped because of error");
				else
					UpdateServerProgress("Download stopped because of error");
			}
			catch(XmlException)
			{
				UpdateServerStatus("Download error");
				UpdateServerProgress("Download stopped because of error");
			}
			catch(Exception)
			{
				UpdateServerStatus("Download error");
				UpdateServerProgress("Download stopped because of error");
			}
			return false;
		}
					  
		/// <summary>
		/// Each read does a DNS lookup. Only the first address is compared with loopback, and any
		/// exception reads as not connected.
		/// </summary>
		public bool IsConnected
		{
			get
			{
				try
				{
					// Get host name and IP address list.
					// So 127.0.0.1 seems to be the "default" if the pocket pc is not connected.
					String strHostName = Dns.GetHostName();
					IPHostEntry hostInfo = Dns.GetHostEntry(strHostName);
					String strIPAddress = hostInfo.AddressList[0].ToString();
	
					return  strIPAddress != IPAddress.Parse("127.0.0.1").ToString();
				}
				catch(Exception)
				{
					// If the host address can't be resolved, report no connection.
					return false;
				}				
			}
		}

		private static IPAddress NetIPAddress
		{
			get
			{
				return Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];
			}
		}
		

		#region StartCheck/StopCheck
		/// <summary>
		/// <para>
		/// Starts the check thread moving.
		/// </para>
		/// </summary>
		public void StartCheck()
		{
			Debug.WriteLine("ServerSync:StartCheck called");
			if(!isCheckRunning)
			{
				// Backdates the last check by one interval so UpdateCheckNeeded is already true on
				// the first pass.
				lastUpdateCheck = DateTime.Now.Subtract(TimeSpan.FromSeconds(updateCheckInterval));
				StopCheckRequested = false;
				StartCheckThread();
			}
		}
		
		/// <summary>
		/// <para>
		/// Stops the check thread.
		/// </para>
		/// </summary>
		private void StopCheck()
		{
			Debug.WriteLine("ServerSync:StopCheck called");
			if(isCheckRunning)
			{
				// Only sets the flag; the loop notices it after its current sleep of up to
				// interval seconds.
				StopCheckRequested = true;
			}
		}
		#endregion

		private bool UpdateCheckNeeded
		{
			get
			{
				// True once strictly more than updateCheckInterval seconds have passed since the
				// last check.
				if(lastUpdateCheck.Add(TimeSpan.FromSeconds(updateCheckInterval)) < DateTime.Now)
				{
					return true;
				}
				return false;
			}
		}
		

			

		#region Server Thread Methods
		
		/// <summary>
		/// <para>
		/// Starts the check thread for displaying the server status and
		/// making sure all the content is up to date.
		/// </para>
		/// </summary>
		private void StartCheckThread()
		{
			Debug.WriteLine("ServerSync:StartCheckThread called");
			isCheckRunning = true;
			while(!stopCheckRequested)
			{
				// Connection and update checks are skipped while a download runs.
				if(!isDownloading)
				{
					// if we're connected
					if(isConnected)
					{	
						// but now we're not connected
						if(!IsConnected)
						{
							isConnected = false;
							try
							{
								FormSync.SetNotificationDuration(0);
								FormSync.SetNotificationVisibility(false);
							}
							catch{}
							

							FormSync.UpdateButtonServerSync(false);
							FormSync.UpdateButtonServerSyncText("Sync");
							UpdateServerStatus("Connection unavailable");
						}
						// we're still connected see if it's time to check for updates
						else
						{
							// Check to see if we should update
							if(UpdateCheckNeeded)
							{
								if(ContentUpdateAvailable())
								{
									// The notification is shown only when the sync form is hidden.
									if(!formSync.GetFormVisibility())
									{
										FormSync.SetNotificationDuration(10);
										FormSync.SetNotificationVisibility(true);
									}
								}

								FormSync.UpdateButtonServerSync(true);
								FormSync.UpdateButtonServerSyncText("Sync");

								// Set even when the check failed, since ContentUpdateAvailable
								// returns false on errors, so the next try waits a full interval.
								lastUpdateCheck = DateTime.Now;	
							}
						}
					}
					else	// we were not connected
					{
						// and now we are connected
						if(IsConnected)
						{
							isConnected = true;
							if(ContentUpdateAvailable())
							{
								if(!formSync.GetFormVisibility())
								{
									FormSync.SetNotificationDuration(10);
									FormSync.SetNotificationVisibility(true);
								}
							}
							
							FormSync.UpdateButtonServerSync(true);
							FormSync.UpdateButtonServerSyncText("Sync");

							lastUpdateCheck = DateTime.Now;
						}
					}
				}


				// CheckNowRequested skips only this one sleep. The next pass still checks for
				// updates only if UpdateCheckNeeded allows it.
				if(!stopCheckRequested && !checkNowRequested)
				{
					Thread.Sleep(interval * 1000);
				}
				checkNowRequested = false;
			}
			
			// All flags are reset so StartCheck can start the loop again.
			isCheckRunning		= false;
			stopCheckRequested	= false;
			checkNowRequested	= false;

			Debug.WriteLine("ServerSync:StartCheckThread ended");
		}
		#endregion

		#region Create Device Directory
		/// <summary>
		/// Rejects null, and any segment made only of dots and spaces that contains "..", such as
		/// "\1\..\x". A name like "a..b" is accepted.
		/// </summary>
		private static bool IsInsideContentFolder(string relativePath)
		{
			if (relativePath == null)
				return false;

			foreach (string part in relativePath.Split(new Char [] {'\\', '/'}))
			{
				if (part.IndexOf("..") >= 0 && part.Trim(' ', '.').Length == 0)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Creates each level of the path in turn. It splits on backslash only, so a forward slash
		/// stays inside one segment.
		/// </summary>
		private void CreateDeviceDirectory(string LocalDirectory)
		{
			if(Directory.Exists(AppSettings.ContentLocation + LocalDirectory))
				return;

			string[] splitted_str = LocalDirectory.Split(new Char [] {'\\'});
			string built_dirpath = "";
			foreach (string o in splitted_str)
			{
				built_dirpath = ( built_dirpath + "\\" + o);
				if(!Directory.Exists(AppSettings.ContentLocation + built_dirpath))
				{
					Directory.CreateDirectory(AppSettings.ContentLocation + built_dirpath);
				}
			}
		}

		#endregion

	}
}
