using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Bd;
using Fendezo.Muitine.Customs.BD.HeaderLists;

namespace Fendezo.Muitine.Customs.Vd
{
    public partial class VdHeaderUiModelController
    {
        /// <summary>
        /// The seller's list (Sąrašas): the companies of the seller's (VdSender) list, edited in
        /// a list window; the screen is refreshed when the window closes.
        /// </summary>
        private void CallSarasasList()
        {
            var seller = dataSource.VdSender;
            UiSystem.ShowDialog(() =>
            {
                var form = new BdDocumentListUiModelForm<BDHeaderListItem>(seller, Fendezo.Klevas.Lang.GetString("Sarasas"),
                    document => new BdHeaderCompanyUiModelListDescriptor(document, seller.List), this);
                form.Initialize(Factory);
                return form.GetControl() as IUiForm;
            });
            UpdateScreenElements();
        }
    }
}
