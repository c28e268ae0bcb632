/*
 * Holds the process entry point, a process-wide holder for an IApp, and a set of named UI
 * commands. Main hands its arguments straight to App.Instance.Start. AppManager's Application
 * stays null until Initialize stores an app, and each later call replaces it.
 */
using System;
using System.Resources;


namespace DownloadManagerGold
{
    public class AppManager
    {        
        /// <summary>
        /// Created by the static initializer, so Instance never returns null and needs no lock.
        /// </summary>
        static AppManager instance = new AppManager();

        IApp application;

        /// <summary>
        /// Private, so the static instance is the only AppManager.
        /// </summary>
        AppManager()
        {
        }

        public static AppManager Instance
        {
            get
            {                
                return instance;
            }
        }


        public IApp Application
        {
            get
            {
                return application;
            }
        }

        public void Initialize(IApp app)
        {             
            application = app;            
        }
    }

    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for COM-based features
        /// such as the clipboard and common dialogs.
        /// </summary>
        [STAThread]
        static void Main(string[] args)        
        {
            App.Instance.Start(args);
        }
    }

    /// <summary>
    /// Each command is one shared static object identified by its name string, so every use of,
    /// say, PauseAll reaches the same instance.
    /// </summary>
    public class ApplicationCommands
    {
        public static Elegant.Ui.Command NewDownload = new Elegant.Ui.Command("NewDownload");
        public static Elegant.Ui.Command StartDownload = new Elegant.Ui.Command("StartDownload");
        public static Elegant.Ui.Command PauseDownload = new Elegant.Ui.Command("PauseDownload");
        public static Elegant.Ui.Command DeleteDownload = new Elegant.Ui.Command("DeleteDownload");
        public static Elegant.Ui.Command PauseAll = new Elegant.Ui.Command("PauseAll");
        public static Elegant.Ui.Command RemoveCompleted= new Elegant.Ui.Command("RemoveCompleted");
        public static Elegant.Ui.Command OptionsDlg = new Elegant.Ui.Command("OptionsDlg");
        public static Elegant.Ui.Command MailMessage = new Elegant.Ui.Command("MailMessage");
        public static Elegant.Ui.Command Scheduler = new Elegant.Ui.Command("Scheduler");
        public static Elegant.Ui.Command EditTheDownload = new Elegant.Ui.Command("EditTheDownload");
        public static Elegant.Ui.Command AboutDialog = new Elegant.Ui.Command("AboutDialog");
    }
}
