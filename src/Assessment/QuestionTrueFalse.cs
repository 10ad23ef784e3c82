/*
 * Models a yes/no assessment question built from an XML element's id and text attributes. Render
 * draws two radio buttons from the stored answer, and UpdateAnswer reads the choice back from that
 * panel, so Render must run first. SetAnswer and WriteAnswer move the answer to and from XML text.
 */
#define DEBUG				// must define DEBUG as part of project settings

using System;
using System.Xml;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using BRANELORControls;
using log4net;
using WMPLib;

namespace BRANELOR.Assessment
{
	class QuestionTrueFalse : Question, IQuestion
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(QuestionTrueFalse));

		/// <summary>
		/// Defaults to true, so an unanswered question renders with Yes checked and writes True.
		/// </summary>
		private bool answer = true;

		public QuestionTrueFalse( XmlNode node )
		{
			this.ID = int.Parse( ((XmlElement) node).GetAttribute( "id" ) );
			this.questionType = QuestionType.truefalse;
			this.questionText = ((XmlElement)node).GetAttribute( "text" );
		}

		public void Render( Panel panel, Label labelQuestion, InputPanel sip )
		{
			log.Debug( "Render called" );

			panel.Controls.Clear();
			labelQuestion.Text = this.questionText;

			// create true button
			RadioButton buttonTrue = new RadioButton();
			buttonTrue.Name = "TrueFalse";
			buttonTrue.Location = new Point( 70, 20 );
			buttonTrue.Size = new Size( 50, 15 );
			buttonTrue.Text = "Yes";
			buttonTrue.Checked = this.answer;
			panel.Controls.Add( buttonTrue );

			// create false button
			RadioButton buttonFalse = new RadioButton();
			buttonFalse.Name = "TrueFalse";
			buttonFalse.Location = new Point( 140, 20 );
			buttonFalse.Size = new Size( 50, 15 );
			buttonFalse.Text = "No";
			buttonFalse.Checked = !this.answer;
			panel.Controls.Add( buttonFalse );
		}

		public override void SetAnswer( XmlNode node )
		{
			log.Debug( "SetAnswer called" );
			try
			{
				// bool.Parse accepts only true or false text in any letter case; other text, such
				// as "yes" or "1", ends in the catch and becomes true.
				this.answer = bool.Parse( node.InnerText );
			}
			catch ( Exception ) // default to true
			{
				this.answer = true;
			}
		}

		public override void UpdateAnswer( Panel panel )
		{
			try
			{
				// Index 0 is the Yes button because Render adds it first; if the cast or the index
				// fails, the exception is swallowed and the previous answer stays.
				RadioButton buttonTrue = (RadioButton)panel.Controls[0];
				this.answer = buttonTrue.Checked;
			}
			catch (Exception)
			{}
		}

		public override void WriteAnswer( XmlDocument doc, XmlNode parent )
		{
			// Writes "True" or "False", which SetAnswer parses back to the same value.
			parent.InnerText = this.answer.ToString();
		}
	}

}
