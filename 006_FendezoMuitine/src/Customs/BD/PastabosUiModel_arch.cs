/*
 * Builds a dialog for an archived BD record (arch_01) that shows its registration number and date,
 * then the MRN number and date, arrival date and time, status and notes. On initialization the
 * controller looks up a TraderLog whose clrnnum equals the record's regnum. The result, kept in
 * hasEmvRecord, locks the MRN fields and decides whether AfterSave writes them back separately.
 * Controls are created lazily and bound straight to record fields, except the arrival box, which
 * goes through fullPrandata to split and join date and time. Escape closes the form.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.Resources;
using System;
using System.Text;
namespace Fendezo.Muitine.Customs.Bd
{
    public class PastabosArchUiModelForm : MuitineEditForm
    {
        public PastabosArchUiModelForm() : base(controller => new PastabosArchUiModelDescriptor(controller as PastabosArchUiModelController))
        {
            UiFormStyle = UiFormStyle.PanelBorderStyle;
            this.Text = Lang.GetString("BDPapildomaInformacija");
            CloseOnEscape = true;
        }
        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            // The controller is built in edit mode, and a row that is not an arch_01 arrives as
            // null.
            return new PastabosArchUiModelController(factory, dataSource as arch_01) { IsEditMode = true };
        }
        protected override IUiContainer GetCommandsContainer()
        {
            var cc = base.GetCommandsContainer();
            return cc;
        }
        protected override int AcceptChangesWarnBox() { return (int)ActionBoxWarn.Exclamation; }
    }
    public class PastabosArchUiModelController : MuitineUiModelController<arch_01>
    {
        private System.Lazy<IUiModelControl> pastabosTextBox;
        private Lazy<IUiModelControl> mrnDataTextBox;
        private Lazy<IUiModelControl> mrnNrTextBox;
        private Lazy<IUiModelControl> pranDataTextBox;
        private Lazy<IUiModelControl> bukleTextBox;
        /// <summary>
        /// Set once in InitializeControls before any lazy control can be built, then read by the
        /// MRN control factories and by AfterSave.
        /// </summary>
        private bool hasEmvRecord = false;

        public PastabosArchUiModelController() : base() { }
        public PastabosArchUiModelController(Klevas.Core.Controls.Factory factory, arch_01 dataSource) : base(factory, dataSource) { }
        /// <summary>
        /// The setter does not replace the control. It reads the lazily built control through the
        /// getter and assigns the given object to its Value. The other control properties below
        /// follow the same pattern.
        /// </summary>
        public IUiModelControl PastabosTextBox { set => PastabosTextBox.Value = value; get => pastabosTextBox.Value; }
        /// <summary>
        /// Records whose d001 equals "TR" use nctsrn; any other value joins drn1 and drn2, so "AB"
        /// and "123" give "AB123".
        /// </summary>
        public string LrnTextBox
        {
            get
            {
                if (dataSource.d001 == "TR")
                    return dataSource.nctsrn;
                else return dataSource.drn1 + dataSource.drn2;
            }
        }
        /// <summary>
        /// Uses the same split as LrnTextBox: "TR" records take d50d, all others d54d.
        /// </summary>
        public DateTime RegDataTextBox
        {
            get
            {
                if (dataSource.d001 == "TR")
                    return dataSource.d50d;
                else return dataSource.d54d;
            }
        }
        public IUiModelControl MrnDataTextBox { set => MrnDataTextBox.Value = value; get => mrnDataTextBox.Value; }
        public IUiModelControl MrnNrTextBox {
            set
            {
                MrnNrTextBox.Value = value;
                MrnNrTextBox.Value = "100";
            }
            get => mrnNrTextBox.Value; } 
        public IUiModelControl PranDataTextBox { set => PranDataTextBox.Value = value; get => pranDataTextBox.Value; }
        public IUiModelControl BukleTextBox { set => BukleTextBox.Value = value; get => bukleTextBox.Value; }
        /// <summary>
        /// Joins pran_data and pran_laik for the arrival control. Getting returns null when IsEmpty
        /// reports pran_data empty; otherwise it merges the time text into the date, passing a null
        /// pran_laik as an empty string. Setting a value at 14:05 stores its date at midnight in
        /// pran_data and "14:05" in pran_laik. Setting null stores DateTime.MinValue and an empty
        /// string.
        /// </summary>
        public DateTime? fullPrandata
        {
            get
            {
                if (dataSource.pran_data.IsEmpty())
                    return null;
                else
                    return dataSource.pran_data.MergeDateAndTime(dataSource.pran_laik??"");
            }
            set
            {
                dataSource.pran_data = value?.Date ?? DateTime.MinValue;
                dataSource.pran_laik = value?.ToString("HH:mm") ?? "";
            }
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // A record counts as already logged when this query returns a matching TraderLog row.
            var trLog = new Fendezo.Muitine.Core.Orm.OrmEntityRow().GetRecord<TraderLog>(MuitineApplication.Environment, new Klevas.Core.Orm.Expression().Eq(nameof(TraderLog.clrnnum), dataSource.regnum));
            hasEmvRecord = trLog != null;
            this.mrnNrTextBox = new Lazy<IUiModelControl>(() =>
            {

                var mrnNrTextBox = GetControl(nameof(MrnNrTextBox), Lang.GetString("AMRNnumeris") + ":", Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                mrnNrTextBox.SetBinding(dataSource, nameof(dataSource.l0an));
                mrnNrTextBox.Width = 120;
                // The MRN number, like the MRN date below, is editable only when no trader log row
                // was found.
                mrnNrTextBox.Edit.IsEditMode = !hasEmvRecord;
                return mrnNrTextBox;
            });
            this.mrnDataTextBox = new Lazy<IUiModelControl>(() =>
            {


                var mrnDataTextBox = GetControl(nameof(MrnDataTextBox), "", Factory.UserInterface.DateTimeBoxes.SimpleDateTextBox, Factory.UserInterface.DateTimeBoxes.SimpleDateTextBox);
                mrnDataTextBox.SetBinding(dataSource, nameof(dataSource.l0ad));
                mrnDataTextBox.Edit.IsEditMode = !hasEmvRecord;
                return mrnDataTextBox;
            });
            this.pranDataTextBox = new Lazy<IUiModelControl>(() =>
            {


                var pranDataTextBox = GetControl(nameof(PranDataTextBox), Lang.GetString("PranMuitinDate"), Factory.UserInterface.DateTimeBoxes.SimpleDateTimeTextBox, Factory.UserInterface.DateTimeBoxes.SimpleDateTimeTextBox);
                // Bound to the controller's fullPrandata rather than a record field, so each read
                // and write passes through its date and time conversion.
                pranDataTextBox.SetBinding(this, nameof(fullPrandata));
                return pranDataTextBox;
            });
            this.bukleTextBox = new Lazy<IUiModelControl>(() =>
            {


                var bukleTextBox = GetControl(nameof(BukleTextBox), Lang.GetString("BukleMDASNCTS"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                bukleTextBox.SetBinding(dataSource, nameof(dataSource.cbukle));
                return bukleTextBox;
            });
            this.pastabosTextBox = new Lazy<IUiModelControl>(() =>
            {
                var pastabosTextBox = GetControl(nameof(PastabosTextBox), Lang.GetString("Pastaboslbl"), Factory.UserInterface.TextBoxes.TextBox, Factory.UserInterface.TextBoxes.TextBox);
                pastabosTextBox.Width = 360;
                pastabosTextBox.SetBinding(dataSource, nameof(dataSource.pastab));
                return pastabosTextBox;
            });
        }
        /// <summary>
        /// After the normal save, a record without a trader log row is marked changed. Its l0an and
        /// l0ad columns, the two MRN fields editable in that case, are then written through an
        /// explicit field-list update.
        /// </summary>
        protected override void AfterSave()
        {            
            base.AfterSave();
            if (!hasEmvRecord)
            {
                dataSource.IsChanged = true;
                dataSource.UpdateRecord(new string[] { nameof(dataSource.l0an), nameof(dataSource.l0ad) });
            }
            
        }
    }
    public class PastabosArchUiModelDescriptor : UiModelDescriptor<PastabosArchUiModelController>
    {
        public PastabosArchUiModelDescriptor(PastabosArchUiModelController controller) : base(controller)
        {

        }

        /// <summary>
        /// Lines are split by UiModelNextLine: registration number, then registration date. After a
        /// separator come the MRN number and date side by side, the arrival date-time, the status,
        /// and after a simple group the notes. The number and date labels are plain text fixed when
        /// the layout is built, and the date follows the current culture's short format.
        /// </summary>
        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            this.Add(controller.GetLabelControl(Lang.GetString("BdRegNr07"), 9),false).Add(controller.GetLabelControl(controller.LrnTextBox), false);
            this.Add(new UiModelNextLine(), false);
            this.Add(controller.GetLabelControl(Lang.GetString("BdRegDateL54"), 9), false).Add(controller.GetLabelControl(controller.RegDataTextBox.ToShortDateString()), false);
            this.Add(new UiModelNextLine(), false);
            this.Add(new UiModelGroupSeparator(), false) ;
            this.Add(controller.MrnNrTextBox, false).Add(controller.MrnDataTextBox, false);
            this.Add(new UiModelNextLine(), false);
            this.Add(controller.PranDataTextBox, false);
            this.Add(new UiModelNextLine(), false);
            this.Add(controller.BukleTextBox, false);
            this.Add(new UiModelGroupSimple(), false);
            this.Add(controller.PastabosTextBox, false);

        }
    }
}
