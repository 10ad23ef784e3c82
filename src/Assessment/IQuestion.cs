/*
 * Contract for a question that renders itself into a panel with a label and input panel, reads the
 * answer back, and writes it to XML.
 */
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Xml;

namespace BRANELOR.Assessment
{
    public interface IQuestion
    {
        int ID { get; }
        QuestionType QuestionType { get; }
        string QuestionText { get; }
        void Render(Panel panel, Label textQuestion, InputPanel sip);
        void UpdateAnswer(Panel panel);
        void WriteAnswer(XmlDocument doc, XmlNode parent);
    }
}
