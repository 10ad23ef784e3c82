/*
 * Starts the application: it configures log4net, creates the shared form controller and manifest,
 * loads the manifest and then runs the message loop on the form that the controller's Start
 * returns.
 */
using System;
using System.Windows.Forms;
using log4net;
using System.Reflection;
using System.IO;
using log4net.Config;

namespace BRANELOR
{
    static class Program
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Program));
        /// <summary>
        /// Static so that other code reaches the single controller and manifest created in Main.
        /// </summary>
        public static FormController FormController;
        public static Manifest Manifest;

        [MTAThread]
        static void Main()
        {
            //Configure log4net
            XmlConfigurator.Configure();
            string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
            // The config file is looked up beside the running assembly's first module, so it must
            // sit in the application directory.
            XmlConfigurator.Configure(new FileInfo(path + "\\log4netConfig.xml"));
            log.Info("Log4net configured");

            log.Info("Application starting");
            FormController = new FormController();
            Manifest = new Manifest();
            Manifest.Load(false);

            Application.Run(FormController.Start());
            log.Info("Application stopping");
        }
    }
}
