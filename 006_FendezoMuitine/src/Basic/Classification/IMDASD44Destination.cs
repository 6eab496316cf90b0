/*
 * Two values: Invalid is 0 and is also the default, and ZinybiniuInterneDuomenuSistema_Dokumentai
 * is 1.
 */
namespace Fendezo.Muitine.Basic.Classification
{
    public enum IMDASD44Destination
    {
        Invalid,
        ZinybiniuInterneDuomenuSistema_Dokumentai
    }
}
