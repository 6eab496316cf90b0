using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.MatavimoVienetai
{
    public class matvien : ClassificationOrmEntityRow
    {
    }
}
