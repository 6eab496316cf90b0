namespace Fendezo.Muitine.Basic.Classification
{
    public class DtarTraders : ClassificationOrmEntityRow
    {
    }
}
