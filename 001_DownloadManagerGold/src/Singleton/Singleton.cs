/*
 * Callbacks for an incoming message or a new instance, plus a delegate that fetches their
 * receiver.
 */
using System;

namespace DownloadManagerGold.Singleton
{
    public interface ISingleInstanceEnforcer
    {
        void OnMessageReceived(MessageEventArgs e);
        void OnNewInstanceCreated(EventArgs e);
    }

    public delegate ISingleInstanceEnforcer SingleInstanceEnforcerRetriever();
}
