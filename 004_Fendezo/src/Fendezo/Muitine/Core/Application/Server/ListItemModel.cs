/*
 * Base for list entries whose edit state is tracked through IsNew and IsDeleted flags.
 */
namespace Fendezo.Muitine.Core.Application.Server
{
    public abstract class ListItemModel
    {
        public abstract string Identity { get; set; }
        public abstract void FillFrom(ListItemModel model);
        public bool IsNew { get; set; }
        public bool IsDeleted { get; set; }
    }
}
