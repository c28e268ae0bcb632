/*
 * Runs the program as a single instance. Start asks SingleInstanceTracker whether this process is
 * the first. If it is not, it sends its arguments to the first process and returns. If it is, it
 * registers the queue extension, builds the main window and runs the message loop. After the
 * window closes, it disposes the extensions, which saves their state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DownloadManagerGold.Core.Extensions;
using DownloadManagerGold.Singleton;

namespace DownloadManagerGold
{
    /// <summary>
    /// The running program, one instance at a time: a later start hands its arguments to the first
    /// and ends.
    /// </summary>
    public class App : IApp
    {
        static App instance = new App();

        private List<IExtension> extensions = new List<IExtension>();
        private MainForm mainForm;

        App()
        {
        }

        public static App Instance
        {
            get
            {
                return instance;
            }
        }

        public Form MainForm
        {
            get
            {
                return mainForm;
            }
        }

        public List<IExtension> Extensions
        {
            get
            {
                return extensions;
            }
        }

        public IExtension GetExtensionByType(Type type)
        {
            // Returns the first extension that is an instance of type, so a base type or interface
            // also matches; null when none does.
            return extensions.Find(type.IsInstanceOfType);
        }

        public void Start(string[] args)
        {
            // The retriever reads mainForm at each call, so it sees the window created below. The
            // using block keeps the channel registered until the message loop ends.
            using (SingleInstanceTracker tracker = new SingleInstanceTracker("DownloadManagerGold", delegate { return mainForm; }))
            {
                if (!tracker.IsFirstInstance)
                {
                    tracker.SendMessageToFirstInstance(args);
                    return;
                }

                AppManager.Instance.Initialize(this);
                // The extension restores the saved queue and downloads while it is built. It is
                // added before the window because the window's Queue property looks it up.
                extensions.Add(new DownloadQueueExtension());
                Application.EnableVisualStyles();
                mainForm = new MainForm();
                // This start's own arguments take the same path as those handed on by later
                // starts.
                mainForm.OnMessageReceived(new MessageEventArgs(args));
                Application.Run(mainForm);
                // Runs only after the window closes; disposing the extensions is what saves the
                // queue and downloads.
                Dispose();
            }
        }

        public void Dispose()
        {
            foreach (IExtension extension in extensions)
                extension.Dispose();
            extensions.Clear();
        }
    }
}
