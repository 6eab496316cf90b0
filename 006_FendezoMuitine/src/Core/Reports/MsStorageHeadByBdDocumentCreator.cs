/*
 * Data task that rebuilds the goods lines of a stored consignment from a BD declaration. Callers
 * set MsHead and Bd before the run. RunAction first deletes every MsStorageDetail of the head,
 * then creates one new line per good in Bd.Goods, copying values field by field, filling default
 * units and saving each line.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Warehouse;
using Microsoft.Extensions.Logging;

namespace Fendezo.Muitine.Core.Reports
{
    /// <summary>
    /// Makes or synchronizes a stored consignment from the declaration (BD) it came in by.
    /// </summary>
    public class MsStorageHeadByBdDocumentCreator : SimpleDataTaskRunner
    {
        public MsStorageHeadByBdDocumentCreator(ApplicationEnvironmentCore environment, ILogger logger)
            : base(environment)
        {
            Logger = logger;
        }

        public MsHead MsHead { get; set; }

        public BDDocument Bd { get; set; }

        public MsHeadByBdDocumentMode Mode { get; set; }

        /// <summary>
        /// Synchronize: the goods lines of the stored consignment are replaced by the goods items
        /// of the declaration, one line each.
        /// </summary>
        protected override void RunAction()
        {
            var head = MsHead as MsStorageHead;
            // Only an MsStorageHead is handled. Any other MsHead, a null head or a null Bd ends
            // the run without changing anything.
            if (head == null || Bd == null)
                return;
            // The old lines are found by HeadId and deleted one by one, before any new line is
            // created.
            foreach (var detail in new OrmEntityRow().GetList<MsStorageDetail>(Environment, new Expression().Eq(nameof(MsDetail.HeadId), head.Id)))
                detail.Delete();
            foreach (var good in Bd.Goods)
            {
                var detail = head.CreateNewDetailRecord();
                detail.CommodityCode.Value = good.D33.D33.Value;
                detail.Description.Value = good.D31.D312.D312P1.Value;
                detail.CountryOfOrigin.Value = good.D34.D34A.Value;
                // The same D38 value fills both Amount and Netto.
                detail.Total.Amount.Value = good.D38.Value;
                detail.Total.Netto.Value = good.D38.Value;
                detail.Total.Brutto.Value = good.D35.Value;
                detail.Total.AdditionalAmount.Value = good.D41.D41K.Value;
                detail.Total.AdditionalUnit.Value = good.D41.D41MatVnt.Value;
                detail.Total.Value.Value = good.D42.D42.Value;
                detail.Total.StatisticalValue.Value = good.D46.Value;
                // Default units are filled after all the values are set and before the line is
                // saved.
                detail.FillDefaultUnits();
                detail.Save();
            }
        }
    }
}
