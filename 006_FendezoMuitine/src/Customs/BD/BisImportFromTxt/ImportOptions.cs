using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.BisImportFromTxt
{
    public class ImportOptions : DocumentGroup
    {
        public ImportOptions()
        {
            SeparatorMarkField = new DocumentItem<string>(this, nameof(SeparatorMarkField));
            IsItemNameTo2RowsField = new DocumentItem<bool>(this, nameof(IsItemNameTo2RowsField));
            IsItemPlacesDescriptionTo2RowsField = new DocumentItem<bool>(this, nameof(IsItemPlacesDescriptionTo2RowsField));
        }

        public ImportOptions(IDocument parent) : base(parent)
        {
            SeparatorMarkField = new DocumentItem<string>(this, nameof(SeparatorMarkField));
            IsItemNameTo2RowsField = new DocumentItem<bool>(this, nameof(IsItemNameTo2RowsField));
            IsItemPlacesDescriptionTo2RowsField = new DocumentItem<bool>(this, nameof(IsItemPlacesDescriptionTo2RowsField));
        }

        public DocumentItem<string> SeparatorMarkField { get; }

        public DocumentItem<bool> IsItemNameTo2RowsField { get; }

        public DocumentItem<bool> IsItemPlacesDescriptionTo2RowsField { get; }

        public event Action<DataSourceEventArgs> ShowQuestionRequest;
    }
}
