using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using System;
using System.Collections.Generic;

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
        /// The tax rules of the warehouse goods are not in the repository, so no tax can be
        /// calculated; the runner reports that.
        /// </summary>
        protected override void RunAction()
        {
            throw new NotSupportedException(nameof(StorageDetailTaxesCalculator));
        }
    }
}
