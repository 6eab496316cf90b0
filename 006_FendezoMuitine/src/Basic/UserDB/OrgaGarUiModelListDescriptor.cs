/*
 * Lists organisation guarantee rows in four string columns: type, registration number, policy
 * number and code. Each row opens for editing in an OrgaGarUiModelController in edit mode.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls;
using System;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgaGarUiModelListDescriptor : ReferenceListUiModelDescriptor<Organizacijos.orgagar>
    {

        public OrgaGarUiModelListDescriptor(Fendezo.Klevas.Core.Orm.IOrmActionCollection list) : base(list)
        {
        }


        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            return new OrgaGarUiModelController(Factory, dataRow as Organizacijos.orgagar) { IsEditMode = true };
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();

            Columns.Add(new UiListColumn(Lang.GetString("Tipas"), "ctipas", QueryFieldType.String, 50, false, Factory.UserInterface.Pickers.TextBoxPicker, cellInfo => GetTypeCellControl(cellInfo)));
            Columns.Add(new UiListColumn(Lang.GetString("GuaranteeRegistrationNo"), "cgrn", QueryFieldType.String, 50, false) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("PolisoGarantijosNr"), "cnumer", QueryFieldType.String, 130, false) { IsFullWidthColumn = true });
            Columns.Add(new UiListColumn(Lang.GetString("Kodas"), "ckodas", QueryFieldType.String, 80, false));
            
        }

        /// <summary>
        /// Ignores cellInfo and returns whatever the factory's text box picker property gives, so
        /// no per-row choice is made.
        /// </summary>
        private IUiBindableControl GetTypeCellControl(UiGridCell cellInfo)
        {
            return Factory.UserInterface.Pickers.TextBoxPicker;
        }

    }



}
