/*
 * Shows document-number rows of type T in a grid. The header toolbar offers only add, copy and
 * delete. Each row is edited through a DokumentuNumeriaiUiModelController in edit mode. After
 * every grid edit the list reloads its data.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class DokumentuNumeriaiListUiModelDescriptor<T> : ClassificationListUiModelDescriptor<T> where T :
        ClassificationOrmEntityRow
    {
        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            // `dataEngine` is cast with `as`, so a row that is not a ClassificationOrmEntityRow
            // reaches the controller as null.
            var controller = new DokumentuNumeriaiUiModelController(Factory,
                    dataEngine as ClassificationOrmEntityRow)
                { IsEditMode = true };
            return controller;
        }

        public DokumentuNumeriaiListUiModelDescriptor(){}

        public IUiModelController Args { get;}
      
        /// <summary>
        /// Closes the open QueryDokNumerTemplate&lt;&gt; over T to get the query view template that
        /// the base list queries with.
        /// </summary>
        public DokumentuNumeriaiListUiModelDescriptor(Func<IUiModelController, IUiModelDescriptor> descriptorGetter)
            : base(descriptorGetter, QueryViewTemplateCreator.Create(typeof(QueryDokNumerTemplate<>), typeof(T))) { }

        /// <summary>
        /// This overload only stores `args` in the get-only Args property. It does not pass a
        /// descriptor getter or a query template to the base.
        /// </summary>
        public DokumentuNumeriaiListUiModelDescriptor(IUiModelController args)
        {
            this.Args = args;
        }

        public override void Initialize(Factory factory)
        {
            // PrimaryKeyByRecordNumber is already set while base.Initialize runs, and
            // HasTemporaryItem is set only after it returns.
            PrimaryKeyByRecordNumber = true;
            base.Initialize(factory);
            HasTemporaryItem = true;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var header = new QueryListHeaderUserControl(QueryEngineCore, GridContents) { ToolbarControls = QueryToolbarControls.Plus | QueryToolbarControls.Copy | QueryToolbarControls.Delete};
            header.Initialize(Factory);
            return (IUiGridHeaderControl)header.GetControl();
        }

        protected override void EditData(UiGridEditOperationType uiGridEditOperationType, object data, UiGridEditEventArgs e)
        {
            base.EditData(uiGridEditOperationType, data, e);
            // Runs after the base edit has finished, so the grid reloads and shows the added,
            // copied or deleted row.
            PerformRefreshData();
        }
    }
}
