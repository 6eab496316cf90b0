/*
 * Names customs systems as separate members, such as MDAS beside SystemMdas and NCTS beside
 * NCTS_K.
 */
namespace Fendezo.Muitine.Customs.Messages
{
    public enum CustomsSystemName
    {
        EMV,
        Emvartai,
        IMDAS,
        MDAS,
        MUITINE,
        NCTS,
        NCTS_K,
        NTKS,
        SystemMdas,
        SystemUrm,
        TSS
    }
}
