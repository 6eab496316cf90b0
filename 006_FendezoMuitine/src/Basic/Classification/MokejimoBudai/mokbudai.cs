using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.MokejimoBudai
{
    public class mokbudai : ClassificationOrmEntityRow
    {
    }
}
