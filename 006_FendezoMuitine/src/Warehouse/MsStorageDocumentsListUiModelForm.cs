/*
 * Main list form for storage documents. The base gets a factory that ignores its arguments and
 * builds an MsStorageListUiModelForm for MsStorageHead over new MsStorageDocuments, plus a factory
 * for the archive descriptor.
 */
using System.Data;
using System.Data.Linq;
using System.Text;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;

namespace Fendezo.Muitine.Warehouse
{
    public class MsStorageDocumentsListUiModelForm : WarehouseListUiModelForm<MsStorageDocuments>
    {
        public MsStorageDocumentsListUiModelForm() : base(args =>
            new MsStorageListUiModelForm<MsStorageHead>(new MsStorageDocuments()), 
            getter => new MsStorageDocumentsArchiveListUiModelDescriptor(getter))
        {
            SetFormCaption();
        }

        /// <summary>
        /// The caption is a localized string, set once from the constructor.
        /// </summary>
        protected override void SetFormCaption()
        {
            this.Text = Lang.GetString("PrekiuIvezimoDokumentai");
        }
    }
}
