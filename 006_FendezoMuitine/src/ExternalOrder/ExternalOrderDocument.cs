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
        [NotMapped]
        public ICustomsMessage CustomsMessage { get; set; }

        [NotMapped]
        public ExternalOrderXmlData XmlData { get; set; }
    }
}
