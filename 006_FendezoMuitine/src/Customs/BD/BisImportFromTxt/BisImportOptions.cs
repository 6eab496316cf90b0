/*
 * Declares import options that add nothing to ImportOptions.
 */
namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class BisImportOptions : ImportOptions
    {
    }
}
