/*
 * Shows a popup listing the release details that point at one storage detail, placed under the
 * control whose event opened it. Initialize takes the storage detail from the event arguments and
 * looks up one MsReleaseDetail with a matching StorageId, and only whether that lookup found a
 * record decides what is built. GetControl builds the heading, the close link and the list.
 * SetStyle then sizes and places the form from the event's Area: the area's width when releases
 * exist, a 200-pixel strip otherwise. Choosing a row fills PickedRecord and closes the form, and
 * resizes made after showing are saved as the form height.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Warehouse.Lists;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// pasirenkamo formos pagalbinė langa, personalizuota naudoti tik su MsStorageDetail
    /// </summary>
    public class MsStorageDetailReferencesToReleaseUiModelForm : UiModelForm
    {
        /// <summary>
        /// Stays false until OnFormShown, so sizes set while the form is still being built are not
        /// saved into formHeight.
        /// </summary>
        private bool isShown = false;
        /// <summary>
        /// Kept from Initialize because SetStyle reads its Area to size and place the form.
        /// </summary>
        private DataSourceEventArgs eventArgs;

        private IUiControl closeButton;

        public IUiControl releaseDetailsList;

        private IUiControl headingControl;

        /// <summary>
        /// One release detail pointing at the storage detail, or null; only whether it is null is
        /// used.
        /// </summary>
        private MsReleaseDetail randomRelease;

        /// <summary>
        /// Height stored under the ListHeight key for this form's name, default 0; read in
        /// GetControl and written on each resize after showing.
        /// </summary>
        readonly MuitineEnvironmentParameter<int> formHeight;

        private bool AtLeastOneReleaseExist => randomRelease != null;

        public MsStorageDetailReferencesToReleaseUiModelForm()
        {
            UiFormStyle = UiFormStyle.ResizibleChild;
            CloseOnEscape = true;

            formHeight = new MuitineEnvironmentParameter<int>(MuitineApplication.Environment, "ListHeight", 0, "", nameof(MsStorageDetailReferencesToReleaseUiModelForm));
        }

        private MsStorageDetail storageDetail = null;
        public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            this.eventArgs = eventArgs;

            // Set before the lookup, so the caller sees Cancel as true even if the code below
            // throws.
            eventArgs.Cancel = true;
            // DataSource must be an MsStorageDetail; any other type leaves this null and the query
            // below fails when it reads Id.
            storageDetail = eventArgs.DataSource as MsStorageDetail;

            //check if this storageDetail references to any release
            randomRelease = new OrmEntityRow().GetRecord<MsReleaseDetail>(FendezoApplication.EnvironmentCore,
                new Expression().Eq(nameof(MsReleaseDetail.StorageId), storageDetail.Id));

            // Runs last so storageDetail and randomRelease are already set for the base
            // initialization.
            base.Initialize(factory);
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);

            int width = AtLeastOneReleaseExist ? eventArgs.Area.Width : 200;


            if (!AtLeastOneReleaseExist)
            {
                // With no releases the client area is cut to the heading: 200 wide and as tall as
                // the heading panel's bottom edge.
                form.ClientSize = new Size(width,
                    AtLeastOneReleaseExist ? releaseDetailsList.Bottom : headingControl.Bottom);
            }

            form.MinimumSize = new Size(width, 40);
            form.InitialSize = new Size(width, 120);

            if (eventArgs != null && !eventArgs.Area.IsEmpty)
            {
                // Example: an area at X 300 that is 600 wide gives x 300 with releases, but 300 +
                // 600 - 200 = 700 without, so the 200-wide form ends at the area's right edge,
                // 900.
                var x = AtLeastOneReleaseExist ? eventArgs.Area.Location.X : eventArgs.Area.Location.X + eventArgs.Area.Width - 200;
                var pointUnderPicker = new Point(x, eventArgs.Area.Location.Y + eventArgs.Area.Height);

                // The rectangle has zero height; only the point under the picker and the width
                // matter for placement.
                var rect = new Rectangle(pointUnderPicker, new Size(width, 0));

                form.AdjustLocationByControlRectangle(rect);
            }
            else
            {
                // With no area to anchor to, the form is centred instead.
                AutoCenter = true;
            }
        }

        public override void OnFormShown()
        {
            base.OnFormShown();

            isShown = true;
        }

        public override IUiControl GetControl()
        {
            var form = base.GetControl() as IUiForm;
            form.BackColor = Color.White;

            form.AutoAdjustDimensions = false;
            var h = 0;

            // A stored positive height is reused; otherwise 140 is written as the starting value.
            if (formHeight.Value > 0)
                h = formHeight.Value;
            else
                formHeight.Value = 140;


            h = Math.Max(formHeight.Value, 400);

            // Width starts at 1500 and height at the saved value, which is 140 on first use.
            form.InitialSize = new Size(1500, formHeight.Value);
            form.Size = form.InitialSize;


            // GetCloseButton also makes the link the AcceptButton, and SetStyle reads
            // headingControl, so these fields are filled here.
            closeButton = GetCloseButton();
            headingControl = GetHeadingControl();
            releaseDetailsList = GetReleaseDetailsList();

            // The list is added only when a release exists; the heading is always added.
            if (AtLeastOneReleaseExist)
                form.AddControl(releaseDetailsList);

            form.AddControl(headingControl);

            return form;
        }

        protected override void OnSizeChange()
        {
            base.OnSizeChange();

            if (isShown)
            {
                formHeight.Value = UiForm.Height;
            }
        }

        /// <summary>
        /// dideliu raidziu Releases arba NoReleasedGoods
        /// </summary>
        /// <returns>Panel with MultilineLabel control (word wrap)</returns>
        private IUiControl GetHeadingControl()
        {
            // Both the caption key and the colour below depend on whether a release was found:
            // blue when one was, red when none was.
            var caption = Lang.GetString(AtLeastOneReleaseExist ? "Releases" : "NoReleasedGoods");
            var headingLabel = Factory.UserInterface.TextBoxes.MultilineLabel;

            headingLabel.Text = "\\b\\c" + caption;
            headingLabel.Font = new Font(headingLabel.Font, FontStyle.Bold);
            headingLabel.UiDockStyle = UiDockStyle.Fill;
            headingLabel.ForeColor = AtLeastOneReleaseExist ? Color.Blue : Color.Red;

            var panel = Factory.UserInterface.Containers.Panel;
            panel.AutoSize = false;

            panel.Height = 20;

            panel.AddControl(headingLabel);

            panel.UiDockStyle = UiDockStyle.LeftTopWithWordWrap;
            panel.UiPadding = new UiPadding(0, 0, 11, 0);

            return panel;
        }

        /// <summary>
        /// Null until a row is chosen in the list; the caller can read it after the form closes.
        /// </summary>
        public MsReleaseDetail PickedRecord { get; private set; }
        /// <summary>
        /// gauti saraça
        /// </summary>
        /// <returns></returns>
        private IUiControl GetReleaseDetailsList()
        {
            var m = new MsReleaseDetailListUiModelDescriptor(storageDetail);

            // Subscribed before Initialize so that any selection in the list built from it is
            // handled.
            m.ReleaseRecordSelected += (sender, e) =>
            {
                // If the arguments carry no MsReleaseDetail this becomes null, and the form still
                // closes.
                PickedRecord = (e as DataSourceEventArgs)?.DataSource as MsReleaseDetail;
                Close();
            };

            m.Initialize(Factory);
            IUiControl control = m.GetControl();
            control.UiDockStyle = UiDockStyle.Fill;

            return control;
        }

        /// <summary>
        /// gaunam uždarymo mygtuką
        /// </summary>
        /// <returns></returns>
        private IUiControl GetCloseButton()
        {
            var close = Factory.UserInterface.Buttons.Link;
            close.Text = Lang.GetString("Close");
            close.Click += (sender, e) => Close();

            close.UiDockStyle = UiDockStyle.Right;

            var panel = Factory.UserInterface.Containers.Panel;
            panel.AutoSize = false;
            panel.Height = close.Height;
            panel.AddControl(close);
            panel.UiDockStyle = UiDockStyle.LeftTopWithWordWrap;
            panel.UiPadding = new UiPadding(0, 0, 11, 0);
            // Pressing the accept key triggers this link, which closes the form.
            AcceptButton = close;

            return panel;
        }
    }
}
