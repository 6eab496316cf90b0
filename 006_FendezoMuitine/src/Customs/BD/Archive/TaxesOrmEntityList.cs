using System.Collections.Generic;
using Fendezo.Muitine.Customs.BD.Taxes;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// Taxes rows kept apart from a goods item (the result of a calculation).
    /// </summary>
    public class TaxesOrmEntityList : List<TaxesItem>
    {
        public TaxesOrmEntityList()
        {
        }

        public TaxesOrmEntityList(IEnumerable<TaxesItem> rows) : base(rows ?? new TaxesItem[0])
        {
        }
    }
}
