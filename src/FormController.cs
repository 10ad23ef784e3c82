/*
 * Coordinates which form is on screen and keeps a browser-like history of the files opened in the
 * current project. OpenProject resets the history and opens the project's default item, or falls
 * back to the main project list. Open trims forward entries, appends the new file and shows it
 * through OpenFile, which picks a viewer form by extension. The Go methods move curHistoryIdx and
 * reopen the stored file, and mainDisplayed decides whether stepping back from the first entry
 * returns to the main list. Viewer forms are created on first use and then reused.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using log4net;
using BRANELOR.Domain;

namespace BRANELOR
{
    public class FormController
    {
        #region Instance Fields
        private static readonly log4net.ILog log = LogManager.GetLogger(typeof(FormController));
        /// <summary>
        /// Files opened in this project, oldest first. Entries after curHistoryIdx are the forward
        /// history.
        /// </summary>
        private List<HistoryEntry> historyList;
        /// <summary>
        /// Index into historyList of the shown entry. -1 means no entry is shown, as after a reset
        /// or while the main list is on screen.
        /// </summary>
        private int curHistoryIdx;
        private Project currentProject;
        private ProjectItem defaultProjectItem;
        /// <summary>
        /// True when the main list sits before the first history entry, so back and home can return
        /// to it. Cleared when a project is opened with displayMainForm false.
        /// </summary>
        private bool mainDisplayed;

        private frmReader frmReader;
        private frmFlash frmFlash;
        private frmAssessment frmAssessment;
        private frmVideo frmVideo;
        private frmImage frmImage;
        private frmSync frmSync;
        private frmMain frmMain;
        private frmOptions frmOptions;

        /// <summary>
        /// Form last shown by navigation. It is hidden when another form replaces it and shown
        /// again when sync or options close.
        /// </summary>
        private Form currentForm;
        #endregion
        #region Constructor
        /// <summary>
        /// Starts on the main list with an empty history. When update checks are on and a user name
        /// is set, a delayed sync check is scheduled, which creates the sync form at once.
        /// </summary>
        public FormController()
        {
            log.Debug("Called contructor");
            mainDisplayed = true;
            curHistoryIdx = -1;
            historyList = new List<HistoryEntry>();
            if (AppSettings.CheckForContentUpdates && !String.IsNullOrEmpty(AppSettings.UserName))
            {
                FrmSync.ServerSyncStartCheckDelayed();
            }
        }
        #endregion
        #region Start
        /// <summary>
        /// With a start project configured it is opened with false, so mainDisplayed becomes false
        /// and back cannot leave the project. With Guid.Empty the main list is built instead.
        /// </summary>
        public Form Start()
        {
            log.Debug("Called start");
            if (AppSettings.StartProjectId == Guid.Empty)
                return OpenMain();
            else
                return OpenProject(AppSettings.StartProjectId, false);
        }
        #endregion
        #region OpenProject
        /// <summary>
        /// creates a form for the set project or displays full project list
        /// </summary>
        /// <param name="projectId">project to display</param>
        /// <param name="displayMainForm">if true don't go to the main project list but go to previous page</param>
        /// <returns>form</returns>
        public Form OpenProject(Guid projectId, bool displayMainForm)
        {
            log.DebugFormat("Called OpenProject ProjectID: {0}", projectId.ToString());
            // The history is cleared first so navigation never crosses projects, and the index
            // returns to -1 so the first Open lands at 0.
            historyList.Clear();
            curHistoryIdx = -1;
            currentProject = Program.Manifest.GetProject(projectId);
            defaultProjectItem = null;
            if (currentProject != null)
                defaultProjectItem = currentProject.GetDefaultProjectItem();
            // With a default item, mainDisplayed is cleared only when displayMainForm is false.
            // When it is true, the flag keeps its previous value.
            if (defaultProjectItem != null)
            {
                if (!displayMainForm)
                    mainDisplayed = false;
                Open(defaultProjectItem.Filename);
                return currentForm;
            }
            else
            {
                // With no default item, or no project for the ID, the main list is created if it
                // does not exist yet. Otherwise the existing main list is shown again and the
                // current project is dropped.
                if (this.frmMain == null)
                {
                    mainDisplayed = true;
                    return OpenMain();
                }

                mainDisplayed = true;
                this.frmMain.Visible = true;
                currentForm = this.frmMain;
                currentProject = null;
                return currentForm;
            }

        }
        #endregion
        #region Utility Properties
        public bool CanGoForward
        {
            get
            {
                // True when entries exist beyond the current index. For example, 3 entries at
                // index 1 gives true, and at index 2 gives false.
                return historyList.Count > 0 && curHistoryIdx < (historyList.Count - 1);
            }
        }

        public bool CanGoBack
        {
            get
            {
                // With the main list behind the history, index 0 can still go back, to the main
                // list. Otherwise back needs index 1 or more.
                if (mainDisplayed)
                {
                    return historyList.Count >= 0 && curHistoryIdx >= 0;
                }
                else
                {
                    return historyList.Count > 0 && curHistoryIdx > 0;
                }
            }
        }

        public bool CanGoNext
        {
            get
            {
                // Asks the manifest whether an item follows the current file in the project's
                // order. CurrentProject must be set.
                return Program.Manifest.HasNext(CurrentProject.ID, CurrentFilename);
            }
        }

        public bool CanGoPrevious
        {
            get
            {
                return Program.Manifest.HasPrevious(CurrentProject.ID, CurrentFilename);
            }
        }

        public frmReader FrmReader
        {
            get
            {
                // Each viewer form is created on first access and kept for the controller's
                // lifetime, so the same instance serves every later file of its kind.
                if (frmReader == null)
                    frmReader = new frmReader();
                return frmReader;
            }
        }

        public frmFlash FrmFlash
        {
            get
            {
                if (frmFlash == null)
                    frmFlash = new frmFlash();
                return frmFlash;
            }
        }

        public frmVideo FrmVideo
        {
            get
            {
                if (frmVideo == null)
                    frmVideo = new frmVideo();
                return frmVideo;
            }
        }

        public frmImage FrmImage
        {
            get
            {
                if (frmImage == null)
                    frmImage = new frmImage();
                return frmImage;
            }
        }

        public frmAssessment FrmAssessment
        {
            get
            {
                if (frmAssessment == null)
                    frmAssessment = new frmAssessment();
                return frmAssessment;
            }
        }

        public frmSync FrmSync
        {
            get
            {
                if (frmSync == null)
                    frmSync = new frmSync();
                return frmSync;
            }
        }

        public frmOptions FrmOptions
        {
            get
            {
                if (frmOptions == null)
                    frmOptions = new frmOptions();
                return frmOptions;
            }
        }

        public Project CurrentProject
        {
            get { return currentProject; }
            set { currentProject = value; }
        }

        public string CurrentFilename
        {
            get
            {
                // Null when no project is open, when the main list is shown (index -1) or when the
                // index is outside the history.
                if (CurrentProject == null)
                    return null;
                if (curHistoryIdx == -1)
                    return null;
                if (historyList.Count > 0 && curHistoryIdx >= 0 && curHistoryIdx < historyList.Count)
                    return historyList[curHistoryIdx].Filename;
                return null;
            }
        }

        public string CurrentProjectDirectory
        {
            get
            {
                if (currentProject != null)
                {
                    // A project's content sits in a subfolder named by its ID under the content
                    // root. The trailing backslash lets a relative file name be appended directly.
                    return AppSettings.ContentLocation + CurrentProject.ID.ToString() + "\\";
                }
                else
                {
                    return AppSettings.ContentLocation;
                }
            }
        }

        public string CurrentDataDirectory
        {
            get
            {
                if (currentProject != null)
                {
                    // Same layout as the content folder, but under the data root, where assessment
                    // results are kept per project.
                    return AppSettings.DataLocation + currentProject.ID.ToString() + "\\";
                }
                else
                {
                    return AppSettings.DataLocation;
                }
            }
        }
        #endregion

        #region OpenMain
        /// <summary>
        /// Builds a new main form each time and makes it current. It does not hide the form shown
        /// before.
        /// </summary>
        private Form OpenMain()
        {
            log.DebugFormat("Called OpenMain");
            this.frmMain = new frmMain();
            currentForm = this.frmMain;
            return currentForm;
        }

        #endregion
        #region Open File
        public void Open(string filename)
        {
            log.DebugFormat("Called Open (filename: {0})", filename);
            // The lock covers only the history update, not the form switch that follows.
            Monitor.Enter(this);
            // Drops the forward entries past the current index. For example, with 4 entries at
            // index 1, entries 3 and 2 are removed, the new file becomes entry 2 and the index
            // moves to 2.
            while (historyList.Count > curHistoryIdx + 1)
            {
                log.DebugFormat("Removing history item {0}:{1}", historyList.Count - 1, historyList[historyList.Count - 1].Filename);
                historyList.RemoveAt(historyList.Count - 1);
            }

            HistoryEntry he = new HistoryEntry(filename);
            log.DebugFormat("Adding history item {0}:{1}", historyList.Count, he.Filename);
            historyList.Add(he);
            curHistoryIdx++;
            Monitor.Exit(this);
            // OpenFile shows the matching viewer and hides the previous form.
            OpenFile(filename);
        }

        public void GoForward()
        {
            log.DebugFormat("Called GoForward (curHistoryIdx={0})", curHistoryIdx);
            // Does nothing at the last entry. Otherwise the stored file name is opened again
            // through OpenFile.
            if (curHistoryIdx + 1 < historyList.Count)
            {
                curHistoryIdx++;
                Form old = currentForm;
                currentForm = OpenFile(historyList[curHistoryIdx].Filename);
                currentForm.Show();
                if (currentForm != null && currentForm != old)
                {
                    old.Hide();
                }
            }
        }

        public void GoBack()
        {
            log.DebugFormat("Called GoBack (curHistoryIdx={0})", curHistoryIdx);
            Form old;
            // From the first entry with the main list behind it, the index drops to -1 and the
            // main list is shown. The main list is built first if it was never created.
            if (mainDisplayed && curHistoryIdx == 0)
            {
                // return to main
                curHistoryIdx--;
                old = currentForm;
                if (this.frmMain == null)
                {
                    OpenMain();
                }
                this.frmMain.Show();
                old.Hide();
                currentForm = this.frmMain;
            }
            else
            {
                // Otherwise back steps only while an earlier entry exists. At index 0 with no main
                // list behind, nothing happens.
                if (curHistoryIdx > 0)
                {
                    curHistoryIdx--;
                    old = currentForm;
                    currentForm = OpenFile(historyList[curHistoryIdx].Filename);
                    currentForm.Show();
                    if (currentForm != null && currentForm != old)
                    {
                        old.Hide();
                    }
                }
            }
        }

        public void GoNext()
        {
            log.DebugFormat("Called GoNext (curHistoryIdx={0})", curHistoryIdx);
            // The following item is opened as a new history entry through Open, so any forward
            // history is discarded.
            ProjectItem item = Program.Manifest.GetNext(CurrentProject.ID, CurrentFilename);
            Open(item.Filename);
        }

        public void GoPrevious()
        {
            log.DebugFormat("Called GoPrevious (curHistoryIdx={0})", curHistoryIdx);
            ProjectItem item = Program.Manifest.GetPrevious(CurrentProject.ID, CurrentFilename);
            Open(item.Filename);
        }

        public void GoHome()
        {
            log.DebugFormat("Called GoHome (curHistoryIdx={0})", curHistoryIdx);
            Form old;
            // Home means the main list when it sits behind the history, with the index at -1.
            // Otherwise it means the first history entry.
            if (mainDisplayed)
            {
                curHistoryIdx = -1;
                old = currentForm;
                if (this.frmMain == null)
                {
                    OpenMain();
                }
                this.frmMain.Show();
                old.Hide();
                currentForm = this.frmMain;
            }
            else
            {
                curHistoryIdx = 0;
                old = currentForm;
                currentForm = OpenFile(historyList[curHistoryIdx].Filename);
                currentForm.Show();
                if (currentForm != null && currentForm != old)
                {
                    old.Hide();
                }
            }
        }

        public void GoDefault()
        {
            log.DebugFormat("Called GoDefault (curHistoryIdx={0})", curHistoryIdx);
            // Jumps to the first history entry, which OpenProject filled with the project's
            // default item. The history must not be empty.
            curHistoryIdx = 0;
            Form old = currentForm;
            currentForm = OpenFile(historyList[curHistoryIdx].Filename);
            currentForm.Show();
            if (currentForm != null && currentForm != old)
            {
                old.Hide();
            }
        }

        public void CloseApp()
        {
            log.Debug("Called CloseApp");
            // Closes only the forms that have been created, and closes the main form last.
            if (frmAssessment != null)
                frmAssessment.Close();
            if (frmFlash != null)
                frmFlash.Close();
            if (frmImage != null)
                frmImage.Close();
            if (frmReader != null)
                frmReader.Close();
            if (frmSync != null)
                frmSync.Close();
            if (frmVideo != null)
                frmVideo.Close();
            if (frmOptions != null)
                frmOptions.Close();
            if (frmMain != null)
                frmMain.Close();
        }
        #endregion
        #region Utility methods
        private Form OpenFile(string filename)
        {
            log.DebugFormat("Called OpenFile (filename={0})", filename);
            // The content path and the assessment data paths come from the same relative name. For
            // example, 'unit1\test.aml' is read from the project's content folder, with
            // 'unit1\test.dat' and 'unit1\test.tmp' beside it in the data folder.
            string fullFilename = CurrentProjectDirectory + filename;
            string assessmentXmlFilename = Path.GetDirectoryName(CurrentDataDirectory + filename) + "\\" + Path.GetFileNameWithoutExtension(CurrentDataDirectory + filename) + ".dat";
            string assessmentTmpFilename = Path.GetDirectoryName(CurrentDataDirectory + filename) + "\\" + Path.GetFileNameWithoutExtension(CurrentDataDirectory + filename) + ".tmp";
            Form f; // will always be set
            Form old = currentForm;
            // The extension picks the viewer. Audio and video types share the video form, and
            // .html, .htm and any unlisted extension go to the reader form.
            switch (Path.GetExtension(fullFilename))
            {
                case ".jpg":
                case ".png":
                case ".gif":
                    FrmImage.Open(fullFilename);
                    f = frmImage;
                    break;

                case ".wmv":
                case ".asf":
                case ".wma":
                case ".mp3":
                    FrmVideo.Open(fullFilename);
                    f = FrmVideo;
                    break;

                case ".swf":
                    FrmFlash.Open(fullFilename);
                    f = FrmFlash;
                    break;

                case ".aml":
                    FrmAssessment.Open(fullFilename, assessmentXmlFilename, assessmentTmpFilename);
                    f = frmAssessment;
                    break;

                case ".html":
                case ".htm":
                default:
                    FrmReader.Open(fullFilename);
                    f = frmReader;
                    break;
            }
            currentForm = f;
            currentForm.Show();
            // The previous form is hidden only after the new one is shown. It is not hidden when
            // the same viewer is reused for the next file.
            if (old != null && old != f)
            {
                old.Hide();
            }
            return f;
        }

        /// <summary>
        /// Reloads the project list only if the main form has been created.
        /// </summary>
        public void RefreshMainProjectList()
        {
            if (this.frmMain != null)
            {
                frmMain.LoadProjects(true);
            }
        }
        #endregion
        #region Form instance fields and properties

        /// <summary>
        /// Sync and options appear in place of the current form without changing currentForm, so
        /// closing them shows the form that was active before.
        /// </summary>
        public void OpenSync()
        {
            FrmSync.Show();
            currentForm.Hide();
        }

        public void CloseSync(bool RestartRequired)
        {
            currentForm.Show();
            frmSync.Hide();
        }

        public void CloseOptions()
        {
            currentForm.Show();
            FrmOptions.Hide();
        }

        public void OpenOptions()
        {
            FrmOptions.Show();
            currentForm.Hide();
        }
        #endregion
    }
}
