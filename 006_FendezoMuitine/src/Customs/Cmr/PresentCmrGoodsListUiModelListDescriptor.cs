#if CMRMOD
using Fendezo.Customs.Managers.Cmr;
#endif
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using System;
using System.Text;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class PresentCmrGoodsListUiModelListDescriptor : UiModelListDescriptor<CmrGood>
	{
		public PresentCmrGoodsListUiModelListDescriptor(IOrmDataRowCollection<CmrGood> dataSource) : base(dataSource)
		{
			HasTemporaryItem = false;
			CanCloneRecord = false;
			CanEditRecord = false;
			CanCreateNewRecord = false;
			IsChooseMode = false;
		}

		protected override void InitializeComponent()
		{
			EditType = ListEditType.MultipleCells;
			EnableMultipleRowsSelection = true;
			ChooseMode = ChooseModeBehavior.Multiple;
			Columns.Add(new UiListColumn(Lang.GetString("Itraukti"), "IncludedCMR", QueryFieldType.Boolean, 49, false) { IsEditable = true, IsSortable = false });
			Columns.Add(new UiListColumn(Lang.GetString("NrDot"), "C09", QueryFieldType.String, 80, true));
			Columns.Add(new UiListColumn(Lang.GetString("L32PrekesPavadinimas"), "Title", QueryFieldType.String, 400, true) { IsFullWidthColumn = true });
		}
		protected override IUiGridHeaderControl GetGridFilterControl()
		{
			return null;
		}

		protected override IUiGridHeaderControl GetGridFooterControl()
		{
			return null;
		}

		protected override IUiGridHeaderControl GetGridHeaderControl()
		{
			return null;
		}

		protected override IUiGridHeaderControl GetPickerFilterControl()
		{
			return null;
		}
		protected override IUiList GetListControl()
		{
			IUiList control = Factory.UserInterface.Lists.EditableList;
			control.CanResizeColumns = false;
			control.CanReorderRows = false;
			return control;
		}
	}
}
