/*
 * Shows or hides the Start icon and input-panel button on a form's window through the aygshell
 * SHFullScreen call. Each public method picks a show or hide flag, finds the form's native window
 * by class name and caption, and returns true when SHFullScreen returns nonzero.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BRANELOR
{
    /// <summary>
    /// SHFullScreen Helper Class
    /// </summary>
    class SHFullScreenHelper
    {
        // OS Flags for SHFullScreen
        private const int SHFS_SHOWSIPBUTTON = 0x0004;
        private const int SHFS_HIDESIPBUTTON = 0x0008;
        private const int SHFS_SHOWSTARTICON = 0x0010;
        private const int SHFS_HIDESTARTICON = 0x0020;

        // Window class name of .NET Compact Framework forms
        private const string formWindowClassName = "#NETCF_AGL_BASE_";

        /// <summary>
        /// SHFullScreen gets one SHFS flag for each call here, so the Start icon and the
        /// input-panel button are toggled by separate calls.
        /// </summary>
        [DllImport("aygshell.dll")]
        private static extern int SHFullScreen(IntPtr hWnd, int dwState);
        [DllImport("coredll.dll")]
        private static extern IntPtr FindWindow(string className,
          string windowName);
        [DllImport("coredll.dll")]
        private static extern int GetClassName(IntPtr hWnd,
          System.Text.StringBuilder className, int maxCount);

        public static bool ShowStartIcon(Form f, bool bShow)
        {
            int iFlag = bShow ? SHFS_SHOWSTARTICON : SHFS_HIDESTARTICON;

            return SHFullScreen(GetWindowHandle(f), iFlag) != 0;
        }

        public static bool ShowSIPButton(Form f, bool bShow)
        {
            int iFlag = bShow ? SHFS_SHOWSIPBUTTON : SHFS_HIDESIPBUTTON;

            return SHFullScreen(GetWindowHandle(f), iFlag) != 0;
        }

        /// <summary>
        /// The window is matched by class name and the form's current Text, so two forms with the
        /// same caption can resolve to the wrong window, and if none matches IntPtr.Zero is passed
        /// on.
        /// </summary>
        private static IntPtr GetWindowHandle(Form f)
        {
            return FindWindow(formWindowClassName, f.Text);
        }
    }
}
