namespace Fendezo.Muitine.Customs.Cmr
{
    /// <summary>
    /// What a CMR blank kind looks like: its name and the number of goods rows its form has.
    /// </summary>
    public class CmrBlankInfo
    {
        public CmrBlankInfo(string description, int goodsCount)
        {
            Description = description;
            GoodsCount = goodsCount;
        }

        public string Description { get; }

        public int GoodsCount { get; }

        /// <summary>
        /// The blank has a QR code box.
        /// </summary>
        public bool IsWithQRcode { get; set; }
    }
}
