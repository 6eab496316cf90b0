using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.Vd
{
    /// <summary>
    /// Controller of the dialog that marks which goods of the declaration go onto the VD: one check
    /// box per good, bound to the good's VDWAS.
    /// </summary>
    public class AddBisToVdUiModelController : UiModelController<BDDocument>
    {
        private readonly List<UiModelControl> goodControls = new List<UiModelControl>();

        public AddBisToVdUiModelController()
        {
        }

        public AddBisToVdUiModelController(Factory factory, BDDocument bd)
            : base(factory, bd)
        {
            // The marks stay in the open declaration's goods; the declaration is no table row.
            IsDatabaseRowEditMode = false;
        }

        public IList<UiModelControl> GoodControls
        {
            get
            {
                if (goodControls.Count == 0 && DataSource?.Goods != null)
                {
                    foreach (var good in DataSource.Goods)
                    {
                        var checkBox = Factory.UserInterface.CheckBoxes.CheckBox;
                        var control = GetControl(nameof(good.VDWAS), Lang.GetString("BDPreke") + " " + good.D321.Value, checkBox, checkBox);
                        control.SetBinding(good.VDWAS, nameof(good.VDWAS.Value));
                        goodControls.Add(control);
                    }
                }
                return goodControls;
            }
        }
    }
}
