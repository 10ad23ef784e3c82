/*
 * Prepares each test by pointing the static AppSettings content and data folders at a new
 * temporary root, and by default copies the sample packages in. Start then sets up Program's
 * FormController and Manifest, shows the first form and pumps its messages. Get and Call reach
 * private fields and handlers by reflection, and Click drives toolbar actions by image index.
 * Dispose detaches the main form's timer handler, disposes the open forms and deletes the root.
 * Screen builds the main screen's steps on these helpers.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace BRANELOR.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, over a temporary copy of the sample packages in
    /// stubs/content, and reaches into its forms as a user would.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public const string Course = "6b1e2f3a-0c4d-4e5f-8a9b-1c2d3e4f5a60";
        public const string Module = "7c2f3a4b-1d5e-4f60-9bac-2d3e4f5a6b71";
        /// <summary>
        /// Found by climbing four folders up from the test's base directory, so it depends on where
        /// the test assembly is built.
        /// </summary>
        public static readonly string Samples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs", "content"));

        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each fixture has its own root.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "branelor-" + Guid.NewGuid().ToString("N"));
        public Form Started;

        public ProgramFixture(bool withSamples = true)
        {
            // The trailing backslash matters because callers join file names straight on, as in
            // ContentLocation + "manifest.xml".
            AppSettings.ContentLocation = (Root + "/Content/").Replace('/', '\\');
            AppSettings.DataLocation = (Root + "/Data/").Replace('/', '\\');
            // These are static, so values left by an earlier test are reset here.
            AppSettings.StartProjectId = Guid.Empty;
            AppSettings.CheckForContentUpdates = false;
            Directory.CreateDirectory(AppSettings.ContentLocation);
            if (withSamples) Copy(Samples, AppSettings.ContentLocation);
        }

        /// <summary>
        /// Each path is rebuilt as `to` plus the part after `from`. For example, from "C:\s" and
        /// the file "C:\s\a\b.htm" give to + "\a\b.htm". For this to work, `from` must not end in a
        /// separator. Overwrite is on, so copying over files that already exist succeeds.
        /// </summary>
        public static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            // Folders are made first, so each File.Copy finds its target folder, and empty folders
            // are kept as well.
            foreach (string dir in Directory.GetDirectories(from, "*", SearchOption.AllDirectories))
                Directory.CreateDirectory(to + dir.Substring(from.Length));
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                File.Copy(file, to + file.Substring(from.Length), true);
        }

        /// <summary>
        /// Program.Main's steps, without the message loop: the tests pump it themselves.
        /// </summary>
        public Form Start()
        {
            Program.FormController = new FormController();
            Program.Manifest = new Manifest();
            Program.Manifest.Load(false);
            Started = Program.FormController.Start();
            Started.Show();
            // Runs queued messages so the form's load and paint work is done before the test
            // asserts.
            Pump();
            return Started;
        }

        public static void Pump(int times = 5)
        {
            // Each round processes pending messages and then sleeps 10 ms, so the default is about
            // 50 ms.
            for (int i = 0; i < times; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// DeclaredOnly limits each lookup to one type, which is why Get and Call walk BaseType
        /// themselves to reach private members that are inherited.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;

        public static T Get<T>(object owner, string field)
        {
            // The loop has no end test. If no type in the chain declares the field, type becomes
            // null past object and the next GetField call throws.
            for (Type type = owner.GetType(); ; type = type.BaseType)
                if (type.GetField(field, Any) != null) return (T)type.GetField(field, Any).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            // GetMethod throws AmbiguousMatchException if a type declares overloads of that name.
            for (Type type = owner.GetType(); ; type = type.BaseType)
                if (type.GetMethod(method, Any) != null) return type.GetMethod(method, Any).Invoke(owner, args);
        }

        /// <summary>
        /// Clicks the toolbar button that shows the given image, as the viewers tell actions apart.
        /// </summary>
        public static void Click(Form form, int imageIndex)
        {
            ToolBar bar = Get<ToolBar>(form, "toolBar1");
            foreach (ToolBarButton button in bar.Buttons)
            {
                // The first button with that image is the one pressed.
                if (button.ImageIndex == imageIndex)
                {
                    // Calls the handler directly with that button in the event args, then pumps so
                    // any form it opens is shown.
                    Call(form, "toolBar1_ButtonClick", bar, new ToolBarButtonClickEventArgs(button));
                    Pump();
                    return;
                }
            }
            throw new InvalidOperationException("No toolbar button shows image " + imageIndex);
        }

        public static int[] Images(Form form)
        {
            // Returns the buttons' image indexes in toolbar order.
            ToolBar bar = Get<ToolBar>(form, "toolBar1");
            int[] images = new int[bar.Buttons.Count];
            for (int i = 0; i < images.Length; i++) images[i] = bar.Buttons[i].ImageIndex;
            return images;
        }

        public void Dispose()
        {
            // frmMain's timer is static: a later test's frmMain must not find this one's handler.
            frmMain main = Started == null ? null : Get<frmMain>(Program.FormController, "frmMain");
            // Started is null when Start was never called, and then there is no timer to detach.
            if (main != null)
                Get<Timer>(main, "myTimer").Tick -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), main, "TimerEventProcessor");
            // Copied into a list first, because disposing a form takes it out of
            // Application.OpenForms during the loop.
            foreach (Form form in new System.Collections.Generic.List<Form>(EnumerateOpenForms()))
            {
                form.Dispose();
            }
            // A folder still in use is left behind rather than failing the test.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }

        private static System.Collections.Generic.IEnumerable<Form> EnumerateOpenForms()
        {
            foreach (Form form in Application.OpenForms) yield return form;
        }
    }
}

namespace BRANELOR.Tests
{
    /// <summary>
    /// What a user does on the main screen.
    /// </summary>
    public static class Screen
    {
        public static Form Current
        {
            get { return ProgramFixture.Get<Form>(Program.FormController, "currentForm"); }
        }

        public static TreeNode Find(TreeNodeCollection nodes, string projectId)
        {
            foreach (TreeNode node in nodes)
            {
                // Depth first: each node's Tag is compared with the id as a Guid, and the node's
                // children are searched before its next sibling.
                if (node.Tag.Equals(new Guid(projectId))) return node;
                TreeNode found = Find(node.Nodes, projectId);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// Shows the item list, selects the project in the tree and activates one of its pages.
        /// </summary>
        public static Form OpenFromList(Form main, string projectId, string filename)
        {
            ListView list = ProgramFixture.Get<ListView>(main, "ProjectItemListView");
            // The button with image 4 is clicked only while the list is hidden, which the method
            // relies on to show it.
            if (!list.Visible) ProgramFixture.Click(main, 4);
            TreeView tree = ProgramFixture.Get<TreeView>(main, "treeView1");
            tree.SelectedNode = Find(tree.Nodes, projectId);
            foreach (ListViewProjectItem item in list.Items)
                item.Selected = item.Filename == filename;
            ProgramFixture.Call(main, "ProjectItemListView_ItemActivate", list, EventArgs.Empty);
            ProgramFixture.Pump();
            // Returns the form the controller switched to, which is the viewer when a page opened.
            return Current;
        }
    }
}
