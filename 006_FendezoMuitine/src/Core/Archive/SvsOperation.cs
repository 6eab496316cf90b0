/*
 * Defines an enumeration whose only value, Export, has the underlying value zero.
 */
namespace Fendezo.Muitine.Core.Archive
{
    public enum SvsOperation
    {
        Export
    }
}
