namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Named values of QuerySettingCore.SelectAllRecords (1 reads every row, 0 at most Limit rows).
    /// </summary>
    public static class SelectAllRecords
    {
        /// <summary>
        /// Every joined row is selected; the rows are still read in pages of Limit (any value
        /// other than 1 keeps the row limit).
        /// </summary>
        public const int Joined = 2;
    }
}
