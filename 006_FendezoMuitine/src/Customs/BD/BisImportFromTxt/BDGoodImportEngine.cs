namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class BDGoodImportEngine
    {
    }
}
