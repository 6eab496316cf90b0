/*
 * Provides the organization edit forms with protected helpers, each of which appends one group of
 * controls taken from the OrgaUiModelController. Subclasses call the helpers in whatever order
 * they want the groups to appear. Controls fill the current row left to right until a
 * UiModelNextLine starts the next row. Several groups change their layout by the runtime type of
 * the data source: orgadek, orgalie or orgauzs.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.UserDB.Organizacijos;

namespace Fendezo.Muitine.Basic.UserDB
{
    public class OrgaEditUiModelDescriptor : ClassificationUiModelDescriptor
    {
        /// <summary>
        /// Re-casts the shared controller on each read. It is null when a subclass passed a
        /// controller of another type.
        /// </summary>
        protected OrgaUiModelController UserDbController => controller as OrgaUiModelController;

        public OrgaEditUiModelDescriptor(OrgaUiModelController controller) : base(controller) { }

        protected void AddAddressComponents()
        {
            Add(new UiModelGroupSeparator(Lang.GetString("Adresas")));

            // The address lines open the address editor when entered.
            Add(UserDbController.Adresas1EiluteTextBox, 4).Add(new UiModelNextLine());
            Add(UserDbController.Adresas2EiluteTextBox, 4).Add(new UiModelNextLine());
            Add(UserDbController.StreetTextBox, 4).Add(new UiModelNextLine());
            // Puts country, a "-" label, zip code and city on one row.
            Add(UserDbController.CountryPicker).Add("-", 1).Add(UserDbController.ZipTextBox).Add(UserDbController.CityTextBox)
                .Add(new UiModelNextLine());
        }

        /// <summary>
        /// Adds a contacts group with phone and email on one row, and manager and manager's phone
        /// on the next.
        /// </summary>
        protected void AddContactsComponents()
        {
            Add(new UiModelGroupSeparator(Lang.GetString("Kontaktai")));

            Add(UserDbController.TelefonasTextBox).Add(UserDbController.MeilasTextBox).Add(new UiModelNextLine());
            Add(UserDbController.VadovasTextBox).Add(UserDbController.TelefonasVadovoTextBox).Add(new UiModelNextLine());
        }

        protected void AddCodesComponents()
        {
            // Only orgadek rows get a titled company separator. Every other type opens an untitled
            // simple group.
            if (UserDbController.DataSource is orgadek)
                Add(new UiModelGroupSeparator(Lang.GetString("Imone")));
            else
                Add(new UiModelGroupSimple());

            // Example layouts: orgadek gives code/EORI on one row, then TIR holder, AEO and IOSS
            // on the next. orgauzs gives code/EORI, then company type/PVM, then TIR/AEO/IOSS.
            // Other types end with TIR/AEO and add no line break, so the next group's first
            // control continues that row.
            Add(UserDbController.KodasTextBox).Add(UserDbController.EoriKodasTextBox, 3)
                .Add(new UiModelNextLine());
            if (!(UserDbController.DataSource is orgadek))
                Add(UserDbController.ImonesTipasComboBox).Add(UserDbController.PvmKodasTextBox, 3)
                    .Add(new UiModelNextLine());
            Add(UserDbController.TirKnygelesTuretojoIdTextBox).Add(UserDbController.AeoStatusoKodasTextBox);
            if(UserDbController.DataSource is orgadek || UserDbController.DataSource is orgauzs)
                Add(UserDbController.IossTextBox).Add(new UiModelNextLine());
        }

        protected void AddNameComponents()
        {
            // The name group is titled for every type except orgadek, which uses an untitled
            // simple group.
            if (!(UserDbController.DataSource is orgadek))
                Add(new UiModelGroupSeparator("Pavadinimas"));
            else Add(new UiModelGroupSimple());

            Add(UserDbController.Pavadinimas1EiluteTextBox, 2).Add(new UiModelNextLine());
            Add(UserDbController.Pavadinimas2EiluteTextBox, 2).Add(new UiModelNextLine());
        }

        protected void AddResponsiblePersonComponents()
        {
            Add(new UiModelGroupSeparator(Lang.GetString("Atstovas")));

            // For orgalie, the representative's name and position boxes are made resizable and
            // each takes its own row. A simple group then lists ID code, passport, certificate
            // number, phone and email, one per row.
            if (UserDbController.DataSource is orgalie)
            {
                UserDbController.AtstovoPavadinimasTextBox.Resizable = true;
                Add(UserDbController.AtstovoPavadinimasTextBox).Add(new UiModelNextLine());
                UserDbController.AtstovoPareigosTextBox.Resizable = true;
                Add(UserDbController.AtstovoPareigosTextBox).Add(new UiModelNextLine());
                Add(new UiModelGroupSimple());
                Add(UserDbController.AtstovoAsmensKodasTextBox).Add(new UiModelNextLine());
                Add(UserDbController.AtstovoPasoKodasTextBox).Add(new UiModelNextLine());
                Add(UserDbController.AtstovoPazymejimoNrTextBox).Add(new UiModelNextLine());
                Add(UserDbController.AtstovoTelefonasTextBox).Add(new UiModelNextLine());
                Add(UserDbController.AtstovoMeilasTextBox).Add(new UiModelNextLine());
            }
            else if (UserDbController.DataSource is orgadek)
            {
                // For orgadek, the certificate number sits beside the customs picker. Name and
                // position follow as rows labelled with localized text plus ":". Phone and email
                // come after, in their own simple group.
                Add(UserDbController.AtstovoPazymejimoNrTextBox).Add(UserDbController.MuitVartPicker).Add(new UiModelNextLine());

                Add(new UiModelGroupSimple());
                Add(Lang.GetString("NameSurname") + ":", 1).Add(UserDbController.AtstovoPavadinimasUzsTextBox).Add(new UiModelNextLine());
                Add(Lang.GetString("Pareigos") + ":", 1).Add(UserDbController.AtstovoPareigosTextBox).Add(new UiModelNextLine());

                Add(new UiModelGroupSimple());
                Add(UserDbController.AtstovoTelefonasTextBox).Add(new UiModelNextLine());
                Add(UserDbController.AtstovoMeilasTextBox).Add(new UiModelNextLine());
            }
            else
            {
                // Any other data source shows only the certificate number and the representative
                // name, on one row.
                Add(UserDbController.AtstovoPazymejimoNrTextBox).Add(UserDbController.AtstovoPavadinimasUzsTextBox).Add(new UiModelNextLine());
            }
        }

        /// <summary>
        /// Adds a bank group with account and bank code on one row, then two bank-name lines.
        /// </summary>
        protected void AddAccountComponents()
        {
            Add(new UiModelGroupSeparator(Lang.GetString("Bankas")));

            Add(UserDbController.BankoSaskaitaTextBox).Add(UserDbController.BankoKodasTextBox).Add(new UiModelNextLine());
            Add(UserDbController.BankoPavadinimas1EiluteTextBox, 2).Add(new UiModelNextLine());
            Add(UserDbController.BankoPavadinimas2EiluteTextBox, 2).Add(new UiModelNextLine());
        }
    }
}
