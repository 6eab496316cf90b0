/*
 * Holds box 12 as three numbered rows of string items, with int counts T12V1 to T12V3, plus T12PS
 * and the int total T12VB. The constructor wires two rules onto these items. A validator compares
 * the total with the sum of the counts, and a ValueChanged handler on each count rewrites the
 * total when the customs module's Tir_12_Sum setting is on. The constructor adds nothing to
 * TabStopItems, so ConfigurateTabStop must be called separately.
 */
using Fendezo.Framework.Core.Documents;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Document.Validation;

namespace Fendezo.Muitine.Customs.Tir
{
    public class T12Group : DocumentGroup
    {
        public T12Group() : this(null)
        {
        }

        public T12Group(IDocument parent) : base(parent)
        {
            T12M1 = new DocumentItem<string>(this, nameof(T12M1));
            T12M12 = new DocumentItem<string>(this, nameof(T12M12));
            T12M2 = new DocumentItem<string>(this, nameof(T12M2));
            T12M22 = new DocumentItem<string>(this, nameof(T12M22));
            T12M3 = new DocumentItem<string>(this, nameof(T12M3));
            T12M32 = new DocumentItem<string>(this, nameof(T12M32));
            T12PS = new DocumentItem<string>(this, nameof(T12PS));
            T12V1 = new DocumentItem<int>(this, nameof(T12V1));
            T12V12 = new DocumentItem<string>(this, nameof(T12V12));
            T12V2 = new DocumentItem<int>(this, nameof(T12V2));
            T12V22 = new DocumentItem<string>(this, nameof(T12V22));
            T12V3 = new DocumentItem<int>(this, nameof(T12V3));
            T12V32 = new DocumentItem<string>(this, nameof(T12V32));
            // Worked check: counts 2, 3 and 0 sum to 5, so a total of 4 returns an error aimed at
            // T12VB and a total of 5 returns null. When all counts are 0, any total passes. The
            // validator reads the counts' current values each time it runs.
            T12VB = new DocumentItem<int>(this, nameof(T12VB));
            // The total of box 12 is checked against the packages of its rows.
            T12VB.Validators.Add(value => T12V1.Value + T12V2.Value + T12V3.Value is int sum && sum != 0 && value != sum
                ? new MuitineMessage(Klevas.Lang.GetString("T12TotalIsNotEqualToPackagesSum"), ValidationStatus.Error, T12VB) : null);
            // With the Tir_12_Sum setting the total is the sum of the rows' packages.
            foreach (var count in new[] { T12V1, T12V2, T12V3 })
                count.ValueChanged += (sender, e) =>
                {
                    // The setting is read on every change, so toggling it affects only later
                    // edits. With no Environment the null-conditional chain yields null, which is
                    // not true, so the total is left alone. With counts 2, 3 and 0, changing the
                    // third count to 4 sets the total to 9.
                    if (MuitineApplication.Environment?.CustomsModule.Tir_12_Sum.Value == true)
                        T12VB.Value = T12V1.Value + T12V2.Value + T12V3.Value;
                };
        }

        /// <summary>
        /// Hands the crew items to the form's tab stop refresh, so their controls take the tab
        /// stop and visibility the items hold now.
        /// </summary>
        public void ConfigurateTabStop()
        {
            // The Contains check means repeated calls add nothing new. Items go in row by row, and
            // T12PS and T12VB are never added.
            foreach (var item in new IDocumentItem[] { T12M1, T12M12, T12V1, T12V12, T12M2, T12M22, T12V2, T12V22, T12M3, T12M32, T12V3, T12V32 })
                if (!TabStopItems.Contains(item))
                    TabStopItems.Add(item);
        }

        public DocumentItem<string> T12M1 { get; }

        public DocumentItem<string> T12M12 { get; }

        public DocumentItem<string> T12M2 { get; }

        public DocumentItem<string> T12M22 { get; }

        public DocumentItem<string> T12M3 { get; }

        public DocumentItem<string> T12M32 { get; }

        public DocumentItem<string> T12PS { get; }

        public DocumentItem<int> T12V1 { get; }

        public DocumentItem<string> T12V12 { get; }

        public DocumentItem<int> T12V2 { get; }

        public DocumentItem<string> T12V22 { get; }

        public DocumentItem<int> T12V3 { get; }

        public DocumentItem<string> T12V32 { get; }

        public DocumentItem<int> T12VB { get; }
    }
}
