using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// The shipment whose arrival is being registered, as the user confirms it.
    /// </summary>
    public class DtarArrivalShipmentData : OrmEntityRow
    {
        public string ReferenceUCR { get; set; }
    }
}
