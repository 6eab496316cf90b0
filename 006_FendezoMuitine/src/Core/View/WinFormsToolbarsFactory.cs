/*
 * Creates a new ribbon part, context menu or host on each property read, each wrapping a fresh
 * native control: a panel for the ribbon, a tab page for a tab, a group box for a panel and a
 * button for a button.
 */
using System.Drawing;
using System.Windows.Forms;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Core.View
{
	public class WinFormsToolbarsFactory : UiToolbarsFactory
	{
		public override IUiRibbon Ribbon { get { return new WinFormsRibbon(new Panel()); } }

		public override IUiRibbonTab RibbonTab { get { return new WinFormsRibbonTab(new TabPage()); } }

		public override IUiRibbonPanel RibbonPanel { get { return new WinFormsRibbonPanel(new GroupBox()); } }

		public override IUiRibbonButton RibbonButton { get { return new WinFormsRibbonButton(new Button()); } }

		public override IUiRibbonItem RibbonSeparator
		{
			// The separator is a 2-pixel-wide sunken label that appears as a thin vertical line.
			get { return new WinFormsRibbonItem<Label>(new Label { AutoSize = false, Width = 2, Height = 56, BorderStyle = BorderStyle.Fixed3D, Margin = new Padding(3, 2, 3, 2) }); }
		}

		public override IUiRibbonHost RibbonHost { get { return new WinFormsRibbonHost(new Panel()); } }

		public override IUiContextMenu ContextMenu { get { return new WinFormsContextMenu(new ContextMenuStrip()); } }
	}
}
