/*
 * Dialog that moves a list of storage records to another warehouse. The controller lazily creates
 * a read-only box bound to the current warehouse description, a picker over the warehouse
 * enumeration, and a view textbox that mirrors the picker's value. The descriptor lays out the
 * current warehouse and the picker but not the mirror box. The form hides Save and adds a change
 * button that reads the mirrored text and passes the id list and the chosen warehouse to
 * WarehouseChangeRunner inside a data-task form, then closes.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Query;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Resources;
using Fendezo.Muitine.Warehouse.Runners;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Warehouse.ChangeOfWarehouse
{
    public class WarehouseChangeUiModelController : MuitineUiModelController<MsStorageHead>
    {
        /// <summary>
        /// These stay null until InitializeControls runs, so the public properties below can only
        /// be read after it.
        /// </summary>
        private Lazy<IUiModelControl> oldWarehouseTextBox;
        private Lazy<IUiBindableControl> newWarehousePicker;
        private Lazy<IUiControl> newWarehouseText;

        public WarehouseChangeUiModelController()
        {
        }

        public WarehouseChangeUiModelController(Factory factory, MsHead dataSource) : base(factory, dataSource)
        {
        }

        public IUiModelControl OldWarehouseTextBox => oldWarehouseTextBox.Value;
        public IUiBindableControl NewWarehousePicker => newWarehousePicker.Value;
        public IUiControl NewWarehouseText => newWarehouseText.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            oldWarehouseTextBox = new Lazy<IUiModelControl>(() =>
            {
                var result = GetControl("OldWarehousePicker", Lang.GetString("EinamasisSandelis"), Factory.UserInterface.TextBoxes.ViewTextBox, Factory.UserInterface.TextBoxes.ViewTextBox);
                result.Width = 350;
                // Shows the data source's WarehouseDescription, the warehouse the records are in
                // now.
                result.SetBinding(this.dataSource, "WarehouseDescription");
                return result;
            });

            newWarehousePicker = new Lazy<IUiBindableControl>(() =>
            {
                var ds = MsWarehouses.GetEnumeration();

                var picker = new Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(ds);
                picker.Initialize(UiSystem.Instance.Factory);

                IUiBindableControl result = (IUiBindableControl)picker.GetControl();
                // Each picker change copies its BindValue text into NewWarehouseText, which also
                // triggers that box's lazy creation; the form later uses this text as the target
                // warehouse id.
                result.ValueChangedEvent += delegate
                {
                    NewWarehouseText.Text = picker.BindValue.ToString();
                };
                result.Width = 350;
                return result;
            });

            // This box is never added to the layout; it only carries the picked value to the form.
            newWarehouseText = new Lazy<IUiControl>(() => Factory.UserInterface.TextBoxes.ViewTextBox);
        }
    }

    public class WarehouseChangeUiModelDescriptor : UiModelDescriptor<WarehouseChangeUiModelController>
    {
        public WarehouseChangeUiModelDescriptor(WarehouseChangeUiModelController controller) : base(controller)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            // Two rows: first the current warehouse, then the label followed by the new-warehouse
            // picker.
            this.Add(controller.OldWarehouseTextBox, 2)
                .Add(new UiModelNextLine());

            this.Add(Lang.GetString("KeistiI"), 1)
                .Add(controller.NewWarehousePicker, 1)
                .Add(new UiModelNextLine());
        }
    }

    public class WarehouseChangeUiModelForm : Core.Controls.Forms.MuitineEditForm
    {
        private List<string> listId;
        private WarehouseChangeUiModelController controller;
        private MsStorageHead head;

        public WarehouseChangeUiModelForm(List<string> list, MsStorageHead head) : base(null)
        {
            UiFormStyle = UiFormStyle.Alternate;
            // The controller is built from head here, before listId and head are stored in the
            // fields.
            this.Controller = GetController(UiSystem.Instance.Factory, head);
            Text = "Sandėlio keitimas";
            listId = list;
            this.head = head;
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            Initialize(this.Controller, true);
        }

        /// <summary>
        /// Every controller this form creates is in edit mode, with the data source cast to
        /// MsStorageHead.
        /// </summary>
        protected override IUiModelController GetController(Factory factory, Fendezo.Klevas.Core.Orm.OrmEntityRowCore dataSource) => new WarehouseChangeUiModelController(factory, dataSource as MsStorageHead) { IsEditMode = true };

        public override void OnAfterFormLoad()
        {
            base.OnAfterFormLoad();
            controller = this.Controller as WarehouseChangeUiModelController;
        }

        private void AcceptWarehouseChange(string warehouseId)
        {
            var factory = MuitineApplication.Services.GetService(typeof(ILoggerFactory)) as ILoggerFactory;
            // The runner receives the environment, the ids passed to the constructor and the
            // chosen warehouse id.
            var runner = new WarehouseChangeRunner(MuitineApplication.Environment, listId, warehouseId, null);

            runner.LogWidth = 100;
            runner.LogLevel = Klevas.Core.Logging.LogLevel.Debug;

            // The progress message names the current warehouse and the picker's displayed text;
            // the dialog closes once the task form call returns.
            var args = new Klevas.Core.Controls.DataTaskEventArgs(Lang.GetString("VykstaSandelioKeitimas", head.WarehouseDescription, (this.Controller as WarehouseChangeUiModelController)?.NewWarehousePicker.Text), runner, false);
            UiSystem.RunDataTaskForm(args, true);
            this.Close();
        }

        protected override IUiContainer GetCommandsContainer()
        {
            CommandsAlignment = ContentAlignment.BottomCenter;
            var commandsContainer = new UiModelControlsContainer();
            var container = (IUiInputContainer)base.GetCommandsContainer();
            container.Initialize(1, 2);

            var okay = Factory.UserInterface.Buttons.Button;
            okay.Text = Lang.GetString("Pakeisti");

            // With Save hidden, the change button is the only path that applies the change.
            this.SaveButton.Visible = false;
            okay.Click += delegate
            {
                // Sends the mirrored text, so if the picker was never changed the runner gets
                // whatever the fresh view textbox holds.
                AcceptWarehouseChange((this.Controller as WarehouseChangeUiModelController)?.NewWarehouseText.Text);
            };

            container.Set(okay, 0, 0);
            container.Set(this.CancelButton, 1, 0);

            return container;
        }

        protected override IUiModelDescriptor GetDataDescriptor()
        {
            var descriptor = new WarehouseChangeUiModelDescriptor(this.Controller as WarehouseChangeUiModelController);
            descriptor.Initialize(Factory);
            return descriptor;
        }
    }
}
