/*
 * Lays out one goods controller's fields on fixed background images for four parts of a goods
 * page, placing each control at a pixel rectangle. Each descriptor calls the base initialization
 * first and then adds controls from the shared BdBisGoodUiModelController. The first descriptor
 * chooses its background and which fields appear from the document header's D001 value, the
 * document kind and subkind, the IMdas flag and the IE07 flag. The other three place a background
 * alone, the taxes table with its buttons, and the taxes summary.
 */
using System.Drawing;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.Messages;
using Fendezo.Muitine.Customs.BD.BdBisListForm;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
    public class Bis14UiModelDecriptor: MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis14UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // A header D001 of "IM" selects the Prk14_im background; any other value selects
            // Prk14_ek.
            if (controller.DataSource.Bd.Header.D001 == "IM")
                BackgroundImage = BitmapResources.Prk14_im;
            else
                BackgroundImage = BitmapResources.Prk14_ek;
            // D34A and D34B are added for every document kind except StatedValue.
            if (controller.DataSource.Bd.DocumentKind != MuitineDocumentType.StatedValue)
            {
                Add(controller.D34A, new Rectangle(11, 13, 40, 21));
                Add(controller.D34B, new Rectangle(63, 13, 28, 21));
            }
            Add(controller.D35, new Rectangle(93, 13, 121, 21));
            Add(controller.D36, new Rectangle(219, 13, 45, 21));
            Add(controller.D3711, new Rectangle(2, 46, 28, 21));
            Add(controller.D3712, new Rectangle(27, 46, 25, 21));
            // D372Container appears only for assigned or preliminary processing procedures, and
            // not when the subkind is ExportWithProducts.
            if (Utilities.InList(controller.DataSource.Bd.BdKind, new[] { CustomsDocumentKind.AssignedProcedure, CustomsDocumentKind.PreliminaryProcessingProcedure }) && 
                controller.DataSource.Bd.BdSubkind != CustomsDocumentSubkind.ExportWithProducts)
            Add(controller.D372Container, new Rectangle(53, 46, 38, 21));
            Add(controller.D38, new Rectangle(93, 46, 121, 21));
            Add(controller.D39, new Rectangle(219, 46, 79, 21));
            Add(controller.D40SAR, new Rectangle(215, 67, 64, 15));
            // IMdas documents get no D40T and put D40P at x 10. Other documents put D40P at x 10
            // for a "TR" header and at x 35 otherwise, which leaves room for D40T at x 1.
            if (controller?.DataSource?.Bd?.IsIMdas == true)
            {
                Add(controller.D40P, new Rectangle(10, 81, 47, 21));
            }
            else
            {
                Add(controller.D40T, new Rectangle(1, 81, 28, 21));
                Add(controller.D40P, new Rectangle(controller.DataSource.Bd.Header.D001.Value == "TR" ? 10 : 35, 81, 47, 21));
            }
            // These branches cover the combinations of the IMdas and IE07 flags. With IE07 the
            // D40N picker replaces the plain D40N field, and its position differs for IMdas.
            // Without IE07, non-IMdas documents also get the D40DDate field.
            if (!controller.DataSource.Bd.IsIMdas && controller.DataSource.Bd.Header.IsUsedIE07.Value)
            {
                Add(controller.D40NPicker, new Rectangle(90, 81, 168, 21));
                Add(controller.D40PRKNRS, new Rectangle(260, 81, 30, 21));
                Add(controller.D40PRKNR, new Rectangle(290, 81, 10, 21));
            }
            else if (controller.DataSource.Bd.IsIMdas && controller.DataSource.Bd.Header.IsUsedIE07.Value)
            {
                Add(controller.D40NPicker, new Rectangle(65, 81, 180, 21));
                Add(controller.D40PRKNRS, new Rectangle(250, 81, 30, 21));
                if (controller.DataSource.Bd.Header.IsUsedIE07.Value) 
                    Add(controller.D40PRKNR, new Rectangle(290, 81, 10, 21));
            }
            else if (controller.DataSource.Bd.IsIMdas && controller.DataSource.Bd.Header.IsUsedIE07.Value == false)
            {
                Add(controller.D40N, new Rectangle(65, 81, 100, 21));
                Add(controller.D40PRKNRS, new Rectangle(250, 81, 40, 21));
            }
            else
            {
                // D40N is 107 pixels wide when D40P is "CLE" and 205 otherwise, so with "CLE" it
                // ends at x 202, before the date field at x 225.
                Add(controller.D40N, new Rectangle(95, 81, controller.DataSource.D40.D40P.Value == "CLE" ? 107 : 205, 21));
                Add(controller.D40DDate, new Rectangle(225, 82, 77, 15));
            }                        
            Add(controller.D41MatVnt, new Rectangle(1, 117, 55, 19));
            Add(controller.D41K, new Rectangle(53, 117, 104, 19));
            Add(controller.UnitsListButton, new Rectangle(108, 102, 49, 17));
            Add(controller.D42, new Rectangle(158, 115, 107, 21));
            Add(controller.D43, new Rectangle(267, 115, 36, 21));
            // The MIF and VDWAS controls are left out when header Ds4 is 6 or when D001 is "TR" or
            // "ST".
            if (controller.DataSource?.Bd?.Header?.Ds4 != 6 &&
                controller.DataSource.Bd.Header.D001.Value != "TR" &&
                controller.DataSource.Bd.Header.D001.Value != "ST")
            {
                Add(controller.MIFButton, new Rectangle(163, 150, 26, 19));
                Add(controller.VDWAS, new Rectangle(118, 142, 17, 17));
                Add(controller.VDWASButton, new Rectangle(135, 140, 23, 15));
            }
            Add(controller.D45, new Rectangle(189, 149, 105, 21));
            Add(controller.D46, new Rectangle(123, 183, 105, 21));
            Add(controller.D42_PPP, new Rectangle(229, 191, 65, 13));
            Add(controller.D42_PPPText, new Rectangle(233, 171, 80, 10));
            // Tab stops on the date control follow the visibility of the D40D field, so a hidden
            // date is skipped when tabbing.
            controller.D40DDate.TabStop = controller.DataSource.D40.D40D.IsVisible;
            Add(controller.PADKMInfoBox, new Rectangle(30, 173, 50, 19));
        }     
    }

    public class Bis15UiModelDecriptor: MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis15UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.Bnd21;
        }
    }

    public class Bis16UiModelDecriptor: MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis16UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
        { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.Mokn;
            // The list container spans y 36 to 174 (36 + 138), which is where the calculate button
            // and the D47S fields begin.
            Add(controller.TaxesTablesCaption, new Rectangle(3, 4, 90, 14));
            Add(controller.TaxesButton, new Rectangle(109, 1, 256, 20));
            Add(controller.CalculateTaxesButton, new Rectangle(75, 174, 150, 18));
            Add(controller.D47S, new Rectangle(232, 174, 114, 18));
            Add(controller.D47SB, new Rectangle(347, 174, 19, 18));
            Add(controller.TaxesListContainer, new Rectangle(0, 36, 367, 138));
        }
    }

    public class Bis17UiModelDecriptor: MuitineDocumentPartUiModelDescriptor<BdBisGoodUiModelController>
    {
        public Bis17UiModelDecriptor(BdBisGoodUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            BackgroundImage = BitmapResources.taxesSummary;
            // The list covers x 143–306 and y 29–128 (29 + 99), so the calculate button sits over
            // it and D47S2 starts right at its bottom edge.
            Add(controller.SummaryListContainer, new Rectangle(143, 29, 163, 99));
            Add(controller.CalculateSummaryButton, new Rectangle(180, 65, 57, 47));
            Add(controller.D47S2, new Rectangle(180, 128, 114, 18));
        }
    }
}
