/*
 * Lists orgadok rows in name, number, date and note columns, with localized headers. The number
 * and note columns are full-width. Editing a row opens an OrgaDokUiModelController in edit mode.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Basic.Classification.Dokumentai;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgaDokUiModelListDescriptor : ReferenceListUiModelDescriptor<orgadok>
    {
        public OrgaDokUiModelListDescriptor(IOrmActionCollection list) : base(list) {}

         protected override IUiModelController GetController(IOrmDataRow dataRow) =>
                new OrgaDokUiModelController(Factory, dataRow as orgadok) { IsEditMode = true };

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            
            Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas"), "cpavad", default(QueryFieldType), 50));
            Columns.Add(new UiListColumn(Lang.GetString("Numeris"), "cnumer", default(QueryFieldType), 130) {IsFullWidthColumn = true});
            Columns.Add(new UiListColumn(Lang.GetString("MrnData"), "ddata", QueryFieldType.Date, 80));
            Columns.Add(new UiListColumn(Lang.GetString("Pastaba"), "cpastab", default(QueryFieldType), 100) {IsFullWidthColumn = true});
        }
    }
}
