using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace Muitine.Tests
{
    /// <summary>
    /// The stand-ins of stubs/ as the tests run them: each from its build output, on a free port.
    /// </summary>
    internal static class StandIns
    {
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Starts stubs/project's program on the port with the further arguments and waits until it
        /// answers.
        /// </summary>
        public static Process Start(string project, string program, int port, string arguments)
        {
            var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            var root = directory;
            while (!File.Exists(Path.Combine(root.FullName, "Muitine.sln"))) root = root.Parent;
            var path = Path.Combine(root.FullName, "stubs", project, "bin", directory.Name, program);
            var process = Process.Start(new ProcessStartInfo("mono", $"\"{path}\" {port} {arguments}") { UseShellExecute = false, RedirectStandardOutput = true });
            // What it prints is read and let go, so that its output never fills the pipe.
            process.OutputDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            for (int tries = 0; ; tries++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return process;
                }
                catch (SocketException) when (tries < 150)
                {
                    System.Threading.Thread.Sleep(200);
                }
            }
        }
    }
}
