using System.ComponentModel.DataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.Dokumentai;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class UserDBOrmEntityRow : ClassificationOrmEntityRow
    {
        public string imek_kod { get; set; }

        /// <summary>
        /// The warning shown for the company when its documents are checked.
        /// </summary>
        public string LogicWarning { get; set; }

        private CompanyData company;
        private OrmEntity<orgadok> documents;
        private OrmEntity<orgagar> guarantees;

        /// <summary>
        /// The company's code; its documents and guarantees name it in their kodas.
        /// </summary>
        [Key]
        public string kodas { get; set; }

        public string pavad1 { get; set; }

        public string pavad2 { get; set; }

        public string adres1 { get; set; }

        public string adres2 { get; set; }

        public string gatve { get; set; }

        public string miestas { get; set; }

        public string indeksas { get; set; }

        public string salis { get; set; }

        public string bapvm { get; set; }

        public string ioss { get; set; }

        public string aeo_stat { get; set; }

        public string telef { get; set; }

        public string email { get; set; }

        public CompanyType CompanyType { get; set; }

        /// <summary>
        /// The CompanyData item and the row's column it stands for.
        /// </summary>
        private static readonly (Func<CompanyData, DocumentItem<string>> Item, string Column)[] CompanyColumns =
        {
            (data => data.CompanyCode, nameof(kodas)),
            (data => data.Title1, nameof(pavad1)),
            (data => data.Title2, nameof(pavad2)),
            (data => data.Address1, nameof(adres1)),
            (data => data.Address2, nameof(adres2)),
            (data => data.Street, nameof(gatve)),
            (data => data.City, nameof(miestas)),
            (data => data.Zip, nameof(indeksas)),
            (data => data.Country, nameof(salis)),
            (data => data.EoriNo, nameof(imek_kod)),
            (data => data.VatCode, nameof(bapvm)),
            (data => data.Ioss, nameof(ioss)),
            (data => data.AeoCode, nameof(aeo_stat)),
            (data => data.PhoneNumber, nameof(telef)),
            (data => data.EMailAddress, nameof(email)),
            (data => data.UserCode, nameof(orgadek.vart_kod)),
        };

        /// <summary>
        /// The row as a declaration's company: made from the row's columns on first read (those the
        /// row's class has), and each change of an item is written back into its column.
        /// </summary>
        [NotMapped]
        public CompanyData Company
        {
            get
            {
                if (company == null)
                {
                    var data = new CompanyData();
                    foreach (var (itemGetter, column) in CompanyColumns)
                    {
                        // A row class may declare a column again; the most derived one is the column.
                        var property = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(item => item.Name == column);
                        if (property == null)
                            continue;
                        var item = itemGetter(data);
                        item.Value = (string)property.GetValue(this, null);
                        item.ValueChanged += (sender, e) => property.SetValue(this, item.Value, null);
                    }
                    company = data;
                }
                return company;
            }
        }

        /// <summary>
        /// The company's documents (orgadok rows of its code), read on first use.
        /// </summary>
        [NotMapped]
        public OrmEntity<orgadok> Documents
        {
            get
            {
                if (documents == null)
                    documents = CreateList<orgadok>(MuitineApplication.Environment, new Expression().Eq(nameof(orgadok.kodas), kodas ?? ""));
                return documents;
            }
        }

        /// <summary>
        /// The company's guarantees (orgagar rows of its code), read on first use.
        /// </summary>
        [NotMapped]
        public OrmEntity<orgagar> Guarantees
        {
            get
            {
                if (guarantees == null)
                    guarantees = CreateList<orgagar>(MuitineApplication.Environment, new Expression().Eq(nameof(orgagar.kodas), kodas ?? ""));
                return guarantees;
            }
        }

        [NotMapped]
        public string DocumentsCountText => Documents.Count.ToString();

        [NotMapped]
        public string GuaranteeCountText => Guarantees.Count.ToString();

        /// <summary>
        /// Besides the row, the documents and guarantees read for it are written, each under the
        /// company's code and in its environment (rows added in their lists have none).
        /// </summary>
        public override void Save(bool fromCache)
        {
            base.Save(fromCache);
            if (documents != null)
            {
                documents.ForEach(item => { item.kodas = kodas; item.EnvironmentCore = EnvironmentCore; });
                documents.Save();
            }
            if (guarantees != null)
            {
                guarantees.ForEach(item => { item.kodas = kodas; item.EnvironmentCore = EnvironmentCore; });
                guarantees.Save();
            }
        }
    }
}
