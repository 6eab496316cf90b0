/*
 * Header-list variant of BdDocumentListUiModelForm. It restricts the row type to BDHeaderListItem
 * and passes every constructor argument to the base unchanged. Sizing, placement and validation
 * are inherited. No key handling is added here.
 */
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Controls;
using System;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.BdBisListForm;
using System.Drawing;
using Fendezo.Muitine.Customs.BD.Goods;

namespace Fendezo.Muitine.Customs.BD.HeaderLists
{
    public class BdHeaderListUiModelForm<T> : BdDocumentListUiModelForm<T>
        where T : BDHeaderListItem
    {
        public BdHeaderListUiModelForm(DocumentGroup dataSource, string informationType, 
            Func<DocumentGroup, IUiModelListDescriptor> listDescriptorGetter = null, 
            IMuitineControlsFactory controlsFactory = null, 
            Rectangle locationRectangle = new Rectangle()) : 
            base(dataSource, informationType, listDescriptorGetter, controlsFactory, locationRectangle)
        {
        }

    }
}
