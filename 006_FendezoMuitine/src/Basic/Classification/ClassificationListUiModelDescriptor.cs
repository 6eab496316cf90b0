/*
 * Configures the grid list for a classification entity T. Its record permissions depend on whether
 * an edit-descriptor getter was given: with none, the list is read-only. Editing opens a modal
 * ClassificationEditForm whose controller is in edit mode and whose caption is the localized table
 * caption of T. ConfigureEditForm stores its rectangle in lastRectangle and places the form there,
 * and after the form loads, OnAfterEditFormLoad adjusts its location by the most recently stored
 * rectangle. The grid header gets the record commands and a clear-filter action.
 */
using Fendezo.Framework.Core;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Kpn;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ClassificationListUiModelDescriptor<T> : MuitineUiModelListDescriptor where T : OrmEntityRow
    {
        internal Func<IUiModelController, IUiModelDescriptor> DescriptorGetter { get; set; }
        internal bool AlwaysSimpleHeader { get; set; } = false;
        /// <summary>
        /// Holds the rectangle from the latest ConfigureEditForm call and starts empty, so a form
        /// that loads before any such call is adjusted by an empty rectangle.
        /// </summary>
        private Rectangle lastRectangle = new Rectangle();

        /// <summary>
        /// The query template is the generic QueryClassificationTemplate&lt;&gt; closed over T, and
        /// with no descriptor getter Initialize makes the list read-only.
        /// </summary>
        public ClassificationListUiModelDescriptor() : base(QueryViewTemplateCreator.Create(typeof(QueryClassificationTemplate<>), typeof(T)))
        {
            Initialize();
        }

        public ClassificationListUiModelDescriptor(Func<IUiModelController, IUiModelDescriptor> descriptorGetter, QueryTemplateCore template) : base(template)
        {
            DescriptorGetter = descriptorGetter;
            Initialize();
        }

        protected override IUiGridHeaderControl GetPickerHeaderControl()
        {
            IUiGridHeaderControl result = base.GetPickerHeaderControl();
            Type type = typeof(T);
            // The header text becomes the localized caption of T's table, and if no table is found
            // the base text stays.
            Table table = new DefaultTableFactory().GetTable(MuitineApplication.Environment, type);

            if (table != null)
                result.Text = Lang.GetString(table.Caption);

            return result;
        }

        public override void Initialize(Factory factory)
        {
            base.Initialize(factory);
            GridContents.IgnoreSetSelectedRow = true;
        }

        private void Initialize()
        {
            // With a getter, create, clone and edit are enabled and deletion follows
            // CanDeleteByAdministratorParameter, while CanReorderColumns keeps whatever value the
            // base set.
            if (DescriptorGetter == null)
            {
                CanCreateNewRecord = false;
                CanCloneRecord = false;
                CanEditRecord = false;
                CanDeleteRecord = false;
                CanReorderColumns = false;
            }
            else
            {
                CanCreateNewRecord = true;
                CanCloneRecord = true;
                CanEditRecord = true;
                CanDeleteRecord = CanDeleteByAdministratorParameter;
            }

            // Edit forms open modally whether or not a getter was given.
            IsEditFormModal = true;
        }

        public ClassificationListUiModelDescriptor(Func<IUiModelController, IUiModelDescriptor> descriptorGetter) : base(QueryViewTemplateCreator.Create(typeof(QueryClassificationTemplate<>), typeof(T)))
        {
            DescriptorGetter = descriptorGetter;
            Initialize();
        }

        public ClassificationListUiModelDescriptor(QueryEngineCore engine) : base(engine)
        {
            Initialize();
        }

        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            // The 'as' cast passes a null row to the controller when the data row is not a
            // ClassificationOrmEntityRow.
            ClassificationUiModelController controller = new ClassificationUiModelController(Factory, dataEngine as ClassificationOrmEntityRow);
            controller.IsEditMode = true;
            return controller;
        }

        protected override UiModelForm GetUiModelForm(IUiModelController controller, Rectangle rectangle, IList<IUiListColumn> columns)
        {
            ClassificationEditForm form = new ClassificationEditForm(DescriptorGetter);
            Type type = typeof(T);
            Table table = new DefaultTableFactory().GetTable(MuitineApplication.Environment, type);

            if (table != null)
                form.Text = Lang.GetString(table.Caption);

            // After initializing, the handler is attached so that the form's location is adjusted
            // by lastRectangle once it has loaded.
            form.Initialize(controller, false);
            form.AfterFormLoad += OnAfterEditFormLoad;
            return form;
        }

        private void OnAfterEditFormLoad(object sender, EventArgs e)
        {
            IUiForm form = sender as IUiForm;

            if (form != null)                
                form.AdjustLocationByControlRectangle(lastRectangle);
        }

        protected override void ConfigureEditForm(IUiForm editForm, Rectangle rectangle)
        {
            // Saved so that OnAfterEditFormLoad can apply the same rectangle again once the form
            // has loaded.
            lastRectangle = rectangle;
            
            base.ConfigureEditForm(editForm, rectangle);

            // With centering off, the explicit location below is kept, so a rectangle at (120,
            // 300) opens the form with its top-left corner at (120, 300).
            editForm.AutoCenter = false;

            editForm.Location = rectangle.Location;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            IUiGridHeaderControl control = base.GetGridHeaderControl();
            // The module's header asks only for its view and settings buttons: the commands the
            // list allows are offered beside them (not only by the Insert key).
            control.ToolbarControls |= RecordCommands;

            // Clearing the filter empties the quick filter, reloads the data and redraws the
            // header, and the null-conditionals let it run when there is no engine or quick
            // filter.
            GridContents.ClearFilterAction = () =>
            {
                QueryEngineCore?.QuickFilter?.Clear();
                PerformRefreshData();
                control?.PerformRefreshControls();
            };

            return control;
        }
    }
}
