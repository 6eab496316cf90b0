/*
 * Marker interface with no members; implementing it requires nothing.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
    public interface IAmountFormItem
    {
    }
}
