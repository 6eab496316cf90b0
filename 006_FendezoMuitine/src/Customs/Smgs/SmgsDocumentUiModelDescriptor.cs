/*
 * Composes the SMGS document layout: after the base components are set up, six section descriptors
 * that share one controller are placed at fixed pixel offsets.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using System.Drawing;

namespace Fendezo.Muitine.Customs.Smgs
{
    public class SmgsDocumentUiModelDescriptor : MuitineDocumentUiModelDescriptor<SmgsDocumentUiModelController>
    {
        public SmgsDocumentUiModelDescriptor(SmgsDocumentUiModelController controller)
            : base(controller)
        { }

        public SmgsDocumentUiModelDescriptor()
        { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            Add(new Smgs11aUiModelDecriptor(controller), new Point(0, 0));
            Add(new Smgs11bUiModelDecriptor(controller), new Point(408, 0));

            // In this row the a-section goes on the right (x=387) and the b-section on the left,
            // the reverse of the row above, where 11a sits at x=0.
            Add(new Smgs12aUiModelDecriptor(controller), new Point(387, 454));
            Add(new Smgs12bUiModelDecriptor(controller), new Point(0, 454));

            // Sections 13a and 13b are stacked at x=0, 86 pixels apart.
            Add(new Smgs13aUiModelDecriptor(controller), new Point(0, 722));
            Add(new Smgs13bUiModelDecriptor(controller), new Point(0, 808));
        }
    }
}
