/*
 * Lays out the edit form of a storage detail from top to bottom in the order of the Add calls:
 * goods identification rows, a description, a quantity table, owner and sender panels, then
 * storage, transport and remark fields. The table is a 4 by 13 grid filled by four Set methods:
 * labels, totals, balance and reserved amounts. When the total's currency is not EUR, each of
 * these four gains an extra currency value row. Owner and sender each get their own small
 * descriptor, shown side by side in a double panel that builds their controls through getters.
 */
using System;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// Works on the storage detail controller; its controls are created by the controller and only
    /// arranged here.
    /// </summary>
    public class MsStorageDetailUiModelDescriptor : MsDetailUiModelDescriptor<MsDetailUiModelController<MsStorageDetail>>
    {
        public MsStorageDetailUiModelDescriptor(MsDetailUiModelController<MsStorageDetail> controller) : base(controller)
        {
        }
        public MsStorageDetailUiModelDescriptor()
        {
        }
        protected override void InitializeComponents()
        {
           
            
            // Base components come first, so the rows below follow whatever the base adds.
            base.InitializeComponents();
            
            // Each Add chain fills one row: a caption of width 1, then its controls, in the order
            // shown on screen.
            Add(new UiModelGroupSeparator(Lang.GetString("Preke")));
            Add(Lang.GetString("Nr"), 1).
                Add(controller.SequenceNumberTextBox).
                Add(Lang.GetString("KPN"), 1).
                Add(controller.CommodityCodeTextBox).
                Add(controller.CodeLink);

            Add(Lang.GetString("AddCod"), 1).
                Add(controller.AdditionalGoodsCodeTextBox);
            Add(Lang.GetString("NationalCode"), 1).
                Add(controller.NationalAdditionalCodePicker);
            // The destination country row appears only when the inherited
            // ShowDestinationCountryPicker flag is set.
            if (ShowDestinationCountryPicker)
                Add(Lang.GetString("CountryOfExport"), 1).
                    Add(controller.CountryOfDestinationPicker);
            Add(Lang.GetString("KilmesSalisH"), 1).
                Add(controller.CountryOfOriginTextBox);

            Add(Lang.GetString("ProcL372"), 1).
            Add(controller.AdditionalProcedurePicker);
            Add(Lang.GetString("Preferencija"), 1).
                Add(controller.PreferencePicker);

            Add(controller.IsEuGoodCheckBox).Add(Lang.GetString("EbPreke"),1).Add(new UiModelNextLine());

            // The ?? keeps both captions non-null if Lang.GetString returns null.
            controller.DescriptionTextBox.Caption = Lang.GetString("Pavadinimas") ?? "";
            controller.AdditionalInfoTextBox.Caption = Lang.GetString("PapildomaInformacija") ?? "";

            Add(controller.DescriptionTextBox,18).
            Add(new UiModelNextLine());

            Add(new UiModelGroupSeparator());

            // The quantity table is added at width 14, between two group separators.
            var tableLayout = GetTableLyout();
            Add(tableLayout,14);

            Add(new UiModelGroupSeparator());

            // Both side descriptors are initialized here, while their controls are only created
            // when the double panel calls the getters.
            var leftDescriptor = new OwnerLeftUiModelDescriptor(controller);
            leftDescriptor.Initialize(Factory);

            var rightDescriptor = new ExporterRightUiModelDescriptor(controller);
            rightDescriptor.Initialize(Factory);


            // Owner on the left at 450 pixels, sender on the right.
            Add(new UiModelDoublePanel(Factory)
            {
                LeftPanelGetter = () => leftDescriptor.GetControl(),
                RightPanelGetter = () => rightDescriptor.GetControl(),
                LeftPanelWidth = 450,
            });

            Add(new UiModelGroupSeparator());

            Add(Lang.GetString("SaugojimoSektorius"), 1).
                Add(controller.StoragePlaceTextBox);
            
            Add(Lang.GetString("TranspDok"),1).
                Add(controller.TransportDocumentTypePicker).
                Add(controller.TransportDocumentReferenceTextBox);

            Add(Lang.GetString("Neatitikimai"), 1).
                Add(controller.ControlRemarksTextBox);

            // The storage term picker is added only when the header is confirmed; a null anywhere
            // in the chain leaves it out.
            if (controller.DataSource?.Header?.IsConfirmed?.Value == true)
                Add(Lang.GetString("StorageTerm"), 1).
                    Add(controller.StorageTermDatePicker);

            Add(new UiModelNextLine());

            Add(controller.AdditionalInfoTextBox, 18).
            Add(new UiModelNextLine());

            Add(new UiModelGroupSeparator());
            

        }

        private IUiInputContainer GetTableLyout()
        {
            var container = Factory.UserInterface.Containers.TableLayoutGrid;
            // The Set methods pass 0 for labels, 1 for totals, 2 for balance and 3 for reserved as
            // the third argument of AddControlToTable. The label set has 13 entries with the
            // currency row and 12 without it, so 13 rows fit the longest set.
            container.Initialize(4, 13);
            SetLabelControls(container);
            SetTotalControls(container);
            SetBalanceControls(container);
            SetReservedControls(container);

            return container;
        }

        /// <summary>
        /// Compares the total's currency value with "EUR"; when they are equal, every column leaves
        /// out its foreign-currency value row.
        /// </summary>
        private bool ShowOnlyAmountInEUR => controller.DataSource.Total.Currency.Value.Equals("EUR");

        private bool ConsignmentIsConfirmed => controller.DataSource.IsConfirmed.Value;
        private void SetLabelControls(IUiInputContainer tableLayout)
        {
            // The first call of each Set method passes true as the last argument; here the label
            // column starts with a blank cell.
            AddControlToTable(tableLayout, GetLabelControl(" ", 50), 0, true);
            // The quantity label is paired with the editable unit box.
            AddControlToTable(tableLayout, GetTwoControlsContainer(GetLabelControl(Lang.GetString("kiekis"), 40), controller.TotalControls.UnitTextBox, true), 0);

            AddControlToTable(tableLayout, GetLabelControl($"{Lang.GetString("Verte")}, EUR", 50), 0);

            // For a non-EUR total, one more label names the currency, which takes this column to
            // 13 entries.
            if (!ShowOnlyAmountInEUR)
                AddControlToTable(tableLayout, GetLabelControl($"{Lang.GetString("VerteValiuta")}, {controller.DataSource.Total.Currency}", 50), 0);

            AddControlToTable(tableLayout, GetTwoControlsContainer(GetLabelControl(Lang.GetString("PapildomasMatavimoVienetas"), 50), controller.TotalControls.AdditionalUnitTextBox, true), 0);


            AddControlToTable(tableLayout, GetLabelControl(Lang.GetString("PlacesCount"), 50), 0);
            AddControlToTable(tableLayout, GetLabelControl(Lang.GetString("BrutoKg"), 50), 0);
            AddControlToTable(tableLayout, GetLabelControl(Lang.GetString("NetoKg"), 50), 0);
            AddControlToTable(tableLayout, GetLabelControl(Lang.GetString("UzimPlotas"), 50), 0);
            // The duty label carries the tax calculation button, in edit mode.
            AddControlToTable(tableLayout, GetTwoControlsContainer(GetLabelControl(Lang.GetString("Duty"), 50), controller.TaxesCalculateButton, true),0);
            AddControlToTable(tableLayout, GetLabelControl(Lang.GetString("PvmH"), 50),0);
            AddControlToTable(tableLayout, GetLabelControl(Lang.GetString("Excise"), 50),0);
            AddControlToTable(tableLayout, GetLabelControl(Lang.GetString("taxessum"), 50),0);

        }

        private void SetTotalControls(IUiInputContainer tableLayout)
        {
            AddControlToTable(tableLayout, GetTwoControlsContainer(GetLabelControl(Lang.GetString("Ivezta"), 50)), 1, true);

            AddControlToTable(tableLayout, GetRightAlignedControl(controller.TotalControls.AmountTextBox, true), 1);

            // For EUR the value box is editable; otherwise IsValueSetInCurrency picks which of the
            // EUR and currency boxes is editable, and the other stays read-only.
            if (ShowOnlyAmountInEUR)
                AddControlToTable(tableLayout, GetRightAlignedControl(controller.TotalControls.ValueTextBox, true), 1);
            else
            {
                AddControlToTable(tableLayout, GetRightAlignedControl(controller.TotalControls.ValueTextBox, !IsValueSetInCurrency), 1);
                
                AddControlToTable(tableLayout, GetRightAlignedControl(controller.TotalControls.ValueCurrencyTextBox, IsValueSetInCurrency), 1);
            }

            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.AdditionalAmountTextBox), 1);
            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.NumberOfPlacesTextBox), 1);
            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.BrutoTextBox), 1);
            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.NetoTextBox), 1);
            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.StorageAreaTextBox), 1);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.TotalControls.DutyTextBox, true), 1);
            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.VatTextBox), 1);
            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.ExciseTextBox), 1);
            // The taxes box is placed read-only because isEdit is false.
            AddControlToTable(tableLayout, GetTwoControlsContainer(controller.TotalControls.TaxesCalculateBox, null, false), 1);
        }

        /// <summary>
        /// Balance entries are all read-only and right-aligned, one fewer than the totals column,
        /// which ends with the taxes box.
        /// </summary>
        private void SetBalanceControls(IUiInputContainer tableLayout)
        {
            AddControlToTable(tableLayout, GetTwoControlsContainer(GetLabelControl(Lang.GetString("BalanceAmount"), 50)), 2, true); 
             
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.AmountTextBox, false), 2); 
             
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.ValueTextBox, false), 2);

            if (!ShowOnlyAmountInEUR)
                AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.ValueCurrencyTextBox, false), 2);

            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.AdditionalAmountTextBox, false), 2);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.NumberOfPlacesTextBox, false), 2);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.BrutoTextBox, false), 2);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.NetoTextBox, false), 2);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.AreaTextBox, false), 2);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.DutyTextBox, false), 2);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.VatTextBox, false), 2);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.BalanceControls.ExciseTextBox, false), 2);
        }

        /// <summary>
        /// Same shape as the balance set, read from the reserved controls.
        /// </summary>
        private void SetReservedControls(IUiInputContainer tableLayout)
        {
            AddControlToTable(tableLayout, GetTwoControlsContainer(GetLabelControl(Lang.GetString("Paruosta"), 50)), 3, true); 
             
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.AmountTextBox, false), 3); 
             
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.ValueTextBox, false), 3);

            if (!ShowOnlyAmountInEUR)
                AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.ValueCurrencyTextBox, false), 3);

            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.AdditionalAmountTextBox, false), 3);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.NumberOfPlacesTextBox, false), 3);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.BrutoTextBox, false), 3);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.NetoTextBox, false), 3);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.AreaTextBox, false), 3);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.DutyTextBox, false), 3);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.VatTextBox, false), 3);
            AddControlToTable(tableLayout, GetRightAlignedControl(controller.ReservedControls.ExciseTextBox, false), 3);
        }

        /// <summary>
        /// Sizes a panel from its children: height is the taller child plus 2, width the sum of
        /// both plus 6. Example: children of 80x20 and 100x24 give 186x26, and a null child counts
        /// as 0. Sets IsEditMode on each given child, docking the first left and the second right.
        /// </summary>
        private IUiControl GetTwoControlsContainer(IUiControl control, IUiControl control2 = null, bool isEdit = true)
        {
            var panel = Factory.UserInterface.Containers.Panel;
            panel.AutoSize = false;
            var padding = 2;
            var PanelHeight = Math.Max(control != null ? control.Height : 0, control2 != null ? control2.Height : 0) + padding;
            var PanelWidth = (control != null ? control.Width : 0) + (control2 != null ? control2.Width : 0) + padding * 3;

            panel.Size = new System.Drawing.Size(PanelWidth, PanelHeight);
            panel.UiPadding = new UiPadding(2);

            if (control != null)
            {
                control.IsEditMode = isEdit;
                control.UiDockStyle = UiDockStyle.Left;
                panel.AddControl(control);
            }

            if (control2 != null)
            {
                control2.IsEditMode = isEdit;
                control2.UiDockStyle = UiDockStyle.Right;
                panel.AddControl(control2);
            }

            return panel;
        }

        /// <summary>
        /// Putting the control in the right slot docks it right within its panel, so the values
        /// line up on the right.
        /// </summary>
        private IUiControl GetRightAlignedControl(IUiControl control, bool isEdit = true) => GetTwoControlsContainer(null, control, isEdit);
    }

    /// <summary>
    /// Left half of the double panel: a titled group holding the resizable EORI picker.
    /// </summary>
    public class OwnerLeftUiModelDescriptor : UiModelDescriptor<MsDetailUiModelController<MsStorageDetail>>
    {
        public OwnerLeftUiModelDescriptor(MsDetailUiModelController<MsStorageDetail> controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            controller.OwnerControls.EoriNoPicker.Resizable = true;

            Add(new UiModelGroupSeparator(Lang.GetString("Savininkas")));
            Add(controller.OwnerControls.EoriNoPicker);
        }
    }

    public class ExporterRightUiModelDescriptor : UiModelDescriptor<MsDetailUiModelController<MsStorageDetail>>
    {
        /// <summary>
        /// The controller is cast with as, so one of any other type reaches the base as null.
        /// </summary>
        public ExporterRightUiModelDescriptor(IUiModelController controller) : base(controller as MsDetailUiModelController<MsStorageDetail>)
        {
        }

        protected override void InitializeComponents()
        {
            // Widths and captions are set before the Add calls that lay the controls out.
            ConfigureControls();

            Add(new UiModelGroupSeparator(Lang.GetString("Siuntejas")));
            Add(controller.ExporterControls.CodeTextBox).
                Add(controller.ExporterControls.LtButton).
                Add(controller.ExporterControls.UzButton);
            Add(controller.ExporterControls.Title1TextBox, 4);
        }

        private void ConfigureControls()
        {
            controller.ExporterControls.EoriNrTextBox.Width = 120;
            controller.ExporterControls.EoriNrTextBox.Caption = Lang.GetString("EORI") ?? "";
            controller.ExporterControls.Title1TextBox.Width = 360;
        }
    }
}
