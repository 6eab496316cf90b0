/*
 * Controller for a BDDocument that exposes a company list built from the document header on first
 * use. Reading CompanyList for the first time creates a SenderReceiverListUiModelListDescriptor
 * over the header's D02 list, or over D08's list when D02 has none. It then initializes the
 * descriptor with the Factory and docks its control left at 500×200.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;

using System.Drawing;
using System;

namespace Fendezo.Muitine.Customs.Cmr
{
    public class SenderReceiverListUiModelController : MuitineDocumentUiModelController<BDDocument>

    {

        /// <summary>
        /// Assigned in InitializeControls, so CompanyList may only be read after controls are
        /// initialized; later reads reuse the same control.
        /// </summary>
        private Lazy<IUiControl> companyList;

        public SenderReceiverListUiModelController(Factory factory, IOrmDataRow dataSource)
             : base(factory, dataSource) { }
        public SenderReceiverListUiModelController() { }

        public IUiControl CompanyList => companyList.Value;


        protected override void InitializeControls()
        {
            base.InitializeControls();
            companyList = new Lazy<IUiControl>(() =>
            {
                SenderReceiverListUiModelListDescriptor descriptor = null;
                D02 D02 = dataSource.Header.D02;
                D08 D08 = dataSource.Header.D08;
                // D02 takes precedence, so when both lists are non-null the D08 list is ignored.
                if (D02.List != null) descriptor = new SenderReceiverListUiModelListDescriptor(D02.List);
                else if (D08.List != null) descriptor = new SenderReceiverListUiModelListDescriptor(D08.List);
                descriptor.Initialize(Factory);
                var list = descriptor.GetControl();
                list.UiDockStyle = UiDockStyle.Left;
                list.Size = new Size(500, 200);
                return list;
            });
        }
    }
}
