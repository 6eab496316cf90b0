using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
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
            CurrentSeperatorSelection = new DocumentItem<int>(this, nameof(CurrentSeperatorSelection)) { Value = 1 };
        }

        public ImportOptions(IDocument parent) : base(parent)
        {
            SeparatorMarkField = new DocumentItem<string>(this, nameof(SeparatorMarkField));
            IsItemNameTo2RowsField = new DocumentItem<bool>(this, nameof(IsItemNameTo2RowsField));
            IsItemPlacesDescriptionTo2RowsField = new DocumentItem<bool>(this, nameof(IsItemPlacesDescriptionTo2RowsField));
            CurrentSeperatorSelection = new DocumentItem<int>(this, nameof(CurrentSeperatorSelection)) { Value = 1 };
        }

        public DocumentItem<string> SeparatorMarkField { get; }

        public DocumentItem<bool> IsItemNameTo2RowsField { get; }

        public DocumentItem<bool> IsItemPlacesDescriptionTo2RowsField { get; }

        /// <summary>
        /// 1 (the first) is TAB, any other value the character in SeparatorMarkField.
        /// </summary>
        public DocumentItem<int> CurrentSeperatorSelection { get; }

        /// <summary>
        /// The text file to import.
        /// </summary>
        public string FileName { get; set; }

        public FileEncoding FileEncoding { get; set; }

        /// <summary>
        /// The file that holds the import fields (which column goes where).
        /// </summary>
        public string OptionsDBF { get; set; }

        /// <summary>
        /// The separator: "TAB" or one character.
        /// </summary>
        public string SeparatorMark
        {
            get { return SeparatorMarkField.Value; }
            set { SeparatorMarkField.Value = value; }
        }

        /// <summary>
        /// The import fields read from OptionsDBF, edited in the options dialog.
        /// </summary>
        public IOrmActionCollection ImportFieldsOrmCollection { get; set; }

        /// <summary>
        /// Writes the edited import fields back: a list of rows (OrmEntity) is saved to its table.
        /// </summary>
        public void SaveImportFields()
        {
            ImportFieldsOrmCollection?.GetType().GetMethod("Save", Type.EmptyTypes)?.Invoke(ImportFieldsOrmCollection, null);
        }

        public event Action<DataSourceEventArgs> ShowQuestionRequest;

        /// <summary>
        /// Asks the question of the import (ShowQuestionRequest); true unless it is cancelled.
        /// </summary>
        public bool AskQuestion()
        {
            var args = new DataSourceEventArgs();
            ShowQuestionRequest?.Invoke(args);
            return !args.Cancel;
        }
    }
}
