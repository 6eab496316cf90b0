/*
 * Describes the grid for the message tree built from a TraderLog, with one Caption column, preview
 * editing and rows expanded on load. The collection is built from the log both at construction and
 * in GetData. Each preview controller receives the same log. SetDefaultRow picks the initially
 * selected row. Record status flags are neither stored nor reported.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.Messages;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Mdas.Messages
{
	public class MdasUiModelTreeDescriptor : UiModelTreeDescriptor<ITreeNode>
	{
		private TraderLogMessages activeMessage;
		private TraderLog dataSource;

		/// <summary>
		/// Chains to the main constructor with no data source.
		/// </summary>
		public MdasUiModelTreeDescriptor() : this(null)
		{
		}

		public MdasUiModelTreeDescriptor(TraderLog dataSource) : base(MdasTreeCollection.Create(dataSource))
		{
			this.dataSource = dataSource;
			base.FullRowSelect = true;
		}

		public override IEnumerable GetData()
		{
			// Calls Create again on each call instead of reusing the collection that was handed to
			// the base constructor.
			return MdasTreeCollection.Create(dataSource);
		}

		protected override IUiModelController GetController(IOrmDataRow dataEngine)
		{
			MdasPreviewUiModelController mdasPreviewUiModelController = new MdasPreviewUiModelController(Factory, dataSource);
			return mdasPreviewUiModelController;
		}

		protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
		{
			// Records the edited row as the active message; data must be a TraderLogMessages, or
			// the cast throws.
			activeMessage = (TraderLogMessages)data;
		}

		protected override IUiGridHeaderControl GetGridHeaderControl()
		{
			return null;
		}

		protected override IUiGridHeaderControl GetGridFooterControl()
		{
			return null;
		}

		protected override void InitializeComponent()
		{
			base.HasTemporaryItem = false;
			base.EditType = ListEditType.Preview;
			base.HasCheckBoxes = false;
			base.FullRowSelect = true;
			base.IsExpandedOnLoad = true;
			base.Columns.Add(new UiListColumn(LangSys.GetString("Pavadinimas"), "Caption", QueryFieldType.String, 150, false));
		}

		public override IUiControl GetControl()
		{
			IUiControl control = base.GetControl();
			// HideSelection is set on base.Control only after base.GetControl has run.
			base.Control.HideSelection = false;
			return control;
		}

		protected override void SetDefaultRow()
		{
			// Takes the message with the highest tmessage. For values 1, 3 and 2 it picks 3, and
			// on ties the stable sort keeps the last one in list order. That message is selected
			// only when its tmessage differs from the status message's.
			TraderLogMessages traderLogMessages = dataSource.MessagesList.OrderBy((TraderLogMessages item) => item.tmessage).LastOrDefault();
			if (traderLogMessages != null && dataSource?.StatusMessage?.tmessage != traderLogMessages.tmessage)
			{
				base.GridContents.SelectDataRow(traderLogMessages);
				return;
			}
			// Reached when there are no messages, or when the newest one matches the status
			// message, in which case the status message itself is selected.
			if (dataSource.StatusMessage != null)
			{
				base.GridContents.SelectDataRow(dataSource.StatusMessage);
				return;
			}
			// As a last resort, selects the final selectable row whose message number is not 07,
			// 03 or 05. Every such row is cast to both ITreeNode and TraderLogMessages.
			base.GridContents.SelectedRow = (from item in base.GridContents.Data.Rows
			where ((ITreeNode)item.Data).IsSelectable && ((TraderLogMessages)item.Data).Info.Message != CustomsMessageNumber.Message07 && ((TraderLogMessages)item.Data).Info.Message != CustomsMessageNumber.Message03 && ((TraderLogMessages)item.Data).Info.Message != CustomsMessageNumber.Message05
			select item).LastOrDefault();
		}

		/// <summary>
		/// Flag changes are ignored, and GetRecordStatusFlags reports None for every row.
		/// </summary>
		protected override void SetRecordStatusFlag(UiGridDataRow row, RecordStatusFlags flags, bool isTrue)
		{
		}

		protected override RecordStatusFlags GetRecordStatusFlags(UiGridDataRow row)
		{
			return RecordStatusFlags.None;
		}
	}
}
