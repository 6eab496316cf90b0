using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;

namespace Fendezo.Muitine.Basic.Classification.MuitinesIstaigos
{
    /// <summary>
    /// A drop-down of the certificates with a private key in the user's certificate store; the
    /// bound value is the chosen certificate's thumbprint.
    /// </summary>
    public class CertificatesUiModelPicker : UiModelPickerDescriptor
    {
        private List<X509Certificate2> certificates;
        private IUiItemsControl comboBox;

        /// <summary>
        /// The certificates offered, read from the store on first use.
        /// </summary>
        public IEnumerable<X509Certificate2> Certificates => certificates ?? (certificates = ReadCertificates());

        protected virtual List<X509Certificate2> ReadCertificates()
        {
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            try
            {
                return store.Certificates.Cast<X509Certificate2>().Where(item => item.HasPrivateKey).ToList();
            }
            finally
            {
                store.Close();
            }
        }

        /// <summary>
        /// Forgets the certificates read, so the next use reads the store again.
        /// </summary>
        public void ClearCertificatesList()
        {
            certificates = null;
            comboBox?.SetItems(GetItems());
        }

        private IEnumerable<EnumerationItem> GetItems()
        {
            return Certificates.Select(item => new EnumerationItem(item.Thumbprint, sender => $"{item.GetNameInfo(X509NameType.SimpleName, false)} ({item.NotAfter:yyyy-MM-dd})"));
        }

        public override IUiControl GetSearchControl()
        {
            comboBox = Factory.UserInterface.ComboBoxes.ComboBox;
            comboBox.SetItems(GetItems());
            if (BindingObject != null)
                comboBox.SetBinding(BindingObject, BindingMember);
            return comboBox;
        }

        public override IUiControl GetValueControl()
        {
            return null;
        }

        public override IUiControl GetPickerButton()
        {
            return null;
        }
    }
}
