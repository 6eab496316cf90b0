using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.Classification.ProceduruPozymiai
{
    public class proced1 : ClassificationOrmEntityRow
    {
    }
}
