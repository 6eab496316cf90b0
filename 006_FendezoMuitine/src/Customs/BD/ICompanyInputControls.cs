/*
 * Contract for the set of controls used to enter a company. It covers bindable text boxes and
 * pickers for code, titles, address lines, street, city, zip, country, VAT, EORI, IOSS, AEO,
 * contact, phone, e-mail and notes. It also includes model controls that group fields, address
 * containers in several layouts, and buttons. CompanyPicked and EoriChanged let callers react to a
 * company choice or an EORI change. AttachAfterCompanyPickerEvent and UpdateScreenElements are its
 * only methods.
 */
using Fendezo.Klevas.Core.Controls;
using System;

namespace Fendezo.Muitine.Customs.Bd
{
	public interface ICompanyInputControls
	{
		IUiControl AddressesContainerWithSmallerFont { get; }
		IUiControl AddressesWithOnePreviewRowContainer { get; }
		IUiControl AddressesWithTwoPreviewColsInOneRowContainer { get; }
		IUiControl UzButton { get; }
		IUiControl AddressesContainer { get; }
		IUiBindableControl AeoCodePicker { get; }
		IUiControl AeoCaptionBox { get; }
		IUiModelControl AeoModelControl { get; }
		IUiModelControl CityModelControl { get; }
		IUiBindableControl CityTextBox { get; }
		IUiBindableControl CodeTextBox { get; }
		IUiBindableControl ContactTextBox { get; }
		IUiBindableControl CountryPicker { get; }
		IUiModelControl CountryModelControl { get; }
		IUiControl DecButton { get; }
		IUiBindableControl DeclarantCertificateTextBox { get; }
		IUiControl DeclarantPickerButton { get; }
		IUiBindableControl DeclarantTypeTextBox { get; }
		/// <summary>
		/// DefaultUserDb is settable, unlike the controls, except for PhoneTextBox.
		/// </summary>
		string DefaultUserDb { get; set; }
		IUiBindableControl Address1PlainTextBox { get; }
		IUiBindableControl Address1TextBox { get; }
		/// <summary>
		/// Each address line comes in three variants: Plain, standard and WithoutEvents. Pick by
		/// name, since the difference lies in the implementing class.
		/// </summary>
		IUiBindableControl Address1WithoutEventsTextBox { get; }
		IUiBindableControl Address2PlainTextBox { get; }
		IUiBindableControl Address2TextBox { get; }
		IUiBindableControl Address2WithoutEventsTextBox { get; }
		IUiBindableControl EMailAddress { get; }
		IUiBindableControl EoriNoPicker { get; }
		IUiModelControl EoriModelControl { get; }
		IUiBindableControl EoriNrTextBox { get; }
		IUiBindableControl IossTextBox { get; }
		IUiControl ListRunner { get; }
		IUiControl LtButton { get; }
		IUiBindableControl NotesTextBox { get; }
		/// <summary>
		/// PhoneTextBox is the only control with a setter, so implementers can replace it after
		/// construction.
		/// </summary>
		IUiBindableControl PhoneTextBox { get; set; }
		IUiBindableControl SequenceNoTextBox { get; }
		IUiBindableControl StreetEditTextBox { get; }
		IUiModelControl StreetModelControl { get; }
		IUiBindableControl StreetTextBox { get; }
		IUiBindableControl Title1EditTextBox { get; }
		IUiModelControl Title1ModelControl { get; }
		IUiBindableControl Title1TextBox { get; }
		IUiBindableControl Title2TextBox { get; }
		IUiBindableControl UserCodePicker { get; }
		IUiControl VatCaptionBox { get; }
		IUiBindableControl VatCodeTextBox { get; }
		IUiModelControl ZipModelControl { get; }
		IUiBindableControl ZipTextBox { get; }
		IUiModelControl CodeModelControl { get; }
		IUiModelControl VatCodeModelControl { get; }
		event EventHandler CompanyPicked;
		event EventHandler EoriChanged;

		void AttachAfterCompanyPickerEvent();
		void UpdateScreenElements();
	}
}
