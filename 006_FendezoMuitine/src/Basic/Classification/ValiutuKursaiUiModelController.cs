/*
 * Controller for one valiuta row that exposes a single numeric text box bound to its kursaseur
 * property. The box is created lazily on the first read of KursasTextBox. GetControlByDataSource
 * and GetPropertyByDataSource map the data source name KURSASEUR, in any letter case, to that box
 * and that property, and return null for every other name. Save sets the success flag and marks
 * the row changed before the base save runs.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Controls.Forms;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Core.Query;
using System;
using System.Reflection;
using System.Text;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification.ValiutuKursai;
using System.Data;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ValiutuKursaiUiModelController : UiModelController<valiuta>
    {
        #region Controls

        /// <summary>
        /// Null until InitializeControls assigns it, so KursasTextBox can only be read after that.
        /// </summary>
        Lazy<IUiModelControl> kursasTextBox;
        #endregion

        public ValiutuKursaiUiModelController(Factory factory, IOrmDataRow dataEngine) : base(factory, dataEngine) { }
        public ValiutuKursaiUiModelController() : base() { }

        #region Public properties

        public IUiModelControl KursasTextBox {
            get
            {
                return kursasTextBox.Value;
            }
        }
        #endregion

        protected override void InitializeControls()
        {
            base.InitializeControls();
            kursasTextBox = new Lazy<IUiModelControl>(() =>
            {
                // The box is made editable and bound to the row's kursaseur property.
                var control = GetControl("KursasTextBox", Lang.GetString(""), Factory.UserInterface.NumberBoxes.NumberWithCommaTextBox,
                    Factory.UserInterface.NumberBoxes.NumberWithCommaTextBox);
                control.Edit.Enabled = true;
                control.SetBinding(dataSource, "kursaseur");
                return control;
            });
        }

        protected override IUiModelControl GetControlByDataSource(string dataSource)
        {
            // Matching ignores case, so "KursasEur" also returns the box.
            if (dataSource.Equals("KURSASEUR", StringComparison.OrdinalIgnoreCase))
                return KursasTextBox;
            return null;
        }

        public override PropertyInfo GetPropertyByDataSource(string dataSource)
        {
            if (dataSource.Equals("KURSASEUR", StringComparison.OrdinalIgnoreCase))
                return DataSource.GetType().GetProperty("kursaseur");
            return null;
        }

        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
        }


        public override async Task Save()
        {
           
            // Both flags are set before awaiting base.Save, so the row counts as changed even when
            // no field was edited.
            IsSaveActionSuccess = true;
            dataSource.IsChanged = true;
            await base.Save();
        }

    }
}
