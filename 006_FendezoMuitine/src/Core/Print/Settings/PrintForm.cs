using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace Fendezo.Muitine.Core.Print.Settings
{
    /// <summary>
    /// Print settings of one printed form (blank) of a document: printer, shifts, copies, paper.
    /// </summary>
    public class PrintForm : OrmEntityRowCore
    {
        /// <summary>
        /// Name of the document group the form belongs to.
        /// </summary>
        public string GroupName { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string PrinterName { get; set; }

        public int PushDownMM { get; set; }

        public int PushRightMM { get; set; }

        public int EmptySpaceFromBottomInMM { get; set; }

        public int PrintCopyCount { get; set; } = 1;

        public PaperKind PageSize { get; set; } = PaperKind.A4;

        public string PaperSize => PageSize.ToString();

        /// <summary>
        /// The form printed first for the document.
        /// </summary>
        public bool IsMainForm { get; set; }

        /// <summary>
        /// The settings store this form was read from; Save writes it back.
        /// </summary>
        internal PrintData Owner { get; set; }

        /// <summary>
        /// The printers installed on this computer.
        /// </summary>
        public List<EnumerationItem> Printers
        {
            get
            {
                return PrinterSettings.InstalledPrinters.Cast<string>()
                    .Select(name => new EnumerationItem(name, sender => name))
                    .ToList();
            }
        }

        /// <summary>
        /// Marking a form as main clears the mark of the other forms of its group; the settings
        /// are then written to their file.
        /// </summary>
        public override void Save()
        {
            if (Owner == null)
                return;
            if (IsMainForm)
                foreach (var other in Owner.GetGroupForms(GroupName).Where(item => item != this))
                    other.IsMainForm = false;
            Owner.Save();
        }
    }
}
