/*
 * Maps a declaration onto an SVS head and one detail line per good, then posts both as one JSON
 * body to the SVS service of the declaration's warehouse. The post goes through a client the
 * factory builds, after which the declaration is marked as SVS-made and the service's reply is
 * logged. Operation, Document and SvsDocumentKind must be set before the run, and any operation
 * but Export is refused.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.SVS.Data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Net;

namespace Fendezo.Muitine.Core.Archive
{
    /// <summary>
    /// Runs an operation with the SVS warehouse system (sending a declaration) through a client of
    /// the factory.
    /// </summary>
    public class SvsOperationsRunner : SimpleDataTaskRunner
    {
        /// <summary>
        /// Builds the web client for a warehouse; the runner disposes each client after its single
        /// upload.
        /// </summary>
        private readonly ISvsClientFactory factory;

        public SvsOperationsRunner(ISvsClientFactory factory)
            : base(MuitineApplication.Environment)
        {
            this.factory = factory;
        }

        public SvsOperation Operation { get; set; }

        public BDDocument Document { get; set; }

        /// <summary>
        /// The kind of SVS document the declaration is sent as.
        /// </summary>
        public string SvsDocumentKind { get; set; }

        /// <summary>
        /// Export sends the declaration to the SVS service of its warehouse as an SVS document (its
        /// head and a line for each good) and marks it as made by the SVS software.
        /// </summary>
        protected override void RunAction()
        {
            // A wrong operation fails here, before Document is read.
            if (Operation != SvsOperation.Export)
                throw new NotSupportedException($"{nameof(SvsOperationsRunner)}.{Operation}");
            var warehouse = Document.Warehouse;
            var header = Document.Header;
            var head = new SvsDataHead
            {
                Date = DateTime.Today,
                CargoReference = header.D07.D07.Value,
                WarehouseProcedure = (int)warehouse.StorageProcedure,
                DeclarationKind = SvsDocumentKind,
                Country = header.D15.D15A.Value,
                Sender = new SvsCompany { Code = header.D02.CompanyCode.Value, Name = header.D02.Title1.Value },
                Receiver = new SvsCompany { Code = header.D08.CompanyCode.Value, Name = header.D08.Title1.Value },
                Declarant = new SvsCompany { Code = header.D14.CompanyCode.Value, Name = header.D14.Title1.Value },
                WarehouseCode = warehouse.WarehouseCode.Value
            };
            // Each detail repeats the D07 value as both its document id and its declaration code,
            // takes the head's receiver as owner and the head's warehouse code, and joins the
            // D3711 and D3712 values into the customs procedure.
            var details = Document.Goods.Select(good => new SvsDataDetail
            {
                Type = SvsDocumentKind,
                MdsDocumentId = header.D07.D07.Value,
                MdsDocumentLineNo = good.D321.Value,
                CommodityCode = good.D33.D33.Value,
                Description = good.D31.D312.D312P1.Value,
                DeclarationCode = header.D07.D07.Value,
                DeclarationMrn = header.D07.RegistrationNumber.Value,
                DeclarationDate = header.D54.D54D.Value,
                Owner = head.Receiver,
                Brutto = good.D35.Value,
                Netto = good.D38.Value,
                Value = good.D42.D42.Value,
                CountryOfOrigin = good.D34.D34A.Value,
                WarehouseCode = head.WarehouseCode,
                CustomsProcedure = good.D37.D3711.Value + good.D37.D3712.Value
            }).ToList();
            using (var client = factory.CreateClient(warehouse))
            {
                // The content type is set before the upload because the body is JSON.
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // A failed request or a reply that is not a JSON object throws here, so
                // IsMadeSVSSoftware is set only after a reply has been parsed.
                var answer = JObject.Parse(client.UploadString("documents", JsonConvert.SerializeObject(new { Head = head, Details = details })));
                Document.IsMadeSVSSoftware = true;
                // A key missing from the reply is logged as empty text.
                LogMessage($"{head.CargoReference}: SVS {answer["SvsDocumentId"]} ({answer["Lines"]})");
            }
        }
    }
}
