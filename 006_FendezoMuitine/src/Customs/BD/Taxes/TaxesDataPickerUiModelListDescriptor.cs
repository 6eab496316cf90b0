/*
 * Read-only grid over the data source items, with columns for preference, sum, requirements, notes
 * and a link. On the first list update it selects the data source's active row. The link opens a
 * details popup anchored to the selected row, and if the user chooses there, it fires a pick on
 * the list for the owning picker form to handle.
 */
using System;

using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.BD.Taxes {
    public class TaxesDataPickerUiModelListDescriptor : UiModelListDescriptor<MuitasTaxesFormItem> {
		private readonly MuitasTaxesFormData dataSource;
		private bool isFirstTimeLoaded = false;

		public TaxesDataPickerUiModelListDescriptor(MuitasTaxesFormData dataSource) : base(dataSource.Items) {
			this.dataSource = dataSource;

			AllwaysShowLinks         = true;
			Behaviour = ListBehaviour.ReadOnly;

                        HasTemporaryItem = false;
                        CanCloneRecord = false;
                        CanEditRecord = false;
                        CanCreateNewRecord = false;
		}

		protected override void AfterListViewUpdate() {
			base.AfterListViewUpdate();

			// Only the first update selects ActiveRow, so later refreshes do not move the user's
			// selection back.
			if(!isFirstTimeLoaded) {
				GridContents.SelectDataRow(dataSource.ActiveRow);
				isFirstTimeLoaded = true;
			}
		}

		/// <summary>
		/// Struktura lenteles
		/// </summary>
		protected override void InitializeComponent() {
			GridContents.IgnoreSetSelectedRow = true;

			Columns.Add(new UiListColumn(Lang.GetString("Preferencija"), "Preferencija", QueryFieldType.Int, 80));
			Columns.Add(new UiListColumn(Lang.GetString("Suma"), "Suma", QueryFieldType.Numeric, 120, false));
			Columns.Add(new UiListColumn(Lang.GetString("Reikalavimai"), "Reikalavimai", QueryFieldType.String, 100) {
                                IsFullWidthColumn = true,
				WordWrap = true
			});
			Columns.Add(new UiListColumn(Lang.GetString("Pastabos"), "Description", QueryFieldType.String, 100) {
                                IsFullWidthColumn = true,
				WordWrap = true
			});
			Columns.Add(new UiListColumn(string.Empty, "LinkName", QueryFieldType.Int, 120, false) {
				IsLink = true,
				LinkAction = (column, row) => ShowDetails(row as MuitasTaxesFormItem)
			});
		}

		private void ShowDetails(MuitasTaxesFormItem formItem) {
			var record = new TaxesDetailsUiModelForm();

			// The selected row's rectangle goes with the item so the details form can size and
			// place itself under that row.
			var eventArgs = new DataSourceEventArgs(formItem, GridContents.SelectedRowRectangle);
			record.Initialize(Factory, eventArgs);
			var form = record.GetControl() as IUiForm;

			form.UiShowDialog();

			// IsPicked is true only after the details form's Pasirinkti link was clicked; closing
			// it any other way leaves the list unchanged.
			if(record.IsPicked)
				UiSystem.StartNew(() => Control.PerformPick());
		}

		#region Lenteles struktura ir lenteles komponentai

		/// <summary>
		/// Lenteles konstravimas
		/// </summary>
		protected override IUiList GetListControl() {
			IUiList list             = Factory.UserInterface.Lists.EditableList;
			list.CanResizeColumns  = false;
			list.CanReorderRows    = false;

			return list;
		}

		/// <summary>
		/// Returning null here and in the next three overrides leaves the grid without a footer,
		/// header, filter or picker header.
		/// </summary>
		protected override IUiGridHeaderControl GetGridFooterControl() { return null; }

		protected override IUiGridHeaderControl GetGridHeaderControl() { return null; }

		protected override IUiGridHeaderControl GetGridFilterControl() { return null; }

		protected override IUiGridHeaderControl GetPickerHeaderControl() { return null; }
		#endregion
	}
}
