/*
 * Holds a motor car's data for a goods item and turns it into the good's description.
 * PushTemplateToTextOutput builds CarTextOutput from CarTextTemplate and the car's values.
 * CommitEdit, run on the form's save, spreads CarTextOutput over the three lines of box 31, so the
 * template must be pushed before the save for the new text to be used.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs.BD.Goods
{
    public class Car : BDGoodListItem
    {
        public Car() : this(null)
        {
        }

        public Car(IDocument parent) : base(parent)
        {
            BodyNumber = new DocumentItem<string>(this, nameof(BodyNumber));
            Colour = new DocumentItem<string>(this, nameof(Colour));
            Description = new DocumentItem<string>(this, nameof(Description));
            EngineNumber = new DocumentItem<string>(this, nameof(EngineNumber));
            ModelOfCar = new DocumentItem<string>(this, nameof(ModelOfCar));
            AutoFillCaption = new DocumentItem<bool>(this, nameof(AutoFillCaption));
            PrPap_K01 = new DocumentItem<string>(this, nameof(PrPap_K01));
            PrPap_K02 = new DocumentItem<string>(this, nameof(PrPap_K02));
            PrPap_N01 = new DocumentItem<int>(this, nameof(PrPap_N01));
            PrPap_N02 = new DocumentItem<int>(this, nameof(PrPap_N02));
            // The brand picker keeps no value of its own: it reads and writes PrPap_K01. Its
            // validation puts the brand's text, or an empty string, into CarBrandDescription,
            // which template row 1 reads.
            CarBrandRecord = new CarBrandReferenceItem(this, nameof(CarBrandRecord), PrPap_K01);
            FuelRecord = new FuelReferenceItem(this, nameof(FuelRecord), PrPap_K02);
            CarTextTemplate = new DocumentItem<string>(this, nameof(CarTextTemplate));
            CarTextOutput = new DocumentItem<string>(this, nameof(CarTextOutput));
        }

        public DocumentItem<string> BodyNumber { get; }

        public DocumentItem<int> CapacityOfEngine => PrPap_N02;

        public DocumentItem<string> Colour { get; }

        public DocumentItem<string> Description { get; }

        public DocumentItem<string> EngineNumber { get; }

        public DocumentItem<string> ModelOfCar { get; }

        public DocumentItem<int> PowerOfEngine => PrPap_N03;

        public DocumentItem<int> YearOfProduction => PrPap_N01;

        public DocumentItem<bool> AutoFillCaption { get; }

        public DocumentItem<string> PrPap_K01 { get; }

        public DocumentItem<string> PrPap_K02 { get; }

        public DocumentItem<int> PrPap_N01 { get; }

        public DocumentItem<int> PrPap_N02 { get; }

        public CarBrandReferenceItem CarBrandRecord { get; }

        public FuelReferenceItem FuelRecord { get; }

        /// <summary>
        /// Comma separated segments, each holding a row marker [L01] to [L10].
        /// </summary>
        public DocumentItem<string> CarTextTemplate { get; }

        public DocumentItem<string> CarTextOutput { get; }

        /// <summary>
        /// Rebuilds the output text from the template: each segment that holds a row marker
        /// gets that row's value, other markers in it are dropped, and the segments are joined
        /// with ", ".
        /// </summary>
        public void PushTemplateToTextOutput()
        {
            var rows = new Dictionary<int, string>
            {
                { 1, CarBrandRecord.CarBrandDescription.Value },
                { 2, ModelOfCar.Value },
                { 3, Colour.Value },
                { 4, YearOfProduction.ToString() },
                { 5, BodyNumber.Value },
                { 6, EngineNumber.Value },
                { 7, CapacityOfEngine.ToString() },
                { 8, PowerOfEngine.ToString() },
                { 9, FuelRecord.FuelDescription.Value },
                { 10, Description.Value }
            };
            var marker = new Regex(@"\[L\d\d\]", RegexOptions.Multiline);
            var parts = new List<string>();
            // The template is split on every comma and the segments are not trimmed, so a space
            // after a comma stays in front of the text. A null template gives no output.
            foreach (var segment in (CarTextTemplate.Value ?? string.Empty).Split(','))
            {
                // FirstOrDefault on int keys gives 0 when no marker [L01] to [L10] is in the
                // segment, and no row is numbered 0. For "Brand [L01],note" the segment "note" is
                // dropped whole.
                var row = rows.Keys.FirstOrDefault(number => segment.Contains($"[L{number:00}]"));
                if (row == 0)
                    continue;
                // Only the first row found is filled, and the regex then removes every other
                // two-digit marker. Example: "[L01] [L02]" with brand BMW gives "BMW ". A null row
                // value just removes its marker.
                parts.Add(marker.Replace(segment.Replace($"[L{row:00}]", rows[row]), ""));
            }
            CarTextOutput.Value = string.Join(", ", parts);
        }

        /// <summary>
        /// The car form's save: the text composed from the car's data (CarTextOutput, the good's name
        /// its buttons or AutoFillCaption build) becomes the good's description (box 31), as the weapon
        /// form's save puts its short name there; with nothing composed the description stays as typed.
        /// </summary>
        public override void CommitEdit()
        {
            base.CommitEdit();
            // With nothing composed, or no goods item, box 31 keeps what the user typed.
            if (string.IsNullOrEmpty(CarTextOutput.Value) || Good == null)
                return;
            var parser = new MuitineDocumentItemTextParser
            {
                Mode = DocumentItemTextParserMode.ParseForText,
                SourceStringList = new List<string> { CarTextOutput.Value },
                TextLines = new List<DocumentItemBase<string>> { Good.D31.D312.D312P1, Good.D31.D312.D312P2, Good.D31.D312.D312P3 }
            };
            parser.Run();
            // The commit is not undone when the text does not fit the three description lines;
            // only a warning is shown.
            if (!parser.IsTextFit)
                Bd?.ShowWarning(Lang.GetString("NotAllDataFitsToGoodDescription"));
        }
    }
}
