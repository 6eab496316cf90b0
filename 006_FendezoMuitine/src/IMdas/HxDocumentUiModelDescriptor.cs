using System.Drawing;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas
{
    /// <summary>
    /// The declaration's page: its numbers and IMDAS state, the exporter and the importer, its groups, then the goods and attachments.
    /// </summary>
    public class HxDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<HxDocumentUiModelController>
    {
        public HxDocumentUiModelDescriptor(HxDocumentUiModelController controller) : base(controller) { }

        public HxDocumentUiModelDescriptor() : base() { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            Add(controller.GetDocumentCaption(Lang.GetString("LRN")), new Rectangle(5, 5, 90, 19));
            Add(controller.LrnTextBox, new Rectangle(100, 5, 200, 19));
            Add(controller.GetDocumentCaption(Lang.GetString("MRN")), new Rectangle(310, 5, 90, 19));
            Add(controller.MrnTextBox, new Rectangle(405, 5, 200, 19));
            // The IMDAS state, and its actions (the messages to send).
            Add(controller.IMdasStateTextBox, new Rectangle(615, 5, 200, 19));
            Add(controller.IMdasStateButton, new Rectangle(820, 5, 60, 19));
            Add(controller.GetDocumentCaption(Lang.GetString("SiuntosNr")), new Rectangle(5, 30, 90, 19));
            Add(controller.ReferenceNumberUCRTextBox, new Rectangle(100, 30, 200, 19));
            Add(controller.GetDocumentCaption(Lang.GetString("PrekiuKiekis")), new Rectangle(310, 30, 90, 19));
            Add(controller.GoodsCountTextBox, new Rectangle(405, 30, 60, 19));
            AddCompany(Lang.GetString("Eksportuotojas"), controller.ExporterControls, 60);
            AddCompany(Lang.GetString("Importuotojas"), controller.ImporterControls, 135);
            // The declaration's groups of the first commit: representative, office of import, costs, authorisation, attachments.
            Add(new Descriptors.HxAtstovasUiModelDescriptor(controller), new Point(615, 55));
            Add(new Descriptors.HxCustomsUiModelDescriptor(controller), new Point(615, 130));
            Add(new Descriptors.HxCostsUiModelDescriptor(controller), new Point(835, 130));
            Add(new Descriptors.HxAuthorisationUiModelDescriptor(controller.AuthorisationController, 0), new Point(5, 185));
            Add(controller.GoodsContainer, new Rectangle(5, 235, 1200, 500));
            // The attachments' list grows with its rows: the page keeps it room for a few.
            Add(new Descriptors.HxAttachmentUiModelDescriptor(controller), new Rectangle(5, 740, 600, 200));
        }

        private void AddCompany(string caption, Customs.BD.Header.HxCompanyInputControls company, int top)
        {
            Add(controller.GetDocumentCaption(caption), new Rectangle(5, top, 90, 19));
            Add(company.EoriNrTextBox, new Rectangle(100, top, 200, 19));
            Add(company.Title1TextBox, new Rectangle(310, top, 295, 19));
            Add(company.StreetTextBox, new Rectangle(100, top + 25, 200, 19));
            Add(company.CityTextBox, new Rectangle(310, top + 25, 295, 19));
        }
    }
}
