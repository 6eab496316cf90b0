using System;

namespace Fendezo.Muitine.Dtar.ExternalImport
{
    /// <summary>
    /// A DTAR shipment as an outside system gives it.
    /// </summary>
    public class DtarExternalShipment
    {
        public string ReferenceUCR { get; set; }

        public DateTime RegistrationDate { get; set; }

        public decimal Brutto { get; set; }

        public int AmountOfPieces { get; set; }

        public string Marks { get; set; }

        public string DocumentReference { get; set; }

        public string Remarks { get; set; }
    }
}
