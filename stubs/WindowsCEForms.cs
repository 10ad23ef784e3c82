// Stand-in for Microsoft.WindowsCE.Forms, the handheld shell's notification bubble and soft
// keyboard, which do not exist off the device. Only the members BRANELOR calls are here.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
    public delegate void ResponseSubmittedEventHandler(object sender, ResponseSubmittedEventArgs e);

    public class ResponseSubmittedEventArgs : EventArgs
    {
        private string response;

        public ResponseSubmittedEventArgs(string response)
        {
            this.response = response;
        }

        public string Response
        {
            get { return response; }
        }
    }

    /// <summary>
    /// The shell's notification bubble: it keeps what it is given and, where the shell would pop
    /// the bubble up, prints its caption to the console. The shell raises ResponseSubmitted when
    /// the user submits the bubble's HTML form.
    /// </summary>
    public class Notification : Component
    {
        private bool visible;

        public string Text;
        public string Caption;
        public bool Critical;
        public int InitialDuration;
        public Icon Icon;

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (value && !visible) Console.WriteLine("Notification shown: " + Caption);
                visible = value;
            }
        }

        public event ResponseSubmittedEventHandler ResponseSubmitted;

        public void RaiseOnResponseSubmitted(string response)
        {
            if (ResponseSubmitted != null)
                ResponseSubmitted(this, new ResponseSubmittedEventArgs(response));
        }
    }

    /// <summary>
    /// The soft keyboard. The desktop left visible is the screen's working area.
    /// </summary>
    public class InputPanel : Component
    {
        private bool enabled;

        public event EventHandler EnabledChanged;

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value) return;
                enabled = value;
                if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty);
            }
        }

        public Rectangle VisibleDesktop
        {
            get { return Screen.PrimaryScreen.WorkingArea; }
        }
    }
}
