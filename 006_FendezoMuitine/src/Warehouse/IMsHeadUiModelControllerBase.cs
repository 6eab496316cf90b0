/*
 * Lists what a warehouse head's forms need from their controller: the MsHead being shown, the
 * company input groups for the owner and the exporter, and one control for each head field, which
 * the forms place on their layouts. The fields that bind to data directly (the reference and the
 * declaration code, MRN, LRN and date) are IUiBindableControl. The warehouse description is the
 * concrete UiModelControl, and the rest are plain IUiControl.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.Bd;
using System;

namespace Fendezo.Muitine.Warehouse
{
    /// <summary>
    /// The controls of a warehouse consignment head that the head's forms lay out.
    /// </summary>
    public interface IMsHeadUiModelControllerBase : IUiModelController
    {
        MsHead DataSource { get; }

        ICompanyInputControls OwnerControls { get; }

        ICompanyInputControls ExporterControls { get; }

        /// <summary>
        /// Forms listen to these two events, and a subscriber stays referenced by the controller
        /// until it unsubscribes.
        /// </summary>
        event EventHandler DocumentStateChanged;

        event EventHandler TabStopRefresh;

        IUiControl CreatedCaptionTextBox { get; }

        IUiControl ConsignmentDateBox { get; }

        IUiControl CurrencyCaptionTextBox { get; }

        IUiControl CurrencyTextBox { get; }

        IUiBindableControl ReferenceTextBox { get; }

        UiModelControl WarehouseDescriptionTextbox { get; }

        IUiControl WarehouseChangeButton { get; }

        IUiControl ProcedurePicker { get; }

        IUiControl IsSimplifiedCheckBox { get; }

        IUiControl MultipleOwnersCheckBox { get; }

        IUiControl CustomsMessageTimeCaptionTextBox { get; }

        IUiControl CustomsMessageTimeDateBox { get; }

        IUiBindableControl DeclarationCodePicker { get; }

        IUiBindableControl DeclarationMrnTextBox { get; }

        IUiBindableControl DeclarationLrnTextBox { get; }

        IUiBindableControl DeclarationDateBox { get; }

        IUiControl ProcedureCaptionBox { get; }

        IUiControl ProcedureRequestedTextBox { get; }

        IUiControl ProcedurePreviousTextBox { get; }

        IUiControl DocumentsList { get; }
    }
}
