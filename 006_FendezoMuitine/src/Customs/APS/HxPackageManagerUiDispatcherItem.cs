using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.UserDB;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Customs.APS
{
    /// <summary>
    /// The package manager's item of an IMDAS declaration (export declaration, exported VAT).
    /// </summary>
    public class HxPackageManagerUiDispatcherItem : PackageManagerUiDispacherItem
    {
        public HxPackageManagerUiDispatcherItem()
        {
        }

        public HxPackageManagerUiDispatcherItem(dok_pak managerItem, PackageManagerUiDispatcher uiDispatcher)
            : base(managerItem, uiDispatcher)
        {
        }

        /// <summary>
        /// The declaration's kind and its MRN (or LRN while it has none).
        /// </summary>
        public override string Caption
        {
            get
            {
                var hx = DataSource as HxDocument;
                if (hx == null)
                    return EditArgs?.DocumentKind.ToString() ?? "";
                return $"{hx.DocumentKind} - {hx.RegistrationNumber}";
            }
        }

        protected override void RegisterEvents()
        {
            base.RegisterEvents();
            MuitineApplication.Environment.DataChangeRegistrator.DataChanged += OnDataChange;
        }

        protected override void UnregisterEvents()
        {
            base.UnregisterEvents();
            MuitineApplication.Environment.DataChangeRegistrator.DataChanged -= OnDataChange;
        }

        /// <summary>
        /// The gateway's answer for this declaration (sent under its LRN, else its archive number)
        /// gives it the LRN it was sent under (the archive lists join the trader log by it), its MRN
        /// and IMDAS state, as opening it from the trader log does.
        /// </summary>
        private void OnDataChange(DataChangeEventArgs data)
        {
            var hx = DataSource as HxDocument;
            var results = data?.IdentityObject as EmvSystemCommunicatorResult;
            if (hx == null || data.Type != typeof(TraderLog) || results == null)
                return;
            var log = (results.LastUpdated ?? new List<TraderLog>()).Concat(results.MustUpdateDocuments ?? new List<TraderLog>())
                .FirstOrDefault(item => item?.clrnnum?.Trim() == hx.IdentityString || item?.clrnnum?.Trim() == hx.Declaration.lrn.Value);
            if (log == null)
                return;
            hx.EmvRecord = log;
            hx.Declaration.lrn.Value = log.clrnnum.Trim();
            hx.Declaration.mrn.Value = log.cmrnnum;
            hx.IMdasState.Value = log.cstatus;
            // The archived declaration keeps them too.
            if (hx.ArchiveId != 0)
                hx.ToArchive();
            // The form's boxes of these are read-only text boxes, which the controls dispatcher leaves
            // out as edit controls: they re-read their values here.
            UiSystem.Context.Post((state) =>
            {
                foreach (var button in Buttons)
                    foreach (var control in (button.Form?.UiForm as IUiContainer)?.GetIUiControls(true).OfType<IUiBindableControl>() ?? Enumerable.Empty<IUiBindableControl>())
                        if (control.BindingObject == hx.Declaration.lrn || control.BindingObject == hx.Declaration.mrn || control.BindingObject == hx.IMdasState)
                            control.UpdateBinding();
                FullUpdate(false);
            }, null);
        }

        /// <summary>
        /// The parties' look-ups (F3 / F4) pick from the home and foreign companies of the user's database.
        /// </summary>
        public override void AttachDocumentEvents(MuitineDocumentHead sender)
        {
            base.AttachDocumentEvents(sender);
            sender.ChooseHomeCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
            {
                var form = new OrgaListPickerUiModeForm<orgalie>((args) => new OrgalieEditUiModelDescriptor(args));
                form.Initialize(UiSystem.Instance.Factory, eventArgs);
                return form;
            }, eventArgs);
            sender.ChooseForeignCompanyFormRequest += (eventArgs) => ShowRequestForm(() =>
            {
                var form = new OrgaListPickerUiModeForm<orgauzs>((args) => new OrgauzsEditUiModelDescriptor(args));
                form.Initialize(UiSystem.Instance.Factory, eventArgs);
                return form;
            }, eventArgs);
        }

        public override void DefineDocumentForms()
        {
            AddDocumentForm(new IMdas.HxDocumentUiModelForm(this));
        }
    }
}
