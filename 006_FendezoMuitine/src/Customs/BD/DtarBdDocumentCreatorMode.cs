/*
 * Five creator modes, numbered 0 to 4 in declaration order.
 */
namespace Fendezo.Muitine.Customs.BD
{
    public enum DtarBdDocumentCreatorMode
    {
        FullDocument,
        OneDocument,
        NewByOldDocument,
        DtarSrekasParkraupimas,
        CreateBdFolder
    }
}
