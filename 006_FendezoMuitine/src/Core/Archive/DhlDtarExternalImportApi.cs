/*
 * Declares a public class in the archive namespace that has no members.
 */
namespace Fendezo.Muitine.Core.Archive
{
    public class DhlDtarExternalImportApi
    {
    }
}
