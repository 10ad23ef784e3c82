using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using log4net;
using Microsoft.WindowsCE.Forms;

namespace BRANELOR.Assessment
{
    /// <summary>
    /// This class generates and controls a display of a question.
    /// It is a short text question type
    /// </summary>
    class QuestionShortText : Question, IQuestion
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(QuestionShortText));

        /// <summary>
        /// Kept from the last Render so the focus handlers can show and hide the soft keyboard.
        /// </summary>
        private InputPanel sip;
        private string answertext;

        /// <summary>
        /// Contructor which passes in a node from the questions file 
        /// </summary>
        /// <param name="node"></param>

        public QuestionShortText(XmlNode node)
        {
            this.ID = Int32.Parse(((XmlElement)node).GetAttribute("id"));
            this.questionType = QuestionType.shorttext;

            questionText = ((XmlElement)node).GetAttribute("text");
        }
        
        /// <summary>
        /// Populates the given panel with the question
        /// </summary>
        /// <param name="panel"></param>
        /// <param name="labelQuestion"></param>
        /// <param name="sip"></param>
        public void Render(Panel panel, Label labelQuestion, Microsoft.WindowsCE.Forms.InputPanel sip)
        {
            panel.Controls.Clear();
            this.sip = sip;
            labelQuestion.Text = questionText;
            
            TextBox tb = new TextBox();
            // Focus toggles the soft keyboard. The form's EnabledChanged handler then resizes the
            // answer panel to fit.
            tb.GotFocus += new EventHandler(answer_GotFocus);
            tb.LostFocus += new EventHandler(answer_LostFocus);
            // Shows the previously loaded or edited text, so returning to the question keeps it.
            tb.Text = answertext;
            tb.BackColor = Color.AliceBlue;
            tb.ForeColor = Color.DimGray;
            tb.Multiline = true;
            tb.WordWrap = true;

            tb.Size = new System.Drawing.Size(195, 40);
            tb.Location = new System.Drawing.Point(20, 20);
            panel.Controls.Add(tb);
        }

        /// <summary>
        /// Saves the answer from the given xml node
        /// </summary>
        /// <param name="node"></param>
        public override void SetAnswer(XmlNode node)
        {
            answertext = node.InnerText;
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
                // Assumes the text box from Render is the panel's first control. Otherwise the
                // exception is swallowed and the previous text stays.
                answertext = ((TextBox)panel.Controls[0]).Text;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Write the answer to an xml node
        /// </summary>
        /// <param name="node"></param>
        public override void WriteAnswer(XmlDocument doc, XmlNode parent)
        {
            parent.InnerText = answertext;
        }

        private void answer_GotFocus(object sender, EventArgs e)
        {
            sip.Enabled = true;
        }

        private void answer_LostFocus(object sender, EventArgs e)
        {
            sip.Enabled = false;
        }
        
    }
}
