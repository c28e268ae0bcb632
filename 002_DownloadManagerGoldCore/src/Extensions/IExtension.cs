using System;

namespace DownloadManagerGold.Core.Extensions
{
    /// <summary>
    /// A part of the program that the application holds while it runs and disposes when it ends.
    /// </summary>
    public interface IExtension : IDisposable
    {
    }
}
