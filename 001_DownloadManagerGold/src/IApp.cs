/*
 * Contract for the application object: it exposes the main form and the extension list, finds an
 * extension by type, and starts from command-line arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DownloadManagerGold.Core.Extensions;

namespace DownloadManagerGold
{
    public interface IApp : IDisposable 
    {
        Form MainForm
        {
            get;
        }              

        List<IExtension> Extensions
        {
            get;
        }

        IExtension GetExtensionByType(Type type);

        void Start(string[] args);
    }
}
