/*
 * A fixed-size chooser window over orgaprk4 rows, tied to a caller's DataSourceEventArgs.
 * Initialize(factory, eventArgs) stores that object. SetStyle uses its Area to place the window,
 * and SetActiveRow uses its DataSource to preselect a row after each list load, through the hook
 * in Prek4ListUiModelForm. Choosing a row writes the picked record back into the same DataSource
 * before base handling runs. SetActiveRow and OnRecordChooseEvent read eventArgs directly, so
 * Initialize with a non-null eventArgs has to come before the list loads or a row is chosen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class Prek4ListPickerUiModelForm : Prek4ListUiModelForm<Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk4>
    {
        /// <summary>
        /// Shared with the caller. Its Area positions the window, its DataSource seeds the initial
        /// selection, and it receives the chosen record.
        /// </summary>
        private DataSourceEventArgs eventArgs;

        public Prek4ListPickerUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) :
            base(descriptorGetter)
        {
            UiFormStyle = UiFormStyle.Locatable | UiFormStyle.NoMaximizeBox;
            CloseOnEscape = true;
        }

        public override IUiControl GetControl()
        {
            var iUiForm = (IUiForm)base.GetControl();
            iUiForm.IsSaveLocationMode = false;
            iUiForm.AutoAdjustDimensions = false;
            // Saved location and auto-adjust are turned off above, so the window always opens at
            // 800 by 400.
            iUiForm.Size = new System.Drawing.Size(800,400);
            iUiForm.MinimizeBox = false;
            iUiForm.MaximizeBox = false;
            return iUiForm;
        }

        public override void SetStyle(IUiForm form)
        {
            base.SetStyle(form);
            // With no eventArgs, or an empty Area, the window is centred instead of being placed
            // against the caller's control rectangle.
            if (eventArgs != null && !eventArgs.Area.IsEmpty)
                form.AdjustLocationByControlRectangle(eventArgs.Area);
            else
                AutoCenter = true;
        }
        
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = base.GetListDescriptor();

            // Switches the list into choose mode and subscribes to its choose event, so picking a
            // row calls OnRecordChooseEvent below.
            descriptor.IsChooseMode = true;
            descriptor.Behaviour = ListBehaviour.ChooseRecord;

            descriptor.RecordChooseEvent += OnRecordChooseEvent;

            return descriptor;
        }

        /// <summary>
        /// Always read live from the list descriptor, and null while there is none. Assignments are
        /// ignored.
        /// </summary>
        public override List<DataRow> ChoosenRecords
        {
            get
            {
                return ListDescriptor?.ChosenRecords;
            }
            set
            {}
        }

        public override void OnRecordChooseEvent(object sender, EventArgs e)
        {
            // Only the first chosen row is used. When nothing is chosen, eventArgs is left
            // untouched and the base handler is not called.
            if (ChoosenRecords != null && ChoosenRecords.Count > 0)
            {
                PickedRecord = ListDescriptor
                    .GetOrmEntityRow(ChoosenRecords[0]) as Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk4;
                
                if (PickedRecord != null)
                    eventArgs.DataSource = PickedRecord;
                else
                    eventArgs.DataSource = null;

                base.OnRecordChooseEvent(sender, e);
            }
        }

        public void Initialize(Factory factory, DataSourceEventArgs eventArgs)
        {
            base.Initialize(factory);
            this.eventArgs = eventArgs;
        }

        protected override void SetActiveRow()
        {
            base.SetActiveRow();
            
            // Preselection only happens when DataSource is a KpnBase. For example, an ident of
            // "ABCDEFGHIJKL" gives the code "ABCDEFGHIJ", and the orgaprk4 record whose kodas
            // matches it is looked up. nameof only supplies the column name.
            var ipyrasas = eventArgs.DataSource as KpnBase;

            if (ipyrasas != null)
            {
                var selectedPreki =
                    new OrmEntityRow().GetRecord<Fendezo.Muitine.Basic.UserDB.Organizacijos.orgaprk4>(
                        MuitineApplication.Environment, new Expression()
                            .Eq(nameof(orgaprk.kodas),
                                ipyrasas.ident.SubstringOrEmpty(0, 10)));
                // If no record matches, the grid selection set by base.SetActiveRow stays as it
                // is.
                if (selectedPreki != null)
                    ListDescriptor.GridContents.SelectDataRow(selectedPreki);
            }
        }
    }
}
