/*
 * Starts the updater's Windows Forms UI. It creates a log4net logger and hooks handlers that log
 * fatal errors. It carries user settings over from an earlier settings file once, then runs
 * MainForm until that form closes.
 */
using System;
using System.Windows.Forms;

using log4net;
using System.Reflection;

namespace FenveLia.FA1010.Updater
{
    static class Program
    {
        static Program()
        {
            // Creates a logger named after Program, shared through the static Logger property.
            Logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        public static ILog Logger { get; set; }

        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Program.Logger.Info("Application Start");
            
            // With this handler attached, exceptions on the UI thread are logged instead of
            // showing the default error dialog, and the application keeps running.
            Application.ThreadException += (sender, e) =>
            {
                Logger.Fatal("ThreadException", e.Exception);
            };
            AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
            {
                Logger.Fatal("UnhandledException");
                Application.Exit();
            };

            // Runs while the saved flag is still false; setting the flag and saving it stops the
            // upgrade from repeating on later starts.
            if (!Properties.Settings.Default.IsConfigureUpgraded) {
                Properties.Settings.Default.Upgrade();
                // Mono saves a value still at its default as empty; set, the defaults are kept.
                Properties.Settings.Default.Target = Properties.Settings.Default.Target;
                Properties.Settings.Default.LastAddress = Properties.Settings.Default.LastAddress;
                Properties.Settings.Default.IsConfigureUpgraded = true;
                Properties.Settings.Default.Save();
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());

            Program.Logger.Info("Application Finished");
        }

    }
}
