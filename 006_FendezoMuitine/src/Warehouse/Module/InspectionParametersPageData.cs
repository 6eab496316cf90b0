/*
 * Builds the warehouse module's inspection parameters page. It has a restricted-goods section and
 * a storage-term section, each with a checkbox bound to a module parameter and a button that opens
 * an item list form. The term section also has an integer parameter for how many days before a
 * term ends the user is warned. The module field captured by the tree constructor supplies every
 * bound parameter when DefineUserParameters runs.
 */
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Parameters;
using Fendezo.Muitine.Basic.UserDB;
using System;
using System.Text;

namespace Fendezo.Muitine.Warehouse.Module
{
    public class InspectionParametersPageData : ParametersPageData
    {
        /// <summary>
        /// Set by the tree constructor and read by DefineUserParameters for the parameter objects
        /// it binds.
        /// </summary>
        private WarehouseModule module;

        public InspectionParametersPageData(): base()
        {

        }

        public InspectionParametersPageData(ParametersModuleTree rootNode)
              : base(rootNode, UiSystem.Instance.Factory, MuitineApplication.Environment.WarehouseModule,
                     "Inspection", Klevas.Lang.GetString("Control"))
        {
            // The as cast gives null when the base Module is not a WarehouseModule.
            module = Module as WarehouseModule;
        }

        protected override void DefineUserParameters(ParametersPageMemberCollection page)
        {
            page.Add(new ParameterPageSeparator(Klevas.Lang.GetString("DraudziamuPrekiuKontrole"), 1));
            page.Add(new ParameterValueUiModelControl<bool>(
                Factory,
                module.RESTRICTION_CONTROL_ACTIVE,
                caption: Klevas.Lang.GetString("SandeliuotiDraudziamuPrekiuKontrole"),
                CreateControlAction: () => Factory.UserInterface.CheckBoxes.CheckBox)
                { HasCaption = true }
            );
            // The button is created lazily by the delegate and capped at 100 by 22 pixels so it
            // does not stretch across the page.
            page.Add(new ParameterPageCustomControl(() =>
            {
                var c = Factory.UserInterface.Buttons.Button;
                c.Text = Klevas.Lang.GetString("PrekiuSarasa");
                c.Click += ShowForbidenItemsControl;
                c.MaximumSize = new System.Drawing.Size(100, 22);
                return c;
            }));
            page.Add(new ParameterPageSeparator(Klevas.Lang.GetString("TerminuKontrole"), 1));
            page.Add(new ParameterValueUiModelControl<bool>(
                Factory,
                module.TERM_CONTROL_ACTIVE,
                caption: Klevas.Lang.GetString("SandeliavimoTerminuKontrole"),
                CreateControlAction: () => Factory.UserInterface.CheckBoxes.CheckBox)
                { HasCaption = true }
            );
            // A separator without a caption adds spacing between the term checkbox and the
            // warning-days field without a new heading.
            page.Add(new ParameterPageSeparator(null, 1));
            page.Add(new ParameterValueUiModelControl<int>(
                Factory, module.WARN_BEFORE_TERM_ENDS_DAYS,
                caption: Klevas.Lang.GetString("WarnBeforeTermEndsInDays"),
                CreateControlAction: () => Factory.UserInterface.NumberBoxes.IntegerTextBox)
            );
            page.Add(new ParameterPageCustomControl(() =>
            {
                var c = Factory.UserInterface.Buttons.Button;
                c.Text = Klevas.Lang.GetString("PrekiuSarasa");
                c.Click += ShowDateLimitItemsControl;
                c.MaximumSize = new System.Drawing.Size(100, 22);
                return c;
            }));
        }

        private void ShowDateLimitItemsControl(object sender, EventArgs e)
        {
            // ShowForm receives a factory. The list form is built with a null argument and
            // initialised with the application factory before its control is returned as an
            // IUiForm.
            UiSystem.ShowForm(() =>
            {
                var form = new WarehouseStoragePeriodItemsListUiModelForm(null);
                form.Initialize(UiSystem.Instance.Factory);
                return form.GetControl() as Klevas.Core.Controls.IUiForm;
            });
        }

        /// <summary>
        /// Same pattern as the storage period list, but it opens the restricted items list form.
        /// </summary>
        private void ShowForbidenItemsControl(object sender, EventArgs e)
        {
            UiSystem.ShowForm(() =>
            {
                var form = new WarehouseForbidenItemsListUiModelForm(null);
                form.Initialize(UiSystem.Instance.Factory);
                return form.GetControl() as Klevas.Core.Controls.IUiForm;
            });
        }
    }
}
