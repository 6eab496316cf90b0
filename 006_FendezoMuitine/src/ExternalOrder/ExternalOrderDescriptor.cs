using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.ExternalOrder
{
    /// <summary>
    /// An order of the external order service (CCCloud): its PIN, the service address, the
    /// documents (messages) it holds and the declaration made from it.
    /// </summary>
    public class ExternalOrderDescriptor : OrmEntityRow
    {
        public string Pin { get; set; }

        public string Url { get; set; }

        public string Lrn { get; set; }

        public string Mrn { get; set; }

        [NotMapped]
        public OrmEntity<ExternalOrderDocument> Documents { get; set; } = new OrmEntity<ExternalOrderDocument>();

        /// <summary>
        /// The declaration the service returned, when an operation made one.
        /// </summary>
        [NotMapped]
        public BDDocument BD { get; set; }

        [NotMapped]
        public Exception LoadException { get; set; }

        /// <summary>
        /// Takes the order received into this one: its documents go into this order's own list (the
        /// list the form's grid shows) and it is loaded as the received one is.
        /// </summary>
        public override void FillFrom(IOrmDataRow source)
        {
            var documents = Documents;
            base.FillFrom(source);
            Documents = documents;
            var order = source as ExternalOrderDescriptor;
            Documents.FillFrom(order?.Documents);
            IsLoaded = order?.IsLoaded == true;
        }
    }
}
