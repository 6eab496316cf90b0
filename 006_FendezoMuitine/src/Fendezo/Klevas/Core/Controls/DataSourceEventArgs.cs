using Fendezo.Klevas.Core.Orm;
using System;
using System.Drawing;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// A request about a data row: the row, and the screen area of the control that asked, so a
    /// form shown for it can be placed beside that control.
    /// </summary>
    public class DataSourceEventArgs : EventArgs
    {
        public DataSourceEventArgs()
        {
        }

        public DataSourceEventArgs(OrmEntityRowCore dataSource)
        {
            DataSource = dataSource;
        }

        public DataSourceEventArgs(OrmEntityRowCore dataSource, Rectangle area)
        {
            DataSource = dataSource;
            Area = area;
        }

        /// <summary>
        /// The row the request is about; a picker form leaves the picked row here.
        /// </summary>
        public OrmEntityRowCore DataSource { get; set; }

        /// <summary>
        /// Screen rectangle of the control the request came from; empty when unknown.
        /// </summary>
        public Rectangle Area { get; set; }

        /// <summary>
        /// Set by the handler when it dealt with the request (or when the request is refused).
        /// </summary>
        public bool Cancel { get; set; }

        public string SearchText { get; set; }

        /// <summary>
        /// Set by a handler whose work failed, for the requester to see.
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Filter a picker list opens with.
        /// </summary>
        public string DefaultFilter { get; set; }

        /// <summary>
        /// Order a picker list opens with.
        /// </summary>
        public string DefaultOrder { get; set; }

        /// <summary>
        /// The picker the request came from.
        /// </summary>
        public UiModelPickerDescriptor PickerModel { get; set; }
    }
}
