using Fendezo.Muitine.Dtar;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    public class DtarDetailQuery : DtarTableQuery<DtarDetail>
    {
    }
}
