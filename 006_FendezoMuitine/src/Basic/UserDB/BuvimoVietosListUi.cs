/*
 * Supplies a classification list whose form and descriptor work as a pair. The form builds the
 * descriptor, turns off its quick filter and selects the active row once list data has loaded. The
 * descriptor opens each row in an edit-mode classification controller and builds a grid header
 * whose toolbar depends on PrekListMdas. PrekListMdas must be set before the header is built to
 * have any effect.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls.Forms;
using System;

namespace Fendezo.Muitine.Basic.UserDB
{
    /// <summary>
    /// Keeps the base form's behaviour except for the list descriptor it creates, which receives
    /// this form's DescriptorGetter.
    /// </summary>
    public class BuvimoVietosListUiModelForm<T> : ClassificationListUiModelForm<T> where T : ClassificationOrmEntityRow
    {
        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            var descriptor = new BuvimoVietosListUiModelDescriptor<T>(DescriptorGetter);
            descriptor.HasQuickFilter = false;
            // SetActiveRow runs on every ListDataLoadFinished event, so a reload selects a row
            // again.
            descriptor.ListDataLoadFinished += () => SetActiveRow();
            return descriptor;
        }
        public BuvimoVietosListUiModelForm(Func<IUiModelController, IUiModelDescriptor> descriptorGetter = null) : base(descriptorGetter)
        {
        }
    }

    public class BuvimoVietosListUiModelDescriptor<T> : ClassificationListUiModelDescriptor<T> where T : ClassificationOrmEntityRow
    {
        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            // If the row is not a ClassificationOrmEntityRow, the 'as' cast passes null to the
            // controller.
            var controller = new ClassificationUiModelController(Factory, dataEngine as ClassificationOrmEntityRow);
            controller.IsEditMode = true;
            return controller;
        }


        public bool PrekListMdas = false;
        public BuvimoVietosListUiModelDescriptor() : base()
        {
        }
        public IUiModelController Args { get; }
        /// <summary>
        /// The query template is QueryPrekTemplate closed over this descriptor's T, created at
        /// runtime from the open generic type.
        /// </summary>
        public BuvimoVietosListUiModelDescriptor(Func<IUiModelController, IUiModelDescriptor> descriptorGetter) : base(descriptorGetter, QueryViewTemplateCreator.Create(typeof(QueryPrekTemplate<>), typeof(T)))
        {
        }

        public BuvimoVietosListUiModelDescriptor(IUiModelController args) : base()
        {
            Args = args;
        }

        public override void Initialize(Factory factory)
        {
            // PrimaryKeyByRecordNumber is assigned before base initialization runs, and
            // HasTemporaryItem only after it.
            PrimaryKeyByRecordNumber = true;
            base.Initialize(factory);
            HasTemporaryItem = true;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var header = new QueryListHeaderUserControl(QueryEngineCore, GridContents);
            // With PrekListMdas true the toolbar offers Reload, Search and ChangeMode with small
            // buttons always visible; otherwise it offers Reload, Filter and QuickFilter.
            if (PrekListMdas)
            {
                header.ToolbarControls = QueryToolbarControls.Reload | QueryToolbarControls.Search | QueryToolbarControls.ChangeMode;
                header.AlwaysShowSmallButtons = true;
            }
            else
                header.ToolbarControls = QueryToolbarControls.Reload | QueryToolbarControls.Filter | QueryToolbarControls.QuickFilter;

            header.Initialize(Factory);
            // The header must be initialized with Factory before GetControl; a control that is not
            // an IUiGridHeaderControl yields null.
            var grid = header.GetControl() as IUiGridHeaderControl;
            return grid;
        }
    }
}
