/*
 * Entry point: the first argument is the id of the process to wait for, and it stays 0 if missing
 * or not a number. A second argument of CONSOLE runs ProcessRunner in service mode without a
 * window, echoing each message to the console and appending it to muitine.update.log beside the
 * executable. Otherwise MainForm opens with the id.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Threading.Tasks;

namespace Fendezo.Muitine.Core.Application.Update
{
	using Application = System.Windows.Forms.Application;

	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			int processId = 0;
			bool useConsole = false;
			if(args.Length > 0) int.TryParse(args[0], out processId);
			if(args.Length > 1 && args[1] == "CONSOLE") useConsole = true;


			String assemblyFullName = Assembly.GetExecutingAssembly().Location;
			String logFileName = Path.Combine(Path.GetDirectoryName(assemblyFullName), "muitine.update.log");
			if(useConsole){
				Task task = Task.Run(() => {
					var runner = new ProcessRunner(processId, true);
					runner.MessageSended  += s => {
						Console.WriteLine(s);
						File.AppendAllText(logFileName, s + Environment.NewLine);
					};
					runner.Run();
				});
				// Wait blocks Main until Run finishes and rethrows any failure wrapped in an
				// AggregateException.
				task.Wait();

			}
			else{
				Application.EnableVisualStyles();
				SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
				Application.SetCompatibleTextRenderingDefault(false);

				Application.Run(new MainForm(processId));
        	}
		}
	}
}
