/*
 * Lazily created singleton that turns a question XML node into the matching Question subclass,
 * chosen by the node's type attribute parsed without regard to case. Any failure in parsing or in
 * a question constructor is logged and yields null, so callers get either a built question or null
 * and never an exception.
 */
using System;
using log4net;
using System.Xml;

namespace BRANELOR.Assessment
{
    public sealed class QuestionFactory
    {
        private QuestionFactory()
        {
        }
        private static QuestionFactory instance = null;
        private static readonly object padlock = new object();
        /// <summary>
        /// Errors from this class are logged under the FormController logger name.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(FormController));

        public static QuestionFactory Instance
        {
            get
            {
                // Holding the lock across both the check and the creation makes concurrent first
                // calls share one instance.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new QuestionFactory();
                    }

                    return instance;
                }
            }
        }

        public Question BuildQuestion(XmlNode node)
        {
            try
            {
                // With ignoreCase true, type="YesNo" parses as yesno; a missing type attribute, a
                // node that is not an element, or an unknown name throws and ends in the catch
                // below.
                switch ((QuestionType)Enum.Parse(typeof(QuestionType), ((XmlElement)node).Attributes["type"].Value, true))
                {
                    case QuestionType.yesno:
                        return new QuestionYesNo(node);
                    case QuestionType.truefalse:
                        return new QuestionTrueFalse(node);
                    case QuestionType.shorttext:
                        return new QuestionShortText(node);
                    case QuestionType.multiradio:
                        return new QuestionMultiRadio(node);
                    case QuestionType.multicheck:
                        return new QuestionMultiCheck(node);
                    // Reached only by a numeric type string such as "7", which Enum.Parse accepts
                    // without checking that it names a defined member.
                    default:
                        return null;
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the question constructors are caught here as well.
                log.Error("Unable to build question", ex);
                return null;
            }
        }
    }
}
