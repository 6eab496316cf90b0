/*
 * Form that shows valiuta rows through its own ValiutuKursuUiModelListDescriptor.
 * InitializeComponent builds the descriptor, copies the choose mode and DefaultFilter into it,
 * links row choice to OnRecordChooseEvent, and adds the descriptor's control as the form's first
 * UI control. GetControl keeps that control filling the client area.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Resources;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

namespace Fendezo.Muitine.Basic.Classification
{
    /* Klasifikatoriaus forma */
    public class ValiutuKursaiListUiModelForm : ClassificationListUiModelForm<valiuta>
    {
        ValiutuKursuUiModelListDescriptor listDescriptor;

        public ValiutuKursaiListUiModelForm() : base(null)
        {
        }

        protected override void InitializeComponent()
        {
            base.InitializeComponent();
            listDescriptor = new ValiutuKursuUiModelListDescriptor();
            listDescriptor.IsChooseMode = this.IsChooseMode;
            listDescriptor.Initialize(Factory);
            listDescriptor.RecordChooseEvent += OnRecordChooseEvent;
            listDescriptor.DefaultFilter = DefaultFilter;
            listDescriptor.DefineDefaultFilter();
            var control = listDescriptor.GetControl();
            UiControls.Add(control);

        }

        public string DefaultFilter { get; set; }

        public override List<DataRow> ChoosenRecords
        {
            get
            {
                if (listDescriptor == null) return null;
                return listDescriptor.ChosenRecords;
            }
            set
            {
            }
        }

        public override IUiControl GetControl()
        {
            var control = base.GetControl();
            // The form cannot be made smaller than 800 by 600.
            control.MinimumSize = new Size(800, 600);
            ((IUiForm)control).Resize += (sender, args) =>
            {
                ((IUiControl)sender).SuspendDrawing();
                // UiControls[0] is the list control added in InitializeComponent. It is moved to
                // the origin and sized to the whole client area, with drawing suspended meanwhile.
                base.UiControls[0].Location = new System.Drawing.Point(0, 0);
                base.UiControls[0].Size = control.ClientSize;
                ((IUiControl)sender).ResumeDrawing(false);
            };
            return control;
        }
    }
}
