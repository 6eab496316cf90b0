/*
 * Query over MsReleaseHead rows built on the warehouse view template. It keeps both constructors
 * of the base, turns prefixing on with the fixed prefix "RH", and reports that it has no warehouse
 * id field.
 */
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Warehouse;

namespace Fendezo.Muitine.Customs
{
    public class MsReleaseHeadQuery : WarehouseViewTemplate<MsReleaseHead>
    {
        public MsReleaseHeadQuery() : base()
        {
        }

        public MsReleaseHeadQuery(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
        }

        /// <summary>
        /// Returning null means no column is named as the warehouse id for this query.
        /// </summary>
        protected override string WarehouseIdField => null;

        public override void Initialize()
        {
            // Both prefix settings are assigned before base.Initialize runs, so the base setup
            // already sees them.
            UsePrefix = true;
            Prefix = "RH";

            base.Initialize();
        }
    }
}
