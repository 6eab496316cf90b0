/*
 * Lists the picker modes, numbered 0 to 11 in declared order, so inserting a member shifts the
 * later values.
 */
namespace Fendezo.Muitine.Customs.BD.Goods
{
    public enum KpnPickerType
    {
        AnContent,
        Box,
        ByEenAndGncKeys,
        ByEenKey,
        Classic,
        Combined,
        KpnFormNumbers,
        KpnNumberParameters,
        KpnOnly,
        Nomenclature,
        Taric,
        TbContent
    }
}
