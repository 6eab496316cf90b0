using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationOrmEntityRow : OrmEntityRow
    {
    }
}
