// Stand-in for the support mail server (SupportMailServer:SupportMailPort of the settings), an SMTP receiver
// listening on 127.0.0.1 only. It takes the commands SmtpClient sends (EHLO/HELO, MAIL FROM, RCPT TO, DATA,
// RSET, NOOP, QUIT) and keeps each message received as it was sent, one file <time>-<n>.eml in its folder,
// with the envelope's sender and recipients in X-Envelope-From / X-Envelope-To lines at the top.
// It delivers nothing further.
// usage: mono mailserver.exe [port] [folder]   (default 2525, the folder "mail" in the current one)
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Muitine.Stubs.MailServer
{
    /// <summary>
    /// Handles each accepted connection on its own background thread, running one SMTP dialogue
    /// that holds at most one open transaction (from and to) at a time, while count, shared by all
    /// threads, numbers the kept files. The EHLO reply offers only 8BITMIME, so a client finds none
    /// of the STARTTLS, AUTH or SIZE extensions that an SMTP server may offer.
    /// </summary>
    public static class Program
    {
        private static string folder;
        private static int count;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 2525;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "mail");
            Directory.CreateDirectory(folder);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"Mail server stand-in on 127.0.0.1:{port} keeping messages in {folder}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (var stream = client.GetStream())
                {
                    var reader = new StreamReader(stream, new UTF8Encoding(false));
                    var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true };
                    string from = null;
                    var to = new List<string>();
                    writer.WriteLine("220 127.0.0.1 ESMTP stand-in");
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string command = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line.ToUpperInvariant();
                        if (command == "EHLO")
                        {
                            writer.WriteLine("250-127.0.0.1");
                            writer.WriteLine("250 8BITMIME");
                        }
                        else if (command == "HELO" || command == "NOOP")
                            writer.WriteLine("250 OK");
                        else if (command == "MAIL")
                        {
                            from = Address(line);
                            to.Clear();
                            writer.WriteLine("250 OK");
                        }
                        else if (command == "RCPT")
                        {
                            if (from == null)
                                writer.WriteLine("503 MAIL first");
                            else
                            {
                                // Every address is taken, even one without angle brackets, where
                                // an SMTP server may refuse an unknown mailbox with a 550 reply.
                                to.Add(Address(line));
                                writer.WriteLine("250 OK");
                            }
                        }
                        else if (command == "DATA")
                        {
                            if (to.Count == 0)
                            {
                                writer.WriteLine("503 RCPT first");
                                continue;
                            }
                            writer.WriteLine("354 End data with <CR><LF>.<CR><LF>");
                            var message = new StringBuilder();
                            message.Append("X-Envelope-From: ").Append(from).Append("\r\n");
                            message.Append("X-Envelope-To: ").Append(string.Join(", ", to)).Append("\r\n");
                            while ((line = reader.ReadLine()) != null && line != ".")
                                message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                            string name = Path.Combine(folder, $"{DateTime.Now:yyyyMMdd-HHmmss}-{Interlocked.Increment(ref count)}.eml");
                            File.WriteAllText(name, message.ToString(), new UTF8Encoding(false));
                            Console.WriteLine($"Kept {name} from {from} to {string.Join(", ", to)}");
                            writer.WriteLine("250 OK kept");
                            from = null;
                            to.Clear();
                        }
                        else if (command == "RSET")
                        {
                            from = null;
                            to.Clear();
                            writer.WriteLine("250 OK");
                        }
                        else if (command == "QUIT")
                        {
                            writer.WriteLine("221 Bye");
                            break;
                        }
                        else
                            writer.WriteLine("502 Command not implemented");
                    }
                }
            }
            catch (Exception exception)
            {
                Console.WriteLine(exception.Message);
            }
        }

        /// <summary>
        /// The address between the angle brackets of "MAIL FROM:<a>" or "RCPT TO:<a>".
        /// </summary>
        private static string Address(string line)
        {
            int start = line.IndexOf('<'), end = line.IndexOf('>', start + 1);
            return start >= 0 && end > start ? line.Substring(start + 1, end - start - 1) : line.Substring(line.IndexOf(':') + 1).Trim();
        }
    }
}
