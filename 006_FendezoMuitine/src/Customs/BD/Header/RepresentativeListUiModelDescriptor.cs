using System.Collections.Generic;
using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Mdas;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The representatives stored in the database; a row opens the representative's form.
    /// </summary>
    public class RepresentativeListUiModelDescriptor : UiModelListDescriptor<MdasRepresentativeData>
    {
        public RepresentativeListUiModelDescriptor() : base(null)
        {
        }

        public override void Initialize(Factory factory)
        {
            DataSource = OrmEntityRowCore.CreateList<MdasRepresentativeData>(MuitineApplication.Environment);
            base.Initialize(factory);
        }

        protected override void InitializeComponent()
        {
            Columns.Add(new UiListColumn(Lang.GetString("Rin"), "Rin.Value", QueryFieldType.String, 110, true));
            Columns.Add(new UiListColumn(Lang.GetString("Pavadinimas/VardasPavarde"), nameof(MdasRepresentativeData.FullName), QueryFieldType.String, 200, true));
            Columns.Add(new UiListColumn(Lang.GetString("Imone"), "CompanyName.Value", QueryFieldType.String, 200, true) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("EMail"), "Email.Value", QueryFieldType.String, 150, true));
            Columns.Add(new UiListColumn(Lang.GetString("TRN_GRD_TRNPRODSAR_ACTIVYT"), "IsActive.Value", QueryFieldType.Boolean, 60, true));
        }

        protected override void SetNewRowValues(OrmEntityRowCore newRecord)
        {
            base.SetNewRowValues(newRecord);
            // A new representative is stored in the list's database.
            newRecord.EnvironmentCore = MuitineApplication.Environment;
        }

        /// <summary>
        /// The list's rows are the table's own (each form saves its row), so a row taken out of the
        /// list is deleted from the table too.
        /// </summary>
        protected override void PerformDeleteData(OrmEntityRowCore item)
        {
            item.Delete();
            base.PerformDeleteData(item);
        }

        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            return new RepresentativeUiModelController(Factory, dataEngine) { IsEditMode = true };
        }

        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            var form = new RepresentativeUiModelForm();
            form.Initialize(controller, false);
            return form;
        }
    }
}
