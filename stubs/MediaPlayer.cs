// Stand-in for Windows Media Player (AxWMPLib and WMPLib), which cannot run here. Setting URL
// starts "playing" the file, pause() pauses it; nothing is decoded or heard.
using System.Drawing;
using System.Windows.Forms;

namespace WMPLib
{
    public enum WMPPlayState
    {
        wmppsUndefined = 0,
        wmppsStopped = 1,
        wmppsPaused = 2,
        wmppsPlaying = 3
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : Control
    {
        private string url;
        private WMPLib.WMPPlayState state = WMPLib.WMPPlayState.wmppsUndefined;
        private PlayerControls controls;

        /// <summary>
        /// A plain field in this stub: setting it only stores the flag, unlike the Windows Media
        /// Player control, whose fullScreen property switches the video to full screen.
        /// </summary>
        public bool fullScreen;

        public AxWindowsMediaPlayer()
        {
            controls = new PlayerControls(this);
        }

        public string URL
        {
            get { return url; }
            set { url = value; state = WMPLib.WMPPlayState.wmppsPlaying; Invalidate(); }
        }

        public WMPLib.WMPPlayState playState
        {
            get { return state; }
        }

        public PlayerControls Ctlcontrols
        {
            get { return controls; }
        }

        public class PlayerControls
        {
            private AxWindowsMediaPlayer player;

            public PlayerControls(AxWindowsMediaPlayer player)
            {
                this.player = player;
            }

            public void pause()
            {
                player.state = WMPLib.WMPPlayState.wmppsPaused;
                player.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.DrawString(state + ": " + url, Font, Brushes.Black, ClientRectangle);
        }
    }
}
