/*
 * Drives the edit screen for a D52 guarantee group by wrapping each input in a Lazy that builds it
 * from the matching dataSource field on first access. D52N follows the enabled state of D52NC_RN,
 * both when it is created and on each UpdateScreenElements call. Save stores nothing and only
 * reports success.
 */
using System;
using System.Data;
using Fendezo.Klevas;
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Customs.Bd.Bnd23
{
    public class D52DataUiModelController : MuitineUiModelController<D52Group>
    {
        #region fields
        private Lazy<IUiBindableControl> d52NC_RN;
        private Lazy<IUiBindableControl> d52G;
        private Lazy<IUiControl> d52SAR;
        private Lazy<IUiBindableControl> d52S;
        private Lazy<IUiBindableControl> d52NC_PK;
        private Lazy<IUiBindableControl> d52N;
        private Lazy<IUiBindableControl> d52P;
        /// <summary>
        /// Header guarantee list used by both the SAR control's list getter and its list
        /// descriptor; assigned in InitializeControls.
        /// </summary>
        private DocumentCollection<Guarantee> guaranteeList;
        #endregion

        #region .ctor

        public D52DataUiModelController()
        {
        }

        public D52DataUiModelController(Factory factory, D52Group dataSource) : base(factory, dataSource)
        {
        }

        #endregion

        #region controls
        public IUiBindableControl D52NC_RN => d52NC_RN.Value;
        public IUiBindableControl D52G => d52G.Value;
        public IUiControl D52SAR => d52SAR.Value;

        public IUiBindableControl D52S => d52S.Value;

        public IUiBindableControl D52NC_PK => d52NC_PK.Value;

        public IUiBindableControl D52N => d52N.Value;

        public IUiBindableControl D52P => d52P.Value;

        #endregion
        #region methods

        #region protected methods

        protected override void InitializeControls()
        {
            base.InitializeControls();
            // The data source must be a BdDocumentGroup; the list is read here, before any lazy
            // control reads the field.
            guaranteeList = ((BdDocumentGroup)dataSource).Bd.Header.D52.D52GuaranteeList;
            d52NC_RN  =  new Lazy<IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(dataSource.D52NC_RN));
            d52G = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.D52G));
            // Check-box-and-button control bound to D52SAR; its list getter and descriptor factory
            // both hand over guaranteeList, so the opened list works on the header's D52 guarantee
            // list.
            d52SAR = new Lazy<IUiControl>(() =>
                    ListCheckBoxAndButtonUserControl<BDHeader>.GetPreparedControl(Factory,
                        () => dataSource.D52SAR,
                        ()=> guaranteeList,
                        Lang.GetString("GuaranteeD52List"), 
                        document => new BdGuaranteeD52UiModelListDescriptor(document, guaranteeList), this));
            d52S = new Lazy<IUiBindableControl>(() => GetDocumentPicker(dataSource.D52S, 0 ,0 ,null, null, false, null));
            d52NC_PK = new Lazy<IUiBindableControl>(()=> GetDocumentTextBox(dataSource.D52NC_PK));
            d52N = new Lazy<IUiBindableControl>(() =>
            {
                var x = GetDocumentTextBox(dataSource.D52N);
                // Copies D52NC_RN's enabled state onto D52N only when the control is first built;
                // UpdateScreenElements repeats the rule later.
                dataSource.D52N.IsEnabled = dataSource.D52NC_RN.IsEnabled;
                return x;
            });
            
            d52P = new Lazy<IUiBindableControl>(() => GetDocumentTextBox(dataSource.D52P));
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // Reading D52N forces its lazy creation, so InitializeControls must have run first;
            // the binding is refreshed so the new edit mode shows.
            D52N.IsEditMode = dataSource.D52NC_RN.IsEnabled;
            D52N.UpdateBinding();
        }
        
        public override async System.Threading.Tasks.Task Save()
        {
            // Completes at once without writing anything, so callers checking IsSaveActionSuccess
            // always see success.
            await System.Threading.Tasks.Task.CompletedTask;
            IsSaveActionSuccess = true;
        }
        #endregion
        #endregion
    }
}
