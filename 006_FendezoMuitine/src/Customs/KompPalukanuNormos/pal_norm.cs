using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Customs.KompPalukanuNormos
{
    public class pal_norm : OrmEntityRow
    {
    }
}
