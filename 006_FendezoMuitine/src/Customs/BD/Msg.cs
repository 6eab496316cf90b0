/*
 * Each key is a constant whose text is its own name, made with nameof. Renaming a constant
 * therefore also changes the key string that callers pass to Lang.
 */
namespace Fendezo.Muitine.Customs.BD
{
    /// <summary>
    /// Keys of the texts (Lang) of the declaration's import and e-mail forms.
    /// </summary>
    public static class Msg
    {
        /// <summary>
        /// Being const, these strings are copied into calling assemblies at compile time. A changed
        /// value reaches those assemblies only after they are rebuilt.
        /// </summary>
        public const string CurrentDocumentIsNotFound = nameof(CurrentDocumentIsNotFound);

        public const string DoNeedToRemoveExistingGoods = nameof(DoNeedToRemoveExistingGoods);

        public const string EmailserverOptions = nameof(EmailserverOptions);

        public const string FileNotFound = nameof(FileNotFound);

        public const string ImportExportPPM = nameof(ImportExportPPM);

        public const string Other = nameof(Other);

        public const string Redaguoti = nameof(Redaguoti);

        public const string SendEmail = nameof(SendEmail);

        public const string SetItemNameTo2RowsLabel = nameof(SetItemNameTo2RowsLabel);

        public const string SetItemPlacesDescriptionTo2Rows = nameof(SetItemPlacesDescriptionTo2Rows);

        public const string ShowHideAdditionalOptions = nameof(ShowHideAdditionalOptions);

        public const string TxtImportOptionsRemark = nameof(TxtImportOptionsRemark);

        public const string TxtImportSeparatorLabel = nameof(TxtImportSeparatorLabel);
    }
}
