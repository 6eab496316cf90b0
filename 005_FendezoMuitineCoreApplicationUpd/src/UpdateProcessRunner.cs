using Fendezo.Muitine.Core.Application.Update;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using IO = System.IO;

namespace Fendezo.Muitine.Core.Application.Update
{
	public class UpdateProcessRunner
	{
		// Открытые
		public event Action<string> MessageSended;

		// Закрытые
		private const string applicationExecutableFile = "muitine.exe";
		private string downloadDirectory;
		private string homeDirectory;
		private int processId;

		private string applicationArguments = "";
		private string updateInfoFileName = "version.info.xml";

		/// <summary>
		/// Null until ReadIniFile deserializes it. RunApplication reads User from it, so
		/// ReadIniFile must run first.
		/// </summary>
		private VersionUpdateInfo updateInfo;

		//*********************************************************

		public UpdateProcessRunner(int processId = 0)
		{
			this.processId = processId;
			this.homeDirectory = GetHomePath();
			this.downloadDirectory = Path.Combine(this.homeDirectory, "SYSTEM", "DOWNLOAD", "Extract");
		}

		public void Run()
		{
			try
			{
				CheckEnvironment();
				ReadIniFile();
				WaitApplicationClose();
				RunCopier();
				RunApplication();
			}
			catch (Exception exception)
			{
				// The message and stack trace are joined into one text. Steps after the failing
				// one are skipped.
				StringBuilder errorMessage = new StringBuilder();
				errorMessage.AppendLine(exception.Message);
				errorMessage.AppendLine(exception.StackTrace);
				OnMessageSended(errorMessage.ToString());
			}
		}

        /// <summary>
        /// Rebuilt from homeDirectory on each use. File.AppendAllText does not create the log
        /// folder, so that folder must already exist.
        /// </summary>
        private string logFileName => Path.Combine(homeDirectory, "log", "updaterunner.log");

        /// <summary>
        /// Called from the constructor, so an override runs before a derived class's constructor
        /// body.
        /// </summary>
        protected virtual string GetHomePath()
		{
			string homePath = string.Empty;

			var assemblyPath = Assembly.GetExecutingAssembly().CodeBase.ToString();
			var uri = new Uri(assemblyPath);
			var dir = Path.GetDirectoryName(uri.LocalPath);
			
			// ...\BIN gives home two levels up. For A\B\C\Debug, three levels up is A, so home is
			// A\test. Any name starting with NET climbs four levels. With no match, home stays
			// empty.
			var assemblyDirectory = Path.GetFileNameWithoutExtension(dir).ToUpper();
			if (assemblyDirectory == "BIN")
			{
				homePath = GetParentByLevel(dir, 2);
			}

			else if (assemblyDirectory == "DEBUG" || assemblyDirectory == "RELEASE")
			{
				homePath = Path.Combine(GetParentByLevel(dir, 3), "test");
			}

			else if (assemblyDirectory.StartsWith( "NET" ))
			{	
				homePath = Path.Combine(GetParentByLevel(dir, 4), "test");
			}

			return homePath;
		}

		protected virtual void OnMessageSended(string message)
		{
			message += "...";
			MessageSended?.Invoke(message);
			File.AppendAllText(logFileName,  message+Environment.NewLine );
		}		

		protected virtual void RunApplication()
		{
			// The user name comes from version.info.xml; the checksum argument is a fixed literal.
			applicationArguments = string.Format("--user={0} --checksum=5CAN", QuoteArgument(updateInfo.User));
			var process = new Process();
			process.StartInfo.FileName = Path.Combine(homeDirectory, applicationExecutableFile);
			process.StartInfo.Arguments = applicationArguments;
			process.StartInfo.WorkingDirectory = this.homeDirectory;
			OnMessageSended(string.Format("Running application {0} {1} {2}. Please wait.", process.StartInfo.FileName, process.StartInfo.Arguments, process.StartInfo.WorkingDirectory));

			process.Start();
			Thread.Sleep(200);
		}

		private static string QuoteArgument(string value)
		{
			// Null becomes empty, which yields just a pair of quotes.
			value = value ?? string.Empty;
			// Backslashes directly before a quote are doubled and the quote is escaped, so a\"b
			// becomes a\\\"b, which Windows argument parsing reads back as a\"b.
			value = Regex.Replace(value, @"(\\*)""", "$1$1\\\"");
			// Trailing backslashes are doubled so they cannot escape the closing quote: C:\dir\ is
			// returned as "C:\dir\\".
			value = Regex.Replace(value, @"(\\+)$", "$1$1");
			return "\"" + value + "\"";
		}

		protected virtual void WaitApplicationClose()
		{
			OnMessageSended("Application is terminating. Please wait.");
			// An id of 0 or less skips waiting.
			if (processId > 0)
			{
				try
				{
					// An exited process makes GetProcessById throw, and the empty catch absorbs
					// it. Otherwise the process gets 20 seconds before Kill. Messages (2) and (3)
					// tell killed apart from exited.
					Process process = Process.GetProcessById(processId);
					if (process == null)
					{
						OnMessageSended("Application terminated (1).");
					}
					else
					{
						process.WaitForExit(20000);
						if (!process.HasExited)
						{
							process.Kill();
							OnMessageSended("Application terminated (2).");
						}
						else
						{
							OnMessageSended("Application terminated (3).");
						}
					}
				}
            	catch {
				}
			}
		}

		//*********************************************************
		private void CheckEnvironment()
		{
			if (!Directory.Exists(homeDirectory))
				throw new FileNotFoundException(string.Format("Root application directory {0} not found", homeDirectory));
			if (!Directory.Exists(downloadDirectory))
				throw new FileNotFoundException(string.Format("Application update directory {0} not found", downloadDirectory));
		}

		private void DirectoryCopy(string sourceDirectoryName, string destinationDirectoryName)
		{
			// Recursive copy: this folder's files are copied first, overwriting existing ones.
			// Then each subfolder is copied into a same-named destination subfolder, which is
			// created if missing. A missing source throws.
			DirectoryInfo directory = new DirectoryInfo(sourceDirectoryName);
			if (!directory.Exists)
			{
				throw new DirectoryNotFoundException("Source directory does not exist or could not be found: " + sourceDirectoryName);
			}
			if (!Directory.Exists(destinationDirectoryName))
			{
				Directory.CreateDirectory(destinationDirectoryName);
			}
			OnMessageSended( $"Path: \"{destinationDirectoryName}\"" );
			FileInfo[] files = directory.GetFiles();
			FileInfo[] array = files;

			foreach (FileInfo fileInfo in array)
			{
				string destFileName = Path.Combine(destinationDirectoryName, fileInfo.Name);
				OnMessageSended($"File \"{fileInfo.Name}\"");
				fileInfo.CopyTo(destFileName, overwrite: true);
			}

			DirectoryInfo[] directories = directory.GetDirectories();
			DirectoryInfo[] array2 = directories;

			foreach (DirectoryInfo directoryInfo in array2)
			{
				string destDirName = Path.Combine(destinationDirectoryName, directoryInfo.Name);
				DirectoryCopy(directoryInfo.FullName, destDirName);
			}
		}

		private int GetApplicationProcessId()
		{
			OnMessageSended("Getting application process Id");

			return 0;
		}

		private string GetParentByLevel(string path, int level)
		{
			// One parent per iteration; a level of 0 returns the path unchanged.
			for (int iter = 1; iter <= level; iter++)
				path = Directory.GetParent(path).FullName;
			return path;
		}

		private void ReadIniFile()
		{
			OnMessageSended("Reading configuration. Please wait.");
			// The file is read from Extract. A missing file, or XML that does not fit
			// VersionUpdateInfo, throws, and Run reports it.
			using (TextReader reader = new StreamReader(Path.Combine(downloadDirectory, updateInfoFileName)))
			{
				var deserializer = new XmlSerializer(typeof(VersionUpdateInfo));
				updateInfo = (VersionUpdateInfo)deserializer.Deserialize(reader);
			}
		}

		private void RunCopier()
		{
			OnMessageSended("Copy files. Please wait.");
			// Extract is laid over home, replacing same-named files; version.info.xml itself is
			// copied as well.
			DirectoryCopy(downloadDirectory, this.homeDirectory);
		}
	}
}
