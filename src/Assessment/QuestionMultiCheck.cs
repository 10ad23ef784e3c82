using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

namespace BRANELOR.Assessment
{
    /// <summary>
    /// Keeps the chosen answers as option texts without duplicates, feeding Render, UpdateAnswer
    /// and WriteAnswer.
    /// </summary>
    class QuestionMultiCheck : Question, IQuestion
    {
        // Create new QuestionMultiCheck object
        // Need a unique ID (Key) to distinguish the question
        // Need the question XML
        public QuestionMultiCheck(XmlNode node)
        {
            // Load the base, unique ID and question type
            ID = int.Parse(((XmlElement)node).GetAttribute("id"));
            // Every child of node is cast to XmlElement, so a text or comment child throws
            // InvalidCastException here.
            questionType = QuestionType.multicheck;

            // Load the question text
            questionText = ((XmlElement)node).GetAttribute("text");

            // Load the option XML
            foreach (XmlNode optionNode in node.ChildNodes)
                if (((XmlElement)optionNode).HasAttribute("text"))
                    options.Add(((XmlElement)optionNode).GetAttribute("text"));
        }

        // Cache the options
        private List<String> options = new List<String>();

        // Cache chosen answers
        private List<string> answers = new List<string>();

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(QuestionMultiCheck));

        // Implement specific render method
        public void Render(System.Windows.Forms.Panel panel, System.Windows.Forms.Label labelQuestion, Microsoft.WindowsCE.Forms.InputPanel sip)
        {
            // Clear the panel, update the question and the working
            panel.Controls.Clear();
            labelQuestion.Text = questionText;

            log.Debug("Render called");
            // Clear the panel, update the question and the working
            panel.Controls.Clear();

            labelQuestion.Text = questionText;

            // Update the options
            int x = 50;
            int y = 3;
            foreach (String text in options)
            {
                CheckBox newbox = new CheckBox();
                newbox.Location = new System.Drawing.Point(x, y);
                newbox.Size = new System.Drawing.Size(150, 15);
                // A box starts ticked only when its text is among the answers from SetAnswer or
                // UpdateAnswer, so an answer matching no current option is never shown.
                newbox.Checked = answers.Contains(text);
                newbox.Text = text;
                panel.Controls.Add(newbox);
                // Rows are 15 high and step 18 apart, leaving a 3 pixel gap; the fifth box starts
                // at y = 3 + 4 * 18 = 75.
                y += 18;
            }
        }

        // Set answers from the incoming data
        public override void SetAnswer(System.Xml.XmlNode node)
        {
            // Clear current answers
            answers.Clear();

            // Iterate through all the incoming nodes
            foreach (XmlNode answerNode in node.ChildNodes)
            {
                // Set the answer for option nodes
                if (answerNode.Name == "option")
                    if (((XmlElement)answerNode).HasAttribute("text"))
                        if (!answers.Contains(((XmlElement)answerNode).Attributes["text"].Value))
                            answers.Add(((XmlElement)answerNode).Attributes["text"].Value);
            }
        }

        // Update the assessment from the display
        public override void UpdateAnswer(System.Windows.Forms.Panel panel)
        {
            // Clear current answers
            answers.Clear();
            // Any exception while walking the panel is swallowed, so answers can be left holding
            // only the boxes read before the failure.
            try
            {
                // Iterate through the panel's controls
                foreach (System.Windows.Forms.Control control in panel.Controls)
                {
                    // Update the answer if the control is a CheckBox
                    if (control.GetType() == typeof(CheckBox))
                    {
                        // Answers are keyed by option text, not position, so two options with the
                        // same text tick and untick together.
                        String text = ((CheckBox)control).Text;
                        if (answers.Contains(text) == false)
                            if (((CheckBox)control).Checked == true)
                                answers.Add(text);
                    }
                }
            }
            catch (Exception)
            {
                // Ignore errors while reading the controls
            }
        }

        // Write the info for this question
        public override void WriteAnswer(XmlDocument doc, XmlNode parent)
        {
            // Writes one option element per chosen answer, in the order the answers were gathered;
            // with no answers nothing is appended to parent.
            foreach (String text in answers)
            {
                XmlNode option = doc.CreateElement("option");
                XmlAttribute attrText = doc.CreateAttribute("text");
                attrText.Value = text;
                option.Attributes.Append(attrText);
                parent.AppendChild(option);
            }
        }
    }
}
