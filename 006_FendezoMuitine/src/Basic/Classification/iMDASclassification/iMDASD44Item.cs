using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.Classification.iMDASclassification
{
    public class iMDASD44Item : ClassificationOrmEntityRow
    {
    }
}
