/*
 * A data task that makes PDFs for archived IMDAS declarations not yet written to OutputPath. Their
 * ids go to the registered PDF creator in one run, and the task passes on the creator's progress
 * and error.
 */
using System.IO;
using System.Linq;
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Print;
using Fendezo.Muitine.IMdas.Hx;

namespace Fendezo.Muitine.ExternalOrder.Engine
{
    /// <summary>
    /// Writes the PDF of each archived IMDAS declaration that OutputPath holds none of yet, with
    /// the PDF creator registered for its print arguments.
    /// </summary>
    public class AutomaticDocumentPdfCreator : SimpleDataTaskRunner
    {
        public AutomaticDocumentPdfCreator(ApplicationEnvironmentCore environment) : base(environment)
        {
        }

        public string OutputPath { get; set; }

        protected override void RunAction()
        {
            Directory.CreateDirectory(OutputPath);
            // A declaration counts as done when some PDF name, without its extension, ends with a
            // space and the declaration's MRN, or its LRN when the MRN is empty. For MRN X1,
            // "Declaration X1.pdf" matches but "DeclarationX1.pdf" does not.
            var done = Directory.GetFiles(OutputPath, "*.pdf").Select(Path.GetFileNameWithoutExtension).ToList();
            var ids = new OrmEntityRow().GetList<hxarch1>(Environment, new Expression())
                .Where(row => !done.Any(name => name.EndsWith(" " + (string.IsNullOrEmpty(row.mrn) ? row.lrn : row.mrn))))
                .Select(row => row.id.ToString()).ToList();
            LogHeader($"PDF: {ids.Count}");
            // With nothing to do, no creator is made.
            if (ids.Count == 0)
                return;
            var args = HxDocumentPrintArgs.FromList(ids);
            var creator = MuitineDocumentPdfCreator.Factory(Environment, args);
            creator.InitializeArguments(args, OutputPath);
            AttachProgressEvents(creator);
            creator.Run();
            // A creator failure is rethrown so the task runner sees it.
            if (creator.IsError)
                throw creator.Exception;
        }
    }
}
