/*
 * Extends ImportOptions with one extra setting, the string ListName.
 */
namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class VehicleImportOptions : ImportOptions
    {
        public string ListName { get; set; }
    }
}
