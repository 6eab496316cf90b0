using Fendezo.Klevas;

namespace Fendezo.Muitine.Customs.Cmr
{
    public static class CmrDocumentTypeExtensions
    {
        /// <summary>
        /// Rows of goods the CMR forms are laid out for.
        /// </summary>
        public const int FormGoodsCount = 15;

        /// <summary>
        /// The blank of a CMR kind; its name is the text of the kind's key.
        /// </summary>
        public static CmrBlankInfo GetBlankInfo(this CmrDocumentType type)
        {
            return new CmrBlankInfo(Lang.GetString("CmrDocumentType" + type), FormGoodsCount);
        }

        /// <summary>
        /// The blank of the kind has a QR code box (the repository names no blank that has one).
        /// </summary>
        public static bool IsWithQRcode(this CmrDocumentType type)
        {
            return type.GetBlankInfo().IsWithQRcode;
        }
    }
}
