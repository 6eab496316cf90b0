/*
 * Print form for Eur1 documents; its constructor builds the controller from the shared UiSystem
 * factory and the given print args.
 */
namespace Fendezo.Muitine.Customs.Eur1.Print
{
    using Fendezo.Muitine.Customs.EUR1;
    using Fendezo.Muitine.Customs.Print;
    using Fendezo.Muitine.Core.Document;
    using Fendezo.Klevas.Core.Application;
    using Fendezo.Klevas.Core.Controls;

    public class Eur1PrintUiModelForm : PrintUiModelFormBase
    {
        public Eur1PrintUiModelForm(Eur1Document document, Eur1DocumentPrintArgs args)
        {
            Controller = GetController(UiSystem.Instance.Factory, args);
        }
    }
}
