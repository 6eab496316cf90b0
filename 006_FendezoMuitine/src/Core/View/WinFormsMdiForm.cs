using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Menu;

namespace Fendezo.Muitine.Core.View
{
	/// <summary>
	/// The main window: the ribbon at the top, information lines below it, child windows in the
	/// rest.
	/// </summary>
	public class WinFormsMdiForm : WinFormsForm, IUiMdiForm
	{
		private readonly Panel infoLines = new Panel { Dock = DockStyle.Top, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
		private readonly Dictionary<UiKeys, MenuItemDescriptor> shortcuts = new Dictionary<UiKeys, MenuItemDescriptor>();
		private readonly Timer enabledTimer = new Timer { Interval = 500 };

		/// <summary>
		/// The main window's form: command keys pressed anywhere in it or in its child windows
		/// reach the menu's shortcuts first.
		/// </summary>
		private class MainWindow : Form
		{
			public Func<Keys, bool> ShortcutHandler;

			protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
			{
				if (ShortcutHandler != null && ShortcutHandler(keyData))
					return true;
				return base.ProcessCmdKey(ref msg, keyData);
			}
		}

		public WinFormsMdiForm(IUiRibbon ribbon) : base(new MainWindow())
		{
			((MainWindow)Control).ShortcutHandler = RunShortcut;
			Control.IsMdiContainer = true;
			// Without a window manager (X11) maximizing does not resize the window, so it opens with the screen's size.
			Control.Bounds = Screen.PrimaryScreen.WorkingArea;
			Control.WindowState = FormWindowState.Maximized;
			Ribbon = ribbon;
			var quickAccessRow = (ribbon as WinFormsRibbon)?.QuickAccessRow;
			Toolbar = quickAccessRow != null ? new WinFormsToolbar(quickAccessRow) : null;
			Control.Controls.Add(infoLines);
			Control.Controls.Add((Control)ribbon.NativeControl);
			// The ribbon's enabled states follow their getters while the window is open.
			enabledTimer.Tick += (sender, e) => RefreshEnabledStates();
			Control.Shown += (sender, e) => enabledTimer.Start();
			// The main window on screen is the one UiSystem opens child windows in.
			Control.Load += (sender, e) => Klevas.Core.Application.UiSystem.MainForm = this;
			Control.FormClosed += (sender, e) => enabledTimer.Stop();
		}

		public IUiRibbon Ribbon { get; private set; }

		public IUiToolbar Toolbar { get; private set; }

		public Func<MenuDescriptorCore> MenuDescriptorGetter { get; set; }

		public void SetMdiChild(IUiForm form)
		{
			var child = form?.NativeControl as Form;
			if (child == null || child == Control)
				return;
			child.MdiParent = Control;
			// A window with no size of its own fills the area the child windows open in.
			if (form.InitialSize == Size.Empty)
			{
				child.StartPosition = FormStartPosition.Manual;
				child.Bounds = new Rectangle(Point.Empty, Control.Controls.OfType<MdiClient>().First().ClientSize);
			}
		}

		public IUiForm GetActiveChildForm()
		{
			return GetWrapper(Control.ActiveMdiChild) as IUiForm;
		}

		public IEnumerable<IUiForm> GetMdiChildren()
		{
			return Control.MdiChildren.Select(child => GetWrapper(child) as IUiForm).Where(child => child != null).ToList();
		}

		/// <summary>
		/// The child window with that caption, inside the main window or floating above it.
		/// </summary>
		public IUiForm GetChildFormByCaption(string caption)
		{
			var floating = Control.OwnedForms.Select(child => GetWrapper(child) as IUiForm).Where(child => child != null);
			return GetMdiChildren().Concat(floating).FirstOrDefault(child => child.Text == caption);
		}

		/// <summary>
		/// Top bars become ribbon tabs (the quick access bar a row of its own), their bars panels,
		/// bars inside panels drop-down buttons; commands become buttons.
		/// </summary>
		public void RefreshMenu()
		{
			var menu = MenuDescriptorGetter?.Invoke();
			Ribbon.SuspendDrawing();
			try
			{
				Ribbon.UiTabs.Clear();
				Ribbon.Clear();
				shortcuts.Clear();
				if (menu == null)
					return;
				foreach (var bar in menu.Items)
				{
					if (bar.Key == MenuDescriptorCore.QuickAccessBar)
					{
						if (bar.Items.Count == 0)
							continue;
						var quickPanel = CreatePanel(bar);
						Ribbon.AddControl(quickPanel);
						continue;
					}
					var tab = Factory.Toolbars.RibbonTab;
					tab.Text = bar.Caption;
					IUiRibbonPanel loosePanel = null;
					foreach (var item in bar.Items)
					{
						if (item.Type == MenuItemType.Bar)
						{
							tab.UiPanels.Add(CreatePanel(item));
							continue;
						}
						if (loosePanel == null)
						{
							loosePanel = Factory.Toolbars.RibbonPanel;
							tab.UiPanels.Add(loosePanel);
						}
						loosePanel.UiItems.Add(CreateItem(item, true));
					}
					Ribbon.UiTabs.Add(tab);
				}
				RefreshEnabledStates();
			}
			finally
			{
				Ribbon.ResumeDrawing();
			}
		}

		private static UiUserInterface Factory
		{
			get { return Klevas.Core.Application.UiSystem.Instance.Factory.UserInterface; }
		}

		private IUiRibbonPanel CreatePanel(MenuItemDescriptor bar)
		{
			var panel = Factory.Toolbars.RibbonPanel;
			panel.Text = bar.Caption;
			foreach (var item in bar.Items)
				panel.UiItems.Add(CreateItem(item, true));
			return panel;
		}

		private IUiRibbonItem CreateItem(MenuItemDescriptor item, bool onPanel)
		{
			if (item.Type == MenuItemType.Separator)
				return Factory.Toolbars.RibbonSeparator;
			var button = Factory.Toolbars.RibbonButton;
			button.Text = item.Caption;
			button.Image = item.Image;
			button.IsEnabledGetter = item.IsEnabledGetter;
			var size = onPanel && !item.IsMediumSize ? UiRibbonElementSizeMode.Large : UiRibbonElementSizeMode.Medium;
			button.UiMinSizeMode = size;
			button.UiMaxSizeMode = size;
			if (item.Type == MenuItemType.Bar)
			{
				button.UiStyle = UiRibbonButtonStyle.DropDown;
				foreach (var child in item.Items)
					button.UiDropDownItems.Add(CreateItem(child, false));
			}
			else
			{
				button.Click += (sender, e) => Execute(item);
				if (item.ShortcutKeys != UiKeys.None)
				{
					shortcuts[item.ShortcutKeys] = item;
					button.ToolTipText = item.Caption + " (" + item.ShortcutKeys.ToString().Replace(", ", "+") + ")";
				}
			}
			return button;
		}

		private void Execute(MenuItemDescriptor item)
		{
			if (item.Action == null || !item.IsEnabled)
				return;
			try
			{
				// The focus stays in the document's box while a command runs: what was typed there is taken first.
				(WinFormsWrappers.Get(WinFormsWrappers.GetFocusedDocumentControl(Control)) as IUiBindableControl)?.Validate();
				item.Action();
			}
			catch (Exception ex)
			{
				UiExceptionBox.Show(ex);
			}
		}

		private bool RunShortcut(Keys keyData)
		{
			MenuItemDescriptor item;
			if (!shortcuts.TryGetValue((UiKeys)keyData, out item))
				return false;
			Execute(item);
			return true;
		}

		private void RefreshEnabledStates()
		{
			Ribbon.RefreshItems(item =>
			{
				if (item.IsEnabledGetter == null)
					return;
				try
				{
					item.Enabled = item.IsEnabledGetter();
				}
				catch (Exception)
				{
					item.Enabled = false;
				}
			});
		}

		/// <summary>
		/// A text starting with \b is shown in bold.
		/// </summary>
		public void ShowInfoLine(InfoLineType type, string text, InfoLineBehaviour behaviour, Action action = null, Color? color = null, Color? backColor = null, Font font = null)
		{
			var line = new Panel { Dock = DockStyle.Top, Height = 24, Padding = new Padding(6, 3, 6, 3) };
			line.BackColor = backColor ?? (type == InfoLineType.Warning ? Color.LightSalmon : SystemColors.Info);
			var bold = text != null && text.StartsWith("\\b", StringComparison.Ordinal);
			if (bold)
				text = text.Substring(2);
			var baseFont = font ?? Control.Font;
			Label label = type == InfoLineType.Link || action != null ? new LinkLabel() : new Label();
			label.Text = text ?? "";
			label.AutoSize = true;
			label.Dock = DockStyle.Left;
			label.Font = bold ? new Font(baseFont, FontStyle.Bold) : baseFont;
			label.ForeColor = color ?? SystemColors.InfoText;
			if (label is LinkLabel && action != null)
				((LinkLabel)label).LinkClicked += (sender, e) => action();
			line.Controls.Add(label);
			if (behaviour == InfoLineBehaviour.CanBeClosed)
			{
				var close = new Button { Text = "x", Dock = DockStyle.Right, Width = 22, FlatStyle = FlatStyle.Flat };
				close.FlatAppearance.BorderSize = 0;
				close.Click += (sender, e) =>
				{
					infoLines.Controls.Remove(line);
					line.Dispose();
				};
				line.Controls.Add(close);
			}
			infoLines.Controls.Add(line);
		}
	}
}
