using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Dtar;

namespace Fendezo.Muitine.Basic.UserDB.Organizacijos
{
    /// <summary>
    /// The controls of a party of a DTAR shipment.
    /// </summary>
    public class DtarCompanyInputControls : CompanyInputControls<DtarHead>
    {
        public DtarCompanyInputControls(CompanyData dataSource, MuitineUiModelController<DtarHead> controller)
            : base(dataSource, controller)
        {
        }
    }
}
