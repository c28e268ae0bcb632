using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace DownloadManagerGold.Singleton
{
    /// <summary>
    /// A message from a later instance: its command-line arguments.
    /// </summary>
    [Serializable]
    public class MessageEventArgs : EventArgs
    {
        private object message;

        public MessageEventArgs(object message)
        {
            this.message = message;
        }

        public object Message
        {
            get { return message; }
        }
    }

    /// <summary>
    /// Tells whether this process is the program's first instance. The first one publishes an
    /// object on an IPC channel named after the program; a later one reaches the first through it.
    /// </summary>
    public class SingleInstanceTracker : IDisposable
    {
        private string name;
        private IpcServerChannel channel;

        public SingleInstanceTracker(string name, SingleInstanceEnforcerRetriever enforcerRetriever)
        {
            this.name = name;
            try
            {
                channel = new IpcServerChannel(name, name);
                ChannelServices.RegisterChannel(channel, false);
                RemotingServices.Marshal(new SingleInstanceProxy(enforcerRetriever), name);
            }
            catch (Exception)
            {
                // The channel's name is taken: another instance runs.
                channel = null;
            }
        }

        public bool IsFirstInstance
        {
            get { return channel != null; }
        }

        public void SendMessageToFirstInstance(object message)
        {
            ChannelServices.RegisterChannel(new IpcClientChannel(), false);
            SingleInstanceProxy proxy = (SingleInstanceProxy)Activator.GetObject(typeof(SingleInstanceProxy), "ipc://" + name + "/" + name);
            proxy.OnNewInstanceCreated(EventArgs.Empty);
            proxy.OnMessageReceived(new MessageEventArgs(message));
        }

        public void Dispose()
        {
            if (channel != null)
                ChannelServices.UnregisterChannel(channel);
            channel = null;
        }
    }

    /// <summary>
    /// What the first instance publishes: it hands each call to the enforcer.
    /// </summary>
    public class SingleInstanceProxy : MarshalByRefObject
    {
        private SingleInstanceEnforcerRetriever enforcerRetriever;

        public SingleInstanceProxy(SingleInstanceEnforcerRetriever enforcerRetriever)
        {
            this.enforcerRetriever = enforcerRetriever;
        }

        public override object InitializeLifetimeService()
        {
            // Lives as long as the program.
            return null;
        }

        public void OnMessageReceived(MessageEventArgs e)
        {
            enforcerRetriever().OnMessageReceived(e);
        }

        public void OnNewInstanceCreated(EventArgs e)
        {
            enforcerRetriever().OnNewInstanceCreated(e);
        }
    }
}
