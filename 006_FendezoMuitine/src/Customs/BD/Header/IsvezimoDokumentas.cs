using System;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// An export document of a message: its type, number and date.
    /// </summary>
    public class IsvezimoDokumentas : OrmEntityRow
    {
        public string DocType { get; set; }

        public string DocNr { get; set; }

        public DateTime? DocDate { get; set; }
    }
}
