using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.ATR.Print
{
    public class AtrParameters : DocumentGroup
    {
        public AtrParameters()
        {
        }

        public AtrParameters(IDocument parent) : base(parent)
        {
        }

        /// <summary>
        /// Font family of the title page.
        /// </summary>
        public string ATR_FontName { get; set; }

        /// <summary>
        /// The certificate the title page belongs to.
        /// </summary>
        public AtrDocument AtrDocument => Parent as AtrDocument;
    }
}
