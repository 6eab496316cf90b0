/*
 * Holds one arrival of the authorized consignee register: the transit declaration's MRN, where the
 * goods are, the unloading results and the events on the way, with reference items that tie its
 * code columns to classifier tables. LoadData prepares the row for editing, either as a new
 * arrival or read by its identity, and keeps the open mode that Reload later rereads the row with.
 * UpdateByMrn copies in another stored arrival that has the same MRN while keeping this row's Id.
 * ToArchiveAsync saves the row on a background task.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Basic.Classification.MuitinesIstaigos;
using Fendezo.Muitine.Basic.Classification.MuitinesSandeliai;
using Fendezo.Muitine.Basic.Classification.PrekiuBuvimoVietos;
using Fendezo.Muitine.Basic.Classification.Salys;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Threading.Tasks;

namespace Fendezo.Muitine.TraderRegister.IE07
{
    /// <summary>
    /// An arrival of the authorized consignee register (IE07): the transit declaration (MRN), where
    /// the goods are, the unloading results (IE44) and the events on the way.
    /// </summary>
    public class ie07_1 : MuitineDocumentHead
    {
        public ie07_1()
        {
            // Each reference item links a code property of this row, named by nameof, to the
            // "kodas" column of a classifier table. csutbuvkod and cigalbuvkd both look up the
            // same goods location table (prbuvvt).
            BuvVietosKodasReference = new DocumentReferenceItem<string>(typeof(prbuvvt), "kodas", null, nameof(csutbuvkod), this);
            MuitSandReference = new DocumentReferenceItem<string>(typeof(sandel), "kodas", null, nameof(csandkod), this);
            PrbuvvieReference = new DocumentReferenceItem<string>(typeof(prbuvvt), "kodas", null, nameof(cigalbuvkd), this);
            MuitIstaigaReference = new DocumentReferenceItem<string>(typeof(postai), "kodas", null, nameof(cmuitist), this);
            // The four event countries (event, incident, transport and reload) all look up the
            // same countries table (salys), each through its own column.
            EventCountryReference = new DocumentReferenceItem<string>(typeof(salys), "kodas", null, nameof(evcountry), this);
            EventIncidentCountryReference = new DocumentReferenceItem<string>(typeof(salys), "kodas", null, nameof(evincountr), this);
            EventTransportCountryReference = new DocumentReferenceItem<string>(typeof(salys), "kodas", null, nameof(evtrcountr), this);
            EventReloadCountryReference = new DocumentReferenceItem<string>(typeof(salys), "kodas", null, nameof(evrecountr), this);
        }

        public event Action<DataSourceEventArgs> ChangeHeaderFormRequest;

        /// <summary>
        /// Asks the package to show the EMV messages of the arrival.
        /// </summary>
        public event EventHandler ShowEmvFormEvent;

        public int Id { get; set; }

        public string LRN { get; set; }

        /// <summary>
        /// The transit declaration's MRN, as the arrival's screen keeps it (cmrn).
        /// </summary>
        [NotMapped]
        public string MRN { get => cmrn; set => cmrn = value; }

        /// <summary>
        /// The arrival is told to customs under the transit declaration's MRN.
        /// </summary>
        public override string RegistrationNumber => MRN;

        /// <summary>
        /// This is the stored MRN column; MRN and RegistrationNumber read and write through it, so
        /// setting either one changes this value.
        /// </summary>
        public string cmrn { get; set; }

        public DateTime dmrndata { get; set; }

        public DateTime dprandata { get; set; }

        public string cpranvieta { get; set; }

        public string csutbuvvt { get; set; }

        public string csutbuvkod { get; set; }

        public string csandkod { get; set; }

        public string cigalbuvkd { get; set; }

        public string cmuitist { get; set; }

        public bool lsupproc { get; set; }

        public string ctrpnum { get; set; }

        public string ctrpnumo { get; set; }

        public string c44plomba { get; set; }

        public int nlaponr { get; set; }

        public decimal n44bruto { get; set; }

        public decimal n44brutoo { get; set; }

        public int n44prknr { get; set; }

        public int n44prknro { get; set; }

        public int n44vietsk { get; set; }

        public int n44vietsko { get; set; }

        public bool l44atitink { get; set; }

        public bool l44iskrpab { get; set; }

        public bool l44plnepaz { get; set; }

        public DateTime d44iskrdat { get; set; }

        /// <summary>
        /// Texts the arrival's screen trims: never null, as a new arrival starts.
        /// </summary>
        public string c44iskrrez { get; set; } = "";

        public string c44pastaba { get; set; } = "";

        /// <summary>
        /// TraderLog.UpdateAuthorizedTraderDocument sets lsend to true and copies its state into
        /// cntksstat for every arrival whose cmrn equals the log record's cmrnnum, and then saves
        /// the arrival.
        /// </summary>
        public bool lsend { get; set; }

        /// <summary>
        /// NTKS status of the arrival.
        /// </summary>
        public string cntksstat { get; set; }

        public string cccloudpin { get; set; } = "";

        public bool hasevent { get; set; }

        public UnloadType UnloadTypeRecord { get; set; }

        public bool evntks { get; set; }

        public string evplace { get; set; }

        public string evcountry { get; set; }

        public string evinfo { get; set; }

        public bool evincident { get; set; }

        public string evincountr { get; set; }

        public string evinplace { get; set; }

        public DateTime evindate { get; set; }

        public string evininstit { get; set; }

        public string evtrident { get; set; }

        public string evtrcountr { get; set; }

        public string evcontaine { get; set; }

        public string evrecountr { get; set; }

        public string evreplace { get; set; }

        public DateTime evredate { get; set; }

        public string evreinstit { get; set; }

        public string evsealsid { get; set; }

        /// <summary>
        /// The next validation also runs the checks of the unloading remarks message (IE44).
        /// </summary>
        [NotMapped]
        public bool CheckFor44Message { get; set; }

        /// <summary>
        /// Gives the raw cntksstat text, with no lookup or translation.
        /// </summary>
        [NotMapped]
        public string NtksStatusDescription => cntksstat;

        [NotMapped]
        public DocumentReferenceItem<string> BuvVietosKodasReference { get; }

        [NotMapped]
        public DocumentReferenceItem<string> MuitSandReference { get; }

        [NotMapped]
        public DocumentReferenceItem<string> PrbuvvieReference { get; }

        [NotMapped]
        public DocumentReferenceItem<string> MuitIstaigaReference { get; }

        [NotMapped]
        public DocumentReferenceItem<string> EventCountryReference { get; }

        [NotMapped]
        public DocumentReferenceItem<string> EventIncidentCountryReference { get; }

        [NotMapped]
        public DocumentReferenceItem<string> EventTransportCountryReference { get; }

        [NotMapped]
        public DocumentReferenceItem<string> EventReloadCountryReference { get; }

        /// <summary>
        /// The goods were unloaded as declared: the unloading is marked finished today.
        /// </summary>
        public void MakeUnloadWithoutRemarks()
        {
            // Only the unloading flag and its date change; the other IE44 fields keep their
            // values. DateTime.Today is the local date with a zero time.
            l44iskrpab = true;
            d44iskrdat = DateTime.Today;
        }

        /// <summary>
        /// Takes the data stored for the typed MRN, when an arrival with it is in the register.
        /// </summary>
        public void UpdateByMrn()
        {
            // A blank or whitespace-only MRN returns early and runs no query.
            if (string.IsNullOrWhiteSpace(cmrn))
                return;
            // The query compares the column with the trimmed MRN, so an MRN typed with a trailing
            // space still matches. The row's own Id is excluded so that an arrival already saved
            // does not find itself. When several rows match, the first one the list returns is
            // used.
            var stored = new Core.Orm.OrmEntityRow().GetList<ie07_1>(MuitineApplication.Environment, new Expression().Eq(nameof(cmrn), cmrn.Trim()))
                .FirstOrDefault(item => item.Id != Id);
            if (stored == null)
                return;
            // The Id is held across FillFrom so that this row keeps its own identity, not the
            // identity of the arrival whose data it copied.
            var id = Id;
            FillFrom(stored);
            Id = id;
        }

        /// <summary>
        /// Reads the row's values again from its table.
        /// </summary>
        public void Reload()
        {
            // Rereads the row with the mode that LoadData stored. When nothing is found, the
            // current values stay as they are.
            var row = LoadFromDatabaseClean(mode);
            if (row != null)
                FillFrom(row);
        }

        protected override bool LoadData(MuitineDocumentEditArgs editArgs)
        {
            // The environment is set before either branch, so a new arrival has it as well.
            EnvironmentCore = MuitineApplication.Environment;
            // An arrival opened in New mode, or with no identity, is treated as new: nothing is
            // read, and the call counts as success.
            if (editArgs.Mode == DocumentEngineMode.New || editArgs.Identity == null)
            {
                IsNew = true;
                IsNewDocumentCreated = true;
                return true;
            }
            var row = new Core.Orm.OrmEntityRow().GetRecordByIdentity<ie07_1>(MuitineApplication.Environment, editArgs.Identity);
            // An identity with no stored row gives false, and the row keeps its state and mode
            // unchanged.
            if (row == null)
                return false;
            FillFrom(row);
            IsNew = false;
            // The mode is stored only when an existing row is loaded; Reload reads the row with
            // it.
            mode = editArgs.Mode;
            return true;
        }

        public override Task ToArchiveAsync()
        {
            // Save runs on a thread-pool task. The returned task completes when Save returns and
            // carries any exception that Save throws.
            return Task.Run(() => Save());
        }
    }
}
