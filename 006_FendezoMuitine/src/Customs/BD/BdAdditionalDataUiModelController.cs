/*
 * Builds the controls for an additional-data form and binds each one to a field of an NctsMdasData
 * data source. After calling the base setup, InitializeControls stores a factory for most controls
 * in a Lazy field. Each control is therefore created only when its public property is first read.
 * The D50 carrier controls are the exception: they are built at once and bound through a second
 * controller over the group's BD document. GetFormCaption picks a caption argument from the
 * header's D001 value, and IsReadOnly combines the group's save permission with the base rule.
 * Reading any control property before InitializeControls has assigned its field throws.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Customs.Bd
{
    public class BdAdditionalDataUiModelController : MuitineUiModelController<NctsMdasData>
    {
        /// <summary>
        /// Created on first use over dataSource.Carrier, with this controller as owner, so its
        /// controls bind to NctsMdasData fields.
        /// </summary>
        private Lazy<CompanyInputControls<NctsMdasData>> carrierControls;
        public CompanyInputControls<NctsMdasData> CarrierControls => carrierControls.Value;


        /// <summary>
        /// Not lazy: InitializeControls builds it with a separate MuitineUiModelController over
        /// dataSource.Bd, so these controls bind to the BDDocument and not to this controller's
        /// data source.
        /// </summary>
        private CompanyInputControls<BDDocument> d50CarrierControls;
        public CompanyInputControls<BDDocument> D50CarrierControls => d50CarrierControls;


        private Lazy<IUiControl> securityRadioButton;
        public IUiControl TranspMbPicker => transpMbPicker.Value;


        private Lazy<IUiControl> transpMbPicker;
        public IUiControl YpatAplPicker => ypatAplPicker.Value;


        private Lazy<IUiControl> ypatAplPicker;
        public IUiControl TranzSalTextBox => tranzSalTextBox.Value;

        private Lazy<IUiControl> tranzSalTextBox;
        public IUiControl KomRegNrTextBox => komRegNrTextBox.Value;

        private Lazy<IUiControl> komRegNrTextBox;
        public IUiControl GabRegNrTextBox => gabRegNrTextBox.Value;

        private Lazy<IUiControl> gabRegNrTextBox;
        public IUiControl PakrVieTextBox => pakrVieTextBox.Value;
        private Lazy<IUiControl> pakrVieTextBox;

        public IUiControl PerPartTextBox => perPartTextBox.Value;
        private Lazy<IUiControl> perPartTextBox;

        public IUiControl PerLastParRadioButton => perLastParRadioButton.Value;
        private Lazy<IUiControl> perLastParRadioButton;

        public IUiControl PerStartDateBox => perStartDateBox.Value;
        private Lazy<IUiControl> perStartDateBox;

        public IUiControl PerEndDateBox => perEndDateBox.Value;
        private Lazy<IUiControl> perEndDateBox;

        public IUiControl PerLrnTextBox => perLrnTextBox.Value;
        private Lazy<IUiControl> perLrnTextBox;

        public IUiControl PerMrnTextBox => perMrnTextBox.Value;
        private Lazy<IUiControl> perMrnTextBox;

        public IUiControl PmiSarRunner => pmiSarRunner.Value;

        private Lazy<IUiControl> pmiSarRunner;


        public IUiControl PerPrizIstPicker => perPrizIstPicker.Value;
        private Lazy<IUiControl> perPrizIstPicker;

        public IUiControl SupervisingCustomsOfficePicker => supervisingCustomsOfficePicker.Value;
        private Lazy<IUiControl> supervisingCustomsOfficePicker;

        public IUiControl CustomsDebtOfficePicker => customsDebtOfficePicker.Value;
        private Lazy<IUiControl> customsDebtOfficePicker;

        public IUiControl CustomsDebtDateBox => customsDebtDateBox.Value;
        private Lazy<IUiControl> customsDebtDateBox;

        public IUiControl IskrVieTextBox => iskrVieTextBox.Value;
        private Lazy<IUiControl> iskrVieTextBox;

        public IUiControl SecurityRadioButton => securityRadioButton.Value;

        public BdAdditionalDataUiModelController()
        {
        }

        /// <summary>
        /// The format argument is "NTKS" only when the header's D001 value equals "TR". Any other
        /// value, including null, gives "MDAS".
        /// </summary>
        internal string GetFormCaption()
        {
            return Lang.GetString("BendriPapildomiDuomenys", dataSource.Bd.Header.D001.Value == "TR" ? "NTKS" : "MDAS");
        }

        public BdAdditionalDataUiModelController(Factory factory, NctsMdasData dataSource)
           : base(factory, dataSource)
        {
        }

        /// <summary>
        /// The hard cast and the null-conditional chain mean a null DataSource or Bd makes the ??
        /// fall back to true, so the base rule alone decides. When CanSave is false, the form is
        /// read-only whatever the base says.
        /// </summary>
        public override bool IsReadOnly => !(((Fendezo.Muitine.Customs.BD.BdDocumentGroup)DataSource)?.Bd?.CanSave ?? true) ||  base.IsReadOnly;

        protected override void InitializeControls()
        {
            // Base initialization runs first, before any of this controller's fields are assigned.
            base.InitializeControls();

            IsDatabaseRowEditMode = false;
            dataSource.Carrier.DataForNTKSform = true;
            carrierControls = new Lazy<CompanyInputControls<NctsMdasData>>(() => new CompanyInputControls<NctsMdasData>(dataSource.Carrier, this));


            d50CarrierControls = new CompanyInputControls<BDDocument>(dataSource.Header.D50, new MuitineUiModelController<BDDocument>(Factory, dataSource.Bd));
            // Can be called immediately because d50CarrierControls was just built eagerly. The
            // lazy controls cannot have handlers attached until they are created.
            D50CarrierControls.AttachAfterCompanyPickerEvent();

            securityRadioButton = new Lazy<IUiControl>(() =>
            {
                // Two options built from the localized LBL_TAIP and LBL_NE labels, cast to
                // IUiOptionControl so change events and layout can be set.
                var control = GetDocumentRadioButton(dataSource.Security, new string[]
                {
                Lang.GetString("LBL_TAIP"),
                Lang.GetString("LBL_NE"),
                }, 150, 0) as IUiOptionControl;

                // Any change of the Security option raises OnDocumentStateChanged for this
                // controller. The handler is attached once, when Lazy first creates the control.
                control.ValueChangedEvent += (_ => OnDocumentStateChanged(this));
                return control;
            });

            transpMbPicker = new System.Lazy<IUiControl>(() => GetDocumentPicker(dataSource.Transp_Mb, 0, 40));

            ypatAplPicker = new System.Lazy<IUiControl>(() => GetDocumentPicker(dataSource.YPAT_APL, 0, 40));

            tranzSalTextBox = new System.Lazy<IUiControl>(() => GetDocumentUpperCaseTextBox(dataSource.Tranz_Sal, 0, 395));

            komRegNrTextBox = new System.Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.KomRegNr, 0, 395));

            gabRegNrTextBox = new System.Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.GabRegNr, 0, 260));

            pakrVieTextBox = new System.Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Pakr_Vie, 0, 260));

            iskrVieTextBox = new System.Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.Iskr_Vie, 0, 260));


            customsDebtOfficePicker = new System.Lazy<IUiControl>(() => GetDocumentPicker(dataSource.CustomsOffice, 0, 90));

            customsDebtDateBox = new System.Lazy<IUiControl>(() => GetDocumentDateBox(dataSource.Skolmuit_d, 0, 90));


            // Integer-only box, unlike the other text boxes, which accept free text.
            perPartTextBox = new System.Lazy<IUiControl>(() => GetDocumentIntegerTextBox(dataSource.PerPart, 0, 45));

            perLastParRadioButton = new System.Lazy<IUiControl>(() =>
            {
                // Same two labels as the security option, but with no change handler attached.
                var control = GetDocumentRadioButton(dataSource.PerLastPar, new string[]
                {
                Lang.GetString("LBL_TAIP"),
                Lang.GetString("LBL_NE"),
                }, pWidth: 100) as IUiOptionControl;

                // Set on the new control before it is returned, so the options appear side by side
                // from the first access.
                control.IsHorizontalFlow = true;

                return control;
            });

            perStartDateBox = new System.Lazy<IUiControl>(() => GetDocumentDateBox(dataSource.PerStartD, 0, 90));

            perEndDateBox = new System.Lazy<IUiControl>(() => GetDocumentDateBox(dataSource.PerEndD, 0, 90));

            perLrnTextBox = new System.Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.PerLrn, 0, 395));

            perMrnTextBox = new System.Lazy<IUiControl>(() => GetDocumentTextBox(dataSource.PerMrn, 0, 395));

            perPrizIstPicker = new System.Lazy<IUiControl>(() => GetDocumentPicker(dataSource.PerPrizIst, 0, 90));

            supervisingCustomsOfficePicker = new System.Lazy<IUiControl>(() => GetDocumentPicker(dataSource.SupervisingCustomsOffice, 0, 90));


            pmiSarRunner = new Lazy<IUiControl>(() =>
            {
                // Passes getters rather than values, so the control reads dataSource.Pmisar and
                // SubsequentEntryCustomsOffices when it calls them, not when this factory runs.
                // The descriptor lambda builds a list descriptor for each document it is given,
                // using the same offices list.
                return ListCheckBoxAndButtonUserControl<NctsMdasData>.GetPreparedControl(
                    Factory,
                    () => dataSource.Pmisar,
                    () => dataSource.SubsequentEntryCustomsOffices,
                    Lang.GetString("PrekiuPateikimoMuitinesIstaigos"),
                    document => new BdCustomsUiModelListDescriptor(document, dataSource.SubsequentEntryCustomsOffices),
                    this);
            });
        }


    }
}
