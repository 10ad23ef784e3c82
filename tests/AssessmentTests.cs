/*
 * Drives the sample course's assessment screen and checks what it shows and what it writes to the
 * data folder. The first four tests start the program, open quiz.aml from the project list and
 * push the form through its click, activation and deactivation handlers. They assert on panels,
 * labels and the quiz's .tmp and .dat files. The last two skip the list: one rebuilds each
 * question of quiz.aml through QuestionFactory and round-trips an answer, and one runs
 * AssessmentController directly on a small assessment written to the content folder.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;
using BRANELOR.Assessment;
using Xunit;

namespace BRANELOR.Tests
{
    public class AssessmentTests
    {
        /// <summary>
        /// Gives DataLocation + course + "/quiz" + extension; the tests expect a .tmp file after
        /// leaving mid-way, none after a save, and the saved answers in the .dat file.
        /// </summary>
        private static string DataFile(string extension)
        {
            return AppSettings.DataLocation + ProgramFixture.Course + "/quiz" + extension;
        }

        private static Label Label(Form form, string name)
        {
            return ProgramFixture.Get<Label>(form, name);
        }

        /// <summary>
        /// Walks all five questions: the control at index 1 of panelAnswer is checked on question 1
        /// and again on question 5, and the saved .dat must hold "no" for id 1 and an option with
        /// text "jpg" for id 5.
        /// </summary>
        [Fact]
        public void AnAssessmentIsTakenToTheEndSavedAndThenSaidToBeCompleted()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form main = program.Start();
                Form form = Screen.OpenFromList(main, ProgramFixture.Course, "quiz.aml");
                Assert.IsType<frmAssessment>(form);
                Assert.True(ProgramFixture.Get<Panel>(form, "panelWelcome").Visible);

                ProgramFixture.Call(form, "buttonStart_Click", null, null);
                // Layout checks: the header must end at or above the top of the question panel,
                // and the nav panel at or above the toolbar.
                Assert.True(ProgramFixture.Get<Panel>(form, "panelHeader").Bottom <= ProgramFixture.Get<Panel>(form, "panelQuestion").Top);
                Assert.True(ProgramFixture.Get<Panel>(form, "panelNav").Bottom <= ProgramFixture.Get<ToolBar>(form, "toolBar1").Top);
                Assert.Equal("Sample Assessment", Label(form, "labelTitle").Text);
                Assert.Equal("Basics", Label(form, "labelSection").Text);
                Assert.Equal("1/5", Label(form, "labelQuestionNumber").Text);
                Panel answer = ProgramFixture.Get<Panel>(form, "panelAnswer");
                ((RadioButton)answer.Controls[1]).Checked = true;
                // Four Next clicks go from 1/5 to 5/5, and by then the section label has moved
                // from Basics to Choices.
                for (int i = 0; i < 4; i++) ProgramFixture.Call(form, "buttonNext_Click", null, null);
                Assert.Equal("Choices", Label(form, "labelSection").Text);
                Assert.Equal("5/5", Label(form, "labelQuestionNumber").Text);
                Assert.True(ProgramFixture.Get<Button>(form, "buttonSave").Visible);
                ((CheckBox)answer.Controls[1]).Checked = true;

                ProgramFixture.Call(form, "buttonSave_Click", null, null);
                Assert.True(ProgramFixture.Get<Panel>(form, "panelThanks").Visible);
                Assert.False(File.Exists(DataFile(".tmp")));
                XmlDocument saved = new XmlDocument();
                saved.Load(DataFile(".dat"));
                Assert.Equal("no", saved.SelectSingleNode("/answers/answer[@id='1']").InnerText);
                Assert.Equal("jpg", saved.SelectSingleNode("/answers/answer[@id='5']/option/@text").Value);

                // Opening quiz.aml again must come back to this same form object, whose welcome
                // now says the assessment is already completed.
                Program.FormController.Open("quiz.aml");
                Assert.Contains("already completed", Label(form, "labelWelcome").Text);
            }
        }

        /// <summary>
        /// Question 1 is answered and the form is left on question 2, yet reopening skips the
        /// welcome and shows 1/5 with the radio button still checked, so resuming begins at the
        /// first question with the stored answers.
        /// </summary>
        [Fact]
        public void LeavingMidWaySavesAndReopeningResumesWithTheAnswersGiven()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form form = Screen.OpenFromList(program.Start(), ProgramFixture.Course, "quiz.aml");
                ProgramFixture.Call(form, "buttonStart_Click", null, null);
                Panel answer = ProgramFixture.Get<Panel>(form, "panelAnswer");
                ((RadioButton)answer.Controls[1]).Checked = true;
                ProgramFixture.Call(form, "buttonNext_Click", null, null);
                ProgramFixture.Call(form, "frmAssessment_Deactivate", null, null);
                Assert.True(File.Exists(DataFile(".tmp")));

                Program.FormController.Open("quiz.aml");
                Assert.False(ProgramFixture.Get<Panel>(form, "panelWelcome").Visible);
                Assert.Equal("1/5", Label(form, "labelQuestionNumber").Text);
                Assert.True(((RadioButton)answer.Controls[1]).Checked);
            }
        }

        /// <summary>
        /// Leaving before Start and leaving after a save must both write no .tmp, and the last
        /// assert shows that the leave after saving did not turn the finished attempt back into one
        /// to resume.
        /// </summary>
        [Fact]
        public void LeavingFromTheWelcomeOrAfterSaveWritesNothingAndComingBackSaysCompleted()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                // As under Mono, Deactivate comes after the program has hidden the form.
                Form form = Screen.OpenFromList(program.Start(), ProgramFixture.Course, "quiz.aml");
                Program.FormController.GoBack();
                ProgramFixture.Call(form, "frmAssessment_Deactivate", null, null);
                Assert.False(File.Exists(DataFile(".tmp")));

                Program.FormController.GoForward();
                ProgramFixture.Call(form, "buttonStart_Click", null, null);
                for (int i = 0; i < 4; i++) ProgramFixture.Call(form, "buttonNext_Click", null, null);
                ProgramFixture.Call(form, "buttonSave_Click", null, null);
                Program.FormController.GoBack();
                ProgramFixture.Call(form, "frmAssessment_Deactivate", null, null);
                Program.FormController.GoForward();
                Assert.Contains("already completed", Label(form, "labelWelcome").Text);
            }
        }

        /// <summary>
        /// After the click with 10, selecting the second node of treeViewNav must open the video
        /// viewer, and one GoBack must land on the assessment again, so the selection opened a
        /// single page.
        /// </summary>
        [Fact]
        public void APageChosenInTheContentsPopupOpensOnce()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                Form form = Screen.OpenFromList(program.Start(), ProgramFixture.Course, "quiz.aml");
                ProgramFixture.Call(form, "frmAssessment_Activated", null, null);
                ProgramFixture.Click(form, 10);
                TreeView contents = ProgramFixture.Get<TreeView>(form, "treeViewNav");
                contents.SelectedNode = contents.Nodes[1];
                ProgramFixture.Pump();
                Assert.IsType<frmVideo>(Screen.Current);

                Program.FormController.GoBack();
                Assert.Same(form, Screen.Current);
            }
        }

        [Fact]
        public void EachQuestionTypeWritesItsAnswerAndReadsItBack()
        {
            XmlDocument questions = new XmlDocument();
            questions.Load(Path.Combine(ProgramFixture.Samples, ProgramFixture.Course, "quiz.aml"));
            // Answers in the order of the //question nodes in quiz.aml, written as the inner XML
            // of an answer element; choice answers are option elements with a text attribute.
            string[] given = { "no", "False", "a picture", "<option text=\"Video\" />", "<option text=\"png\" /><option text=\"wmv\" />" };
            int i = 0;
            foreach (XmlNode node in questions.SelectNodes("//question"))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml("<answer>" + given[i] + "</answer>");
                Question question = QuestionFactory.Instance.BuildQuestion(node);
                // SetAnswer fills the question, Render puts its controls on a fresh panel and
                // UpdateAnswer reads them back, so the assert fails if any step drops or alters
                // the answer.
                question.SetAnswer(doc.DocumentElement);

                Panel panel = new Panel();
                ((IQuestion)question).Render(panel, new Label(), new Microsoft.WindowsCE.Forms.InputPanel());
                question.UpdateAnswer(panel);
                XmlElement written = doc.CreateElement("answer");
                question.WriteAnswer(doc, written);
                Assert.Equal(given[i++], written.InnerXml);
            }
            // The sample must hold exactly five questions: more would run past the given array,
            // and fewer fail here.
            Assert.Equal(5, i);
        }

        [Fact]
        public void AQuestionOfUnknownTypeIsLeftOut()
        {
            using (ProgramFixture program = new ProgramFixture())
            {
                // Question 1 has the unknown type essay; question 2 is an ordinary yesno question.
                File.WriteAllText(AppSettings.ContentLocation + "odd.aml", "<assessment title=\"Odd\"><section title=\"S\">"
                    + "<question id=\"1\" type=\"essay\" text=\"?\" /><question id=\"2\" type=\"yesno\" text=\"Yes?\" /></section></assessment>");
                frmAssessment form = new frmAssessment();
                new AssessmentController(form).Init(AppSettings.ContentLocation + "odd.aml", AppSettings.DataLocation + "odd.dat", AppSettings.DataLocation + "odd.tmp");
                // Only the yesno question is counted and shown, so the unknown one is dropped from
                // both the numbering and the order.
                Assert.Equal("1/1", form.labelQuestionNumber.Text);
                Assert.Equal("Yes?", Label(form, "labelQuestion").Text);
                form.Dispose();
            }
        }
    }
}
