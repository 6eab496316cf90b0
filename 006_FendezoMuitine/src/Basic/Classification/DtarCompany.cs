using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// A party of a DTAR shipment (exporter, importer), with the requests that open the home and
    /// foreign company pickers.
    /// </summary>
    public class DtarCompany : CompanyData
    {
        private bool alwaysPerformValidation;

        public DtarCompany()
        {
        }

        public DtarCompany(IDocument parent, string name)
            : base(parent)
        {
            Name = name;
        }

        public event Action<DataSourceEventArgs> HomeCompanyPickerRequest;

        public event Action<DataSourceEventArgs> ForeignCompanyPickerRequest;

        /// <summary>
        /// Asks the company's own picker (foreign companies for UserDbType "UZ", else home
        /// companies); without one, the document's request.
        /// </summary>
        protected override bool ChooseCompany(DataSourceEventArgs eventArgs)
        {
            var request = UserDbType == "UZ" ? ForeignCompanyPickerRequest : HomeCompanyPickerRequest;
            if (request != null)
            {
                request(eventArgs);
                return true;
            }
            var document = Document as MuitineDocumentHead;
            if (document == null)
                return false;
            if (UserDbType == "UZ")
                document.ChooseForeignCompany(eventArgs);
            else
                document.ChooseHomeCompany(eventArgs);
            return true;
        }

        /// <summary>
        /// Every item of the company validates on each change, also outside validation mode.
        /// </summary>
        public bool AlwaysPerformValidation
        {
            get { return alwaysPerformValidation; }
            set
            {
                alwaysPerformValidation = value;
                foreach (var item in GetDocumentItems())
                    if (item is DocumentItemBase<string> textItem)
                        textItem.AlwaysPerformValidation = value;
            }
        }
    }
}
