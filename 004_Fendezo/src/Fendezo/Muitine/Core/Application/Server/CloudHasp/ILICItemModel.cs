/*
 * List-row model for one licence, shown in an admin grid through ListField attributes. Customer
 * supplies the client name and company code, and SignaturesData is expanded lazily into one
 * SignarureRecord per customer-facing signature, which feeds the product summary column and the
 * copy text. Assigning PIN raises PinChangedEvent only on a real change, and FillFrom resets the
 * record cache so it is rebuilt from the new data.
 */
using Fendezo.Melreno.Core.Application.Server.CloudHasp;
using Fendezo.Muitine.Server.Core.Attributes;
using muitine.server.Shared.Enums.CloudHasp;
using muitine.server.Shared.Services.CloudHasp;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICItemModel : ListItemModel
    {
        /// <summary>
        /// Excluded from XML and JSON; subscribers get no payload beyond the sender, and the event
        /// is raised only when PIN changes to a different value.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public EventHandler PinChangedEvent;
        public OperationMode Mode { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public override string Identity { get => ILICId; set => ILICId = value; }

        [ListField(MinimumWidth = 30, Title = "Licencijos nr.")]
        public string ILICId { get; set; }

        [ListField(
            Title = "Įmonės pavadinimas", MinimumWidth = 220, Width = 220, CanOrder = false,
            MainTableKey = "CustomerId", RelatedKey = "Id", RelatedTable = "Customer", RelatedTableFilterKey = "Name"
        )]
        public string ClientName { get { return Customer?.Title ?? ""; } }

        [ListField(MinimumWidth = 40, Title = "Galioja iki",
            CanFilter = true, CanOrder = true, 
            ShowTimeWithDate = false)]
        public DateTime ExpirationDate { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        [ListField(Title = "Produktai", MinimumWidth = 35, CanFilter = true, CanOrder = false, CustomFilterName = "SignatureStatistics")]
        public string SignatureStatistics
        {
            get
            {
                // Rebuilt on every read, so repeated reads repeat the LINQ query over the cached
                // records.
                return CalculateSignatureStatistics();
            }
        }

        private string CalculateSignatureStatistics()
        {
            // Keeps active records, groups them by licence count from highest to lowest, and
            // writes each group as the count followed by its members' symbols; records with counts
            // 5 (symbols X, Y) and 2 (symbol Z) give "5XY+2Z", and no active records give an empty
            // string.
            var r = SignatureRecords
                .Where(item => item.IsActive)
                .GroupBy(item => item.LicencesCount)
                .OrderByDescending(item => item.Key)
                .Select(item => $"{item.Key}{string.Join("", item.Select(grouped => grouped.SignatureSymbol))}");
            return string.Join("+", r);
        }

        public string IPList { get; set; }
        public string Notes { get; set; }
        public string ClientCompanyCode { get => Customer?.Code ?? ""; }

        [ListField(MinimumWidth = 30, Title = "Aktyvi")]
        public bool IsActive { get; set; }

        /// <summary>
        /// Not copied by FillFrom, unlike the per-signature counts carried in SignaturesData.
        /// </summary>
        public int LicencesCount { get; set; }

        [ListField(MinimumWidth = 40, Title = "Aktyvacija")]
        public DateTime ActivationDate { get; set; }

        /// <summary>
        /// Starts as an empty string, so a first assignment of "" does not raise the event.
        /// </summary>
        private string pin = "";

        public string PIN
        {
            get
            {
                return pin;
            }
            set
            {
                var prev = pin;
                pin = value;
                // The event fires after the field is updated, so handlers read the new value
                // through PIN.
                if (PinChangedEvent != null && prev != value)
                    PinChangedEvent(this, EventArgs.Empty);
            }
        }

        [ListField(Title = "Migracija pradėta", MinimumWidth = 45)]
        public bool MustMigrate { get; set; }

        [ListField(Title = "Migracija baigta", MinimumWidth = 40)]
        public bool IsMigrated { get; set; }

        [ListField(IsPicker = true, CanOrder = false, PickerDisplayProperty = "Code", Title = "Klientas(Įm. kod.)",
            MainTableKey = "CustomerId", RelatedKey = "Id", RelatedTable = "Customer", RelatedTableFilterKey = "Code"
        )]
        public ILICCustomerModel Customer { get; set; } = new ILICCustomerModel();
        public List<LicenceSignatureData> SignaturesData { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        [ListField(Title = "Kopijuoti", MinimumWidth = 25, ButtonIconName = "compare_arrows")]
        public ButtonItem CopyButton { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        [ListField(Title = "Aktyvacija", MinimumWidth = 25, ButtonIconName = "fingerprint")]
        public ButtonItem ActivationButton { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        [ListField(Title = "Vartotojai", MinimumWidth = 25, ButtonIconName = "accessibility")]
        public ButtonItem EditUsersButton { get; set; }

        [JsonIgnore]
        [XmlIgnore]
        [ListField(Title = "Migruoti", MinimumWidth = 20, ButtonIconName = "check_circle")]
        public ButtonItem MigrateButtonButton { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public List<SignarureRecord> SignatureRecords
        {
            get
            {
                // Built once on first access; assigning SignaturesData afterwards does not refresh
                // it, and only FillFrom clears the cache.
                if (signatureRecords == null)
                {
                    signatureRecords = GetSignatures();
                }
                return signatureRecords;
            }
        }

        private List<SignarureRecord> signatureRecords;


        public override void FillFrom(ListItemModel model)
        {
            if (model is ILICItemModel)
            {
                var item = model as ILICItemModel;

                // Only the fields below are copied; Notes, Mode, LicencesCount and the migration
                // flags keep their current values, and Customer is shared by reference with the
                // source.
                ILICId = item.ILICId;
                Customer = item.Customer;
                IPList = item.IPList;
                IsActive = item.IsActive;
                ActivationDate = item.ActivationDate;
                // Goes through the property, so a different PIN raises PinChangedEvent during the
                // copy.
                PIN = item.PIN;
                SignaturesData = item.SignaturesData;
                ExpirationDate = item.ExpirationDate;
                // Clears the cache so the next SignatureRecords read rebuilds from the copied
                // SignaturesData.
                signatureRecords = null;
            }
        }

        private List<SignarureRecord> GetSignatures()
        {
            if (signatureRecords != null)
            {
                return signatureRecords;
            }

            signatureRecords = new List<SignarureRecord>();

            var licenses = SignaturesData ?? new List<LicenceSignatureData>();

            // Visits signatures in the enum's declared value order, skipping None and any value
            // outside LicenceSignaturesForCustomers, so the result has one record per
            // customer-facing signature whether licensed or not.
            foreach (Signatures signatureValue in Enum.GetValues(typeof(Signatures))
                .Cast<Signatures>()
                .Where(it => SignaturesExtensions.LicenceSignaturesForCustomers.HasFlag(it) && it != Signatures.None))
            {
                // If several entries share a signature, only the first one is used.
                var value = licenses.FirstOrDefault(it => it.Signature == signatureValue);
                if (value != null)
                {
                    signatureRecords.Add(SignarureRecord.GetRecordByLicenceData(value));
                    continue;
                }

                // Placeholder for an unlicensed signature: inactive, valid until the latest expiry
                // among all licences and counted at the highest licence count; licences with
                // counts 3 and 10 give 10, and an empty list gives a count of 1 and a date one
                // year from now.
                signatureRecords.Add(new SignarureRecord
                {
                    Signature = signatureValue,
                    ValidUntil = licenses?.OrderByDescending(it => it.ExpirationDate).FirstOrDefault()?.ExpirationDate ?? DateTime.Now.AddYears(1),
                    LicencesCount = licenses?.OrderByDescending(it => it.LicencesCount).FirstOrDefault()?.LicencesCount ?? 1,
                    LicenceInfo = "",
                    IsActive = false
                });
            }

            return signatureRecords;
        }

        public string GetTextForCopying()
        {
            // Produces "ID (summary, yyyy-MM-dd), client name"; ExpirationDate is formatted
            // without a time part.
            return ILICId + " (" + SignatureStatistics + ", " + ExpirationDate.ToString("yyyy-MM-dd") + "), " + ClientName;
        }
    }
}
