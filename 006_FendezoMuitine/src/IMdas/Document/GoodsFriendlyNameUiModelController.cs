/*
 * Declares GoodsFriendlyNameUiModelController, a class with no base type and no members.
 */
namespace Fendezo.Muitine.IMdas.Document
{
    public class GoodsFriendlyNameUiModelController
    {
    }
}
