/*
 * Describes a read-only list of T records for the Kpn navigator: creating, cloning, editing and
 * deleting are turned off, and no picker or grid header controls are used. Its default filter is
 * rebuilt from the manager's CurrentParent each time DefineDefaultFilter runs. The list then shows
 * only records whose ident2 starts with that parent's ident2.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Basic.Kpn
{
    public class KpnChildrenFullListUiModelDescriptor<T> : MuitineUiModelListDescriptor
        where T : KpnBase, new()
    {
        private readonly KpnManager<T> manager;

        public KpnChildrenFullListUiModelDescriptor(KpnManager<T> manager)
                : base(QueryViewTemplateCreator.Create(typeof(QueryViewTemplate<>), typeof(T)))
        {
            this.manager = manager;
            this.CanCreateNewRecord = false;
            this.CanCloneRecord = false;
            this.CanEditRecord = false;
            this.CanDeleteRecord = false;
        }

        protected override IUiGridHeaderControl GetPickerHeaderControl() => null;

        protected override IUiGridHeaderControl GetGridHeaderControl() => null;

        public override void DefineDefaultFilter(ParametersDictionary queryParameters)
        {
            base.DefineDefaultFilter(queryParameters);
            // Dropping the defaults set by the base leaves only the prefix filter below; with no
            // parent or a blank ident2 the list has no default filter at all.
            this.QueryEngineCore.DefaultFilters.Clear();

            if (manager.CurrentParent != null && !string.IsNullOrWhiteSpace(manager.CurrentParent.ident2))
            {
                // Example: an ident2 of ' 0101 ' is trimmed to 0101, giving ident2 LIKE "0101%";
                // removing double quotes keeps the value from closing the quoted literal inside
                // the filter text.
                var val = manager.CurrentParent.ident2.Trim().Replace("\"", string.Empty);
                var filter = new FilterExpression(null, $"ident2 LIKE \"{val}%\"", this.QueryEngineCore.KeyField, null, "FILTRAS");
                this.QueryEngineCore.DefaultFilters.Add(filter);
            }
        }
    }
}
