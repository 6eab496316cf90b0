using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Customs
{
    /// <summary>
    /// Moves documents of one kind between the program and the PPM exchange (the exchange folder
    /// and its server), in the way Mode says. The document kinds' exporters give the kind.
    /// </summary>
    public class PPMExporter : SimpleDataTaskRunner
    {
        public PPMExporter() : base(MuitineApplication.Environment, true)
        {
        }

        /// <summary>
        /// The exchange folder; by default the customs module's export folder.
        /// </summary>
        public string Folder { get; set; } = MuitineApplication.Environment?.CustomsModule?.ExportFolder?.Value;

        public event Action<string, CancelEventArgs> ShowConfirmRequest;

        public PPMExporterMode Mode { get; set; }

        /// <summary>
        /// The class of the documents this exporter moves.
        /// </summary>
        public virtual Type HeadDocumentType => null;

        /// <summary>
        /// The name the exporter is shown and kept by.
        /// </summary>
        public virtual string KeyName => HeadDocumentType?.Name ?? GetType().Name;

        /// <summary>
        /// The open documents the run works on.
        /// </summary>
        public List<MuitineDocumentHead> HeadDocument { get; set; } = new List<MuitineDocumentHead>();

        /// <summary>
        /// Identities of the archived documents the run works on.
        /// </summary>
        public List<string> Identities { get; set; }

        public string ContactPerson { get; set; }

        public string EmailAddress { get; set; }

        public string PhoneNo { get; set; }

        public string Server { get; set; }

        public int Port { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// What the last check found wrong, or empty.
        /// </summary>
        public string CheckResultsMessage { get; private set; } = "";

        /// <summary>
        /// The exchange folder holds files.
        /// </summary>
        public bool ExportFilesExists => !string.IsNullOrWhiteSpace(Folder) && Directory.Exists(Folder) && Directory.EnumerateFiles(Folder).Any();

        /// <summary>
        /// Asks the user; false when the user said no.
        /// </summary>
        protected bool Confirm(string text)
        {
            var args = new CancelEventArgs();
            ShowConfirmRequest?.Invoke(text, args);
            return !args.Cancel;
        }

        protected override void RunAction()
        {
            CheckResultsMessage = "";
            if (Mode == PPMExporterMode.Check)
            {
                if (string.IsNullOrWhiteSpace(Folder) || !Directory.Exists(Folder))
                    CheckResultsMessage = Fendezo.Klevas.Lang.GetString("PMFKatalogas") + ": " + Folder;
                if (!string.IsNullOrEmpty(CheckResultsMessage))
                    throw new InvalidOperationException(CheckResultsMessage);
                return;
            }
            // The PPM file layout and the server's protocol are not in the repository.
            throw new NotSupportedException($"PPM {Mode} of {KeyName}: the PPM exchange format is not part of this program's sources.");
        }
    }
}
