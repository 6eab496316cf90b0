/*
 * Interface with no members, so implementing it requires nothing.
 */
namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    public interface IDocumentHead
    {
    }
}
