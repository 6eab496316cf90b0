/*
 * Runs a one-shot update and restarts the application afterwards. It first checks that the home
 * folder and home\SYSTEM\DOWNLOAD exist, then reads four lines from an .ini file beside the
 * assembly. Next it waits for, or kills, the process whose id it was given, runs the installer
 * from the download folder and waits for the installer to finish. Finally it starts the
 * application again. Every step shares the fields filled by the constructor and ReadIniFile, so
 * Run's fixed order matters. In service mode the restart either starts a named service through
 * sc.exe or launches an executable path taken from the .ini; otherwise it starts muitine.exe from
 * the home folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using IO = System.IO;
namespace Fendezo.Muitine.Core.Application.Update
{
	public class ProcessRunner
	{
		// Открытые
		public event Action<string>     MessageSended;
		// Закрытые
		bool                            isService;
		/// <summary>
		/// These four fields are filled by ReadIniFile from .ini lines one to four, in the order
		/// declared here.
		/// </summary>
		string                          installerName;
		string                          installerArguments;
		string                          applicationArguments;
		string                          applicationUserDirectory;
		string                          homeDirectory;
		int                             processId;
		string                          downloadDirectory;
		/// <summary>
		/// Set only in service mode: true for the SERVICE prefix and false for CONSOLE, with
		/// serviceName or serviceExecutableFullName filled to match.
		/// </summary>
		bool 							runAsService;
		object 							serviceName;
		string 							serviceExecutableFullName;
		//*********************************************************

		public ProcessRunner (int processId = 0, bool isService = false)
		{
			this.processId   = processId;
			this.isService   = isService;
			// The home path is derived from the assembly's own folder, and the download folder is
			// always home\SYSTEM\DOWNLOAD under it.
			this.homeDirectory = GetHomePath();
			this.downloadDirectory = Path.Combine(this.homeDirectory,"SYSTEM","DOWNLOAD");
		}

		public void Run ()
		{
			// A missing folder fails before anything is read or killed. The installer starts only
			// after the old process has ended or been killed. Exceptions are not caught here, so
			// they reach the caller.
			this.CheckEnvironment();
			this.ReadIniFile();
			this.WaitApplicationClose();
			this.RunInstaller();
			this.RunApplication();
		}

		private const string installExecutableFile = "update.exe";
		private const string updatesRunnerFile     = "updaterun.exe";
		private const string applicationExecutableFile = "muitine.exe";
		private const string serviceExecutableFile = "muitine.service.exe";

		protected virtual void OnMessageSended(string message)
		{
			// Every message gets a trailing ellipsis; when nothing is subscribed, the text is
			// simply dropped.
			message += "...";
			if(MessageSended != null) MessageSended(message);
		}

		//*********************************************************

		private int GetApplicationProcessId()
		{
			this.OnMessageSended("Getting application process Id");

			return 0;
		}

		private void WaitApplicationClose()
		{
			OnMessageSended("Application is terminating. Please wait.");
			// An id of 0 or less skips waiting entirely.
			if(processId > 0){
				try
				{
					// GetProcessById throws when no process has that id, and the empty catch
					// treats that as already closed. A running process gets up to 20 seconds
					// (20000 ms) before it is killed.
					Process p = Process.GetProcessById(processId);
					p.WaitForExit(20000);
					if(!p.HasExited) p.Kill();
				}
				catch {}
			}
		}

		private void ReadIniFile()
		{
			OnMessageSended("Reading configuration. Please wait.");
			string iniFileName;
			// The .ini has the assembly's path and base name with the extension swapped, e.g.
			// X.exe becomes X.ini.
			iniFileName = Path.ChangeExtension(Assembly.GetAssembly(this.GetType()).Location, "ini");
			List<string> iniData = File.ReadLines(iniFileName).ToList();
			// Fewer than four lines is rejected; lines after the fourth are ignored.
			if(iniData.Count() < 4) throw new FileNotFoundException(string.Format("Invalid initialization file {0}.", iniFileName));
			this.installerName           = iniData[0];
			this.installerArguments      = iniData[1];
			this.applicationArguments    = iniData[2];
			this.applicationUserDirectory = iniData[3];
			// Both prefixes are seven characters long, so Substring(7) removes exactly the prefix:
			// "SERVICE abc" gives the service name "abc". Outside service mode the line is passed
			// unchanged to muitine.exe as its arguments.
			if(isService && applicationArguments.StartsWith("SERVICE"))
			{
				runAsService = true;
				serviceName = applicationArguments.Substring(7).Trim();
			}
			else if(isService && applicationArguments.StartsWith("CONSOLE"))
            {
				runAsService = false;
				serviceExecutableFullName = applicationArguments.Substring(7).Trim();
			}
			OnMessageSended(string.Format("runAsService = {0}, serviceName = {1}, serviceExecutable = {2}",runAsService,serviceName,serviceExecutableFullName));
		}

		private void RunInstaller()
		{
			OnMessageSended("Running installer. " + installerName + " " + installerArguments);
			// WaitForExit blocks until the installer ends, so the application is never restarted
			// while the installer is still running; the exit code is not examined.
			var process = new Process
			{
				StartInfo =
				{
					FileName         = this.installerName,
					Arguments        = this.installerArguments,
					WorkingDirectory = this.downloadDirectory
				}
			};
			process.Start();
			process.WaitForExit();
		}

		private void RunApplication()
		{
			OnMessageSended("Running application. Please wait.");
			var process = new Process();
			if(isService)
			{
				if (runAsService)
				{
					// sc.exe is taken from the Windows system directory and told to start the
					// service by name. In the CONSOLE case the .ini path is started with no
					// arguments.
					process.StartInfo.FileName = Path.Combine(Environment.SystemDirectory, "sc.exe");
					process.StartInfo.Arguments = string.Format("start {0}", serviceName);
				}
				else
                {
					process.StartInfo.FileName = serviceExecutableFullName;
                }
				process.StartInfo.WorkingDirectory = applicationUserDirectory;
			}
			else
			{
				process.StartInfo.FileName         = Path.Combine(homeDirectory, applicationExecutableFile);
				process.StartInfo.Arguments        = applicationArguments;
				process.StartInfo.WorkingDirectory = applicationUserDirectory;
			}
			
			OnMessageSended("App="+process.StartInfo.FileName+" "+process.StartInfo.Arguments);

			process.Start();
			// Start does not wait for the new process, so this returns about 200 ms after launch.
			Thread.Sleep(200);
		}

		private void CheckEnvironment()
		{
			if(!Directory.Exists(this.homeDirectory))
				throw new FileNotFoundException(string.Format("Root application directory {0} not found", this.homeDirectory));
			if(!Directory.Exists(this.downloadDirectory))
				throw new FileNotFoundException(string.Format("Application update directory {0} not found", this.downloadDirectory));
			// muitine.exe is required only outside service mode, since service mode starts
			// something else.
			if((!this.isService) && !File.Exists(Path.Combine(this.homeDirectory, applicationExecutableFile)))
				throw new FileNotFoundException(string.Format("Application executable file {0} not found.", applicationExecutableFile));
		}

		protected string GetHomePath()
		{
			string homePath = string.Empty;
			var assemblyPath = Assembly.GetExecutingAssembly().CodeBase.ToString();
			var assemblyFolder = Path.GetDirectoryName(new Uri(assemblyPath).LocalPath);
			// Only the last folder name counts, and it is upper-cased so the match ignores case.
			// For example, ...\SYSTEM\DOWNLOAD yields DOWNLOAD, and home is two levels up. If no
			// name matches, the home path stays empty.
			var assemblyDirectory = Path.GetFileNameWithoutExtension(assemblyFolder).ToUpper();
			if (assemblyDirectory == "DOWNLOAD")
			{
				homePath = GetParentByLevel(assemblyFolder, 2);
			}

			else if (assemblyDirectory == "DEBUG" || assemblyDirectory == "RELEASE")
			{
				// For A\B\C\D\Debug, four levels up is A, so home is A\_TEST. NET472 gives A\test,
				// and NET climbs three levels with no suffix.
				homePath = Path.Combine(GetParentByLevel(assemblyFolder, 4), "_TEST");
			}

			else if (assemblyDirectory == "NET472")
			{	
				homePath = Path.Combine(GetParentByLevel(assemblyFolder, 4), "test");
			}

			else if (assemblyDirectory == "NET" )
			{
				homePath = GetParentByLevel(assemblyFolder, 3);
			}

			return homePath;
		}

		private string GetParentByLevel(string path, int level)
		{
			// Climbs one parent per iteration; a level of 0 returns the path unchanged.
			for (int iter = 1; iter <= level; iter++)
				path = Directory.GetParent(path).FullName;
			return path;
		}
	}
}
