namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class MIFRowsList
    {
        public bool IsGoodData { get; set; }
    }
}
