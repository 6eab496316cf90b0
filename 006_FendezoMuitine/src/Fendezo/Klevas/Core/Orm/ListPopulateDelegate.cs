/*
 * Handler type for whole-list events that carry no arguments.
 */
namespace Fendezo.Klevas.Core.Orm
{
    public delegate void ListPopulateDelegate();
}
