/*
 * Contract for a view that exposes seventeen read-only bindable controls. They cover the unit,
 * amount, place, weight, area, tax, value and currency fields of a goods line, matching the items
 * that StatisticsOfDetail holds. Implementers must return a control for each member, because
 * callers read these controls only through the interface.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Basic.Classification
{
    public interface IStatisticsOfDetailControls
    {
        IUiBindableControl UnitTextBox { get; }
        IUiBindableControl AdditionalUnitTextBox { get; }
        IUiBindableControl AmountTextBox { get; }
        IUiBindableControl NumberOfPlacesTextBox { get; }
        IUiBindableControl BrutoTextBox { get; }
        IUiBindableControl NetoTextBox { get; }
        IUiBindableControl StorageAreaTextBox { get; }
        IUiBindableControl DutyTextBox { get; }
        IUiBindableControl VatTextBox { get; }
        IUiBindableControl ExciseTextBox { get; }
        IUiBindableControl AdditionalAmountTextBox { get; }
        IUiBindableControl ValueTextBox { get; }
        IUiBindableControl ValueCurrencyTextBox { get; }
        IUiBindableControl StatisticalValueTextBox { get; }
        IUiBindableControl CurrencyPicker { get; }
        IUiBindableControl AreaTextBox { get; }
        IUiBindableControl TaxesCalculateBox { get; }
    }
}
