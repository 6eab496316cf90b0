/*
 * A DocumentInfoGroup that adds no items of its own. typePlain only reads and writes the Value of
 * the inherited type item.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class TransportDocumentInfoGroup : DocumentInfoGroup
    {
        public TransportDocumentInfoGroup()
        {
            CreateItems();
        }

        public TransportDocumentInfoGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
        }

        public string typePlain
        {
            get { return type.Value; }
            set { type.Value = value; }
        }
    }
}
