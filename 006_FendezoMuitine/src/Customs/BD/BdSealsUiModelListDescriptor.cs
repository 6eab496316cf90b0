using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Customs.Bd
{
	/// <summary>
	/// The seal list has no template editing. Number and note are edited directly in the grid
	/// cells.
	/// </summary>
	public class BdSealsUiModelListDescriptor : BdHeaderListUiModelDescriptor<SealInfo>
	{
		public BdSealsUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list, null)
			{
		}

		protected override void InitializeComponent()
		{
			this.EditType = ListEditType.None;

			this.Columns.Add(new UiListColumn(Lang.GetString("PlombosNr"), nameof(SealInfo.SealNumber), QueryFieldType.Default, 150, false) { IsEditable = true});
			this.Columns.Add(new UiListColumn(Lang.GetString("Pastabos"), nameof(SealInfo.SealNote), QueryFieldType.Default, 150, false) { IsEditable = true, IsFullWidthColumn = true});
		}

		protected override OrmEntityRowCore GetNewOrmEntityRow()
		{
			return new SealInfo();
		}

		/// <summary>
		/// Seal rows are always editable, whatever the edit state of the owning document.
		/// </summary>
		protected override IUiModelController GetController(IOrmDataRow dataEngine)
		{
			var controller = new SealsUiModelController(Factory, dataEngine);
			controller.IsEditMode = true;
			return controller;
		}
	}
}
