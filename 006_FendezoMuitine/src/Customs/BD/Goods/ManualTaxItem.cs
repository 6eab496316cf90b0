/*
 * Keeps an editable copy of a goods item's tax row along with the excise fields of four methods:
 * k, c, s and v. FromTaxItem builds the copy from a TaxesItem and snapshots the source's rate,
 * base and sum. It then reads the excise tariffs and takes the rates from the tariff of the goods
 * item's additional code. Handlers set up in the constructor keep each method's sum in step with
 * its inputs. CommitEdit writes the edited values back to the source row, and CloneAsTaxesItem
 * turns the row into a plain TaxesItem.
 */
using System.Collections.Generic;
using System.Linq;
using Fendezo.Muitine.Basic.Classification.Akcizai;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Customs.BD.Taxes;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class ManualTaxItem : TaxesItem
    {
        /// <summary>
        /// With no parent, the row is still built through the parented constructor, so both paths
        /// create the same items and handlers.
        /// </summary>
        public ManualTaxItem() : this(null)
        {
        }

        public ManualTaxItem(IDocument parent) : base(parent)
        {
            // All items are created before any handler is attached, because the loops below put
            // them in arrays and subscribe to them at once.
            C11Norma2 = new DocumentItem<decimal>(this, nameof(C11Norma2));
            C12Norma = new DocumentItem<decimal>(this, nameof(C12Norma));
            C13Pagrindas = new DocumentItem<decimal>(this, nameof(C13Pagrindas));
            C14Suma = new DocumentItem<decimal>(this, nameof(C14Suma));
            K41MaxKiekis = new DocumentItem<decimal>(this, nameof(K41MaxKiekis));
            K42MaxPagrindas = new DocumentItem<decimal>(this, nameof(K42MaxPagrindas));
            K43MaxSuma = new DocumentItem<decimal>(this, nameof(K43MaxSuma));
            K44MaxNorma = new DocumentItem<decimal>(this, nameof(K44MaxNorma));
            K45TaxSum = new DocumentItem<decimal>(this, nameof(K45TaxSum));
            OriginalTaxNorma = new DocumentItem<decimal>(this, nameof(OriginalTaxNorma));
            OriginalTaxNorma2 = new DocumentItem<decimal>(this, nameof(OriginalTaxNorma2));
            OriginalTaxPagrindas = new DocumentItem<decimal>(this, nameof(OriginalTaxPagrindas));
            OriginalTaxPagrindas2 = new DocumentItem<decimal>(this, nameof(OriginalTaxPagrindas2));
            OriginalTaxSum = new DocumentItem<decimal>(this, nameof(OriginalTaxSum));
            OriginalTaxSum2 = new DocumentItem<decimal>(this, nameof(OriginalTaxSum2));
            S21Norma = new DocumentItem<decimal>(this, nameof(S21Norma));
            S22Pagrindas = new DocumentItem<decimal>(this, nameof(S22Pagrindas));
            S23Suma = new DocumentItem<decimal>(this, nameof(S23Suma));
            V31Norma = new DocumentItem<decimal>(this, nameof(V31Norma));
            V32Pagrindas = new DocumentItem<decimal>(this, nameof(V32Pagrindas));
            V33Suma = new DocumentItem<decimal>(this, nameof(V33Suma));
            // Each method's tax sum is its base times its rate (the c method's base is
            // C13Pagrindas times C11Norma2), as the excise form takes them over.
            foreach (var item in new[] { C11Norma2, C12Norma, C13Pagrindas })
                item.ValueChanged += (sender, e) => C14Suma.Value = C13Pagrindas.Value * C11Norma2.Value * C12Norma.Value;
            // The sums are never inputs, so no handler sets off another. A sum set by hand holds
            // only until one of its inputs changes again; for example, S22Pagrindas 400 and
            // S21Norma 0.05 set S23Suma to 20.
            foreach (var item in new[] { S21Norma, S22Pagrindas })
                item.ValueChanged += (sender, e) => S23Suma.Value = S22Pagrindas.Value * S21Norma.Value;
            foreach (var item in new[] { V31Norma, V32Pagrindas })
                item.ValueChanged += (sender, e) => V33Suma.Value = V32Pagrindas.Value * V31Norma.Value;
            // K45TaxSum follows only K41MaxKiekis and K44MaxNorma: 12 at 2.5 gives 30.
            // K42MaxPagrindas is used only by MinSum, and K43MaxSuma is never computed here.
            foreach (var item in new[] { K41MaxKiekis, K44MaxNorma })
                item.ValueChanged += (sender, e) => K45TaxSum.Value = K41MaxKiekis.Value * K44MaxNorma.Value;
        }

        /// <summary>
        /// A plain property rather than a DocumentItem; CommitEdit carries its value over the base
        /// commit.
        /// </summary>
        public bool ExciseCalculated { get; set; }

        /// <summary>
        /// The taxes row this row was made from: a committed edit goes back to it.
        /// </summary>
        public TaxesItem Source { get; private set; }

        public DocumentItem<decimal> C11Norma2 { get; }

        public DocumentItem<decimal> C12Norma { get; }

        public DocumentItem<decimal> C13Pagrindas { get; }

        public DocumentItem<decimal> C14Suma { get; }

        public DocumentItem<decimal> K41MaxKiekis { get; }

        public DocumentItem<decimal> K42MaxPagrindas { get; }

        public DocumentItem<decimal> K43MaxSuma { get; }

        public DocumentItem<decimal> K44MaxNorma { get; }

        public DocumentItem<decimal> K45TaxSum { get; }

        /// <summary>
        /// FromTaxItem fills OriginalTaxNorma, OriginalTaxPagrindas and OriginalTaxSum from the
        /// source's MNorma, MPagr and MSuma, while the fields ending in 2 are never set in this
        /// class.
        /// </summary>
        public DocumentItem<decimal> OriginalTaxNorma { get; }

        public DocumentItem<decimal> OriginalTaxNorma2 { get; }

        public DocumentItem<decimal> OriginalTaxPagrindas { get; }

        public DocumentItem<decimal> OriginalTaxPagrindas2 { get; }

        public DocumentItem<decimal> OriginalTaxSum { get; }

        public DocumentItem<decimal> OriginalTaxSum2 { get; }

        public DocumentItem<decimal> S21Norma { get; }

        public DocumentItem<decimal> S22Pagrindas { get; }

        public DocumentItem<decimal> S23Suma { get; }

        public DocumentItem<decimal> V31Norma { get; }

        public DocumentItem<decimal> V32Pagrindas { get; }

        public DocumentItem<decimal> V33Suma { get; }

        /// <summary>
        /// Hides the base ManualTax with new, so code that holds this row as a TaxesItem reads the
        /// base property, not this one.
        /// </summary>
        public new ManualTaxType ManualTax { get; set; }

        /// <summary>
        /// The key looked up in Akcizai3List. FromTaxItem takes it from the goods item's D33.D334,
        /// and LoadAkcizasDefaults skips the lookup when it is null.
        /// </summary>
        public string AdditionalCode { get; set; }

        public akcizai3 Akcizas { get; set; }

        /// <summary>
        /// FromTaxItem sets this to the goods item's own Taxes list; the cast does not copy it.
        /// </summary>
        public List<TaxesItem> SourceList { get; set; } = new List<TaxesItem>();

        /// <summary>
        /// Excise tariffs by additional code.
        /// </summary>
        public Dictionary<string, akcizai3> Akcizai3List { get; set; } = new Dictionary<string, akcizai3>();

        /// <summary>
        /// Sum of the tax sums of the k, c, s and v methods.
        /// </summary>
        public decimal TotalAllSum => K45TaxSum.Value + C14Suma.Value + S23Suma.Value + V33Suma.Value;

        /// <summary>
        /// The minimum tax: the minimum rate times the k method's base.
        /// </summary>
        public decimal MinSum => Akcizas == null ? 0 : Akcizas.norma_min * K42MaxPagrindas.Value;

        /// <summary>
        /// Takes the excise tariff of the additional code, and its rates as the methods' rates.
        /// </summary>
        public void LoadAkcizasDefaults()
        {
            akcizai3 akcizas;
            // When the code is absent from the list, Akcizas and the four rates keep their values,
            // so a new row keeps a null Akcizas and MinSum stays 0. Setting the rates fires the
            // change handlers, which recompute C14Suma, S23Suma, V33Suma and K45TaxSum. If these
            // then come to C 20, S 0, V 5 and K 10, TotalAllSum is 35.
            if (AdditionalCode != null && Akcizai3List.TryGetValue(AdditionalCode, out akcizas))
            {
                // From here on, MinSum uses this tariff's norma_min: 0.2 with K42MaxPagrindas 500
                // gives 100.
                Akcizas = akcizas;
                C12Norma.Value = akcizas.norma_c;
                S21Norma.Value = akcizas.norma_s;
                V31Norma.Value = akcizas.norma_v;
                K44MaxNorma.Value = akcizas.norma_k;
            }
        }

        /// <summary>
        /// A manual tax row made from a taxes row of a goods item.
        /// </summary>
        public static ManualTaxItem FromTaxItem(TaxesItem source)
        {
            // The copy shares the source's parent and takes the application environment, the same
            // environment the tariff read below uses.
            var result = new ManualTaxItem(source.Parent);
            result.EnvironmentCore = MuitineApplication.Environment;
            result.Source = source;
            result.ManualTax = source.ManualTax;
            result.TaxCode.Value = source.TaxCode.Value;
            result.EilNr.Value = source.EilNr.Value;
            result.MTipas.Value = source.MTipas.Value;
            result.MBudas.Value = source.MBudas.Value;
            result.Mokest.Value = source.Mokest.Value;
            result.MNorma.Value = source.MNorma.Value;
            result.MPagr.Value = source.MPagr.Value;
            result.MSuma.Value = source.MSuma.Value;
            result.MPagrNo.Value = source.MPagrNo.Value;
            // These keep the source's rate, base and sum as they were at copying, since MNorma,
            // MPagr and MSuma of the copy can be edited afterwards.
            result.OriginalTaxNorma.Value = source.MNorma.Value;
            result.OriginalTaxPagrindas.Value = source.MPagr.Value;
            result.OriginalTaxSum.Value = source.MSuma.Value;
            // The cast needs the goods item's Taxes to be a List<TaxesItem>. With no goods item,
            // or a null Taxes, an empty list is used instead.
            result.SourceList = (List<TaxesItem>)source.Good?.Taxes ?? new List<TaxesItem>();
            // The excise additional code of the goods item (box 33), and the excise tariffs.
            result.AdditionalCode = source.Good?.D33.D334.Value ?? string.Empty;
            // Every call reads all excise tariffs and keys them by kodas, and ToDictionary throws
            // on a duplicate or null kodas, so the codes must be unique.
            result.Akcizai3List = new OrmEntityRow().GetList<akcizai3>(MuitineApplication.Environment).ToDictionary(it => it.kodas);
            // Runs last because it reads both AdditionalCode and Akcizai3List, which are set just
            // above.
            result.LoadAkcizasDefaults();
            return result;
        }

        public override void CommitEdit()
        {
            // The excise form marks the row itself, not its edit copy: the mark outlasts the commit.
            var exciseCalculated = ExciseCalculated;
            base.CommitEdit();
            ExciseCalculated = exciseCalculated;
            // A row not made by FromTaxItem has no Source, so only the base commit happens.
            if (Source == null)
                return;
            // Only the type, base, rate, sum and MPagrNo go back; the source's TaxCode, EilNr,
            // MBudas and Mokest are left as they were.
            Source.MTipas.Value = MTipas.Value;
            Source.MPagr.Value = MPagr.Value;
            Source.MNorma.Value = MNorma.Value;
            Source.MSuma.Value = MSuma.Value;
            Source.MPagrNo.Value = MPagrNo.Value;
        }

        /// <summary>
        /// A taxes row with this row's values.
        /// </summary>
        public TaxesItem CloneAsTaxesItem()
        {
            // The new row shares this row's parent and environment. ManualTax, Source, the method
            // fields and the Original fields are not carried over.
            var result = new TaxesItem(Parent);
            result.EnvironmentCore = EnvironmentCore;
            result.TaxCode.Value = TaxCode.Value;
            result.EilNr.Value = EilNr.Value;
            result.MTipas.Value = MTipas.Value;
            result.MBudas.Value = MBudas.Value;
            result.Mokest.Value = Mokest.Value;
            result.MNorma.Value = MNorma.Value;
            result.MPagr.Value = MPagr.Value;
            result.MSuma.Value = MSuma.Value;
            result.MPagrNo.Value = MPagrNo.Value;
            return result;
        }
    }
}
