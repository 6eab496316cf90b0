/*
 * A class with no members; only its type name exists here.
 */
namespace Fendezo.Muitine.ExternalOrder
{
    public class ExternalOrderOperations
    {
    }
}
