using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// A DTAR shipment: its reference (UCR), parties, packages and the declarations its goods
    /// lines make.
    /// </summary>
    public class DtarHead : MuitineDocumentHead
    {
        public DtarHead()
        {
            ReferenceUCR = new DocumentItem<string>(this, nameof(ReferenceUCR));
            RegistrationDate = new DocumentItem<DateTime>(this, nameof(RegistrationDate));
            Exporter = new DtarCompany(this, nameof(Exporter));
            Importer = new DtarCompany(this, nameof(Importer));
            AdditionalInfo = new DocumentItem<string>(this, nameof(AdditionalInfo));
            Brutto = new DocumentItem<decimal>(this, nameof(Brutto));
            KindOfPackages = new DocumentReferenceItem<string>(null, null, this, nameof(KindOfPackages));
            AmountOfPieces = new DocumentItem<int>(this, nameof(AmountOfPieces));
            Marks = new DocumentItem<string>(this, nameof(Marks));
            DocumentReference = new DocumentItem<string>(this, nameof(DocumentReference));
            Remarks = new DocumentItem<string>(this, nameof(Remarks));
        }

        public event Action<DataSourceEventArgs> ChangeHeaderFormRequest;

        public event Action<DataSourceEventArgs> ChooseKpnCode8FormRequest;

        public string Id { get; set; }

        /// <summary>
        /// The arrival of the shipment is registered.
        /// </summary>
        public bool IsRegistered { get; set; }

        public DtarStatus Status { get; set; }

        /// <summary>
        /// The stored result of the last logic check.
        /// </summary>
        public string ValidateInfo { get; set; }

        public Basic.UserDB.Organizacijos.DtarReferenceUCRType ReferenceUCRType { get; set; }

        /// <summary>
        /// Set when the links of the goods lines to the declarations' goods no longer hold.
        /// </summary>
        [NotMapped]
        public bool IsMapInvalid { get; set; }

        [NotMapped]
        public List<DtarDeclaration> Declarations { get; private set; } = new List<DtarDeclaration>();

        public DocumentItem<string> ReferenceUCR { get; }

        public DocumentItem<DateTime> RegistrationDate { get; }

        public DtarCompany Exporter { get; }

        public DtarCompany Importer { get; }

        public DocumentItem<string> AdditionalInfo { get; }

        public DocumentItem<decimal> Brutto { get; }

        public DocumentReferenceItem<string> KindOfPackages { get; }

        public DocumentItem<int> AmountOfPieces { get; }

        public DocumentItem<string> Marks { get; }

        public DocumentItem<string> DocumentReference { get; }

        public DocumentItem<string> Remarks { get; }

        /// <summary>
        /// Reads the row's values again from its table.
        /// </summary>
        public void Reload()
        {
            var row = LoadFromDatabaseClean(mode) as DtarHead;
            if (row != null)
                FillFrom(row, true);
        }

        /// <summary>
        /// A new shipment is not in its table yet: its edit copy is a copy of it.
        /// </summary>
        public override OrmEntityRowCore LoadFromDatabaseClean(DocumentEngineMode engineMode = DocumentEngineMode.Default)
        {
            var row = base.LoadFromDatabaseClean(engineMode);
            if (row != null || !IsNew)
                return row;
            var copy = new DtarHead { EnvironmentCore = EnvironmentCore };
            copy.FillFrom(this, true);
            copy.IsNew = true;
            return copy;
        }

        /// <summary>
        /// Reads the declarations and goods lines of the shipment again; each line goes to the
        /// declaration with its declaration sequence.
        /// </summary>
        public void ReloadReferences()
        {
            var environment = MuitineApplication.Environment;
            var rows = new Core.Orm.OrmEntityRow();
            var declarations = rows.GetList<DtarDeclaration>(environment, new Expression().Eq(nameof(DtarDeclaration.HeadId), Id))
                .OrderBy(item => item.SequenceNumber).ToList();
            var details = rows.GetList<DtarDetail>(environment, new Expression().Eq(nameof(DtarDetail.HeadId), Id))
                .OrderBy(item => item.SequenceNumber).ToList();
            foreach (var declaration in declarations)
            {
                declaration.Details.Clear();
                foreach (var detail in details.Where(item => item.DeclarationSequence == declaration.SequenceNumber))
                {
                    detail.Header = this;
                    detail.Declaration = declaration;
                    detail.BdMap = new DtarBdMap(detail);
                    declaration.Details.Add(detail);
                }
            }
            IsMapInvalid = details.Any(item => item.Declaration == null);
            Declarations = declarations;
        }

        /// <summary>
        /// Copies the values of source; with withDocumentItems also the values of its document
        /// items and whether it is stored yet (after the head was edited and saved in a copy).
        /// </summary>
        public void FillFrom(DtarHead source, bool withDocumentItems)
        {
            FillFrom(source);
            if (!withDocumentItems || source == null)
                return;
            IsNew = source.IsNew;
            foreach (var property in typeof(DtarHead).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(Framework.Core.Documents.IDocumentItem).IsAssignableFrom(property.PropertyType))
                    continue;
                var target = property.GetValue(this, null) as Framework.Core.Documents.IDocumentItem;
                var value = property.GetValue(source, null) as Framework.Core.Documents.IDocumentItem;
                if (target != null && value != null)
                    target.ValueObject = value.ValueObject;
            }
            foreach (var company in new[] { Tuple.Create(Exporter, source.Exporter), Tuple.Create(Importer, source.Importer) })
            {
                var items = company.Item1.GetDocumentItems().ToList();
                var values = company.Item2.GetDocumentItems().ToList();
                for (int index = 0; index < items.Count && index < values.Count; index++)
                    items[index].ValueObject = values[index].ValueObject;
            }
        }

        /// <summary>
        /// Shows the stored result of the last logic check as the document's validation results.
        /// </summary>
        public void FillFromLogicValidate()
        {
            Validate();
        }

        /// <summary>
        /// The declarations made from the shipment open with it.
        /// </summary>
        public override IEnumerable<MuitineDocumentEditArgs> GetAdditionalDocuments(MuitineDocumentEditArgs editArgs)
        {
            ReloadReferences();
            return Declarations.Where(item => !string.IsNullOrEmpty(item.D07)).Select(item => new MuitineDocumentEditArgs
            {
                DocumentKind = MuitineDocumentType.BD,
                DocumentLocation = MuitineDocumentLocation.Archive,
                Identity = item.D07,
                Mode = DocumentEngineMode.Read
            }).ToList();
        }

        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            EnvironmentCore = MuitineApplication.Environment;
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null)
            {
                IsNew = true;
                Id = Guid.NewGuid().ToString();
                IsNewDocumentCreated = true;
                return true;
            }
            var row = new Core.Orm.OrmEntityRow().GetRecordByIdentity<DtarHead>(MuitineApplication.Environment, editArgs.Identity);
            if (row == null)
                return false;
            FillFrom(row, true);
            IsNew = false;
            mode = editArgs.Mode;
            ReloadReferences();
            return true;
        }

        public override Task ToArchiveAsync()
        {
            return Task.Run(() => Save());
        }
    }
}
