using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Customs.BD.Taxes.MokesciuPavadinimai
{
    public class mokpav : ClassificationOrmEntityRow
    {
        public string mokpavsen { get; set; }
    }
}
