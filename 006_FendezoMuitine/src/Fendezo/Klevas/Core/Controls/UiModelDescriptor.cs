/*
 * The Add calls made during Initialize only record members into groups of rows of cells; nothing
 * is placed until GetControl turns those lists into locations and sizes inside one container.
 * Initialize must come first, because Factory is null until then and several Add paths read it.
 * Initialize clears groups and ControlsList, so calling it again rebuilds the layout instead of
 * appending to it. GetControl reads groups without clearing them, so each call lays out the same
 * recorded controls again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Fendezo.Klevas.Core.Controls
{
    /// <summary>
    /// Lays out the controls of a controller. InitializeComponents adds them row by row: each Add
    /// puts a member into the next cell of the current row, UiModelNextLine starts a new row and the
    /// group marks start a new group. Within a group, the cells of all rows line up in columns as
    /// wide as their widest single-cell member. A captioned model control takes one cell for its
    /// caption and control together, or with columnSpan false one cell for each. addLine is the
    /// number of cells a member spans; it is stretched over them.
    /// </summary>
    public class UiModelDescriptor<T> : IUiModelDescriptor, IDisposable where T : IUiModelController
    {
        /// <summary>
        /// Spacing values in the same units as control locations and sizes. Margin is both the left
        /// and top offset and the space added at the right and bottom of the container.
        /// </summary>
        private const int Margin = 5;
        private const int HorizontalSpacing = 5;
        private const int VerticalSpacing = 4;
        private const int GroupSpacing = 8;
        private const int CaptionAboveSpacing = 2;

        protected T controller;

        private readonly List<LayoutGroup> groups = new List<LayoutGroup>();

        /// <summary>
        /// Uses the given controller; Initialize gives it the factory only if it has none.
        /// </summary>
        public UiModelDescriptor(T controller)
        {
            this.controller = controller;
        }

        /// <summary>
        /// Activator.CreateInstance&lt;T&gt; needs T to have a public parameterless constructor and
        /// throws MissingMethodException at run time otherwise, because the class has no new()
        /// constraint.
        /// </summary>
        public UiModelDescriptor()
        {
            this.controller = Activator.CreateInstance<T>();
        }

        public T Controller
        {
            get { return controller; }
        }

        IUiModelController IUiModelDescriptor.Controller
        {
            get { return controller; }
        }

        public Factory Factory { get; protected set; }

        /// <summary>
        /// GetControl copies this to the container; when it is left at None and a resizable custom
        /// group exists, the container is docked Fill instead.
        /// </summary>
        public UiDockStyle UiDockStyle { get; set; } = UiDockStyle.None;

        public bool AutoSize { get; set; }

        /// <summary>
        /// Every control the descriptor placed, in the order they were added.
        /// </summary>
        protected List<IUiControl> ControlsList { get; } = new List<IUiControl>();

        /// <summary>
        /// Run by Initialize after InitializeComponents.
        /// </summary>
        public Action AdditionalInitializeFunction { get; set; }

        /// <summary>
        /// The container GetControl built last.
        /// </summary>
        public IUiControl Control { get; protected set; }

        public virtual void Initialize(Factory factory)
        {
            Factory = factory;
            // A controller made by the parameterless constructor gets the factory and a new row.
            if (controller != null && controller.Factory == null)
                controller.Initialize(factory, null);
            // Clearing here makes Initialize repeatable: a second call starts from no groups and
            // no controls rather than adding to the earlier layout.
            groups.Clear();
            ControlsList.Clear();
            InitializeComponents();
            // This runs after InitializeComponents, so anything it adds lands in the last group
            // and row the subclass left open.
            AdditionalInitializeFunction?.Invoke();
        }

        /// <summary>
        /// Subclasses override this and call Add in layout order: left to right within a row, top
        /// to bottom across rows and groups.
        /// </summary>
        protected virtual void InitializeComponents()
        {
        }

        /// <summary>
        /// Every Add overload goes through AddMember. The defaults are one cell and columnSpan
        /// true, and each overload returns this so calls can be chained.
        /// </summary>
        public UiModelDescriptor<T> Add(IUiModelMember member)
        {
            return AddMember(member, 1, true);
        }

        public UiModelDescriptor<T> Add(IUiModelMember member, bool columnSpan)
        {
            return AddMember(member, 1, columnSpan);
        }

        public UiModelDescriptor<T> Add(IUiModelMember member, int addLine)
        {
            return AddMember(member, addLine, true);
        }

        public UiModelDescriptor<T> Add(IUiModelMember member, int addLine, bool columnSpan)
        {
            return AddMember(member, addLine, columnSpan);
        }

        public UiModelDescriptor<T> Add(IUiControl control)
        {
            return AddMember(control, 1, true);
        }

        public UiModelDescriptor<T> Add(IUiControl control, bool columnSpan)
        {
            return AddMember(control, 1, columnSpan);
        }

        public UiModelDescriptor<T> Add(IUiControl control, int addLine)
        {
            return AddMember(control, addLine, true);
        }

        public UiModelDescriptor<T> Add(IUiControl control, int addLine, bool columnSpan)
        {
            return AddMember(control, addLine, columnSpan);
        }

        /// <summary>
        /// A text label over the given number of cells; an editable label looks like a read-only
        /// input box.
        /// </summary>
        public UiModelDescriptor<T> Add(string text, int columns = 1, bool editableLabel = false)
        {
            // Reads Factory, so this overload fails before Initialize has set it. A null text
            // becomes an empty label.
            IUiControl label = editableLabel ? (IUiControl)Factory.UserInterface.TextBoxes.ViewTextBox : Factory.UserInterface.TextBoxes.CaptionTextBox;
            label.Text = text ?? "";
            return AddMember(label, columns, true);
        }

        /// <summary>
        /// A text of the given kind in one cell; columnSpan as for the other members.
        /// </summary>
        public UiModelDescriptor<T> Add(string text, InformationType informationType, bool columnSpan = true)
        {
            IUiControl label = Factory.UserInterface.TextBoxes.CaptionTextBox;
            label.Text = text ?? "";
            return AddMember(label, 1, columnSpan);
        }

        /// <summary>
        /// The type tests run in order, and a member matching several of them takes the first.
        /// Markers come first, then nested models, then IUiModelControl before plain IUiControl,
        /// then IUiModelDescriptor. A null member is ignored; any other type throws
        /// ArgumentException.
        /// </summary>
        private UiModelDescriptor<T> AddMember(object member, int span, bool columnSpan)
        {
            if (member == null)
                return this;

            if (member is UiModelNextLine)
            {
                // NextLine opens an empty row in the current group. Two in a row leave an empty
                // row, which GetControl skips.
                CurrentGroup.Rows.Add(new List<LayoutCell>());
                return this;
            }

            if (member is UiModelGroupSeparator separator)
            {
                // A separator starts a new group headed by its control. The control is also stored
                // back on the separator, so it can reach the header later.
                var group = new LayoutGroup();
                group.Separator = separator;
                group.Header = GetSeparatorControl(separator);
                separator.Control = group.Header;
                ControlsList.Add(group.Header);
                groups.Add(group);
                return this;
            }

            if (member is UiModelGroupSimple)
            {
                // A simple group has no header; it only adds GroupSpacing above itself when it is
                // not the first group shown.
                groups.Add(new LayoutGroup() { Gap = GroupSpacing });
                return this;
            }

            if (member is UiModelGroupCustom custom)
            {
                if (custom.Control != null)
                {
                    // A custom control fills a group of its own. A null control adds nothing here,
                    // only the fresh group below.
                    groups.Add(new LayoutGroup() { Custom = custom.Control, CustomResizable = custom.Resizable, Gap = VerticalSpacing });
                    ControlsList.Add(custom.Control);
                }
                // Whatever follows goes below the custom control.
                groups.Add(new LayoutGroup());
                return this;
            }

            if (member is UiModelDoublePanel doublePanel)
            {
                AddCell(doublePanel.GetControl(), span);
                return this;
            }

            if (member is UiModelUserControl userControl)
            {
                // Nested models get this descriptor's factory only when they have none, so one
                // that was already initialized keeps its own.
                if (userControl.Factory == null)
                    userControl.Initialize(Factory);
                AddCell(userControl.GetControl(), span);
                return this;
            }

            // A UiModelForm skips this branch and goes on to the later tests, ending in the
            // exception if none matches.
            if (member is UiModelContainer modelContainer && !(member is UiModelForm))
            {
                if (modelContainer.Factory == null)
                    modelContainer.Initialize(Factory);
                AddCell(modelContainer.GetControl(), span);
                return this;
            }

            if (member is UiModelPickerDescriptor picker)
            {
                if (picker.Factory == null)
                    picker.Initialize(Factory);
                AddCell(picker.GetControl(), span);
                return this;
            }

            if (member is IUiModelControl modelControl)
            {
                // Without a caption, the view takes the cells alone.
                if (!modelControl.HasCaption)
                    AddCell(modelControl.View, span);
                else
                {
                    var uiModelControl = modelControl as UiModelControl;
                    // A UiModelControl brings its own caption control; other model controls get a
                    // new caption text box. If CaptionControl is null, the cell is laid out as if
                    // it had no caption.
                    IUiControl caption = uiModelControl != null ? uiModelControl.CaptionControl : GetCaptionControl(modelControl.Caption);
                    // Caption-above wins over columnSpan: the caption sits above the view in the
                    // same cell whatever columnSpan says.
                    if (uiModelControl != null && !uiModelControl.IsCaptionInFirstColumn)
                        AddCell(modelControl.View, span, caption, true);
                    else if (columnSpan)
                        AddCell(modelControl.View, span, caption);
                    else
                    {
                        // With columnSpan false the caption takes one cell and the view follows
                        // with its span. For example, span 2 uses three columns: one for the
                        // caption and two for the view.
                        AddCell(caption, 1);
                        AddCell(modelControl.View, span);
                    }
                }
                return this;
            }

            if (member is IUiControl control)
            {
                AddCell(control, span);
                return this;
            }

            if (member is IUiModelDescriptor descriptor)
            {
                if (descriptor.Factory == null)
                    descriptor.Initialize(Factory);
                AddCell(descriptor.GetControl(), span);
                return this;
            }

            throw new ArgumentException($"{member.GetType().Name} cannot be laid out by a descriptor", nameof(member));
        }

        private IUiControl GetCaptionControl(string text)
        {
            IUiControl caption = Factory.UserInterface.TextBoxes.CaptionTextBox;
            caption.Text = text ?? "";
            return caption;
        }

        private IUiControl GetSeparatorControl(UiModelGroupSeparator separator)
        {
            // The gradient subclass is tested first, so every other separator gets the plain
            // GroupSeparator.
            IUiControl control = separator is UiModelGradientGroupSeparator
                ? (IUiControl)Factory.UserInterface.Containers.GradientGroupSeparator
                : Factory.UserInterface.Containers.GroupSeparator;
            control.Text = separator.Caption ?? "";
            return control;
        }

        /// <summary>
        /// Creates an implicit first group on demand, with no header and a Gap of 0, so members
        /// added before any group marker still have a place.
        /// </summary>
        private LayoutGroup CurrentGroup
        {
            get
            {
                if (groups.Count == 0)
                    groups.Add(new LayoutGroup());
                return groups[groups.Count - 1];
            }
        }

        /// <summary>
        /// A cell holding the control, with the caption before it when one is given.
        /// </summary>
        private void AddCell(IUiControl control, int span, IUiControl caption = null, bool captionAbove = false)
        {
            // A null control, for example from a nested GetControl, is dropped without taking a
            // cell.
            if (control == null)
                return;
            var group = CurrentGroup;
            if (group.Rows.Count == 0)
                group.Rows.Add(new List<LayoutCell>());
            // The span is clamped to at least 1, so an addLine of 0 or below takes one cell. The
            // caption is listed before its control in ControlsList.
            group.Rows[group.Rows.Count - 1].Add(new LayoutCell() { Control = control, Caption = caption, CaptionAbove = captionAbove, Span = Math.Max(1, span) });
            if (caption != null)
                ControlsList.Add(caption);
            ControlsList.Add(control);
        }

        /// <summary>
        /// The container GetControl lays the members out in.
        /// </summary>
        protected virtual IUiContainer GetPickerContainer()
        {
            // Override to lay the members out in another container; GetControl calls this once per
            // call.
            return Factory.UserInterface.Containers.Panel;
        }

        public virtual IUiControl GetControl()
        {
            IUiContainer container = GetPickerContainer();
            container.UiDockStyle = UiDockStyle;
            container.SuspendLayout();

            // y is the running top edge and width the running right edge. Headers and resizable
            // custom controls are collected so they can be widened once the final width is known.
            int y = Margin;
            int width = 0;
            var fullWidthControls = new List<IUiControl>();

            foreach (var group in groups)
            {
                // Empty groups take no space and add no gap; the group opened after a custom
                // control is one of these when nothing follows it.
                if (group.IsEmpty)
                    continue;
                // The gap applies only once something has been placed, so the first group shown
                // starts at Margin.
                if (y > Margin)
                    y += group.Gap;

                if (group.Header != null)
                {
                    group.Header.Location = new Point(Margin, y);
                    container.AddControl(group.Header);
                    fullWidthControls.Add(group.Header);
                    y += group.Header.Height + VerticalSpacing;
                }

                // A custom group holds only its control, so the row layout below is skipped for
                // it.
                if (group.Custom != null)
                {
                    group.Custom.Location = new Point(Margin, y);
                    container.AddControl(group.Custom);
                    width = Math.Max(width, Margin + group.Custom.Width);
                    if (group.CustomResizable)
                        fullWidthControls.Add(group.Custom);
                    y += group.Custom.Height + VerticalSpacing;
                    continue;
                }

                // Column widths come from the single-cell members of all rows of the group.
                var columnWidths = new List<int>();
                foreach (var row in group.Rows)
                {
                    int column = 0;
                    foreach (var cell in row)
                    {
                        // Spanning cells only extend the list with zeros. For example, a row
                        // holding A (width 100) and B (span 2), followed by a row holding C (80),
                        // D (60) and E (50), gives widths [100, 60, 50].
                        while (columnWidths.Count < column + cell.Span)
                            columnWidths.Add(0);
                        if (cell.Span == 1)
                            columnWidths[column] = Math.Max(columnWidths[column], cell.Width);
                        column += cell.Span;
                    }
                }
                // One left edge per column plus one past the last, used as the right end. Widths
                // [100, 60, 50] give [5, 110, 175, 230]. A zero-width column adds no spacing.
                var columnLefts = new int[columnWidths.Count + 1];
                columnLefts[0] = Margin;
                for (int i = 0; i < columnWidths.Count; i++)
                    columnLefts[i + 1] = columnLefts[i] + columnWidths[i] + (columnWidths[i] > 0 ? HorizontalSpacing : 0);

                // The row tops and the starting column of each cell are kept for AddGridLines.
                var rowTops = new List<int>();
                var rowCellColumns = new List<List<int>>();
                foreach (var row in group.Rows)
                {
                    // Empty rows, from consecutive NextLine markers, take no height.
                    if (row.Count == 0)
                        continue;
                    rowTops.Add(y);
                    var cellColumns = new List<int>();
                    rowCellColumns.Add(cellColumns);
                    int x = Margin;
                    int column = 0;
                    int rowHeight = 0;
                    foreach (var cell in row)
                    {
                        cellColumns.Add(column);
                        // A cell starts at its column edge, or further right when an earlier,
                        // wider cell in the row pushed x past that edge, so cells never overlap.
                        int left = Math.Max(x, columnLefts[column]);
                        int controlLeft = left;
                        int controlTop = y;
                        if (cell.Caption != null)
                        {
                            cell.Caption.Location = new Point(left, y);
                            container.AddControl(cell.Caption);
                            // A caption above moves the control down by the caption height plus 2.
                            // A caption beside it moves the control right by the caption width
                            // plus 5.
                            if (cell.CaptionAbove)
                                controlTop = y + cell.Caption.Height + CaptionAboveSpacing;
                            else
                                controlLeft = left + cell.Caption.Width + HorizontalSpacing;
                            rowHeight = Math.Max(rowHeight, cell.Caption.Height);
                        }
                        if (cell.Span > 1)
                        {
                            // A spanning member is stretched over the cells it spans.
                            int spanWidth = columnLefts[column + cell.Span] - HorizontalSpacing - controlLeft;
                            if (spanWidth > cell.Control.Width)
                                cell.Control.Width = spanWidth;
                        }
                        cell.Control.Location = new Point(controlLeft, controlTop);
                        container.AddControl(cell.Control);
                        // The next cell starts after the wider of the control's right edge and the
                        // cell's measured width.
                        x = Math.Max(controlLeft + cell.Control.Width, left + cell.Width) + HorizontalSpacing;
                        column += cell.Span;
                        // The row height counts a caption above its control, because controlTop is
                        // already below y.
                        rowHeight = Math.Max(rowHeight, controlTop - y + cell.Control.Height);
                    }
                    // width is the right edge of the widest row, without its trailing spacing.
                    width = Math.Max(width, x - HorizontalSpacing);
                    y += rowHeight + VerticalSpacing;
                }

                // Grid lines are drawn only for a separator group that asks for them and has at
                // least one non-empty row. y here is the bottom of the group, including the last
                // row's spacing.
                if (group.Separator != null && group.Separator.HasGridLines && rowTops.Count > 0)
                    AddGridLines(container, group.Separator.GridLinesNoMargins, rowTops, rowCellColumns, y, columnLefts);
            }

            // The container takes its size before the members are anchored to it, so that they
            // keep their widths inside it.
            container.Size = new Size(width + Margin, y - VerticalSpacing + Margin);
            // Headers and resizable custom controls are widened to reach from Margin to the widest
            // row, never narrowed. They are then anchored left and right so they follow the
            // container's width.
            foreach (var control in fullWidthControls)
            {
                control.Width = Math.Max(control.Width, width - Margin);
                control.UiAnchorStyle = UiAnchorStyle.Top | UiAnchorStyle.Left | UiAnchorStyle.Right;
            }

            // A resizable custom group follows the size of the container, the last one also its
            // height; the container then fills its parent.
            var resizable = groups.Where(group => group.Custom != null && group.CustomResizable).ToList();
            if (resizable.Count > 0)
            {
                // Only the last non-empty group, if it is a resizable custom one, is anchored on
                // all four edges. A resizable custom group followed by rows only stretches
                // sideways.
                var lastGroup = groups.LastOrDefault(group => !group.IsEmpty);
                if (lastGroup != null && lastGroup.CustomResizable)
                    lastGroup.Custom.UiAnchorStyle = UiAnchorStyle.All;
                // A dock style the caller set is kept; only None is replaced by Fill.
                if (UiDockStyle == UiDockStyle.None)
                    container.UiDockStyle = UiDockStyle.Fill;
            }

            container.ResumeLayout();
            // Control remembers the container of the latest call.
            Control = container;
            return container;
        }

        /// <summary>
        /// One-pixel lines above each row and below the last one, and between the cells of each
        /// row (a spanning cell is not crossed).
        /// </summary>
        private void AddGridLines(IUiContainer container, bool noMargins, List<int> rowTops, List<List<int>> rowCellColumns, int groupBottom, int[] columnLefts)
        {
            // With margins, both shifts are 3 (4/2+1 and 5/2+1), which puts the lines inside the
            // gaps between cells. With noMargins they sit 1 from the edges.
            int verticalShift = noMargins ? 1 : VerticalSpacing / 2 + 1;
            int horizontalShift = noMargins ? 1 : HorizontalSpacing / 2 + 1;
            int left = columnLefts[0] - horizontalShift;
            // With column edges [5, 110, 175, 230], left is 2 and right is 230 − 5 + 2 = 227.
            int right = columnLefts[columnLefts.Length - 1] - HorizontalSpacing + (noMargins ? 0 : HorizontalSpacing / 2);
            var lineTops = rowTops.Select(rowTop => rowTop - verticalShift).ToList();
            // lineTops has one entry per row plus the bottom line, so lineTops[i + 1] always
            // exists for row i.
            lineTops.Add(groupBottom - VerticalSpacing + (noMargins ? 0 : VerticalSpacing / 2));

            foreach (int lineTop in lineTops)
                container.AddControl(GetLine(new Rectangle(left, lineTop, right - left + 1, 1)));
            for (int i = 0; i < rowCellColumns.Count; i++)
            {
                // Vertical lines go only where a cell starts, plus the right edge, so a spanning
                // cell is not crossed. Distinct drops the duplicate that appears when a cell
                // starts at the right edge.
                var lineLefts = rowCellColumns[i].Select(column => columnLefts[column] - horizontalShift).Concat(new[] { right }).Distinct();
                foreach (int lineLeft in lineLefts)
                    container.AddControl(GetLine(new Rectangle(lineLeft, lineTops[i], 1, lineTops[i + 1] - lineTops[i] + 1)));
            }
        }

        private IUiControl GetLine(Rectangle bounds)
        {
            // Each line is its own panel, one pixel thick, filled with SystemColors.ControlDark.
            IUiContainer line = Factory.UserInterface.Containers.Panel;
            line.BackColor = SystemColors.ControlDark;
            line.Location = bounds.Location;
            line.Size = bounds.Size;
            return line;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose(true) only empties groups and ControlsList.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                groups.Clear();
                ControlsList.Clear();
            }
        }

        private class LayoutCell
        {
            public IUiControl Control;
            public IUiControl Caption;
            public int Span;

            public bool CaptionAbove;

            /// <summary>
            /// A caption beside the control adds its width plus spacing: caption 60 and control 100
            /// give 165. A caption above gives the wider of the two, 100.
            /// </summary>
            public int Width
            {
                get
                {
                    if (Caption == null)
                        return Control.Width;
                    return CaptionAbove ? Math.Max(Caption.Width, Control.Width) : Caption.Width + HorizontalSpacing + Control.Width;
                }
            }
        }

        private class LayoutGroup
        {
            public UiModelGroupSeparator Separator;
            public IUiControl Header;
            public IUiControl Custom;
            public bool CustomResizable;
            /// <summary>
            /// The gap is 0 unless a group marker set it; it is added above the group only when
            /// something is already placed.
            /// </summary>
            public int Gap;
            public readonly List<List<LayoutCell>> Rows = new List<List<LayoutCell>>();

            public bool IsEmpty
            {
                // Empty means no header, no custom control and no row holding a cell.
                get { return Header == null && Custom == null && Rows.All(row => row.Count == 0); }
            }
        }
    }
}
