/*
 * Document-level controller for a BDDocument that builds a navigator controller over the
 * document's Navigator during control initialization. It forwards the navigator's state changes as
 * its own.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Customs.Bd.Taxes;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using System;

namespace Fendezo.Muitine.Customs.Bd.Bis
{
    public class BisDocumentUiModelController : MuitineDocumentUiModelController<BDDocument>
    {
        public BisDocumentUiModelController()
        { }

        public BisDocumentUiModelController(Factory factory, BDDocument dataSource) : base(factory, dataSource)
        { }

        public BdDocumentNavigatorUiModelController NavigatorController { get; private set; }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // NavigatorController stays null until InitializeControls runs; the handler passes the
            // navigator's sender through unchanged.
            NavigatorController = new BdDocumentNavigatorUiModelController(Factory, DataSource.Navigator);
            NavigatorController.DocumentStateChanged += (object sender, EventArgs e) => 
                OnDocumentStateChanged(sender);
        }
    }
}
