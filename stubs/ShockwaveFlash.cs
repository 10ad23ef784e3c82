// Stand-in for AxShockwaveFlashObjects, the Flash player ActiveX control, which cannot run here.
// It keeps the movie and the variables it is given; the movie's events are raised through the
// RaiseOn... methods, where the player would raise them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AxShockwaveFlashObjects
{
    public delegate void _IShockwaveFlashEvents_OnReadyStateChangeEventHandler(object sender, _IShockwaveFlashEvents_OnReadyStateChangeEvent e);
    public delegate void _IShockwaveFlashEvents_FSCommandEventHandler(object sender, _IShockwaveFlashEvents_FSCommandEvent e);

    public class _IShockwaveFlashEvents_OnReadyStateChangeEvent
    {
        public int newState;

        public _IShockwaveFlashEvents_OnReadyStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public class _IShockwaveFlashEvents_FSCommandEvent
    {
        public string command;
        public string args;

        public _IShockwaveFlashEvents_FSCommandEvent(string command, string args)
        {
            this.command = command;
            this.args = args;
        }
    }

    public class AxShockwaveFlash : Control
    {
        private string movie;
        private Dictionary<string, string> variables = new Dictionary<string, string>();

        public event _IShockwaveFlashEvents_OnReadyStateChangeEventHandler OnReadyStateChange;
        public event _IShockwaveFlashEvents_FSCommandEventHandler FSCommand;

        public string Movie
        {
            get { return movie; }
            set { movie = value; Invalidate(); }
        }

        /// <summary>
        /// Does nothing in this stub, unlike the Flash control, whose Play starts the loaded movie.
        /// </summary>
        public void Play()
        {
        }

        /// <summary>
        /// Only stores the value for GetVariable here, whereas the Flash control passes it into the
        /// running movie.
        /// </summary>
        public void SetVariable(string name, string value)
        {
            variables[name] = value;
        }

        public string GetVariable(string name)
        {
            string value;
            return variables.TryGetValue(name, out value) ? value : null;
        }

        public void RaiseOnReadyStateChange(int newState)
        {
            if (OnReadyStateChange != null)
                OnReadyStateChange(this, new _IShockwaveFlashEvents_OnReadyStateChangeEvent(newState));
        }

        public void RaiseOnFSCommand(string command, string args)
        {
            if (FSCommand != null)
                FSCommand(this, new _IShockwaveFlashEvents_FSCommandEvent(command, args));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawString("Flash: " + movie + " " + GetVariable("__branelor_loadMovie"), Font, Brushes.Black, ClientRectangle);
        }
    }
}
