using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Core.Orm;
using System.ComponentModel.DataAnnotations.Schema;

namespace Fendezo.Muitine.ExternalOrder
{
    /// <summary>
    /// A document of an external order: a customs message, or the XML of a declaration.
    /// </summary>
    public class ExternalOrderDocument : OrmEntityRow
    {
        public string FileName { get; set; }

        public string Lrn { get; set; }

        public string Mrn { get; set; }

        [NotMapped]
        public ICustomsMessage CustomsMessage { get; set; }

        [NotMapped]
        public ExternalOrderXmlData XmlData { get; set; }
    }
}
