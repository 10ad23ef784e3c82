/*
 * Runs one assessment screen. Open chooses one of three starts: resume when the temp answer file
 * exists, a welcome page that warns about existing answers, or a fresh welcome page. Start,
 * Previous and Next hand navigation to an AssessmentController, which is built with this form. The
 * contents popup holds a tree of project items. Its AfterSelect handler is detached during toolbar
 * clicks and deactivation and attached again afterwards, and afterSelectRegistered records whether
 * it is attached. Toolbar image indexes work as state: UpdateButtons swaps them by what the form
 * controller allows, and the click handler dispatches on them.
 */
using System;
using System.Data.Common;
using System.Drawing;
using System.Windows.Forms;
using BRANELOR.Assessment;

namespace BRANELOR
{
    public partial class frmAssessment : Form
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(frmAssessment));

        /// <summary>
        /// Paths given to Open and later passed to controller.Init; questionFile is also compared
        /// against tree selections so the open assessment is not reopened.
        /// </summary>
        private string questionFile;
        private string answerFile;
        private string tempfile;
        private BRANELORControls.ImageButton imageButtonNavClose;
        /// <summary>
        /// Every attach and detach of treeViewNav_AfterSelect checks this first, so the handler is
        /// not added twice or removed when absent.
        /// </summary>
        private bool afterSelectRegistered;
        /// <summary>
        /// True while a question shows (not the welcome or thanks page). Deactivate reads this, as
        /// it can come after the form is hidden, when every panel reads as not visible.
        /// </summary>
        private bool answering;

        /// <summary>
        /// Created once in the constructor and reused by every Open; Init is what loads a given
        /// question and answer file pair.
        /// </summary>
        private Assessment.AssessmentController controller;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public frmAssessment()
        {
            InitializeComponent();
            // The handheld keeps the toolbar below the client area; here it is docked below the
            // fixed layout. Mono's default font does not fit the 20-pixel buttons, Tahoma does.
            toolBar1.Dock = DockStyle.Bottom;
            // Grows the client height by the toolbar's height so the bottom-docked toolbar sits
            // below the designer layout instead of covering panelNav, which starts at y 238.
            ClientSize = new System.Drawing.Size(ClientSize.Width, ClientSize.Height + toolBar1.Height);
            Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            afterSelectRegistered = false;
            Cursor.Current = Cursors.Default;

            imageButtonNavClose = new BRANELORControls.ImageButton();
            imageButtonNavClose.Image = new System.Drawing.Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("BRANELOR.cancel.png"));
            // In the 116-pixel-wide popup this puts the 16-pixel button at x 99, inside the
            // 18-pixel "Contents" strip on the right.
            imageButtonNavClose.Location = new System.Drawing.Point(panelPopup.Width - 17, 1);
            imageButtonNavClose.Size = new System.Drawing.Size(16, 16);
            imageButtonNavClose.Click += new EventHandler(imageButtonNavClose_Click);
            panelPopup.Controls.Add(imageButtonNavClose);
            // Brought to the front because panel1, docked at the top, covers the same area.
            imageButtonNavClose.BringToFront();
            panelPopup.Visible = false;

            controller = new AssessmentController(this);
        }

        public void Open(string filename, string datafilename, string datatempfilename)
        {
            // Detached before the tree is refilled, so any selection made while repopulating does
            // not reach treeViewNav_AfterSelect and open a file.
            if (afterSelectRegistered)
            {
                treeViewNav.AfterSelect -= new TreeViewEventHandler(treeViewNav_AfterSelect);
                afterSelectRegistered = false;
            }
            questionFile = filename;
            answerFile = datafilename;
            tempfile = datatempfilename;
            Program.Manifest.PopulateProjectItemsTreeView(treeViewNav, Program.FormController.CurrentProject.ID, Program.FormController.CurrentFilename);
            panelThanks.Visible = false;
            // A temp answer file means an assessment was left part way; the welcome page is
            // skipped and the controller resumes from the same three paths.
            answering = System.IO.File.Exists(datatempfilename);
            // Check if we are currently part way through an assessment
            if (answering)
            {
                panelWelcome.Visible = false;
                controller.Init(questionFile, answerFile, tempfile);
                UpdateAssessmentButtons();
            }
            // else check if it has been completed
            else if (System.IO.File.Exists(datafilename))
            {
                // Answers exist but no temp file, so the assessment was finished; Start goes on to
                // Init with the same paths.
                labelWelcome.Text = "You have already completed this assessment press start to lose exisitng answers and start again.";
                panelWelcome.Visible = true;
            }
            else
            {
                // default show the welcome
                labelWelcome.Text = "Press start to begin the assessment";
                panelWelcome.Visible = true;
            }
            
            
            if (!afterSelectRegistered)
            {
                treeViewNav.AfterSelect += new TreeViewEventHandler(treeViewNav_AfterSelect);
                afterSelectRegistered = true;
            }
            UpdateButtons();
        }

        private void Assessment_Closed(object sender, EventArgs e)
        {
            log.Debug("Assessment closed");
            Program.FormController.CloseApp();
        }

        private void imageButtonNavClose_Click(object sender, EventArgs e)
        {
            panelPopup.Visible = false;
        }

        public void DisplayQuestion(Assessment.IQuestion question)
        {
            // The previous question's controls are disposed, not only removed; each question type
            // then builds its own controls in panelAnswer and receives the input panel.
            for (int i = panelAnswer.Controls.Count - 1; i >= 0; i--) panelAnswer.Controls[i].Dispose();
            question.Render(panelAnswer, labelQuestion, sip);
        }

        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if (afterSelectRegistered)
            {
                treeViewNav.AfterSelect -= new TreeViewEventHandler(treeViewNav_AfterSelect);
                afterSelectRegistered = false;
            }
            // Dispatches on the image index, not the button position, so the disabled image set by
            // UpdateButtons lands on an empty case. For example, button 0 shows image 1 when going
            // back is allowed and calls GoBack, and shows image 0 otherwise and does nothing.
            switch (e.Button.ImageIndex)
            {
                case 0:
                    //back
                    break;
                case 1:
                    Program.FormController.GoBack();
                    break;
                case 2:
                    //forward
                    break;
                case 3:
                    Program.FormController.GoForward();
                    break;
                case 4:
                    Program.FormController.GoHome();
                    break;
                case 5:
                    //favourite
                    break;
                case 6:
                    break;
                case 7:
                    break;
                case 8:
                    break;
                case 9:
                    break;
                case 10:
                    panelPopup.Visible = !panelPopup.Visible;
                    // Focus moves to the tree only when the popup has just been shown.
                    if (panelPopup.Visible) treeViewNav.Focus();
                    UpdateButtons();
                    break;
                case 11:
                    break;
                case 12:
                    Program.FormController.GoNext();
                    break;
                case 13:
                    break;
                case 14:
                    Program.FormController.GoPrevious();
                    break;
            }
            // Reattached after navigation so selections in the tree work again.
            if (!afterSelectRegistered)
            {
                treeViewNav.AfterSelect += new TreeViewEventHandler(treeViewNav_AfterSelect);
                afterSelectRegistered = true;
            }
            UpdateButtons();
        }

        /// <summary>
        /// Each handled button toggles between an enabled and a disabled image: 1/0 for back, 3/2
        /// for forward, 14/13 for previous, 12/11 for next. Buttons 2 and 5 keep their designer
        /// images.
        /// </summary>
        private void UpdateButtons()
        {
            // Update buttons
            if (Program.FormController.CanGoBack)
            {
                toolBar1.Buttons[0].ImageIndex=1;
            }
            else
            {
                toolBar1.Buttons[0].ImageIndex=0;
            }
            if (Program.FormController.CanGoForward)
            {
                toolBar1.Buttons[1].ImageIndex=3;
            }
            else
            {
                toolBar1.Buttons[1].ImageIndex=2;
            }
            if (Program.FormController.CanGoPrevious)
            {
                toolBar1.Buttons[3].ImageIndex=14;
            }
            else
            {
                toolBar1.Buttons[3].ImageIndex=13;
            }
            if (Program.FormController.CanGoNext)
            {
                toolBar1.Buttons[4].ImageIndex=12;
            }
            else
            {
                toolBar1.Buttons[4].ImageIndex=11;
            }
        }

        private void UpdateAssessmentButtons()
        {
            
            // Next and Save share the same location, so exactly one shows; on the last question
            // Save takes Next's place.
            buttonNext.Visible = controller.CanGoNext;
            buttonSave.Visible = !controller.CanGoNext;
            buttonPrev.Enabled = controller.CanGoPrevious;
        }
        
        private void menuAbout_Click(object sender, EventArgs e)
        {
            frmAbout s = new frmAbout();
            s.ShowDialog();
            s.Dispose();
        }

        private void menuOptions_Click(object sender, EventArgs e)
        {
            Program.FormController.OpenOptions();
        }

        private void menuUpdateContent_Click(object sender, EventArgs e)
        {
            Program.FormController.OpenSync();
        }

        private void treeViewNav_AfterSelect(object sender, TreeViewEventArgs e)
        {
            log.DebugFormat("Selected {0}", e.Node.Tag);
            string filename = (string)e.Node.Tag;
            if (!String.IsNullOrEmpty(filename))
            {
                // The tag holds a path relative to the project directory; joining it to that
                // directory lets it be compared with the full questionFile path.
                if ((Program.FormController.CurrentProjectDirectory + filename) != questionFile)
                {
                    // only open if its different...
                    Program.FormController.Open(filename);
                    panelPopup.Visible = false;
                    UpdateButtons();
                }
            }
        }

        private void frmAssessment_Activated(object sender, EventArgs e)
        {
            log.Debug("Assessment activated");
            if (!afterSelectRegistered)
            {
                treeViewNav.AfterSelect += new TreeViewEventHandler(treeViewNav_AfterSelect);
                afterSelectRegistered = true;
            }
            UpdateButtons();
        }

        private void frmAssessment_Deactivate(object sender, EventArgs e)
        {
            log.Debug("Assessment deactivated");
            // save the current answer to a temp file
            if (answering)
            {
                // The on-screen answer is read into the controller first so the saved file
                // includes edits to the current question.
                controller.UpdateCurrentAnswer();
                controller.SaveAnswers();
            }
            if (afterSelectRegistered)
            {
                treeViewNav.AfterSelect -= new TreeViewEventHandler(treeViewNav_AfterSelect);
                afterSelectRegistered = false;
            }
        }

        private void sip_EnabledChanged(object sender, EventArgs e)
        {
            if (sip.Enabled)
            {
                // With the input panel up, the answer panel is sized to the space left above it,
                // and the nav panel is not subtracted. With it down, all fixed parts are taken
                // from the client height; for example, a 268 height less 48, 60, 30 and 1 leaves
                // 129.
                panelAnswer.Height = sip.VisibleDesktop.Height - panelHeader.Height - panelQuestion.Height-1;
            }
            else
            {
                panelAnswer.Height = this.ClientRectangle.Height - panelHeader.Height - panelQuestion.Height - panelNav.Height-1;
            }
        }

        private void buttonPrev_Click(object sender, EventArgs e)
        {
            controller.GoPrevious();
            UpdateAssessmentButtons();
        }

        private void buttonNext_Click(object sender, EventArgs e)
        {
            controller.GoNext();
            UpdateAssessmentButtons();
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            panelWelcome.Visible = false;
            // When questionFile is empty, Start only hides the welcome page and answering stays
            // false.
            if (questionFile != string.Empty)
            {
                controller.Init(questionFile, answerFile, tempfile);
                UpdateAssessmentButtons();
                // Set only after Init, so Deactivate starts saving once a question is showing.
                answering = true;
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Reads the last question's on-screen answer first so the save includes it. Leaving the
            // question page afterwards stops Deactivate from saving again.
            controller.UpdateCurrentAnswer();
            controller.SaveAnswers();
            // Submission follows the save, so it runs after the latest answers are written.
            controller.SubmitAnswers();

            panelThanks.Visible = true;
            // Cleared so later Deactivate events no longer save over the submitted answers.
            answering = false;
        }
    }
}
