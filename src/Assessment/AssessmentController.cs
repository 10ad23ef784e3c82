/*
 * Loads one questionnaire XML into a flat list of questions, each paired with its section title,
 * and shows them on the form one at a time. If the temp file exists, its answers are restored into
 * the questions first. The current index points into both lists, and GoNext and GoPrevious store
 * the answer on the form's panel into the current question before moving. SaveAnswers writes every
 * question's answer to the temp file, and SubmitAnswers moves that file onto the answer file, so a
 * save has to come before a submit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BRANELOR.Assessment
{
    /// <summary>
    /// Drives frmAssessment through the questions of one .aml file: which question is shown, the
    /// answers in progress (the .tmp file) and the finished answers (the .dat file).
    /// </summary>
    public class AssessmentController
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(AssessmentController));

        private frmAssessment form;
        /// <summary>
        /// Parallel to sectionTitles: the same index gives a question and the title of its section.
        /// </summary>
        private List<Question> questions = new List<Question>();
        private List<string> sectionTitles = new List<string>();
        /// <summary>
        /// Zero-based index into both lists; with no questions loaded, ShowQuestion's questions[0]
        /// throws.
        /// </summary>
        private int current;
        private string answerFile;
        private string tempFile;

        public AssessmentController(frmAssessment form)
        {
            this.form = form;
        }

        /// <summary>
        /// Reads the questions, gives them the saved answers when the assessment is in progress,
        /// and shows the first one.
        /// </summary>
        public void Init(string questionFile, string answerFile, string tempFile)
        {
            log.DebugFormat("Init {0}", questionFile);
            this.answerFile = answerFile;
            this.tempFile = tempFile;
            questions.Clear();
            sectionTitles.Clear();

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            doc.XmlResolver = null;
            doc.Load(questionFile);
            form.labelTitle.Text = doc.DocumentElement.GetAttribute("title");
            foreach (XmlNode section in doc.DocumentElement.SelectNodes("section"))
            {
                foreach (XmlNode node in section.SelectNodes("question"))
                {
                    Question question = QuestionFactory.Instance.BuildQuestion(node);
                    // A node the factory cannot build is skipped, and its title is skipped with
                    // it, so the two lists stay aligned.
                    if (question == null) continue;
                    questions.Add(question);
                    // Example: section "A" with two questions and section "B" with one give the
                    // titles A, A, B.
                    sectionTitles.Add(((XmlElement)section).GetAttribute("title"));
                }
            }

            if (File.Exists(tempFile))
            {
                XmlDocument answers = new XmlDocument();
                answers.XmlResolver = null;
                answers.Load(tempFile);
                foreach (Question question in questions)
                {
                    // Answers are matched by the id attribute that SaveAnswers writes; a question
                    // with no matching element keeps whatever answer it was built with.
                    XmlNode answer = answers.DocumentElement.SelectSingleNode("answer[@id='" + question.ID + "']");
                    if (answer != null) question.SetAnswer(answer);
                }
            }

            // Restored answers do not change the starting point: the first question is shown.
            current = 0;
            ShowQuestion();
        }

        private void ShowQuestion()
        {
            form.DisplayQuestion((IQuestion)questions[current]);
            form.labelSection.Text = sectionTitles[current];
            // Example: the first of five questions shows "1/5".
            form.labelQuestionNumber.Text = (current + 1) + "/" + questions.Count;
        }

        public bool CanGoNext
        {
            // False on the last question; GoNext does no range check, so callers check this first.
            get { return current < questions.Count - 1; }
        }

        public bool CanGoPrevious
        {
            get { return current > 0; }
        }

        public void GoNext()
        {
            // The panel is read before current moves, so the answer shown is stored in the
            // question it belongs to.
            UpdateCurrentAnswer();
            current++;
            ShowQuestion();
        }

        public void GoPrevious()
        {
            UpdateCurrentAnswer();
            current--;
            ShowQuestion();
        }

        public void UpdateCurrentAnswer()
        {
            // SaveAnswers writes only what each question holds, so the panel's edits reach the
            // file only after this has run.
            questions[current].UpdateAnswer(form.panelAnswer);
        }

        /// <summary>
        /// Writes every question's answer to the temp file.
        /// </summary>
        public void SaveAnswers()
        {
            XmlDocument doc = new XmlDocument();
            // One answer element per question, carrying its ID, which is the shape Init reads
            // back.
            XmlElement root = doc.CreateElement("answers");
            doc.AppendChild(root);
            foreach (Question question in questions)
            {
                XmlElement answer = doc.CreateElement("answer");
                answer.SetAttribute("id", question.ID.ToString());
                root.AppendChild(answer);
                question.WriteAnswer(doc, answer);
            }
            // Creates the temp file's folder if it is missing; nothing happens when it already
            // exists.
            Directory.CreateDirectory(new FileInfo(tempFile).DirectoryName);
            doc.Save(tempFile);
        }

        /// <summary>
        /// The saved answers become the finished ones.
        /// </summary>
        public void SubmitAnswers()
        {
            // File.Move throws when the target exists, so the old answer file is deleted first.
            // The temp file is gone afterwards, so the next Init restores no answers.
            if (File.Exists(answerFile)) File.Delete(answerFile);
            File.Move(tempFile, answerFile);
        }
    }
}
