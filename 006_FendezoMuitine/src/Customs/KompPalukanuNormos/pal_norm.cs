using System;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.KompPalukanuNormos
{
    /// <summary>
    /// A compensatory interest rate (delsp) of a period from nuo to iki; Id is the row's own number.
    /// </summary>
    public class pal_norm : OrmEntityRow
    {
        public int Id { get; set; }

        public DateTime nuo { get; set; }

        public DateTime iki { get; set; }

        public decimal delsp { get; set; }
    }
}
