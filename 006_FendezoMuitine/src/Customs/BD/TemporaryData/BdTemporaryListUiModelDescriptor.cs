/*
 * Base for list descriptors over temporary BD list items. It keeps the bound collection as a typed
 * sequence and opens each row in an edit-mode BdTemporaryListUiModelController inside a
 * BdTemporaryItemUiModelForm. It orders rows by EilNr and fills new rows from the list's own info
 * fields, while subclasses set the columns and may swap the row type or the sorting.
 */
namespace Fendezo.Muitine.Customs.BD.TemporaryData
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Fendezo.Klevas.Core.Controls;
	using Fendezo.Klevas.Core.Orm;
	using Fendezo.Muitine.Core.Controls.Forms;
	using Fendezo.Muitine.Core.Document;
	using Fendezo.Muitine.Customs.BD.BdBisListForm;
	using Fendezo.Muitine.Customs.BD.Goods;
	using Fendezo.Muitine.Customs.BD.HeaderLists;

	public abstract class BdTemporaryListUiModelDescriptor<T> : BdDocumentListUiModelDescriptor<T>

		where T : BDTemporaryListItem, new()
	{
		private IEnumerable<T> temporaryList;

		public IEnumerable<T> TemporaryList => this.temporaryList;

		public BdTemporaryListUiModelDescriptor(DocumentGroup document, IOrmActionCollection list, Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(document, list, descriptorGetter)
		{
			// Null when the list does not enumerate T, in which case SortList does nothing.
			this.temporaryList = list as IEnumerable<T>;
		}

		private BDGood Bd => this.Document as BDGood;

		protected override IUiModelController GetController(IOrmDataRow dataRow)
		{
			var controller = new BdTemporaryListUiModelController(this.Factory, dataRow as BDTemporaryListItem);
			controller.IsEditMode = true;
			return controller;
		}

		protected override MuitineEditForm GetFormModel(Func<IUiModelController, IUiModelDescriptor> descriptorGetter)
		{
			return new BdTemporaryItemUiModelForm(descriptorGetter);
		}

		protected override DocumentItemBase<int> GetSequenceNoField(OrmEntityRowCore newRecord)
		{
			var entity = newRecord as BDTemporaryListItem;

			// Returned as the row's sequence number field, the same field SortList orders by.
			return entity.EilNr;
		}

		protected override void SortList()
		{
			var items = this.temporaryList as List<T>;
			if (items != null)
			{
				// Sorts in place only when the collection really is a List<T>; for example, EilNr
				// values 3, 1, 2 become 1, 2, 3.
				items.Sort((a, b) => a.EilNr.Value.CompareTo(b.EilNr.Value));
			}
		}

		protected override void SetNewRowValues(OrmEntityRowCore newRecord)
		{
			base.SetNewRowValues(newRecord);

			var row = newRecord as BDTemporaryListItem;
			var list = this.temporaryList as IDocumentListMember;

			// Copies the owning list's info type, Langel and item id onto the new row, which needs
			// the list given to the constructor to also be an IDocumentListMember; a null Langel
			// is stored as an empty string.
			row.InfoType.Value = list.ListInfoType;
			row.Langel.Value = list.ListInfoLangel ?? "";
			row.D321.Value = list.ListInfoItemId;
		}

		protected override OrmEntityRowCore GetNewOrmEntityRow()
		{
			return new BDTemporaryListItem(this.Document);
		}
	}
}
