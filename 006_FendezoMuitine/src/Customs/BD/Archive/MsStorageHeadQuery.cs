/*
 * Builds the warehouse query view for MsStorageHead with the column prefix MSH and no warehouse id
 * field.
 */
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs.BD.Archive
{
    /// <summary>
    /// The archive list of the stored consignments.
    /// </summary>
    public class MsStorageHeadQuery : WarehouseViewTemplate<MsStorageHead>
    {
        public MsStorageHeadQuery() : base()
        {
        }

        public MsStorageHeadQuery(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
        }

        protected override string WarehouseIdField => null;

        public override void Initialize()
        {
            // The prefix settings are assigned before base.Initialize, so they are already in
            // place when the base builds the view.
            UsePrefix = true;
            Prefix = "MSH";

            base.Initialize();
        }
    }
}
