using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Dtar;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Makes or updates the declarations (BD) of a DTAR shipment, as Mode says.
    /// </summary>
    public class DtarBdDocumentCreator : SimpleDataTaskRunner
    {
        public DtarBdDocumentCreator(ApplicationEnvironmentCore environment)
            : base(environment)
        {
        }

        public DtarBdDocumentCreator(ApplicationEnvironmentCore environment, ILogger logger)
            : base(environment)
        {
            Logger = logger;
        }

        public DtarHead Source { get; set; }

        public DtarBdDocumentCreatorMode Mode { get; set; }

        /// <summary>
        /// The declarations already open for the shipment.
        /// </summary>
        public IEnumerable<BDDocument> Bd { get; set; }

        /// <summary>
        /// Sequence numbers of the shipment's declarations to make (OneDocument, NewByOldDocument).
        /// </summary>
        public List<int> DeclarationsList { get; set; }

        public bool IsCompleted { get; set; }

        /// <summary>
        /// FullDocument makes a declaration for each of the shipment's declarations without one,
        /// OneDocument for those of DeclarationsList, NewByOldDocument replaces theirs by new ones;
        /// CreateBdFolder writes the lines again into the archived declarations, DtarSrekasParkraupimas
        /// into the open ones (Bd).
        /// </summary>
        protected override void RunAction()
        {
            IsCompleted = false;
            // The shipment's declarations follow its lines as they are now (lines are added and
            // changed in the shipment's own list, which does not rebuild them).
            new DtarDeclarationCreator(Source, Logger).Run();
            Source.ReloadReferences();
            foreach (var declaration in Source.Declarations)
            {
                var listed = DeclarationsList?.Contains(declaration.SequenceNumber) ?? false;
                if (Mode == DtarBdDocumentCreatorMode.DtarSrekasParkraupimas)
                {
                    var open = Bd?.FirstOrDefault(item => item.Header.D07.D07.Value == declaration.D07);
                    if (open != null)
                        FillGoods(open, declaration);
                    continue;
                }
                if (Mode == DtarBdDocumentCreatorMode.CreateBdFolder ? string.IsNullOrEmpty(declaration.D07)
                    : Mode == DtarBdDocumentCreatorMode.NewByOldDocument ? !listed
                    : !string.IsNullOrEmpty(declaration.D07) || (Mode == DtarBdDocumentCreatorMode.OneDocument && !listed))
                    continue;
                var bd = new BDDocument();
                var args = Mode == DtarBdDocumentCreatorMode.CreateBdFolder
                    ? new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Identity = declaration.D07, Mode = DocumentEngineMode.Read }
                    : new MuitineDocumentEditArgs { DocumentKind = MuitineDocumentType.BD, Mode = DocumentEngineMode.New };
                if (!bd.PrepareData(args, true))
                    continue;
                FillGoods(bd, declaration);
                bd.ToArchive();
                declaration.D07 = bd.Header.D07.D07.Value;
                declaration.Save();
            }
            IsCompleted = true;
        }

        /// <summary>
        /// The declaration's goods are the shipment's lines of it, in their order.
        /// </summary>
        private static void FillGoods(BDDocument bd, DtarDeclaration declaration)
        {
            bd.Goods.Clear();
            foreach (var detail in declaration.Details)
            {
                var good = new BDGood(bd.Goods);
                good.D321.Value = bd.Goods.Count + 1;
                good.D33.D33.Value = detail.CommodityCode;
                good.D31.D312.D312P1.Value = detail.Description;
                good.D42.D42.Value = detail.InvoiceValue;
                good.D41.D41K.Value = detail.AdditionalAmount;
                good.D41.D41MatVnt.Value = detail.AdditionalUnit;
                bd.Goods.Add(good);
                detail.D321 = good.D321.Value;
                detail.Save();
            }
            bd.Header.D22.D22V.Value = declaration.Currency = declaration.Details.FirstOrDefault()?.Currency;
            bd.Header.D22.D22B.Value = declaration.Details.Sum(item => item.InvoiceValue);
        }
    }
}
