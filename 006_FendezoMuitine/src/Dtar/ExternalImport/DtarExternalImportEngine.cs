/*
 * A data task that fetches shipments from an IDtarExternalImportApi and, for each one whose
 * ReferenceUCR the register lacks, creates and archives a new DtarHead. It logs a header with the
 * count and a line for each head it creates. Mode appears only in the log header.
 */
using System;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Dtar.ExternalImport
{
    /// <summary>
    /// Writes the shipments of an outside system into the DTAR register (DtarHead); a shipment whose
    /// UCR the register holds is left as it is.
    /// </summary>
    public class DtarExternalImportEngine : SimpleDataTaskRunner
    {
        private readonly IDtarExternalImportApi api;

        public DtarExternalImportEngine(IDtarExternalImportApi api, ILogger logger, IServiceProvider services) : base(MuitineApplication.Environment)
        {
            this.api = api;
            Logger = logger;
            Services = services;
        }

        public DtarExternalImportEngineMode Mode { get; set; }

        public IServiceProvider Services { get; }

        protected override void RunAction()
        {
            // RunAction is synchronous, so the fetch is waited for here; a failed request surfaces
            // as its own exception rather than as an AggregateException.
            var shipments = api.GetShipments().GetAwaiter().GetResult();
            LogHeader($"DTAR {Mode}: {shipments.Count}");
            var rows = new Core.Orm.OrmEntityRow();
            foreach (var shipment in shipments)
            {
                // One query per shipment; the OrmEntityRow instance serves only to run GetList.
                if (rows.GetList<DtarHead>(Environment, new Expression().Eq(nameof(DtarHead.ReferenceUCR), shipment.ReferenceUCR)).Any())
                    continue;
                var head = new DtarHead();
                // The head is prepared as a new DtarHead document before its fields are set, and
                // ToArchive saves it; the logged Id is read after the save.
                head.PrepareData(new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.DtarHead, Mode = DocumentEngineMode.New }, true);
                head.ReferenceUCR.Value = shipment.ReferenceUCR;
                head.RegistrationDate.Value = shipment.RegistrationDate;
                head.Brutto.Value = shipment.Brutto;
                head.AmountOfPieces.Value = shipment.AmountOfPieces;
                head.Marks.Value = shipment.Marks;
                head.DocumentReference.Value = shipment.DocumentReference;
                head.Remarks.Value = shipment.Remarks;
                head.ToArchive();
                LogMessage($"{shipment.ReferenceUCR}: {head.Id}");
            }
        }
    }
}
