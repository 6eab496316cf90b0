// Stand-in for the Muitine LAN server (api/muitinelan/*), listening on 127.0.0.1 only.
// Licence: every check (iliccheck), every activation (activate) and every sign-in with the licence (IsILIC) is
// refused; there is no licence to give.
// Sign-in (authenticate, authenticateticket, checklogin, logout, info, ping) is plain: a user it holds with the
// same password, or anyone while it holds no users, gets a session and its token; loginticket?id=<token> is the
// administration page of that session (the users and sessions it holds, and its backups).
// The calls of 004's clients do their work on what it holds: users (kept in memory), storage (files in
// <folder>/storage), backups (zip files of the storage and the users in <folder>/backups, restored back), health
// reports (each report sent is kept in <folder>/reports), IMDAS data and certificates (<folder>/certificates);
// the background tasks they start are finished at once and kept for taskinfo.
// Updates (updates/clientupdateinfo, clientdatainfo) are the descriptions clientupdateinfo.xml and clientdatainfo.xml
// in <folder>/updates, as on the update site; downloadinstall and downloadclassification the files they name (FileName).
// usage: mono muitinelanserver.exe [port] [folder]   (default 5000, the folder "lanserver" in the current one)
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;
using muitine.server.Shared.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;

namespace Muitine.Stubs.LanServer
{
    /// <summary>
    /// Answers every request through the Answer callback handed to HttpStandIn.Serve and picks the
    /// case by the lowercased path; ids, tokens and file names come in the query string, and bodies
    /// are JSON read by Read or a multipart upload read by ReadFile. Users, sessions, tasks, backup
    /// parameters and IMDAS data live in static fields and are lost when the process ends, except
    /// that backups/create writes the users to storage/users.json inside the zip, and
    /// backups/restore reads them back. One counter, lastId, numbers sessions, tasks and report
    /// files alike, so the ids of any one kind are not consecutive.
    /// </summary>
    public static class Program
    {
        private static string folder;
        private static readonly Dictionary<string, UserModel> users = new Dictionary<string, UserModel>();
        private static readonly Dictionary<string, AuthenticateResponse> sessions = new Dictionary<string, AuthenticateResponse>();
        private static readonly Dictionary<int, BackgroundTaskInfo> tasks = new Dictionary<int, BackgroundTaskInfo>();
        private static BackupParameters backupParameters = new BackupParameters();
        private static IMDASData imdasData = new IMDASData();
        private static int lastId;

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5000;
            folder = Path.GetFullPath(args.Length > 1 ? args[1] : "lanserver");
            foreach (var name in new[] { "storage", "backups", "reports", "certificates", "updates" })
                Directory.CreateDirectory(Path.Combine(folder, name));
            HttpStandIn.Serve(port, $"Muitine LAN server stand-in on http://127.0.0.1:{port}/", Answer);
        }

        private static void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.Trim('/').ToLowerInvariant();
            Console.WriteLine($"{context.Request.HttpMethod} {path}");
            switch (path)
            {
                case "api/muitinelan/iliccheck":
                    Write(context, 200, new PingResponse { ResultCode = ServiceResult.LicenseNotFound, Message = ServiceResult.LicenseNotFound.ToTitle() });
                    break;
                case "api/muitinelan/activate":
                    Write(context, 400, new MuitineServerValidationError("ILIC", ServiceResult.PinNotFound.ToTitle()) { ILicResultCode = ServiceResult.PinNotFound });
                    break;
                case "api/muitinelan/authenticate":
                    Authenticate(context, Read<AuthenticateRequest>(context));
                    break;
                case "api/muitinelan/checklogin":
                    var login = Read<AuthenticateRequest>(context);
                    if (login.IsILIC) Refuse(context);
                    else if (!IsKnown(login)) Write(context, 401, new MuitineServerValidationError("Username", "Wrong user or password"));
                    break;
                case "api/muitinelan/authenticateticket":
                    var ticket = Session(context.Request.QueryString["id"]);
                    if (ticket == null) Write(context, 401, new MuitineServerValidationError("Ticket", "Unknown ticket"));
                    else Write(context, 200, ticket);
                    break;
                case "api/muitinelan/logout":
                    sessions.Remove(Token(context) ?? "");
                    break;
                case "api/muitinelan/info":
                case "api/muitinelan/ping":
                    var session = Session(Token(context));
                    if (session == null) Write(context, 401, new MuitineServerValidationError("Token", "No session"));
                    else Write(context, 200, new MuitineServerSessionInfo { SessionId = session.Id, TokenSesssionId = session.Id, UserName = session.Username, HomePath = folder, StartTime = DateTime.Now, ResultCode = ServiceResult.OK });
                    break;
                case "loginticket":
                    var admin = Session(context.Request.QueryString["id"]);
                    if (admin == null || !admin.IsAdministrator) { Write(context, 401, new MuitineServerValidationError("Ticket", "Unknown ticket")); break; }
                    var page = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><h3>Muitine LAN server</h3><table border=\"1\">");
                    foreach (var user in users.Values) page.Append($"<tr><td>{WebUtility.HtmlEncode(user.Code)}</td><td>{WebUtility.HtmlEncode(user.Name)}</td><td>{(sessions.Values.Any(item => item.Username == user.Code) ? "connected" : "")}</td></tr>");
                    page.Append("</table><h3>Backups</h3><table border=\"1\">");
                    foreach (var backup in Directory.GetFiles(Path.Combine(folder, "backups"), "*.zip").Select(Backup).OrderByDescending(item => item.Time))
                        page.Append($"<tr><td>{WebUtility.HtmlEncode(backup.Name)}</td><td>{backup.Time}</td><td>{backup.Size}</td></tr>");
                    page.Append("</table></body></html>");
                    WriteBytes(context, 200, "text/html", Encoding.UTF8.GetBytes(page.ToString()));
                    break;
                case "api/muitinelan/taskinfo":
                    if (tasks.TryGetValue(int.Parse(context.Request.QueryString["id"]), out BackgroundTaskInfo info)) Write(context, 200, info);
                    else context.Response.StatusCode = 404;
                    break;
                case "api/muitinelan/users/list":
                    Write(context, 200, users.Values.ToList());
                    break;
                case "api/muitinelan/users/connectedlist":
                    Write(context, 200, users.Values.Where(user => sessions.Values.Any(item => item.Username == user.Code)).ToList());
                    break;
                case "api/muitinelan/users/record":
                    if (users.TryGetValue(context.Request.QueryString["code"] ?? "", out UserModel record)) Write(context, 200, record);
                    else context.Response.StatusCode = 404;
                    break;
                case "api/muitinelan/users/insert":
                case "api/muitinelan/users/update":
                    var saved = Read<UserModel>(context);
                    if (string.IsNullOrWhiteSpace(saved.Code)) { Write(context, 400, new MuitineServerValidationError("Code", "No user code")); break; }
                    if (path.EndsWith("insert") == users.ContainsKey(saved.Code)) { Write(context, 400, new MuitineServerValidationError("Code", path.EndsWith("insert") ? "The user exists" : "No such user")); break; }
                    if (saved.Password != saved.ConfirmPassword) { Write(context, 400, new MuitineServerValidationError("ConfirmPassword", "The passwords differ")); break; }
                    saved.IsNew = false;
                    saved.ConfirmPassword = null;
                    users[saved.Code] = saved;
                    Write(context, 200, new OkPostResult());
                    break;
                case "api/muitinelan/users/delete":
                    users.Remove(Read<UserModel>(context).Code ?? "");
                    Write(context, 200, new OkPostResult());
                    break;
                case "api/muitinelan/users/disconnect":
                    var code = Read<UserModel>(context).Code;
                    foreach (var token in sessions.Where(item => item.Value.Username == code).Select(item => item.Key).ToList()) sessions.Remove(token);
                    Write(context, 200, new OkPostResult());
                    break;
                case "api/muitinelan/users/disconnectall":
                    var request = Read<AllUsersDisconnectRequest>(context);
                    int count = sessions.Count;
                    sessions.Clear();
                    Write(context, 200, Task($"{count} disconnected: {request.Message}"));
                    break;
                case "api/muitinelan/users/copyparameters":
                    var copy = Read<ParametersCopyInfo>(context);
                    var from = Path.Combine(folder, "storage", "parameters", copy.From ?? "");
                    if (!Directory.Exists(from)) { Write(context, 200, Task("No parameters of " + copy.From, true)); break; }
                    var to = Directory.CreateDirectory(Path.Combine(folder, "storage", "parameters", copy.To ?? "")).FullName;
                    foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)), true);
                    Write(context, 200, Task($"{copy.From} -> {copy.To}"));
                    break;
                case "api/muitinelan/storage/exists":
                    context.Response.StatusCode = File.Exists(StorageFile(context)) ? 200 : 404;
                    break;
                case "api/muitinelan/storage/download":
                    WriteFile(context, StorageFile(context));
                    break;
                case "api/muitinelan/storage/delete":
                    File.Delete(StorageFile(context));
                    Write(context, 200, new OkPostResult());
                    break;
                case "api/muitinelan/storage/upload":
                    var upload = ReadFile(context);
                    File.WriteAllBytes(Path.Combine(folder, "storage", Path.GetFileName(upload.Key)), upload.Value);
                    break;
                case "api/muitinelan/backups/list":
                    Write(context, 200, Directory.GetFiles(Path.Combine(folder, "backups"), "*.zip").Select(Backup).OrderByDescending(item => item.Time).ToList());
                    break;
                case "api/muitinelan/backups/create":
                    var backupName = Path.Combine(folder, "backups", $"muitinelan-{DateTime.Now:yyyyMMdd-HHmmss}.zip");
                    File.Delete(backupName);
                    File.WriteAllText(Path.Combine(folder, "storage", "users.json"), JsonConvert.SerializeObject(users.Values));
                    ZipFile.CreateFromDirectory(Path.Combine(folder, "storage"), backupName);
                    Write(context, 200, Task(Path.GetFileName(backupName)));
                    break;
                case "api/muitinelan/backups/restore":
                    var restored = BackupFile(Read<BackupFileInfo>(context).Name);
                    using (var zip = ZipFile.OpenRead(restored))
                        foreach (var entry in zip.Entries)
                        {
                            var target = Path.Combine(folder, "storage", entry.FullName);
                            Directory.CreateDirectory(Path.GetDirectoryName(target));
                            entry.ExtractToFile(target, true);
                        }
                    users.Clear();
                    var kept = Path.Combine(folder, "storage", "users.json");
                    if (File.Exists(kept))
                        foreach (var user in JsonConvert.DeserializeObject<List<UserModel>>(File.ReadAllText(kept))) users[user.Code] = user;
                    Write(context, 200, Task(Path.GetFileName(restored)));
                    break;
                case "api/muitinelan/backups/delete":
                    File.Delete(BackupFile(Read<BackupFileInfo>(context).Name));
                    Write(context, 200, new OkPostResult());
                    break;
                case "api/muitinelan/backups/download":
                    WriteFile(context, BackupFile(context.Request.QueryString["file"]));
                    break;
                case "api/muitinelan/backups/upload":
                    var uploaded = ReadFile(context);
                    using (var zip = new ZipArchive(new MemoryStream(uploaded.Value))) { }
                    File.WriteAllBytes(Path.Combine(folder, "backups", Path.GetFileName(uploaded.Key)), uploaded.Value);
                    break;
                case "api/muitinelan/backups/getparameters":
                    Write(context, 200, backupParameters);
                    break;
                case "api/muitinelan/backups/saveparameters":
                    backupParameters = Read<BackupParameters>(context);
                    Write(context, 200, new OkPostResult());
                    break;
                case "api/muitinelan/health/report":
                    var report = new HealthReport();
                    report.HealthParameters.Add(new HealthParameter("Folder", folder));
                    report.HealthParameters.Add(new HealthParameter("Users", users.Count.ToString()));
                    report.HealthParameters.Add(new HealthParameter("Sessions", sessions.Count.ToString()));
                    report.HealthParameters.Add(new HealthParameter("Backups", Directory.GetFiles(Path.Combine(folder, "backups"), "*.zip").Length.ToString()));
                    Write(context, 200, report);
                    break;
                case "api/muitinelan/health/emailreport":
                    File.WriteAllText(Path.Combine(folder, "reports", $"report-{DateTime.Now:yyyyMMdd-HHmmss}-{++lastId}.json"), JsonConvert.SerializeObject(Read<HealthReport>(context), Formatting.Indented));
                    Write(context, 200, new OkPostResult());
                    break;
                case "api/muitinelan/imdas/saveimdasdata":
                    imdasData = Read<IMDASData>(context);
                    Write(context, 200, Task("IMDAS data kept"));
                    break;
                case "api/muitinelan/imdas/getimdasdata":
                    Write(context, 200, imdasData);
                    break;
                case "api/muitinelan/imdas/savecertinfo":
                    imdasData.CertificateInfo = context.Request.QueryString["certinfo"] ?? "";
                    Write(context, 200, imdasData.CertificateInfo);
                    break;
                case "api/muitinelan/imdas/uploadcertificate":
                    var certificate = ReadFile(context);
                    File.WriteAllBytes(Path.Combine(folder, "certificates", Path.GetFileName(certificate.Key)), certificate.Value);
                    break;
                case "api/muitinelan/imdas/executemessagessender":
                    Write(context, 200, Task("No IMDAS gateway behind the stand-in: no messages sent for " + Read<string>(context), true));
                    break;
                case "api/muitinelan/imdas/executehxresaver":
                    Read<IMDASData>(context);
                    Write(context, 200, Task("No H6/H7 documents kept by the stand-in", true));
                    break;
                case "api/muitinelan/updates/clientupdateinfo":
                case "api/muitinelan/updates/clientdatainfo":
                    WriteFile(context, Path.Combine(folder, "updates", path.Substring(path.LastIndexOf('/') + 1) + ".xml"));
                    break;
                case "api/muitinelan/updates/downloadinstall":
                    WriteFile(context, UpdateFile("clientupdateinfo.xml"));
                    break;
                case "api/muitinelan/updates/downloadclassification":
                    WriteFile(context, UpdateFile("clientdatainfo.xml"));
                    break;
                default:
                    context.Response.StatusCode = 404;
                    break;
            }
        }

        /// <summary>
        /// The file that an update description of the updates folder names in FileName.
        /// </summary>
        private static string UpdateFile(string description)
        {
            var path = Path.Combine(folder, "updates", description);
            var name = File.Exists(path) ? System.Xml.Linq.XDocument.Load(path).Root?.Element("FileName")?.Value : null;
            return Path.Combine(folder, "updates", Path.GetFileName(name?.Trim() ?? ""));
        }

        private static void Authenticate(HttpListenerContext context, AuthenticateRequest request)
        {
            if (request.IsILIC) { Refuse(context); return; }
            if (!IsKnown(request)) { Write(context, 401, new MuitineServerValidationError("Username", "Wrong user or password")); return; }
            users.TryGetValue(request.Username ?? "", out UserModel user);
            var session = new AuthenticateResponse { Id = ++lastId, Username = request.Username, IsAdministrator = user == null || user.IsAdministrator || user.IsRootUser, Token = Guid.NewGuid().ToString("N"), PingTimerInterval = 60000 };
            sessions[session.Token] = session;
            Write(context, 200, session);
        }

        private static bool IsKnown(AuthenticateRequest request) =>
            users.Count == 0 || (users.TryGetValue(request.Username ?? "", out UserModel user) && (!user.IsPasswordRequired || (user.Password ?? "") == (request.Password ?? "")));

        private static void Refuse(HttpListenerContext context) =>
            Write(context, 400, new MuitineServerValidationError("ILIC", ServiceResult.LicenseNotFound.ToTitle()) { ILicResultCode = ServiceResult.LicenseNotFound });

        /// <summary>
        /// The session's token comes as the bearer of the Authorization header or as the query's id.
        /// </summary>
        private static string Token(HttpListenerContext context)
        {
            var header = context.Request.Headers["Authorization"];
            return header != null && header.StartsWith("Bearer ") ? header.Substring(7) : context.Request.QueryString["id"];
        }

        private static AuthenticateResponse Session(string token) => token != null && sessions.TryGetValue(token, out AuthenticateResponse session) ? session : null;

        private static BackgroundTaskInfo Task(string message, bool isError = false)
        {
            var task = new BackgroundTaskInfo { Id = ++lastId, IsCompleted = true, IsError = isError, Progress = 100, Message = message, LogText = message };
            tasks[task.Id] = task;
            return task;
        }

        private static string StorageFile(HttpListenerContext context) => Path.Combine(folder, "storage", Path.GetFileName(context.Request.QueryString["file"] ?? ""));

        private static string BackupFile(string name) => Path.Combine(folder, "backups", Path.GetFileName(name ?? ""));

        private static BackupFileInfo Backup(string file)
        {
            var info = new FileInfo(file);
            return new BackupFileInfo { Name = info.Name, Time = info.LastWriteTime, Size = info.Length, IsAutomatic = false };
        }

        private static T Read<T>(HttpListenerContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
        }

        /// <summary>
        /// The file name and contents of the multipart form's part "file", as UploadFile sends them.
        /// </summary>
        private static KeyValuePair<string, byte[]> ReadFile(HttpListenerContext context)
        {
            var body = new MemoryStream();
            context.Request.InputStream.CopyTo(body);
            var bytes = body.ToArray();
            var text = Encoding.GetEncoding("iso-8859-1").GetString(bytes);
            var boundary = "--" + context.Request.ContentType.Split(new[] { "boundary=" }, StringSplitOptions.None)[1].Trim('"');
            int part = text.IndexOf("name=file", StringComparison.Ordinal);
            if (part < 0) part = text.IndexOf("name=\"file\"", StringComparison.Ordinal);
            var nameStart = text.IndexOf("filename=", part, StringComparison.Ordinal) + "filename=".Length;
            var nameEnd = text.IndexOfAny(new[] { ';', '\r' }, nameStart);
            var name = text.Substring(nameStart, nameEnd - nameStart).Trim('"');
            int start = text.IndexOf("\r\n\r\n", part, StringComparison.Ordinal) + 4;
            int end = text.IndexOf("\r\n" + boundary, start, StringComparison.Ordinal);
            return new KeyValuePair<string, byte[]>(name, bytes.Skip(start).Take(end - start).ToArray());
        }

        private static void WriteFile(HttpListenerContext context, string file)
        {
            if (!File.Exists(file)) { Write(context, 404, new MuitineServerValidationError("file", "No file " + Path.GetFileName(file))); return; }
            WriteBytes(context, 200, "application/octet-stream", File.ReadAllBytes(file));
        }

        private static void WriteBytes(HttpListenerContext context, int status, string contentType, byte[] bytes)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static void Write(HttpListenerContext context, int status, object body)
        {
            var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
