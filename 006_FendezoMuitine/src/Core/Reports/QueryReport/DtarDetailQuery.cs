using Fendezo.Klevas;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Dtar;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    /// <summary>
    /// The register's lines: fields take the DD suffix, and the shipment's fields joined with
    /// prefix DH end in DDDH.
    /// </summary>
    public class DtarDetailQuery : DtarTableQuery<DtarDetail>
    {
        public override void Initialize()
        {
            UsePrefix = true;
            Prefix = "DD";
            base.Initialize();
        }

        protected override void FullItems()
        {
            base.FullItems();
            Items.Add(new QueryViewTemplate<DtarHead>(this, "DH", Lang.GetString("Siuntos"), "DtarHead<<bg>>.ID = DtarDetail<<bc>>.HEADID"));
        }
    }
}
