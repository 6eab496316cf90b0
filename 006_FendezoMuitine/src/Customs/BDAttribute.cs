/*
 * An empty class with no members; its instances carry no data.
 */
namespace Fendezo.Muitine.Customs
{
    public class BDAttribute
    {
    }
}
