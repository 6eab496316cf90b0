/*
 * A generic list descriptor for classification rows whose query view is built from
 * QueryPrekTemplate closed over T. Each row it opens gets a new Prek4UiModelController in edit
 * mode. The PrekListMdas flag decides the header toolbar: refresh, find and close with small
 * buttons, or else new, choose and close.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class Prek4ListUiModelDescriptor<T> : ClassificationListUiModelDescriptor<T> where T : ClassificationOrmEntityRow
    {
        /// <summary>
        /// A fresh controller is created for every row opened, and it is put into edit mode before
        /// it is returned.
        /// </summary>
        protected override IUiModelController GetController(IOrmDataRow dataEngine)
        {
            var controller = new Prek4UiModelController(Factory, dataEngine as ClassificationOrmEntityRow);
            controller.IsEditMode = true;
            return controller;
        }

        /// <summary>
        /// Read only when the grid header is built, so it has to be set before that happens to take
        /// effect.
        /// </summary>
        public bool PrekListMdas = false;

        /// <summary>
        /// Unlike the other constructor, this one passes no descriptor getter or query template to
        /// the base.
        /// </summary>
        public Prek4ListUiModelDescriptor() { }
        /// <summary>
        /// The template type is closed over T at run time, so each entity type gets its own query
        /// view.
        /// </summary>
        public Prek4ListUiModelDescriptor(Func<IUiModelController, IUiModelDescriptor> descriptorGetter) : base(descriptorGetter,
            QueryViewTemplateCreator.Create(typeof(QueryPrekTemplate<>), typeof(T)))
        {
        }

        public override void Initialize(Factory factory)
        {
            // Set before base.Initialize runs. HasTemporaryItem is set only after the base has
            // initialised.
            PrimaryKeyByRecordNumber = true;
            base.Initialize(factory);
            HasTemporaryItem = true;
        }

        protected override IUiGridHeaderControl GetGridHeaderControl()
        {
            var x = new QueryListHeaderUserControl(QueryEngineCore, GridContents);
            if (PrekListMdas)
            {
                x.ToolbarControls = QueryToolbarControls.HasRefresh |
                                    QueryToolbarControls.HasFind |
                                    QueryToolbarControls.HasClose;
                x.AlwaysShowSmallButtons = true;
            }
            else
            {
                // Without PrekListMdas the header offers new and choose, which is the set a picker
                // list needs.
                x.ToolbarControls = QueryToolbarControls.HasNew | QueryToolbarControls.HasChoose | QueryToolbarControls.HasClose;
            }
            // The header control is initialised with the Factory before its UI control is fetched
            // and cast.
            x.Initialize(Factory);
            var iModelUc = (IUiGridHeaderControl)x.GetControl();
            return iModelUc;
        }
    }
}
