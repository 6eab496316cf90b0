using Fendezo.Klevas;
using Fendezo.Muitine.Customs.Bd;

namespace Fendezo.Muitine.Customs.Tir
{
    public static class TirDocumentTypeExtensions
    {
        /// <summary>
        /// The blank of a TIR kind; its name is the text of the kind's key.
        /// </summary>
        public static TirBlankInfo GetBlankInfo(this TirDocumentType type)
        {
            return new TirBlankInfo(Lang.GetString("TirDocumentType" + type));
        }
    }
}
