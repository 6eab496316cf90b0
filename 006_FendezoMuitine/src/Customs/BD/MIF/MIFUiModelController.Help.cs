using System;
using System.Drawing;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Customs.Bd.MIF {
    public partial class MIFUiModelController {
        /// <summary>
        /// The help button: asks the declaration to show its help window under the button. The
        /// repository does not say which help entry (helpasbd row) belongs to the valuation form,
        /// so the window is given none.
        /// </summary>
        private void ShowHelp(object sender, EventArgs e) {
            var area = (sender as IUiControl)?.ScreenRectangle ?? Rectangle.Empty;
            dataSource?.Bd?.ShowBdHelpForm(new DataSourceEventArgs(null, area));
        }
    }
}
