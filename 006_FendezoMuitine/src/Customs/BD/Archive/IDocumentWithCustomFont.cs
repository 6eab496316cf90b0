/*
 * Declares an empty marker interface with no members for documents to implement.
 */
namespace Fendezo.Muitine.Customs.BD.Archive
{
    public interface IDocumentWithCustomFont
    {
    }
}
