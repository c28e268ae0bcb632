/*
 * Serves in-memory files over HttpListener on a free loopback port, throttles output by Delay, and
 * offers WaitFor, the polling helper the tests use to wait on background work. A background thread
 * accepts requests and passes each to the thread pool, so several ranged requests are served at
 * once. The assembly attribute turns off parallel test runs, since the tests share Core singletons
 * and settings and depend on timing.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DownloadManagerGold.Tests
{
    /// <summary>
    /// Serves byte arrays on 127.0.0.1 with ranges, answers 404 for other paths, and keeps each
    /// request's path and Range header.
    /// </summary>
    public class TestServer : IDisposable
    {
        private HttpListener listener = new HttpListener();
        public Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public List<string> Requests = new List<string>();
        public int Delay;

        public TestServer()
        {
            // Binding port 0 lets the system pick a free port. It is released right away so
            // HttpListener can register a prefix on it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Prefix = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string Prefix { get; private set; }

        public byte[] Add(string path, int size)
        {
            byte[] data = new byte[size];
            // Seeding Random with the size makes the content repeatable, so two files of the same
            // size hold the same bytes.
            new Random(size).NextBytes(data);
            Files[path] = data;
            return data;
        }

        private void Loop()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContext throws once Dispose closes the listener, and the loop ends.
                try { context = listener.GetContext(); }
                catch { return; }
                ThreadPool.QueueUserWorkItem(delegate { Serve(context); });
            }
        }

        private void Serve(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            string range = context.Request.Headers["Range"];
            // Requests is locked because pool threads append to it concurrently. Each entry is the
            // path, a space and the raw Range header, for example "f bytes=0-24999", with nothing
            // after the space when no range was sent.
            lock (Requests)
                Requests.Add(path + " " + range);
            HttpListenerResponse response = context.Response;
            try
            {
                byte[] data;
                if (!Files.TryGetValue(path, out data))
                {
                    response.StatusCode = 404;
                    response.Close();
                    return;
                }
                long from = 0, to = data.Length - 1;
                if (range != null)
                {
                    // An open-ended range such as bytes=500- leaves to at the last byte. For a
                    // 1000-byte file that serves 500..999 with a length of 500.
                    Match m = Regex.Match(range, @"bytes=(\d+)-(\d*)");
                    from = long.Parse(m.Groups[1].Value);
                    if (m.Groups[2].Length > 0)
                        to = long.Parse(m.Groups[2].Value);
                    response.StatusCode = 206;
                    response.AddHeader("Content-Range", "bytes " + from + "-" + to + "/" + data.Length);
                }
                response.AddHeader("Accept-Ranges", "bytes");
                response.ContentLength64 = to - from + 1;
                // Sends 16384 bytes at a time and sleeps Delay ms after each. A 100000-byte body
                // is 7 chunks, the last one 1696 bytes.
                for (long p = from; p <= to; p += 16384)
                {
                    response.OutputStream.Write(data, (int)p, (int)Math.Min(16384, to - p + 1));
                    Thread.Sleep(Delay);
                }
                response.Close();
            }
            catch
            {
                // If writing fails, for instance when a paused client drops the connection, the
                // response is aborted rather than closed.
                response.Abort();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void WaitFor(Func<bool> condition, int seconds)
        {
            // WaitFor returns on success or on timeout without saying which, so callers assert
            // afterwards.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(100);
        }
    }
}
