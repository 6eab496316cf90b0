/*
 * Routes a company choice to one of three events by the company's UserDbType. "UZ" raises the
 * foreign picker request and "DE" the declarant one. Every other value, null included, raises the
 * home picker request.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// A company of an MDAS message; the message's form answers its register picks itself.
    /// </summary>
    public class MdasCompanyData : CompanyData
    {
        public MdasCompanyData()
        {
        }

        public MdasCompanyData(IDocument parent) : base(parent)
        {
        }

        public MdasCompanyData(IDocument parent, string name) : base(parent, name)
        {
        }

        public bool AlwaysPerformValidation { get; set; }

        public event Action<DataSourceEventArgs> HomeCompanyPickerRequest;

        public event Action<DataSourceEventArgs> ForeignCompanyPickerRequest;

        public event Action<DataSourceEventArgs> DeclarantCompanyPickerRequest;

        /// <summary>
        /// Always returns true, even when the chosen event has no subscriber and nothing happens.
        /// </summary>
        protected override bool ChooseCompany(DataSourceEventArgs eventArgs)
        {
            switch (UserDbType)
            {
                case "UZ":
                    ForeignCompanyPickerRequest?.Invoke(eventArgs);
                    break;
                case "DE":
                    DeclarantCompanyPickerRequest?.Invoke(eventArgs);
                    break;
                default:
                    HomeCompanyPickerRequest?.Invoke(eventArgs);
                    break;
            }
            return true;
        }
    }
}
