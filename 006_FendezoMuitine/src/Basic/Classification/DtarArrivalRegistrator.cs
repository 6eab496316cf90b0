using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Dtar;
using System;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// Registers the arrival of a DTAR shipment: the user confirms the shipment's data, then the
    /// shipment with that reference is marked registered on this day.
    /// </summary>
    public class DtarArrivalRegistrator : SimpleDataTaskRunner
    {
        private readonly DtarArrivalShipmentData shipmentData;

        public DtarArrivalRegistrator(ApplicationEnvironmentCore environment, DtarArrivalShipmentData shipmentData)
            : base(environment)
        {
            this.shipmentData = shipmentData;
        }

        /// <summary>
        /// Asks the user to confirm the shipment's data; Cancel stops the registration.
        /// </summary>
        public event Action<DataSourceEventArgs> ShipmentDataEditRequest;

        public bool IsCompleted { get; private set; }

        protected override void RunAction()
        {
            IsCompleted = false;
            var eventArgs = new DataSourceEventArgs(shipmentData);
            ShipmentDataEditRequest?.Invoke(eventArgs);
            if (eventArgs.Cancel)
                return;

            var heads = new OrmEntityRow().GetList<DtarHead>(Environment, new Expression());
            foreach (var head in heads)
            {
                if (!string.Equals(head.ReferenceUCR.Value, shipmentData.ReferenceUCR, StringComparison.OrdinalIgnoreCase))
                    continue;
                head.IsRegistered = true;
                head.RegistrationDate.Value = DateTime.Today;
                head.Save();
                Environment.RegisterDataChange(typeof(DtarHead), head.Id);
                IsCompleted = true;
            }
        }
    }
}
