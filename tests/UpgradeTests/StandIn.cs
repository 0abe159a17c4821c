/*
 * Starts UpgradeServer.dll under dotnet with a private copy of the sample WebService folder, free
 * web and SQL ports, and the project Laundry at the given server version with user admin and
 * password 123. The constructor returns only once the web port accepts a connection, trying 150
 * times 200 ms apart (about 30 s); otherwise it kills the server and throws. NewAppFolder writes
 * both ports into a program folder's ConfigInfo.xml, and Dispose kills the server process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;

namespace UpgradeTests
{
    /// <summary>The web server and SQL Server stand-in, started on free ports with a copy of the sample content.</summary>
    public sealed class StandIn : IDisposable
    {
        /// <summary>
        /// Five levels up from the test output folder gives the repository root, from which the
        /// sample, server build and schema are found.
        /// </summary>
        public static readonly string Repo = Path.GetFullPath(Path.Combine(ProgramRun.Bin, "../../../../.."));
        public readonly string Root = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
        public readonly string Content;
        /// <summary>
        /// FreePort binds port 0 so the system picks an unused port, then releases it for the
        /// server to take.
        /// </summary>
        public readonly int WebPort = FreePort(), SqlPort = FreePort();
        readonly Process server;

        public StandIn(string serverVersion = "1.0.2.0")
        {
            Content = Path.Combine(Root, "WebService");
            // Each StandIn gets its own copy, so tests that delete or overwrite sample files leave
            // the others untouched.
            CopyFolder(Path.Combine(Repo, "stubs/UpgradeServer/sample/WebService"), Content);
            string args = Repo + "/stubs/UpgradeServer/bin/Debug/net10.0/UpgradeServer.dll --contentRoot " + Root
                + " --urls http://127.0.0.1:" + WebPort + " --SqlPort=" + SqlPort + " --ContentFolder=WebService --DataFolder=data"
                + " --SchemaFile=" + Repo + "/Database/LocalData.sql --DefaultKey=YOUR_3DES_KEY --Projects:Laundry:Database=ServerData"
                + " --Projects:Laundry:Version=" + serverVersion + " --Projects:Laundry:Users:admin=123";
            server = Process.Start(new ProcessStartInfo("dotnet", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Standard output is redirected and drained by an empty handler, so the server never
            // blocks on a full pipe.
            server.OutputDataReceived += (s, e) => { };
            server.BeginOutputReadLine();
            for (int i = 0; i < 150; i++)
            {
                try
                {
                    // A successful connection means the server is listening; a refusal throws
                    // SocketException and the loop waits.
                    new TcpClient("127.0.0.1", WebPort).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(200);
                }
            }
            server.Kill();
            throw new TimeoutException("the stand-in did not start");
        }

        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        static void CopyFolder(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                // from.Length + 1 drops the source folder and its separator, leaving the path
                // relative to it.
                string target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
        }

        /// <summary>A program folder whose ConfigInfo.xml points at this stand-in, changed further by change.</summary>
        public string NewAppFolder(Action<XmlElement> change = null)
        {
            string dir = ProgramRun.NewAppFolder(true);
            EditConfig(dir, config =>
            {
                ((XmlElement)config.SelectSingleNode("应用层")).SetAttribute("名称", "http://127.0.0.1:" + WebPort);
                ((XmlElement)config.SelectSingleNode("本地数据")).SetAttribute("服务器", "127.0.0.1," + SqlPort);
                change?.Invoke(config);
            });
            return dir;
        }

        public static void EditConfig(string dir, Action<XmlElement> change)
        {
            var doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "ConfigInfo.xml"));
            // The callback edits the root element in place; Save then writes the whole document
            // back over the file.
            change(doc.DocumentElement);
            doc.Save(Path.Combine(dir, "ConfigInfo.xml"));
        }

        public void Dispose()
        {
            server.Kill();
        }
    }
}
