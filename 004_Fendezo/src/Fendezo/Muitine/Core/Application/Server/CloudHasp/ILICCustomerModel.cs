/*
 * List-row model for a licence customer: each ListField attribute gives a column its header text
 * and, for some columns, a width. Title gives a display name that is never null, and FillFrom
 * copies the editable fields from another row of the same type.
 */
using Fendezo.Muitine.Server.Core.Attributes;
using System.Xml.Serialization;

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public class ILICCustomerModel:ListItemModel
    {
        /// <summary>
        /// Neither Mode nor Identity is copied by FillFrom.
        /// </summary>
        public OperationMode Mode { get; set; }
        [ListField(Title = "Įm. kodas", MinimumWidth = 70, Width = 70)]
        public string Code { get; set; }

        [ListField(Title = "PVM mok. kodas")]
        public string VATcode { get; set; }

        [ListField(Title = "EORI kodas")]
        public string EORIcode { get; set; }

        [ListField(Title = "Pavadinimas", MinimumWidth = 200, Width = 200)]
        public string Name { get; set; }

        [ListField(Title = "Gatvė")]
        public string Street { get; set; }

        [ListField(Title = "Miestas")]
        public string City{ get; set; }

        [ListField(Title = "Šalis")]
        public string Country { get; set; }

        [ListField(Title = "Kontaktinis asmuo")]
        public string Contact { get; set; }

        [ListField(Title = "El. paštas")]
        public string Email { get; set; }

        [ListField(Title = "Telefonas")]
        public string Phone { get; set; }

        public override string Identity { get; set; }

        /// <summary>
        /// Excluded from XML serialization because it is computed from Name.
        /// </summary>
        [XmlIgnore]
        public string Title
        {
            get
            {
                // A null Name gives "-"; the trailing empty-string fallback never applies, because
                // "-" is not null.
                return Name ?? "-" ?? "";
            }
        }

        public override void FillFrom(ListItemModel model)
        {
            // Any other ListItemModel subtype, or null, leaves this instance unchanged.
            if (model is ILICCustomerModel)
            {
                var item = model as ILICCustomerModel;

                Code = item.Code;
                VATcode = item.VATcode;
                EORIcode = item.EORIcode;
                Name = item.Name;
                Street = item.Street;
                City = item.City;
                Country = item.Country;
                Contact = item.Contact;
                Email = item.Email;
                Phone = item.Phone;
            }
        }
    }
}
