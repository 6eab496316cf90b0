/*
 * Shows a good's serial numbers as a grid with one full-width, unsortable column. Rows can be
 * edited both in a form and in place. New rows are SerialNumber instances tied to the document.
 * The grid header gets a clear-all button, and each row is edited through
 * SerialNumbersListUiModelController, whose only control is a number box limited to 35 characters.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Taxes;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using System;
using System.Text;
using System.Windows.Forms;
using Fendezo.Framework.Resources;

namespace Fendezo.Muitine.Customs.Bd.Gun
{
    /// <summary>
    /// Represents serial numbers list GridView descriptor.
    /// </summary>
    /// <seealso cref="BdTemporaryListUiModelDescriptor{T}" />
    public class SerialNumbersUiModelListDescriptor : BdTemporaryListUiModelDescriptor<SerialNumber>
    {
        /// <summary>
        /// Holds the header returned by GetGridHeaderControl after the clear-all button has been
        /// added.
        /// </summary>
        private IUiGridHeaderControl header;

        /// <summary>
        /// GunUiModelController passes the parent good as document and the gun's Serials collection
        /// as list.
        /// </summary>
        public SerialNumbersUiModelListDescriptor(DocumentGroup document, IOrmActionCollection list) : base(document, list)
        { }

        protected override void InitializeComponent()
        {
            EditType = ListEditType.FormAndFastEdit;

            //serial number
            Columns.Add(new UiListColumn(Lang.GetString("SerNr"), nameof(SerialNumber.NumberText), QueryFieldType.String, 250)
            { IsSortable = false, IsFullWidthColumn = true });
        }

        protected override OrmEntityRowCore GetNewOrmEntityRow()
        {
            // Each new row is created against the list's Document, which is the parent good.
            return new SerialNumber(Document);
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            header = base.GetGridHeaderControl();
            // If the base returns no header, no button is added and null is passed on.
            header?.AddStripButton(BitmapResources.ClearButton, (sender, e) => ClearAllRecords(), Lang.GetString("ClearAll"));
            return header;
        }

        public override IUiControl GetControl()
        {
            var result = base.GetControl();
            return result;
        }

        public virtual void ClearAllRecords()
        {
            // Only a return value of 1 deletes anything; every other answer leaves the list as it
            // is.
            int result = UiWarnBox.Show(Lang.GetString("DoYouWantToDeleteAllRecordsFromList"), LangSys.GetString("Yesnocancel"), LangSys.GetString("MSG_DEMESIO"), UiMessageBoxIcon.Question);
            if (result == 1)
                (Document as BDGood).D31.GunRecord.Serials.RemoveAll(it => true);
        }

        protected override IUiModelController GetController(IOrmDataRow dataRow)
        {
            // Each row gets its own controller, already in edit mode.
            var result = new SerialNumbersListUiModelController(Factory, dataRow as SerialNumber);
            result.IsEditMode = true;
            return result;
        }
    }


    /// <summary>
    /// Represents serial number user interface model controller.
    /// </summary>
    /// <seealso cref="MuitineUiModelController{SerialNumber}" />
    public class SerialNumbersListUiModelController : MuitineUiModelController<SerialNumber>
    {
        private Lazy<IUiBindableControl> numberTextBox;
        public IUiBindableControl NumberTextBox
        {
            get { return numberTextBox.Value; }
        }

        public SerialNumbersListUiModelController() : base() { }

        /// <summary>
        /// Always returns an empty caption.
        /// </summary>
        internal string GetFormCaption()
        {
            return "";
        }

        public SerialNumbersListUiModelController(Factory factory, BDTemporaryListItem dataSource)
            : base(factory, dataSource)
        { }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // Binds the number box to the row's PrPav1 item with a field length of 0.
            numberTextBox = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.PrPav1, fieldLengthForControl: 0));
        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // The control is built and capped at 35 characters before the name is checked, even on
            // calls that then return null.
            var result = GetControl("Number", textControl: NumberTextBox, containerControl: NumberTextBox);
            result.MaxLength = 35;

            // Only the list's serial number column (NumberText) has a control; any other name, in
            // any letter case, gives null.
            if (dataSource.Equals(nameof(SerialNumber.NumberText), StringComparison.OrdinalIgnoreCase))
                return result;

            return null;
        }
    }
}
