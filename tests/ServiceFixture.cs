using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace AldeNix.Tests
{
    /// <summary>
    /// Starts the warehouse service stand-in (stubs/PDAService) on a free port with its own copy of
    /// the data file, and stops it at the end. BaseUrl is "http://127.0.0.1:port/".
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        readonly Process process;
        public readonly int Port = FreePort();
        public readonly string DataFile = Path.Combine(Path.GetTempPath(), "pdaservice-" + Guid.NewGuid().ToString("N") + ".json");

        public string BaseUrl { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// <summary>
        /// The base URL that the service client uses, as LoginForm builds it.
        /// </summary>
        public string WebServiceUrl { get { return BaseUrl + "Pelvalio_PDAService/"; } }

        public ServiceFixture() : this(null)
        {
        }

        /// <param name="edit">changes the data file's text before the stand-in reads it</param>
        public ServiceFixture(Func<string, string> edit)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string data = File.ReadAllText(Path.Combine(dir, "pdaservice.json"));
            File.WriteAllText(DataFile, edit == null ? data : edit(data));
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "PDAService.exe") + "\" " + Port + " \"" + DataFile + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (WebClient web = new WebClient())
                        web.DownloadString(BaseUrl);
                    return;
                }
                catch (WebException)
                {
                    Thread.Sleep(100);
                }
            }
            Dispose();
            throw new InvalidOperationException("PDAService did not start on " + BaseUrl);
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit(5000);
            File.Delete(DataFile);
        }

        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Answers one GET with the given body and returns the address to ask; for replies that the
        /// stand-in never gives.
        /// </summary>
        public static string OneReply(string body)
        {
            string url = "http://127.0.0.1:" + FreePort() + "/";
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            listener.BeginGetContext(ar =>
            {
                HttpListenerContext ctx = listener.EndGetContext(ar);
                byte[] data = Encoding.UTF8.GetBytes(body);
                ctx.Response.ContentLength64 = data.Length;
                ctx.Response.KeepAlive = false;
                ctx.Response.OutputStream.Write(data, 0, data.Length);
                ctx.Response.Close();
                listener.Close();
            }, null);
            return url;
        }
    }
}
