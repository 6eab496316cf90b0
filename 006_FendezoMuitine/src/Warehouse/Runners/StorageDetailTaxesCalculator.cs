using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;

namespace Fendezo.Muitine.Warehouse.Runners
{
    /// <summary>
    /// Calculates the taxes (duty, VAT, excise) of stored goods lines.
    /// </summary>
    public class StorageDetailTaxesCalculator : SimpleDataTaskRunner
    {
        public StorageDetailTaxesCalculator(ApplicationEnvironmentCore environment, IEnumerable<MsStorageDetail> details, bool throwsException)
            : base(environment, throwsException)
        {
            Details = details;
        }

        public IEnumerable<MsStorageDetail> Details { get; }

        /// <summary>
        /// Asks for the additional amount of a line; Cancel skips the line.
        /// </summary>
        public event Action<DataSourceEventArgs> AmountFormCaller;

        public event Action<Exception> ShowExceptionRequest;

        /// <summary>
        /// Each line (a line with an additional unit after its additional amount is asked for) is
        /// calculated as a declaration goods item of its code, origin, value and quantities; the
        /// duty, VAT and excise rows of the result become the line's taxes, which are saved.
        /// </summary>
        protected override void RunAction()
        {
            foreach (var detail in Details)
            {
                LogBegin(Lang.GetString("CountingTaxesForGoodNo_", detail.SequenceNumber.Value), decimal.Zero);
                if (!string.IsNullOrEmpty(detail.Total.AdditionalUnit.Value))
                {
                    var eventArgs = new DataSourceEventArgs(detail);
                    AmountFormCaller?.Invoke(eventArgs);
                    if (eventArgs.Cancel)
                    {
                        LogEnd("");
                        continue;
                    }
                }
                var good = new BDGood(new BDDocument().Goods);
                good.D321.Value = detail.SequenceNumber.Value;
                good.D33.D33.Value = detail.CommodityCode.Value;
                good.D34.D34A.Value = detail.CountryOfOrigin.Value;
                good.D38.Value = detail.Total.Netto.Value;
                good.D35.Value = detail.Total.Brutto.Value;
                good.D41.D41K.Value = detail.Total.AdditionalAmount.Value;
                good.D42.D42.Value = detail.Total.Value.Value;
                good.D46.Value = detail.Total.StatisticalValue.Value;
                using (var calculator = new TaxesCalculator(good, TaxesCalculatorMode.Normal) { FromLogicValidate = false, ThrowsException = false })
                {
                    AttachProgressEvents(calculator, false);
                    calculator.Run();
                    if (calculator.IsError)
                    {
                        LogException(calculator.Exception);
                        ShowExceptionRequest?.Invoke(calculator.Exception);
                        continue;
                    }
                    var taxes = calculator.ResultData ?? new TaxesList();
                    detail.Total.Duty.Value = taxes.Where(it => it.Mokest.Value == "+Muitas").Sum(it => it.Suma);
                    detail.Total.Excise.Value = taxes.Where(it => it.Mokest.Value == "+Akc").Sum(it => it.Suma);
                    detail.Total.Vat.Value = taxes.Where(it => it.Mokest.Value == "+PVM").Sum(it => it.Suma);
                }
                detail.EnvironmentCore = Environment;
                detail.IsNew = false;
                detail.Save();
                LogEnd("Ok");
            }
        }
    }
}
