using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Text;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Support
{
    /// <summary>
    /// A mail to the program's support: who writes, the subject, the text and the files attached.
    /// It is sent through the SMTP server of the settings file (AppSettings.SupportMailServer) to
    /// AppSettings.SupportMailAddress. Nothing of it is kept in the database.
    /// </summary>
    public class SupportMailMessage : OrmEntityRow
    {
        public SupportMailMessage()
        {
            UserName = MuitineApplication.Environment?.UserName ?? "";
        }

        /// <summary>
        /// Raised at the start of Send, so that the caller can fill what is known only then (the
        /// subject with the address the user typed).
        /// </summary>
        public event Action<SupportMailMessage> BeforeSend;

        public string UserName { get; set; } = "";

        /// <summary>
        /// The address the user writes from; support answers to it.
        /// </summary>
        public string UserMail { get; set; } = "";

        public string UserPhone { get; set; } = "";

        public string Subject { get; set; } = "";

        public string Body { get; set; } = "";

        /// <summary>
        /// Full paths of the files sent with the mail.
        /// </summary>
        [NotMapped]
        public List<string> Attachments { get; } = new List<string>();

        /// <summary>
        /// The names of the attached files, one a line.
        /// </summary>
        [NotMapped]
        public string AttachmentsText => string.Join(Environment.NewLine, Attachments.Select(Path.GetFileName));

        /// <summary>
        /// A record of the trader log: its identifiers and state go into the text, the stored files
        /// of its messages are attached.
        /// </summary>
        public void FillFromTraderLog(TraderLog record)
        {
            if (record == null)
                return;
            Subject = $"{record.ExternalSystem} {record.LRN} {record.MRN}".Trim();

            var body = new StringBuilder(Body);
            AppendLine(body, nameof(record.LRN), record.LRN);
            AppendLine(body, nameof(record.MRN), record.MRN);
            AppendLine(body, nameof(record.cbdidnr), record.cbdidnr);
            AppendLine(body, nameof(record.extsyst), record.extsyst);
            AppendLine(body, nameof(record.cstatus), record.cstatus);
            AppendLine(body, nameof(record.claststat), record.claststat);
            AppendLine(body, nameof(record.tlaststat), record.tlaststat?.ToString());
            Body = body.ToString();

            foreach (var message in record.MessagesList)
            {
                AddAttachment(message.Storage?.FileName);
                AddAttachment(message.Attachment?.FileName);
            }
        }

        /// <summary>
        /// A run of the EMV communicator: its error and log go into the text, the full log and the
        /// generated message are attached (written to the work folder).
        /// </summary>
        public void FillFromEmvCommunicatorResult(EmvSystemCommunicatorResult result)
        {
            if (result == null)
                return;
            if (result.Exception != null)
                Subject = result.Exception.Message;

            var body = new StringBuilder(Body);
            if (result.Exception != null)
                body.AppendLine(result.Exception.ToString());
            if (!string.IsNullOrEmpty(result.ExecuteLog))
                body.AppendLine(result.ExecuteLog);
            Body = body.ToString();

            if (!string.IsNullOrEmpty(result.FullExecuteLog))
                AddAttachment(WriteWorkFile("log", Encoding.UTF8.GetBytes(result.FullExecuteLog)));
            if (result.GeneratedXmlContents != null && result.GeneratedXmlContents.Length > 0)
                AddAttachment(WriteWorkFile("xml", result.GeneratedXmlContents));
        }

        /// <summary>
        /// The active declaration: the PPM files its format wrote last are attached.
        /// </summary>
        public void FillFromActiveBd(BdPPMFormat format)
        {
            if (format == null)
                return;
            foreach (var fileName in format.SavedFiles)
                AddAttachment(fileName);
        }

        /// <summary>
        /// Adds a file that exists to the attachments (once).
        /// </summary>
        public void AddAttachment(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName) || Attachments.Contains(fileName))
                return;
            Attachments.Add(fileName);
        }

        /// <summary>
        /// Sends the mail through the SMTP server of the settings file; a failure throws.
        /// </summary>
        public void Send()
        {
            BeforeSend?.Invoke(this);

            var settings = MuitineApplication.Environment?.AppSettings;
            using (var mail = new MailMessage())
            {
                mail.From = string.IsNullOrWhiteSpace(UserName) ? new MailAddress(UserMail.Trim()) : new MailAddress(UserMail.Trim(), UserName.Trim());
                mail.ReplyToList.Add(mail.From);
                mail.To.Add(settings?.SupportMailAddress ?? "");
                mail.Subject = Subject ?? "";
                mail.SubjectEncoding = new UTF8Encoding(false);
                mail.Body = GetMailBody();
                mail.BodyEncoding = new UTF8Encoding(false);
                foreach (var fileName in Attachments)
                    mail.Attachments.Add(new Attachment(fileName));

                using (var client = new SmtpClient(settings?.SupportMailServer))
                {
                    if (settings != null && settings.SupportMailPort > 0)
                        client.Port = settings.SupportMailPort;
                    client.Send(mail);
                }
            }
        }

        /// <summary>
        /// The text with the writer's name, address and phone and the program's identity above it.
        /// </summary>
        private string GetMailBody()
        {
            var environment = MuitineApplication.Environment;
            var body = new StringBuilder();
            AppendLine(body, nameof(UserName), UserName);
            AppendLine(body, nameof(UserMail), UserMail);
            AppendLine(body, nameof(UserPhone), UserPhone);
            AppendLine(body, nameof(environment.ApplicationId), environment?.ApplicationId);
            AppendLine(body, nameof(environment.Version), environment?.Version?.ToString());
            body.AppendLine();
            body.Append(Body);
            return body.ToString();
        }

        private static void AppendLine(StringBuilder body, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                body.AppendLine($"{name}: {value}");
        }

        /// <summary>
        /// Writes the contents to a new file of the extension in the work folder; returns its path.
        /// </summary>
        internal static string WriteWorkFile(string extension, byte[] contents)
        {
            var folder = MuitineApplication.Environment?.WorkDirectory ?? Path.GetTempPath();
            var fileName = Path.Combine(folder, IOExtension.GetTemporaryFileName(extension));
            File.WriteAllBytes(fileName, contents);
            return fileName;
        }
    }
}
