// Stand-in for the print server (CUPS) that the program's printing reaches through the system's
// print client (Mono's printing asks the server named by CUPS_SERVER for its printers, for a
// printer's description and sends it the print job). It speaks the calls the client makes over
// IPP on 127.0.0.1: the list of printers (the names given on the command line), a printer's
// attributes and description (PPD), and print jobs, each written as it was sent to a file in the
// output folder. Usage: printserver.exe [port] [folder] [printer ...] (default 6310, printed,
// "Muitine-Printer").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PrintServer
{
    /// <summary>
    /// Reads HTTP requests one after another on each connection, each connection on its own
    /// background thread, and answers a POST body as IPP and a GET of &lt;printer&gt;.ppd with a
    /// generated PPD; job numbers continue from the count of .prn files already in the folder.
    /// Unlike CUPS, it keeps each document exactly as sent, with no filters or conversion, and no
    /// printer is ever busy or stopped.
    /// </summary>
    public static class Program
    {
        private static string folder;
        private static int port;
        private static List<string> printers;
        private static int lastJob;
        private static readonly Dictionary<int, string> jobNames = new Dictionary<int, string>();

        public static void Main(string[] args)
        {
            port = args.Length > 0 ? int.Parse(args[0]) : 6310;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "printed");
            printers = args.Length > 2 ? args.Skip(2).ToList() : new List<string> { "Muitine-Printer" };
            Directory.CreateDirectory(folder);
            lastJob = Directory.GetFiles(folder, "*.prn").Length;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"Print server stand-in on 127.0.0.1:{port}, printers {string.Join(", ", printers)}, jobs into {folder}");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    while (true)
                    {
                        var head = ReadLine(stream);
                        if (string.IsNullOrEmpty(head))
                            return;
                        var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        for (var line = ReadLine(stream); !string.IsNullOrEmpty(line); line = ReadLine(stream))
                        {
                            var colon = line.IndexOf(':');
                            if (colon > 0)
                                headers[line.Substring(0, colon).Trim()] = line.Substring(colon + 1).Trim();
                        }
                        if (headers.TryGetValue("Expect", out var expect) && expect.StartsWith("100", StringComparison.Ordinal))
                            Write(stream, Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
                        var body = ReadBody(stream, headers);
                        var parts = head.Split(' ');
                        Console.WriteLine(head);
                        if (parts[0] == "POST")
                            Respond(stream, "200 OK", "application/ipp", Ipp(body));
                        else if (parts[0] == "GET" && parts[1].EndsWith(".ppd", StringComparison.Ordinal) && printers.Contains(Path.GetFileNameWithoutExtension(parts[1])))
                            Respond(stream, "200 OK", "application/vnd.cups-ppd", Encoding.ASCII.GetBytes(Ppd(Path.GetFileNameWithoutExtension(parts[1]))));
                        else
                            Respond(stream, "404 Not Found", "text/plain", new byte[0]);
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Answers an IPP request: the printers it holds, or a print job written to a file.
        /// </summary>
        private static byte[] Ipp(byte[] request)
        {
            int operation = request[2] << 8 | request[3];
            int requestId = request[4] << 24 | request[5] << 16 | request[6] << 8 | request[7];
            var attributes = new Dictionary<string, byte[]>();
            int position = 8;
            string name = null;
            while (position < request.Length)
            {
                byte tag = request[position++];
                if (tag == 0x03)
                    break;
                if (tag < 0x10)
                    continue;
                int nameLength = request[position] << 8 | request[position + 1];
                position += 2;
                if (nameLength > 0)
                    name = Encoding.UTF8.GetString(request, position, nameLength);
                position += nameLength;
                int valueLength = request[position] << 8 | request[position + 1];
                position += 2;
                if (name != null && !attributes.ContainsKey(name))
                    attributes[name] = request.Skip(position).Take(valueLength).ToArray();
                position += valueLength;
            }
            Console.WriteLine($"IPP operation 0x{operation:X4}");

            var response = new MemoryStream();
            // The status is always successful-ok, even for an operation that no case below
            // handles, such as Get-Jobs or Cancel-Job, which CUPS would carry out or answer with
            // an error status.
            response.Write(new byte[] { 1, 1, 0, 0, (byte)(requestId >> 24), (byte)(requestId >> 16), (byte)(requestId >> 8), (byte)requestId }, 0, 8);
            response.WriteByte(0x01);
            Attribute(response, 0x47, "attributes-charset", "utf-8");
            Attribute(response, 0x48, "attributes-natural-language", "en");
            var uri = Text(attributes, "printer-uri");
            // A printer-uri that names no printer held here falls back to the first printer, where
            // CUPS answers client-error-not-found.
            var printer = printers.FirstOrDefault(item => uri != null && uri.EndsWith("/" + item, StringComparison.Ordinal)) ?? printers[0];
            switch (operation)
            {
                case 0x0002: // Print-Job
                case 0x0005: // Create-Job
                case 0x0006: // Send-Document
                    int job = operation == 0x0006 ? attributes["job-id"].Aggregate(0, (value, item) => value << 8 | item) : Interlocked.Increment(ref lastJob);
                    if (operation != 0x0006)
                        jobNames[job] = $"{job}-{printer}-{string.Concat((Text(attributes, "job-name") ?? "job").Split(Path.GetInvalidFileNameChars()))}.prn";
                    if (operation != 0x0005)
                    {
                        var file = Path.Combine(folder, jobNames[job]);
                        // Each Send-Document appends to the same job file whatever its
                        // last-document value says.
                        using (var output = new FileStream(file, FileMode.Append))
                            output.Write(request, position, request.Length - position);
                        Console.WriteLine($"Job {job}: {request.Length - position} bytes written to {file}");
                    }
                    response.WriteByte(0x02);
                    Integer(response, 0x21, "job-id", job);
                    Attribute(response, 0x45, "job-uri", $"ipp://127.0.0.1:{port}/jobs/{job}");
                    // Print-Job and Send-Document report the job as completed (9) at once, and
                    // Create-Job reports it as pending (3), while CUPS reports the job's real
                    // state as it queues and prints it.
                    Integer(response, 0x23, "job-state", operation == 0x0005 ? 3 : 9);
                    break;
                case 0x4002: // CUPS-Get-Printers
                    foreach (var item in printers)
                        PrinterAttributes(response, item);
                    break;
                case 0x4001: // CUPS-Get-Default
                case 0x000B: // Get-Printer-Attributes
                    PrinterAttributes(response, printer);
                    break;
            }
            response.WriteByte(0x03);
            return response.ToArray();
        }

        private static string Text(Dictionary<string, byte[]> attributes, string name)
        {
            return attributes.TryGetValue(name, out var value) ? Encoding.UTF8.GetString(value) : null;
        }

        /// <summary>
        /// Every attribute is sent whatever requested-attributes asks for, where CUPS returns only
        /// the attributes requested.
        /// </summary>
        private static void PrinterAttributes(Stream response, string printer)
        {
            response.WriteByte(0x04);
            Attribute(response, 0x42, "printer-name", printer);
            Attribute(response, 0x45, "printer-uri-supported", $"ipp://127.0.0.1:{port}/printers/{printer}");
            Attribute(response, 0x45, "device-uri", "file://" + folder);
            Integer(response, 0x23, "printer-state", 3);
            Integer(response, 0x23, "printer-type", 0x4);
            Attribute(response, 0x22, "printer-is-accepting-jobs", "\u0001");
            Attribute(response, 0x41, "printer-info", printer);
            Attribute(response, 0x41, "printer-make-and-model", "Stand-in printer");
        }

        private static void Attribute(Stream stream, byte tag, string name, string value)
        {
            var nameBytes = Encoding.UTF8.GetBytes(name);
            var valueBytes = Encoding.UTF8.GetBytes(value);
            stream.WriteByte(tag);
            stream.WriteByte((byte)(nameBytes.Length >> 8));
            stream.WriteByte((byte)nameBytes.Length);
            stream.Write(nameBytes, 0, nameBytes.Length);
            stream.WriteByte((byte)(valueBytes.Length >> 8));
            stream.WriteByte((byte)valueBytes.Length);
            stream.Write(valueBytes, 0, valueBytes.Length);
        }

        private static void Integer(Stream stream, byte tag, string name, int value)
        {
            var nameBytes = Encoding.UTF8.GetBytes(name);
            stream.WriteByte(tag);
            stream.WriteByte((byte)(nameBytes.Length >> 8));
            stream.WriteByte((byte)nameBytes.Length);
            stream.Write(nameBytes, 0, nameBytes.Length);
            stream.Write(new byte[] { 0, 4, (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0, 6);
        }

        /// <summary>
        /// The description of a plain A4 PostScript printer.
        /// </summary>
        private static string Ppd(string printer)
        {
            return "*PPD-Adobe: \"4.3\"\n*FormatVersion: \"4.3\"\n*FileVersion: \"1.0\"\n*LanguageVersion: English\n*LanguageEncoding: ISOLatin1\n"
                + "*PCFileName: \"STANDIN.PPD\"\n*Manufacturer: \"Stand-in\"\n*Product: \"(Stand-in)\"\n*ModelName: \"" + printer + "\"\n"
                + "*ShortNickName: \"" + printer + "\"\n*NickName: \"" + printer + "\"\n*PSVersion: \"(3010.000) 0\"\n*LanguageLevel: \"3\"\n"
                + "*ColorDevice: False\n*DefaultColorSpace: Gray\n*FileSystem: False\n*Throughput: \"1\"\n*LandscapeOrientation: Plus90\n*TTRasterizer: Type42\n"
                + "*OpenUI *PageSize: PickOne\n*DefaultPageSize: A4\n*PageSize A4/A4: \"<</PageSize[595 842]>>setpagedevice\"\n*CloseUI: *PageSize\n"
                + "*OpenUI *PageRegion: PickOne\n*DefaultPageRegion: A4\n*PageRegion A4/A4: \"<</PageSize[595 842]>>setpagedevice\"\n*CloseUI: *PageRegion\n"
                + "*DefaultImageableArea: A4\n*ImageableArea A4/A4: \"18 36 577 806\"\n*DefaultPaperDimension: A4\n*PaperDimension A4/A4: \"595 842\"\n"
                + "*OpenUI *InputSlot/Media Source: PickOne\n*DefaultInputSlot: Auto\n*InputSlot Auto/Automatic: \"\"\n*CloseUI: *InputSlot\n"
                + "*OpenUI *Resolution: PickOne\n*DefaultResolution: 300dpi\n*Resolution 300dpi/300 DPI: \"\"\n*CloseUI: *Resolution\n";
        }

        private static string ReadLine(Stream stream)
        {
            var line = new StringBuilder();
            for (int value = stream.ReadByte(); value != -1; value = stream.ReadByte())
            {
                if (value == '\n')
                    return line.ToString().TrimEnd('\r');
                line.Append((char)value);
            }
            return line.Length == 0 ? null : line.ToString();
        }

        private static byte[] ReadBody(Stream stream, Dictionary<string, string> headers)
        {
            var body = new MemoryStream();
            if (headers.TryGetValue("Transfer-Encoding", out var encoding) && encoding.Equals("chunked", StringComparison.OrdinalIgnoreCase))
            {
                for (int size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16); size > 0; size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16))
                {
                    Copy(stream, body, size);
                    ReadLine(stream);
                }
                ReadLine(stream);
            }
            else if (headers.TryGetValue("Content-Length", out var length))
                Copy(stream, body, int.Parse(length));
            return body.ToArray();
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[8192];
            while (count > 0)
            {
                int read = from.Read(buffer, 0, Math.Min(count, buffer.Length));
                if (read <= 0)
                    throw new IOException("connection closed");
                to.Write(buffer, 0, read);
                count -= read;
            }
        }

        private static void Respond(Stream stream, string status, string type, byte[] body)
        {
            Write(stream, Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\n\r\n"));
            Write(stream, body);
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
    }
}
