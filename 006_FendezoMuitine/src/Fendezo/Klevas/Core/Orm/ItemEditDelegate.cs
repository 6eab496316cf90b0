/*
 * Handler type for a change to one list item at an index.
 */
namespace Fendezo.Klevas.Core.Orm
{
    public delegate void ItemEditDelegate(int index, object item);
}
