using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Fendezo.Klevas.Core.Query;

namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The commands of a list's ribbon that change the query's current setting (profile).
	/// </summary>
	public static class QuerySettingRibbonController
	{
		/// <summary>
		/// Opens the current setting's editor on the page given ("Columns": the columns shown, a
		/// box for each field of the query). On OK the setting takes the edit and onAccepted runs;
		/// returns whether the edit was accepted. The editor has the columns page only, so
		/// onlyStartPage changes nothing yet.
		/// </summary>
		public static bool EditCurrentProfile(QueryEngineCore engine, Factory factory, Action onAccepted, string startPage, bool onlyStartPage)
		{
			QuerySettingCore setting = engine?.CurrentSetting;
			if (setting == null)
				return false;

			IUiForm form = factory.UserInterface.Forms.ResizableDialogForm;
			form.Text = Lang.GetString(startPage);
			form.Size = new Size(400, 500);

			IUiContainer list = factory.UserInterface.Containers.Panel;
			list.AutoScroll = true;
			list.UiDockStyle = UiDockStyle.Fill;

			var boxes = new List<KeyValuePair<TemplateField, IUiBindableControl>>();
			foreach (TemplateField field in engine.Fields)
			{
				IUiBindableControl box = factory.UserInterface.CheckBoxes.CheckBox;
				box.Caption = string.IsNullOrEmpty(field.Caption) ? field.Key : field.Caption;
				box.Value = setting.Columns.Any(column => column.Key == field.Key);
				boxes.Add(new KeyValuePair<TemplateField, IUiBindableControl>(field, box));
			}
			// Docked to the top in reverse order, so the first field ends up on top.
			for (int i = boxes.Count - 1; i >= 0; i--)
			{
				boxes[i].Value.UiDockStyle = UiDockStyle.Top;
				list.AddControl(boxes[i].Value);
			}

			IUiContainer commands = factory.UserInterface.Containers.CommandsPanel;
			commands.UiDockStyle = UiDockStyle.Bottom;
			IUiButtonControl okButton = factory.UserInterface.Buttons.Button;
			okButton.Text = Lang.GetString("OK");
			okButton.Click += (sender, e) =>
			{
				form.UiDialogResult = UiDialogResult.OK;
				form.UiClose();
			};
			IUiButtonControl cancelButton = factory.UserInterface.Buttons.Button;
			cancelButton.Text = LangSys.GetString("Cancel");
			cancelButton.Click += (sender, e) =>
			{
				form.UiDialogResult = UiDialogResult.Cancel;
				form.UiClose();
			};
			commands.AddControl(cancelButton);
			commands.AddControl(okButton);

			form.AddControl(list);
			form.AddControl(commands);
			form.UiAcceptButton = okButton;
			form.UiCancelButton = cancelButton;

			if (form.UiShowDialog() != UiDialogResult.OK)
				return false;

			// Columns still chosen keep their place and width; new ones are added at the end.
			var chosen = boxes.Where(item => Convert.ToBoolean(item.Value.Value)).Select(item => item.Key).ToList();
			var columns = new ColumnItemsCollection();
			columns.AddRange(setting.Columns.Where(column => chosen.Any(field => field.Key == column.Key)));
			foreach (TemplateField field in chosen)
				if (!columns.Any(column => column.Key == field.Key))
					columns.Add(new ColumnItem(setting, field, field.DefaultWidth));
			setting.Columns = columns;
			setting.AttachItems();

			onAccepted?.Invoke();
			return true;
		}
	}
}
