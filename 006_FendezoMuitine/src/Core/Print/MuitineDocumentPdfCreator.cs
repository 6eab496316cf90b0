using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace Fendezo.Muitine.Core.Print
{
    /// <summary>
    /// Makes the PDF of a printed document (or of each document of a list, into a folder). The
    /// document kinds' creators register for their print arguments' class; Factory picks the
    /// creator of the arguments given.
    /// </summary>
    public abstract class MuitineDocumentPdfCreator : SimpleDataTaskRunner
    {
        private static readonly Dictionary<Type, Func<ApplicationEnvironmentCore, MuitineDocumentPdfCreator>> creators =
            new Dictionary<Type, Func<ApplicationEnvironmentCore, MuitineDocumentPdfCreator>>();

        protected MuitineDocumentPdfCreator(ApplicationEnvironmentCore environment) : base(environment, false)
        {
        }

        public DocumentPrintArgsBase Arguments { get; private set; }

        /// <summary>
        /// The PDF file to write (one document).
        /// </summary>
        public string OutputFile { get; private set; }

        /// <summary>
        /// The folder to write one PDF per document into (a list of documents).
        /// </summary>
        public string OutputFolder { get; private set; }

        /// <summary>
        /// The last PDF written.
        /// </summary>
        public string ResultFile { get; protected set; }

        /// <summary>
        /// What the printer prints, when the arguments ask for printing.
        /// </summary>
        public PrintDocument PrintDocument { get; protected set; }

        public static void Register(Type argumentsType, Func<ApplicationEnvironmentCore, MuitineDocumentPdfCreator> creator)
        {
            lock (creators)
                creators[argumentsType] = creator;
        }

        /// <summary>
        /// The creator of the arguments' class (or of its nearest base class that has one).
        /// </summary>
        public static MuitineDocumentPdfCreator Factory(ApplicationEnvironmentCore environment, DocumentPrintArgsBase args)
        {
            for (var type = args.GetType(); type != null; type = type.BaseType)
            {
                Func<ApplicationEnvironmentCore, MuitineDocumentPdfCreator> creator;
                lock (creators)
                    creators.TryGetValue(type, out creator);
                if (creator != null)
                    return creator(environment);
            }
            throw new NotSupportedException(args.GetType().Name);
        }

        /// <summary>
        /// The file name of a document's PDF: its kind and number.
        /// </summary>
        public static string GetMuitineDocumentFileName(MuitineDocumentHead document)
        {
            var number = document?.RegistrationNumber ?? document?.IdentityString ?? "";
            var name = $"{document?.DocumentKind} {number}".Trim();
            foreach (var invalid in Path.GetInvalidFileNameChars())
                name = name.Replace(invalid, '_');
            return Path.ChangeExtension(name, "pdf");
        }

        /// <summary>
        /// One document into one file.
        /// </summary>
        public void Initialize(DocumentPrintArgsBase args, string outputFile)
        {
            Arguments = args;
            OutputFile = outputFile;
            OutputFolder = null;
        }

        /// <summary>
        /// Every document the arguments name, each into its own file in the folder.
        /// </summary>
        public void InitializeArguments(DocumentPrintArgsBase args, string folder)
        {
            Arguments = args;
            OutputFolder = folder;
            OutputFile = null;
        }

        protected override void RunAction()
        {
            if (OutputFolder == null)
            {
                CreatePdf(Arguments, OutputFile);
                ResultFile = OutputFile;
                return;
            }
            var documents = GetDocumentArguments(Arguments).ToList();
            for (int index = 0; index < documents.Count; index++)
            {
                if (IsCancellationRequested)
                    return;
                var documentArgs = documents[index];
                var file = Path.Combine(OutputFolder, GetMuitineDocumentFileName(documentArgs.SourceDocument));
                LogBegin(Path.GetFileName(file), documents.Count == 0 ? 100 : (index + 1) * 100m / documents.Count);
                CreatePdf(documentArgs, file);
                ResultFile = file;
            }
        }

        /// <summary>
        /// Writes the PDF of the document of args (args.SourceDocument) to outputFile; sets
        /// PrintDocument when args.Destination asks for printing.
        /// </summary>
        protected abstract void CreatePdf(DocumentPrintArgsBase args, string outputFile);

        /// <summary>
        /// The arguments of each document a list of documents (FromList) names.
        /// </summary>
        protected abstract IEnumerable<DocumentPrintArgsBase> GetDocumentArguments(DocumentPrintArgsBase args);
    }
}
