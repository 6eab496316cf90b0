/*
 * Lays out the DtarHead edit form from the controls exposed by DtarHeadUiModelController. The main
 * descriptor adds a shipment header, then a two-column panel whose left side comes from
 * ExporterLeftUiModelDescriptor and right side from ImporterRightUiModelDescriptor, then the
 * weight, package and marks rows and finally the remarks. Both sub-descriptors receive the same
 * controller and the shared Factory, so all three place controls from one controller. Reading
 * controller properties creates its lazy controls, so the controller must have run
 * InitializeControls before any descriptor builds.
 */
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Application;
using System.Drawing;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.Dtar
{
    public class DtarHeadUiModelDescriptor : UiModelDescriptor<DtarHeadUiModelController>
    {
        /// <summary>
        /// The as cast turns any controller that is not a DtarHeadUiModelController into null.
        /// </summary>
        public DtarHeadUiModelDescriptor(IUiModelController controller) : base(controller as DtarHeadUiModelController)
        {}

        protected override void InitializeComponents()
        {
            // The header is added first so it sits at the top of the form.
            AddDescriptorHeader();

            var leftDescriptor = new ExporterLeftUiModelDescriptor(controller);
            // Each column descriptor is initialized with the same Factory before the double panel
            // is built.
            leftDescriptor.Initialize(Factory);

            var rightDescriptor = new ImporterRightUiModelDescriptor(controller);
            rightDescriptor.Initialize(Factory);

            // The getters defer building each column until the panel asks for it; the 450 left
            // width matches the exporter column's minimum width.
            Add(new UiModelDoublePanel(Factory)
            {
                LeftPanelGetter = () => leftDescriptor.GetControl(), 
                RightPanelGetter = () => rightDescriptor.GetControl(), 
                LeftPanelWidth = 450
            });

            Add(new UiModelGroupSeparator());

            Add(controller.BruttoCaptionTextBox).Add(controller.BruttoTextBox);
            Add(controller.KindOfPackagesCaptionTextBox).Add(controller.KindOfPackagesTextBox);

            Add(controller.AmountOfPiecesCaptionTextBox).Add(controller.AmountOfPiecesTextBox);

            // UiModelNextLine ends the row after the marks field.
            Add(controller.MarksCaptionTextBox).Add(controller.MarksTextBox).Add(new UiModelNextLine());


            Add(new UiModelGroupSimple());

            Add(controller.RemarksTextBox);
        }

        /// <summary>
        /// The choice reads the reference text box, while the heading reads the data source. While
        /// no reference has been typed, it adds the editable caption, text box and type picker.
        /// Once one exists, these collapse into one heading: reference ABC with type T gives the
        /// localized Siunta and NrDot texts followed by "ABC T".
        /// </summary>
        private UiModelDescriptor<DtarHeadUiModelController> AddDescriptorHeader()
        {
            if (string.IsNullOrEmpty(controller.ReferenceTextBox.Text))              
              return Add(new UiModelGradientGroupSeparator(Lang.GetString("Siunta"))).Add(controller.ReferenceCaptionTextBox).Add(controller.ReferenceTextBox).Add(controller.ReferenceTypePicker);
            else
              return Add(new UiModelGradientGroupSeparator(string.Format("{0} {1} {2} {3}", Lang.GetString("Siunta"), Lang.GetString("NrDot"), controller.DataSource.ReferenceUCR, controller.DataSource.ReferenceUCRType.ToString())));
        }
    }

    /// <summary>
    /// Exporter column: name and street each on their own line, then country, postcode and city on
    /// one row.
    /// </summary>
    public class ExporterLeftUiModelDescriptor : UiModelDescriptor<DtarHeadUiModelController>
    {
        public ExporterLeftUiModelDescriptor(IUiModelController controller) : base(controller as DtarHeadUiModelController)
        {}

        protected override void InitializeComponents()
        {
            Add(new UiModelGroupSeparator(Lang.GetString("Eksportuotojas")));

            Add(controller.ExporterControls.Title1ModelControl, addLine: 3).Add(new UiModelNextLine());
            Add(controller.ExporterControls.StreetModelControl, addLine: 3).Add(new UiModelNextLine());

            Add(controller.ExporterControls.CountryModelControl).Add(controller.ExporterControls.ZipModelControl).Add(controller.ExporterControls.CityModelControl);
        }

        /// <summary>
        /// Widens the base container to at least 450 by 150 so the exporter fields keep their size
        /// inside the double panel.
        /// </summary>
        public override IUiControl GetControl()
        {
            var control = base.GetControl() as IUiContainer;

            control.MinimumSize = new Size(450, 150);

            return control;
        }
    }

    /// <summary>
    /// Importer column: EORI with the LT and UZ buttons, code and VAT code, address lines, then
    /// contact, phone and e-mail.
    /// </summary>
    public class ImporterRightUiModelDescriptor : UiModelDescriptor<DtarHeadUiModelController>
    {
        public ImporterRightUiModelDescriptor(IUiModelController controller) : base(controller as DtarHeadUiModelController)
        {}

        protected override void InitializeComponents()
        {
            Add(new UiModelGroupSeparator(Lang.GetString("Importuotojas")));

            Add(controller.ImporterControls.EoriModelControl).Add(controller.ImporterControls.LtButton).Add(controller.ImporterControls.UzButton);
            Add(controller.ImporterControls.CodeModelControl).Add(controller.ImporterControls.VatCodeModelControl);

            Add(new UiModelGroupSimple());

            Add(controller.ImporterControls.Title1ModelControl, addLine: 4).Add(new UiModelNextLine());
            Add(controller.ImporterControls.StreetModelControl, addLine: 4).Add(new UiModelNextLine());

            Add(controller.ImporterControls.CountryModelControl).Add(controller.ImporterControls.ZipModelControl).Add(controller.ImporterControls.CityModelControl);

            Add(new UiModelGroupSimple());

            // Contact and e-mail are made resizable before they are added to the layout.
            controller.ImporterControls.ContactTextBox.Resizable = true;
            controller.ImporterControls.EMailAddress.Resizable = true;
            Add(controller.ImporterControls.ContactTextBox, 2).Add(new UiModelNextLine());
            Add(controller.ImporterControls.PhoneTextBox).Add(controller.ImporterControls.EMailAddress).Add(new UiModelNextLine());
        }

        /// <summary>
        /// Same as the exporter column, but 200 high to fit the extra importer rows.
        /// </summary>
        public override IUiControl GetControl()
        {
            var control = base.GetControl() as IUiContainer;

            control.MinimumSize = new Size(450, 200);

            return control;
        }
    }
}
