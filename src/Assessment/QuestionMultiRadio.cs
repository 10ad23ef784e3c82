/*
 * Loads a single-choice question from an XML element, shows its options as radio buttons on a
 * panel and writes the chosen option back as XML. The constructor reads the id, the question text
 * and one option per child carrying a text attribute. SetAnswer restores a saved answer, Render
 * checks the button whose text matches it, and UpdateAnswer reads the checked button back after
 * the user edits. The answer field links these calls, so UpdateAnswer must run before WriteAnswer
 * or an earlier answer is written.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Xml;
using log4net;

namespace BRANELOR.Assessment
{
    class QuestionMultiRadio : Question, IQuestion
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(QuestionMultiRadio));

        List<string> options = new List<string>();
        /// <summary>
        /// Text of the selected option; it stays empty until SetAnswer or UpdateAnswer sets it.
        /// </summary>
        string answer = "";

        public QuestionMultiRadio(XmlNode node)
        {
            // Int32.Parse throws if the id attribute is missing or not numeric.
            ID = Int32.Parse(((XmlElement)node).GetAttribute("id"));
            questionType = QuestionType.multiradio;
            questionText = ((XmlElement)node).GetAttribute("text");

            foreach (XmlNode innerNode in node.ChildNodes)
            {
                // Children without a text attribute are skipped, and options keep document order.
                if (((XmlElement)innerNode).HasAttribute("text"))
                    options.Add(((XmlElement)innerNode).GetAttribute("text"));
            }
        }

        public void Render(Panel panel, Label labelQuestion, InputPanel sip)
        {
            panel.Controls.Clear();
            labelQuestion.Text = questionText;

            log.Debug("Render called");

            panel.Controls.Clear();
            labelQuestion.Text = questionText;
            // Buttons stack at a fixed x of 50, with y stepping by 18: 3, 21, 39 and so on.
            int x = 50, y = 3;
            RadioButton radioButton;
            foreach (string optionText in options)
            {
                radioButton = new RadioButton();
                radioButton.Location = new System.Drawing.Point(x, y);
                radioButton.Size = new System.Drawing.Size(150, 15);
                // The selection is restored by text match, so an empty answer checks no button
                // unless an option's text is empty.
                radioButton.Checked = (answer == optionText);
                radioButton.Text = optionText;
                panel.Controls.Add(radioButton);
                y += 18;
            }
        }

        public override void SetAnswer(XmlNode node)
        {
            // The reset makes a node without option children clear the answer; if several option
            // children carry text, the last one wins.
            answer = String.Empty;
            foreach (XmlNode option in node.ChildNodes)
            {
                if (option.Name == "option")
                {
                    if (((XmlElement)option).HasAttribute("text"))
                        answer = ((XmlElement)option).Attributes["text"].Value;
                }
            }
        }

        public override void UpdateAnswer(Panel panel)
        {
            try
            {
                // Takes the first checked radio button; if none is checked, the answer keeps its
                // previous value.
                foreach (Control control in panel.Controls)
                {
                    if (control.GetType() == typeof(RadioButton))
                    {
                        RadioButton radioButton = control as RadioButton;
                        if (radioButton.Checked)
                        {
                            answer = radioButton.Text;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public override void WriteAnswer(XmlDocument doc, XmlNode parent)
        {
            // Uses the same option/text shape that SetAnswer reads, and writes it even when the
            // answer is empty.
            XmlNode element = doc.CreateElement("option");
            XmlAttribute attribute = doc.CreateAttribute("text");
            attribute.Value = answer;
            element.Attributes.Append(attribute);
            parent.AppendChild(element);
        }
    }
}
