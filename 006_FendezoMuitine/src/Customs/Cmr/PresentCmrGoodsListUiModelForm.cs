#if CMRMOD
using Fendezo.Customs.Managers.Bd;
using Fendezo.Customs.Managers.Cmr;
using Fendezo.Customs.Managers.Document;
#endif
using Fendezo.Klevas.Core;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Customs.Cmr
{
	public class PresentCmrGoodsListUiModelForm : UiModelDataForm
	{
		private CmrDocument dataSource;
		private PresentCmrGoodsListDescriptor descriptor;

		private IUiControl savesButton;
		private IUiBindableControl cancelButtons;
		private IUiContainer container;
		private IUiForm form;
		private PresentCmrGoodsListUiModelController controller;
		private DataSourceEventArgs eventArgs = null;

		public PresentCmrGoodsListUiModelForm(DataSourceEventArgs eventArgs = null)
		{
			UiFormStyle = UiFormStyle.Dialog;
			this.eventArgs = eventArgs;

			dataSource = eventArgs.DataSource as CmrDocument;
		}

		protected override string GetCaption()
		{
			string caption = "";

			caption = Fendezo.Klevas.Lang.GetString("PerkelimasIsBdICmr");

			return caption;
		}

		private IUiControl SavesButton { get { return savesButton; } }
		private IUiControl CancelButtons { get { return cancelButtons; } }

		protected override IUiContainer GetDataContainer()
		{
			container = Factory.UserInterface.Containers.Panel;

			container.UiDockStyle = UiDockStyle.Fill;
			container.Size = new Size(900, 600);

			#region Controller, descriptor

			controller = new PresentCmrGoodsListUiModelController(Factory, dataSource);
			descriptor = new PresentCmrGoodsListDescriptor(controller);
			descriptor.Initialize(Factory);


			#endregion
			#region Controls
			//Main container
			IUiControl uiContainer = descriptor.GetControl();
			uiContainer.UiDockStyle = UiDockStyle.Fill;
			uiContainer.TabIndex = 0;
			uiContainer.Size = new Size(800, 600);
			container.AddControl(uiContainer);

			savesButton = Factory.UserInterface.Buttons.Button;
			savesButton.Text = Fendezo.Klevas.Lang.GetString("Testi");
			savesButton.Click += (SaveCheck);
			savesButton.Size = new Size(100, 21);

			cancelButtons = Factory.UserInterface.Buttons.Button;
			cancelButtons.Text = Fendezo.Klevas.Lang.GetString("Nutraukti");
			cancelButtons.Click += (sender, e) => this.OnCancelClick(sender, e);
			cancelButtons.Size = new Size(100, 21);

			IUiInputContainer inputContainerForButtons = Factory.UserInterface.Containers.InputContainer;
			inputContainerForButtons.UiDockStyle = UiDockStyle.Left;
			inputContainerForButtons.AutoSize = false;
			inputContainerForButtons.Size = new Size(600, 35);
			IUiInputContainer container2 = Factory.UserInterface.Containers.InputContainer;
			container2.Set(savesButton, 0, 0);
			container2.TabIndex = 1;
			container2.Set(cancelButtons, 1, 0);
			CommandsAlignment = ContentAlignment.TopCenter;
			container2.UiDockStyle = UiDockStyle.Bottom;
			container2.Size = new Size(600, 23);
			container2.TabIndex = 1;
			inputContainerForButtons.Set(container2, 0, 0);

			container.AutoSize = false; //is sito buvo true ir desintia atrodo bloga.
			container.AddControl(inputContainerForButtons);

			container.Initialize();

			#endregion
			return container;
		}

		private void SaveCheck(object sender, EventArgs e)
		{
			var gridas = (controller.GoodsList?.Model as PresentCmrGoodsListUiModelListDescriptor)?.GridContents.Data.Rows;

			this.dataSource.Goods.Clear();
			this.dataSource.Goods.AddRange((from visi in gridas where visi.Cells[0].CellValue.ToString() == "True" select visi.Data as CmrGood)
				);

			Close();
		}

		public override IUiControl GetControl()
		{
			form = base.GetControl() as IUiForm;

			var control = container;
			control.UiDockStyle = UiDockStyle.Fill;
			form.AddControl(control);
			CloseOnEscape = true;

			form.AutoSize = false;
			form.Size = new Size(900, 1000);


			return form;
		}

		protected override IUiModelDescriptor GetDataDescriptor()
		{
			controller = new PresentCmrGoodsListUiModelController(Factory, dataSource);
			descriptor = new PresentCmrGoodsListDescriptor(controller);
			descriptor.Initialize(Factory);

			return descriptor;
		}

		public void OnRecordPick(object sender, PickEventArgs args)
		{
			OnAcceptClick(this, new EventArgs());
		}

	}
}
