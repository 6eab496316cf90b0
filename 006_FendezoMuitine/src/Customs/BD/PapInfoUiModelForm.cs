/*
 * Shows the combined external-information list of a BD document's goods and, on accept, drops
 * unused entries from each goods item. The constructor takes the document and subscribes to
 * changes in the first goods item's list, and each change there clears that entry's Naud flag.
 * GetController wraps the data row in PapInfoListUiModelController, whose ExtList is compared with
 * each item's list in AcceptAction. The save button also triggers the base accept handler.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Customs.BD.Goods;
using static Fendezo.Klevas.Lang;
using System;
using System.Threading.Tasks;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.TemporaryData;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.Bd
{
    public class PapInfoUiModelForm : MuitineEditForm
    {
        private BDDocument dataSource;

        /// <summary>
        /// The document must not be null and must have at least one goods item, because the first
        /// item's list is read at once.
        /// </summary>
        public PapInfoUiModelForm(string D07, BDDocument eventArgs = null) : 
            base(controller => new PapInfoListUiModelDescriptor(controller as PapInfoListUiModelController))
        {
            UiFormStyle = UiFormStyle.SingleContainer;    
            Text = GetString("IvestaPapInfoApiePrekes", D07);
            dataSource = eventArgs;

            // Only the first goods item's list is watched, so only its entries are marked unused
            // when they change.
            dataSource.Goods[0].ExternalInformationList.ItemChanged += GoodsList_ItemChanged;
        }

        private void GoodsList_ItemChanged(int index, object item)
        {
            (item as BDTemporaryListItem).Naud = false;
        }

        protected override IUiModelController GetController(Factory factory, OrmEntityRowCore dataSource)
        {
            return new PapInfoListUiModelController(factory, (IOrmDataRow)dataSource) { IsEditMode = true };
        }

        protected override IUiContainer GetCommandsContainer()
        {
            var result = base.GetCommandsContainer();
            // An extra Click handler is attached to the base save button, which forwards to
            // OnAcceptClick.
            SaveButton.Click += IsDeletedRows;
            return result;
        }

        private void IsDeletedRows(object sender, EventArgs e)
        {
            base.OnAcceptClick(sender, e);
        }

        protected override async Task AcceptAction()
        {
            // The base accept runs first, and the cleanup below runs after it.
            await base.AcceptAction();

            // For each goods item, every unused entry of the combined list that the item holds is
            // removed and the item's payment method is cleared.
            foreach (var item in dataSource.Goods)
            {
                foreach (var ind in (Controller as PapInfoListUiModelController).ExtList)
                {
                    if (!ind.Naud && item.ExternalInformationList.Contains(ind))
                    {
                        item.ExternalInformationList.Remove(ind);
                        item.D47.PaymentMethod.Value = "";
                    }
                }
            }
        }

        protected override int AcceptChangesWarnBox()
        {
            return 2;
        }
    }
}
