using System.Windows.Forms;
using System.Xml;

namespace BRANELOR.Assessment
{
    /// <summary>
    /// Base of the question types: the id, type and text from the questions file, and the answer
    /// read from the saved XML, from the answer panel, and written back to XML.
    /// </summary>
    public abstract class Question
    {
        private int id;
        protected QuestionType questionType;
        protected string questionText;

        public int ID
        {
            get { return id; }
            protected set { id = value; }
        }

        public QuestionType QuestionType
        {
            get { return questionType; }
        }

        public string QuestionText
        {
            get { return questionText; }
        }

        public abstract void SetAnswer(XmlNode node);
        public abstract void UpdateAnswer(Panel panel);
        public abstract void WriteAnswer(XmlDocument doc, XmlNode parent);
    }

    /// <summary>
    /// Names must stay lowercase-compatible with the "type" attribute text parsed in
    /// QuestionFactory.
    /// </summary>
    public enum QuestionType
    {
        yesno,
        truefalse,
        shorttext,
        multiradio,
        multicheck
    }

    /// <summary>
    /// no is 0 and yes is 1.
    /// </summary>
    public enum YesNo
    {
        no,
        yes
    }
}
