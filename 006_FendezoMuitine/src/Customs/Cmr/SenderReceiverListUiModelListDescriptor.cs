/*
 * Read-only pick list of BDHeaderListItem rows with a company-code column (FImek_Kod) and a
 * full-width name column (FPavad). Each header, footer, filter and picker-header hook returns
 * null. The list control is the factory's EditableList, with column resizing and row reordering
 * turned off.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.HeaderLists;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class SenderReceiverListUiModelListDescriptor : UiModelListDescriptor<BDHeaderListItem>
    {
        /// <summary>
        /// Takes an IOrmActionCollection; in the callers shown, that is a header's D02.List or
        /// D08.List.
        /// </summary>
        public SenderReceiverListUiModelListDescriptor(Klevas.Core.Orm.IOrmActionCollection dataSource)
            : base(dataSource)
        {
            HasTemporaryItem = false;
            CanCloneRecord = false;
            CanEditRecord = false;
            CanCreateNewRecord = false;
        }
        /// <summary>
        /// RecordPick is raised only through the private OnRecordPick, with the sender and
        /// arguments passed on unchanged; the form in this document subscribes to Control.Pick
        /// instead.
        /// </summary>
        public event Action<object, PickEventArgs> RecordPick;
        private void OnRecordPick(object sender, PickEventArgs args) => RecordPick?.Invoke(sender, args);

        protected override void InitializeComponent()
        {
            Behaviour = ListBehaviour.PickList;
            Columns.Add(new UiListColumn(Klevas.Lang.GetString("ImonesKodas"), "FImek_Kod", QueryFieldType.String, 80));
            Columns.Add(new UiListColumn(Klevas.Lang.GetString("Pavadinimas"), "FPavad", QueryFieldType.String, 250) { IsFullWidthColumn = true });
        }

        protected override IUiGridHeaderControl GetPickerHeaderControl()
        {
            return null;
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

        /// <summary>
        /// Sets CanResizeColumns and CanReorderRows on the control that EditableList returns before
        /// handing it back.
        /// </summary>
        protected override IUiList GetListControl()
        {
            IUiList uiList = Factory.UserInterface.Lists.EditableList;
            uiList.CanResizeColumns = false;
            uiList.CanReorderRows = false;

            return uiList;
        }
    }
}
