using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Fendezo.Muitine.Core.Application.Update
{
	/// <summary>
	/// Window mode of the update runner: runs the installer (ProcessRunner, when its ini file lies beside
	/// the runner) or copies an extracted update (UpdateProcessRunner), showing the messages they send.
	/// </summary>
	public class MainForm : Form
	{
		private readonly int processId;
		private readonly ListBox messagesList;

		public MainForm(int processId)
		{
			this.processId = processId;
			Text = "Muitinė update";
			ClientSize = new Size(560, 260);
			StartPosition = FormStartPosition.CenterScreen;
			messagesList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
			Controls.Add(messagesList);
		}

		protected override async void OnShown(EventArgs e)
		{
			base.OnShown(e);
			Action<string> showMessage = s => BeginInvoke(new Action(() => {
				messagesList.Items.Add(s);
				messagesList.TopIndex = messagesList.Items.Count - 1;
			}));
			string iniFileName = Path.ChangeExtension(Assembly.GetExecutingAssembly().Location, "ini");
			try
			{
				if(File.Exists(iniFileName))
				{
					var runner = new ProcessRunner(processId);
					runner.MessageSended += showMessage;
					await Task.Run(() => runner.Run());
				}
				else
				{
					var runner = new UpdateProcessRunner(processId);
					runner.MessageSended += showMessage;
					await Task.Run(() => runner.Run());
				}
				showMessage("Done");
			}
			catch(Exception exception)
			{
				showMessage(exception.Message);
			}
		}
	}
}
