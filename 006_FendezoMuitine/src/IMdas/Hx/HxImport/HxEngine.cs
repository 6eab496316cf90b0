/*
 * RunAction picks Load or OpenAndSave from Mode. Load waits for the data source and checks each
 * LRN against hxarch1. It turns each new declaration into an HxDocument: PrepareData sets it up as
 * a new document of the parsed kind, Fill and FillCompany copy the values in, and ToArchive stores
 * it. OpenAndSave loads every hxarch1 row, runs PrepareData in edit mode on the row's id and then
 * calls ToArchive. Each path logs a header with the mode and count, then one line per declaration.
 */
using System;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.IMdas.Hx.HxImport
{
    /// <summary>
    /// Brings the IMDAS declarations up to date, as Mode says: the data source's declarations that
    /// the archive does not hold yet (by LRN) are written into it, or every archived declaration is
    /// opened and saved again.
    /// </summary>
    public class HxEngine : SimpleDataTaskRunner
    {
        /// <summary>
        /// Only Load uses this. A null value is accepted at construction and fails only when Load
        /// runs.
        /// </summary>
        private readonly IDataSourceApi dataSourceApi;

        public HxEngine(MuitineEnvironment environment, IDataSourceApi dataSourceApi, ILogger logger, IMdasStatisticsRegistrator statisticsRegistrator) : base(environment)
        {
            this.dataSourceApi = dataSourceApi;
            Logger = logger;
            StatisticsRegistrator = statisticsRegistrator;
        }

        public HxEngineMode Mode { get; set; }

        public IMdasStatisticsRegistrator StatisticsRegistrator { get; }

        protected override void RunAction()
        {
            // Any Mode other than OpenAndSave falls through to Load.
            if (Mode == HxEngineMode.OpenAndSave)
                OpenAndSave();
            else
                Load();
        }

        private void Load()
        {
            if (dataSourceApi == null)
                throw new InvalidOperationException(Lang.GetString("IMdasDataSourceIsNotSet"));
            // GetAwaiter().GetResult() blocks until the source answers and rethrows its exception
            // unwrapped. Nothing here catches it, so one failure stops the whole run.
            var declarations = dataSourceApi.GetDeclarations().GetAwaiter().GetResult();
            LogHeader($"{Mode}: {declarations.Count}");
            var rows = new OrmEntityRow();
            foreach (var source in declarations)
            {
                // An existing archive row with the same LRN means the declaration is logged as
                // "LRN: -" and is not written again. For example, of 3 declarations with one
                // already archived, 2 are archived and logged with their new ArchiveId.
                if (rows.GetList<hxarch1>(Environment, new Expression().Eq(nameof(hxarch1.lrn), source.Lrn)).Any())
                {
                    LogMessage($"{source.Lrn}: -");
                    continue;
                }
                var document = new HxDocument();
                // Parsing ignores case, so "h7" and "H7" give the same member. A type that names
                // no member throws, which ends the loop for every remaining declaration.
                var kind = (MuitineDocumentType)Enum.Parse(typeof(MuitineDocumentType), source.DeclarationType, true);
                document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = kind, Mode = DocumentEngineMode.New }, true);
                Fill(document, source);
                document.ToArchive();
                LogMessage($"{source.Lrn}: {document.ArchiveId}");
            }
        }

        private static void Fill(HxDocument document, HxSourceDeclaration source)
        {
            document.Declaration.lrn.Value = source.Lrn;
            document.Declaration.GoodsShipment.referenceNumberUCR.Value = source.ReferenceNumberUCR;
            FillCompany(document.Declaration.GoodsShipment.Exporter, source.Exporter);
            FillCompany(document.Declaration.Importer, source.Importer);
            // GoodsCount is set before the loop. The loop indexes GoodsItem from 0 to Goods.Count
            // - 1, so it needs that many items there. An empty Goods list writes no items.
            document.Declaration.GoodsShipment.GoodsCount.Value = source.Goods.Count;
            var goods = document.Declaration.GoodsShipment.GoodsItem;
            for (int index = 0; index < source.Goods.Count; index++)
            {
                goods[index].descriptionOfGoods.Value = source.Goods[index].DescriptionOfGoods;
                goods[index].CommodityCode.calculateKpnCode.Value = source.Goods[index].CommodityCode;
                goods[index].grossMass.Value = source.Goods[index].GrossMass;
                goods[index].netMass.Value = source.Goods[index].NetMass;
                goods[index].supplementaryUnits.Value = source.Goods[index].SupplementaryUnits;
            }
        }

        private static void FillCompany(HxCompanyGroup company, HxSourceCompany source)
        {
            // A null party leaves the target company group's fields as they were.
            if (source == null)
                return;
            company.EoriNo.Value = source.IdentificationNumber;
            company.Title1.Value = source.Name;
            company.Street.Value = source.StreetAndNumber;
            company.City.Value = source.City;
        }

        private void OpenAndSave()
        {
            var rows = new OrmEntityRow().GetList<hxarch1>(Environment, new Expression());
            LogHeader($"{Mode}: {rows.Count}");
            foreach (var row in rows)
            {
                var document = new HxDocument();
                // A document whose PrepareData returns false is skipped, with nothing archived or
                // logged for it.
                if (!document.PrepareData(new MuitineDocumentEditArgs { DocumentKind = (MuitineDocumentType)Enum.Parse(typeof(MuitineDocumentType), row.declarationType, true), Identity = row.id, Mode = DocumentEngineMode.Edit }, true))
                    continue;
                document.ToArchive();
                LogMessage($"{row.lrn}: {row.id}");
            }
        }
    }
}
