using Fendezo.Klevas.Core.Query;

namespace Fendezo.Muitine.Warehouse
{
    public class MsStorageDetailPreviewQuery : WarehouseViewTemplate<MsStorageDetail>
    {
        public MsStorageDetailPreviewQuery()
        {
        }

        public MsStorageDetailPreviewQuery(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
        }

        protected override string WarehouseIdField => null;
    }
}
