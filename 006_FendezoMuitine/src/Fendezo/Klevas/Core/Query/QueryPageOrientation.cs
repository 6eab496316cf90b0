/*
 * Page orientation for printing a query; Portrait is 0, so it is the default value.
 */
namespace Fendezo.Klevas.Core.Query
{
    public enum QueryPageOrientation
    {
        Portrait = 0,
        Landscape
    }
}
