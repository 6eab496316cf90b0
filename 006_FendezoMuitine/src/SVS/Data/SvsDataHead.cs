/*
 * Holds one SVS document head as plain settable properties. Its SvsDocumentId is an int, unlike
 * the string document ids of SvsDataDetail, and Sender, Receiver and Declarant stay null until
 * they are set.
 */
using System;

namespace Fendezo.Muitine.SVS.Data
{
    /// <summary>
    /// A document (consignment) as the SVS warehouse system holds it.
    /// </summary>
    public class SvsDataHead
    {
        public int SvsDocumentId { get; set; }

        public DateTime Date { get; set; }

        public string CargoReference { get; set; }

        public int WarehouseProcedure { get; set; }

        public string DeclarationKind { get; set; }

        public string Country { get; set; }

        public SvsCompany Sender { get; set; }

        public SvsCompany Receiver { get; set; }

        public SvsCompany Declarant { get; set; }

        public string WarehouseCode { get; set; }
    }
}
