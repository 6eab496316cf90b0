/*
 * Builds a print dialog with three parts. The header holds the destination picture and selector,
 * the middle group holds two stacked panels (printer settings and output file name), and the
 * footer holds the buttons. Both panels are built once and sized to their own content. A
 * destination change then only toggles which panel is visible and resizes the shared container to
 * it. Subclasses supply the printer detail rows and may fix the destination, which hides the
 * selector and writes the default into the data source before the panels are built.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Framework.Resources;
using System;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Print
{
    public abstract class MuitineDocumentPrintUiModelDescriptor : UiModelDescriptor<PrintUiModelController>
    {

        /// <summary>
        /// Created in GetPrintContainer; UpdateScreenElements dereferences all three, so it relies
        /// on GetPrintContainer having run first.
        /// </summary>
        private IUiContainer printerControl;
        private IUiContainer pdfControl;
        private IUiContainer container;

        /// <summary>
        /// 32x32 copies of the resource icons, made once in InitializeComponents and swapped into
        /// PrintPicture by UpdateScreenElements.
        /// </summary>
        private Bitmap pdfImage;
        private Bitmap printImage;
        private Bitmap excelImage;

        protected abstract void InitializePrinterDetail(UiModelDescriptor<PrintUiModelController> printerDescriptor);

        /// <summary>
        /// Read only when CanChangeDefaultDestination is false: it is then assigned to the data
        /// source in InitializeHeader and decides whether the printer panel is filled.
        /// </summary>
        protected virtual GridExportType DefaultDestination => GridExportType.PDF;

        public MuitineDocumentPrintUiModelDescriptor(PrintUiModelController controller)
            : base(controller) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            pdfImage = new Bitmap(BitmapResources.PDF.ToBitmap(), new Size(32, 32));
            printImage = new Bitmap(BitmapResources.Print, new Size(32, 32));
            excelImage = new Bitmap(BitmapResources.Excel.ToBitmap(), new Size(32, 32));

            // Order matters: InitializeHeader may set the destination and file extension, and
            // GetPrintContainer then builds the panels and calls UpdateScreenElements, which reads
            // that destination.
            InitializeHeader();
            Add(new UiModelGroupCustom(GetPrintContainer()));
            InitializeFooter();
        }

        private IUiControl GetPrintContainer()
        {
            var generalContainer = Factory.UserInterface.Containers.Panel;
            generalContainer.AutoSize = false;
            generalContainer.AutoScroll = true;
            container = Factory.UserInterface.Containers.Panel;
            container.AutoSize = false;
            var printerDescriptor = new UiModelDescriptor<PrintUiModelController>(controller);
            printerDescriptor.AdditionalInitializeFunction = () => 
            {
                // When the destination is fixed to a file (PDF, Excel) the printer panel stays
                // empty, since it can never be shown.
                if (!CanChangeDefaultDestination && IsFileDestination(DefaultDestination))
                    return;

                InitializePrinterHeader(printerDescriptor);
                InitializePrinterDetail(printerDescriptor);
            };
            printerDescriptor.Initialize(Factory);
            printerControl = printerDescriptor.GetControl() as IUiContainer;
            // The minimum size is taken from the built content; the container size and later
            // visibility switches use these values.
            printerControl.MinimumSize = printerControl.GetDimensions();
            printerControl.UiDockStyle = UiDockStyle.Full;

            var pdfDescriptor = new UiModelDescriptor<PrintUiModelController>(controller);
            pdfDescriptor.AdditionalInitializeFunction = () => InitializePdfDetail(pdfDescriptor);
            pdfDescriptor.Initialize(Factory);
            pdfControl = pdfDescriptor.GetControl() as IUiContainer;
            pdfControl.UiDockStyle = UiDockStyle.Full;
            pdfControl.MinimumSize = pdfControl.GetDimensions();
            // The container starts at the larger of the two panels in each direction, e.g. 400x120
            // and 300x200 give 400x200; UpdateScreenElements then resizes it to the visible panel
            // when the destination is a file or the printer.
            container.Size = new Size (
                    Math.Max(printerControl.MinimumSize.Width, pdfControl.MinimumSize.Width),
                    Math.Max(printerControl.MinimumSize.Height, pdfControl.MinimumSize.Height)
                );
            container.AddControl(printerControl);
            container.AddControl(pdfControl);
            container.UiDockStyle = UiDockStyle.Top;
            UpdateScreenElements();

            // The scrolling outer panel is capped at 300 high, so a 450-high panel scrolls inside
            // a 300 view; its width follows the container as left by UpdateScreenElements.
            generalContainer.Size = new Size(
                container.Size.Width,
                Math.Min(Math.Max(printerControl.MinimumSize.Height, pdfControl.MinimumSize.Height), 300)
            );
            generalContainer.AddControl(container);

            return generalContainer;
        }

        /// <summary>
        /// A file made (PDF, Excel) or the printer; other destinations leave the panels, button
        /// text and picture unchanged.
        /// </summary>
        private void UpdateScreenElements()
        {
            if (IsFileDestination(controller.DataSource.Destination))
            {
                printerControl.Visible = false;
                pdfControl.Visible = true;
                container.Size = pdfControl.MinimumSize;
                controller.PreviewButton.Text = Lang.GetString("Formuoti");
                // Among file destinations only PDF gets the PDF picture; Excel and ExcelFile both
                // show the Excel one.
                controller.PrintPicture.Image = controller.DataSource.Destination == GridExportType.PDF ? pdfImage : excelImage;
            }
            else if (controller.DataSource.Destination == GridExportType.Printer)
            {
                printerControl.Visible = true;
                pdfControl.Visible = false;
                container.Size = printerControl.MinimumSize;
                controller.PreviewButton.Text = Lang.GetString("MNU_SPAUSDINTI");
                controller.PrintPicture.Image = printImage;
            }
        }

        /// <summary>
        /// The base version adds a file name caption followed by the controller's output file
        /// picker.
        /// </summary>
        protected virtual void InitializePdfDetail(UiModelDescriptor<PrintUiModelController> descriptor)
        {
            descriptor
                .Add(new UiModelGroupSeparator(Lang.GetString("FailoVardas")));
            descriptor.Add(controller.OutputFileNamePicker);
        }

        protected virtual bool CanChangeDefaultDestination { get => true; }

        /// <summary>
        /// Excel and ExcelFile both count as files, so either one shows the file name panel and
        /// hides the printer panel.
        /// </summary>
        private static bool IsFileDestination(GridExportType destination)
        {
            return destination == GridExportType.PDF || destination == GridExportType.Excel || destination == GridExportType.ExcelFile;
        }

        private void InitializePrinterHeader(UiModelDescriptor<PrintUiModelController> descriptor)
        {
            descriptor
                .Add(new UiModelGroupSimple())
                .Add(controller.PrintersComboBox);

            // The form chooser is added only when the controller lists at least one form; a null
            // controller or list skips it.
            if (controller?.AvailableForms?.Count > 0)
            {
                descriptor
                    .Add(new UiModelGroupSimple())
                    .Add(controller.MainPrintingFormComboBox);
            }

            descriptor.Add(new UiModelNextLine())
                .Add(controller.PrintCopiesNumberBox)
                .Add(new UiModelGroupSimple());
        }

        protected virtual void InitializeHeader()
        { 
            // Each change of the selector re-runs UpdateScreenElements to switch the visible
            // panel, button text and picture.
            controller.DestinationComboBox.Control.ValueChangedEvent += value => UpdateScreenElements();
            Add(controller.PrintPicture);
            // With a fixed destination the selector is not shown and the default destination is
            // the one in effect (an Excel one writes an .xlsx file).
            if (CanChangeDefaultDestination)
                Add(controller.DestinationComboBox);
            else
            {
                controller.DataSource.Destination = DefaultDestination;
                if (DefaultDestination == GridExportType.Excel || DefaultDestination == GridExportType.ExcelFile)
                    controller.OutputFileName = System.IO.Path.ChangeExtension(controller.OutputFileName, "xlsx");
            }
            Add(controller.DescriptionTextBox);
            Add(new UiModelGroupSeparator());
        }

        protected virtual void InitializeFooter()
        {
            Add(new UiModelGroupSeparator());
            Add(controller.ButtonsPanel);
        }
    }
}
