namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Layout mark: starts a new group headed by a separator line with the caption (no caption
    /// gives a bare line).
    /// </summary>
    public class UiModelGroupSeparator : IUiModelMember
    {
        public UiModelGroupSeparator()
        {
        }

        public UiModelGroupSeparator(string caption)
        {
            this.caption = caption;
        }

        private string caption;

        /// <summary>
        /// The caption; a change after the separator was made shows on it at once.
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value;
                if (Control != null)
                    Control.Text = value ?? "";
            }
        }

        /// <summary>
        /// Lines are drawn between the rows and the columns of the group.
        /// </summary>
        public bool HasGridLines { get; set; }

        /// <summary>
        /// The grid lines touch the cells instead of running through the middle of the gaps.
        /// </summary>
        public bool GridLinesNoMargins { get; set; }

        /// <summary>
        /// The separator control once the descriptor made it.
        /// </summary>
        public IUiControl Control { get; internal set; }
    }
}
