using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Goods;
using Fendezo.Muitine.Customs.BD.Header;
using Fendezo.Muitine.Customs.BD.VDHeader;
using Fendezo.Muitine.Customs.Messages;

namespace Fendezo.Muitine.Customs.BD
{
    public class BDDocument : MuitineDocumentHead
    {
        public BDDocument()
        {
            Navigator = new BdDocumentNavigator(this);
            IsContinuityProcedure = new DocumentItem<bool>(this, nameof(IsContinuityProcedure));
        }

        public BDDocument Bd => this;

        public BdDocumentNavigator Navigator { get; }

        public VDHeaderClass VDHeader { get; set; }

        public CustomsDocumentKind BdKind { get; set; }

        public bool IsIMdas { get; set; }

        public IDocumentItem ActiveGoodItem { get; set; }

        public BDHeader Header { get; set; }

        public List<BDGood> Goods { get; } = new List<BDGood>();

        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            throw new NotImplementedException();
        }

        public override Task ToArchiveAsync()
        {
            throw new NotImplementedException();
        }

        public bool IsMadeSVSSoftware { get; set; }

        public bool IsPrepareDataExecuting { get; set; }

        public bool OnlySave2Xml { get; set; }

        public DocumentItem<bool> IsContinuityProcedure { get; }

        public event Action<DataSourceEventArgs> CarFormRequest;

        public event Action<DataSourceEventArgs> GunFormRequest;

        public event Action<DataSourceEventArgs> D52DataFormRequest;

        public event Action<DataSourceEventArgs> ShowTaricFormRequest;

        public event Action<string> ShowRegitraFormRequest;

        public event EventHandler ShowBdBisFormEvent;

        public event EventHandler ShowVdBisFormEvent;

        public event EventHandler ShowVdFormEvent;

        public void ShowCarForm(DataSourceEventArgs eventArgs)
        {
            CarFormRequest?.Invoke(eventArgs);
        }

        public void ShowGunForm(DataSourceEventArgs eventArgs)
        {
            GunFormRequest?.Invoke(eventArgs);
        }

        public void ShowD52DataForm(DataSourceEventArgs eventArgs)
        {
            D52DataFormRequest?.Invoke(eventArgs);
        }

        public void ShowTaricForm(DataSourceEventArgs eventArgs)
        {
            ShowTaricFormRequest?.Invoke(eventArgs);
        }

        public void ShowRegitraForm(string bodyNumber)
        {
            ShowRegitraFormRequest?.Invoke(bodyNumber);
        }

        public void ShowBdBisForm(object sender, EventArgs e)
        {
            ShowBdBisFormEvent?.Invoke(sender, e);
        }

        public void ShowVdBisForm(object sender, EventArgs e)
        {
            ShowVdBisFormEvent?.Invoke(sender, e);
        }

        public void ShowVdForm(object sender, EventArgs e)
        {
            ShowVdFormEvent?.Invoke(sender, e);
        }
    }
}
