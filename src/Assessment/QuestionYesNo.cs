using System;
using System.Windows.Forms;
using System.Xml;

namespace BRANELOR.Assessment
{
    /// <summary>
    /// This class generates and controls a display of a question.
    /// It is a yes/no question type.
    /// </summary>
    class QuestionYesNo : Question, IQuestion
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(QuestionYesNo));

        /// <summary>
        /// Answers default to yes until one is loaded or changed.
        /// </summary>
        private YesNo answer = YesNo.yes;

        /// <summary>
        /// Contructor which passes in a node from the questions file 
        /// </summary>
        /// <param name="node"></param>
        public QuestionYesNo(XmlNode node)
        {
            this.ID = Int32.Parse(((XmlElement)node).GetAttribute("id"));
            this.questionType = QuestionType.yesno;

            this.questionText = ((XmlElement)node).GetAttribute("text");
        }
        
        /// <summary>
        /// Populates the given panel with the question
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="labelQuestion"></param>
        public void Render(Panel panel, Label labelQuestion, Microsoft.WindowsCE.Forms.InputPanel sip)
        {
            log.Debug("Render called");
            panel.Controls.Clear();
            labelQuestion.Text = questionText;

            RadioButton radioButtonYes = new RadioButton();
            radioButtonYes.Location = new System.Drawing.Point(70, 20);
            radioButtonYes.Size = new System.Drawing.Size(50, 15);
            radioButtonYes.Text =  "Yes";
            // Both buttons sit in the same panel, so they act as one group and only one stays
            // checked.
            radioButtonYes.Checked = (answer == YesNo.yes);
            radioButtonYes.Name = "YesNo";
            panel.Controls.Add(radioButtonYes);

            RadioButton radioButtonNo = new RadioButton();
            radioButtonNo.Location = new System.Drawing.Point(140, 20);
            radioButtonNo.Size = new System.Drawing.Size(50, 15);
            radioButtonNo.Text = "No";
            radioButtonNo.Checked = (answer == YesNo.no);
            radioButtonNo.Name = "YesNo";
            panel.Controls.Add(radioButtonNo);

        }

        /// <summary>
        /// Saves the answer from the given xml node
        /// </summary>
        /// <param name="node"></param>
        public override void SetAnswer(XmlNode node)
        {
            log.Debug("SetAnswer called");
            try
            {
                // Parses the stored name without regard to case. Empty, unknown or missing text
                // falls back to yes.
                answer = (YesNo)Enum.Parse(typeof(YesNo), node.InnerText, true);
            }
            catch (Exception)
            {
                answer = YesNo.yes;
            }
        }

        /// <summary>
        /// Updates the internal answer with the answer from the given Panel
        /// It should be the same panel as the one used for the render
        /// </summary>
        /// <param name="panel"></param>

        public override void UpdateAnswer(Panel panel)
        {
            try
            {
                // Relies on Render adding the Yes button first. If the panel holds something else,
                // the cast fails and the answer is kept.
                RadioButton radioButtonYes = (RadioButton)panel.Controls[0];

                answer = radioButtonYes.Checked ? YesNo.yes : YesNo.no;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Write the answer to an xml node
        /// </summary>
        /// <param name="node"></param>
        public override void WriteAnswer(XmlDocument doc,XmlNode parent)
        {
            // Writes the enum name, which SetAnswer parses back.
            parent.InnerText = answer.ToString();
        }
    }
}
