using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Customs.Bd
{
    /// <summary>
    /// A company of a warehouse document (owner of the consignment, exporter), with the requests
    /// that open the home and foreign company pickers.
    /// </summary>
    public class WarehouseCompany : CompanyData
    {
        public WarehouseCompany()
        {
        }

        public WarehouseCompany(IDocument parent, string name)
            : base(parent)
        {
            Name = name;
        }

        public event Action<DataSourceEventArgs> HomeCompanyPickerRequest;

        public event Action<DataSourceEventArgs> ForeignCompanyPickerRequest;

        public bool HomeCompanyPickerRequestIsEmpty => HomeCompanyPickerRequest == null;

        public bool ForeignCompanyPickerRequestIsEmpty => ForeignCompanyPickerRequest == null;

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

        private bool alwaysPerformValidation;
    }
}
