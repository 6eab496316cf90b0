/*
 * Data source event arguments extended with a list of the selected goods as ORM rows.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class BdGoodsPickerEventArgs : DataSourceEventArgs
    {
        public List<OrmEntityRowCore> SelectedGoods { get; set; }
    }
}
