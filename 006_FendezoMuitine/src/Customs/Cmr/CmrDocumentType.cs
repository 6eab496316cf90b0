/*
 * The members are numbered 0 to 3 by declaration order, so reordering them changes their numbers.
 */
namespace Fendezo.Muitine.Customs.Cmr
{
    public enum CmrDocumentType
    {
        ExciseContract,
        Package,
        _1,
        _2
    }
}
