/*
 * Names four customs document subkinds, numbered from zero in declaration order.
 */
namespace Fendezo.Muitine.Customs.Messages
{
    public enum CustomsDocumentSubkind
    {
        IMP,
        NDA,
        DDR06,
        ExportWithProducts
    }
}
