using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.Pakuotes
{
    public class pakuot : ClassificationOrmEntityRow
    {
    }
}
