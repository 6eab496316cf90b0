/*
 * Lays out the excise-tax calculation dialog: an info block at the top, then up to four optional
 * calculation sections, then a totals row with the confirm button. Each section is added only when
 * its matching rate on the item's Akcizas record (norma_c, norma_s, norma_v, norma_k) is above
 * zero, so a zero or negative rate hides it. ExciseSumUiModelForm creates this descriptor with its
 * controller, initializes it, and sizes its window with the same four tests.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Klevas.Core.Application;
using System;
using Fendezo.Muitine.Core.Application;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.Taxes;

namespace Fendezo.Muitine.Customs.Bd.Taxes
{
    public class ExciseSumUiModelDescriptor : UiModelDescriptor<ExciseSumUiModelController>
    {
        /// <summary>
        /// Every control placed in InitializeComponents comes from this controller, and the section
        /// tests read controller.DataSource.Akcizas, so that data must already be set before
        /// Initialize runs.
        /// </summary>
        public ExciseSumUiModelDescriptor(ExciseSumUiModelController controller) : base(controller) { }
        public ExciseSumUiModelDescriptor() : base() { }

        /// <summary>
        /// Rows are built by chaining Add calls. Items are placed left to right, and a
        /// UiModelNextLine starts a new row. Each calculation row reads label, number box, then a
        /// unit text from a vnt_* field or the own-currency code.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(controller.InfoTextBox).
                Add(new UiModelNextLine()).
                Add(controller.GeneralInfoLabelControl);
            // The separator divides the info block from the calculation sections below it.
            Add(new UiModelGroupSeparator());
            // For example, norma_c = 0.5 shows these four rows, while norma_c = 0 skips them, and
            // GetHeight in the form then leaves out their 100 pixels.
            if (controller.DataSource.Akcizas.norma_c > 0) 
                {Add(controller.Question11LabelControl).
                Add(controller.Question11NumberBox).
                Add(controller.DataSource.Akcizas.vnt_cn).
                Add(new UiModelNextLine()).
                Add(controller.Norma12LabelControl).
                Add(controller.Norma12NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add(controller.Question13LabelControl).
                Add(controller.Question13NumberBox).
                Add(controller.DataSource.Akcizas.vnt_c).
                Add(new UiModelNextLine()).
                Add(controller.Sum14LabelControl).
                Add(controller.Sum14NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add("").
                Add(new UiModelNextLine());
            }
            // Each section ends with an empty text item on its own row, which acts as a spacer
            // before the next section.
            if (controller.DataSource.Akcizas.norma_s > 0)
            {
                Add(controller.Norma21LabelControl).
                Add(controller.Norma21NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add(controller.Question22LabelControl).
                Add(controller.Question22NumberBox).
                Add(controller.DataSource.Akcizas.vnt_s).
                Add(new UiModelNextLine()).
                Add(controller.Sum23LabelControl).
                Add(controller.Sum23NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add("").
                Add(new UiModelNextLine());
            }
            if (controller.DataSource.Akcizas.norma_v > 0)
            {
                Add(controller.Norma31LabelControl).
                Add(controller.Norma31NumberBox).
                Add(new UiModelNextLine()).
                Add(controller.Question32LabelControl).
                Add(controller.Question32NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add(controller.Sum33LabelControl).
                Add(controller.Sum33NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add("").
                Add(new UiModelNextLine());
            }
            // This section has five rows, and its first row uses the fixed unit text "120C" rather
            // than a field from Akcizas.
            if (controller.DataSource.Akcizas.norma_k > 0)
            {
                Add(controller.Question41LabelControl).
                Add(controller.Kiekis41NumberBox).
                Add("120C").
                Add(new UiModelNextLine()).
                Add(controller.Question42LabelControl).
                Add(controller.Pagrindas42NumberBox).
                Add(controller.DataSource.Akcizas.vnt_kn).
                Add(new UiModelNextLine()).
                Add(controller.Question43LabelControl).
                Add(controller.MaxSum43NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add(controller.Norma44LabelControl).
                Add(controller.MaxNorma44NumberBox).
                Add(new UiModelNextLine()).
                Add(controller.Sum45LabelControl).
                Add(controller.TaxSum45NumberBox).
                Add(MuitineApplication.Environment.CoreModule.OwnCurrency).
                Add(new UiModelNextLine()).
                Add("").
                Add(new UiModelNextLine());
            }
            // The totals group is added whatever rates are set, so the confirm button stays
            // present even when all four sections are hidden.
            Add(new UiModelGroupSimple()).
                Add(controller.TotalsLabelControl, 2).
                Add(controller.CalculatedButton);
            
        }
    }
}
