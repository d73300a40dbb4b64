/*
 * Runs an executable with no window and redirected output, waits up to one minute and kills it if
 * it is still running. The output, error and exit events fire on other threads and append to a
 * shared string under a lock. ExecuteProcess resets that string before each start and hands it
 * back at the end, so one instance must not run two processes at once.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace LocalServer.UI.Wpf.CashRegister
{
	public class ExecuteProcessService
	{

		/// <summary>
		/// One minute expressed in milliseconds, 60000.
		/// </summary>
		private readonly int timeToWaitForReport = (int)TimeSpan.FromMinutes(1).TotalMilliseconds;

		private string _processMessages;

		private readonly object _processMessagesLock = new object();


		public void ExecuteProcess(string exeFilename, string arguments, out string message)
		{
			ProcessStartInfo startInfo = new ProcessStartInfo();
			startInfo.FileName = exeFilename;
			startInfo.WorkingDirectory = Path.GetDirectoryName(exeFilename);
			startInfo.Arguments = arguments;
			startInfo.RedirectStandardError = true;
			startInfo.RedirectStandardOutput = true;
			startInfo.UseShellExecute = false;
			startInfo.CreateNoWindow = true;
			Process process = new Process();
			process.EnableRaisingEvents = true;
			process.StartInfo = startInfo;
			process.OutputDataReceived += new DataReceivedEventHandler(process_OutputDataReceived);
			process.ErrorDataReceived += new DataReceivedEventHandler(process_ErrorDataReceived);
			process.Exited += new EventHandler(process_Exited);

			_processMessages = "";

			process.Start();
			process.BeginErrorReadLine();
			process.BeginOutputReadLine();
			// On timeout the process is killed, and the caller still gets whatever text was
			// collected up to that point.
			if (!process.WaitForExit(timeToWaitForReport))
			{
				process.Kill();
			}
			// Waits for the output readers and the exit handler to finish.
			process.WaitForExit();
			process.Close();
			// Read only after the final wait, when no further events can append to the text.
			message = _processMessages;
		}

		private void process_Exited(object sender, EventArgs e)
		{
			lock (_processMessagesLock) _processMessages += $"Process exited with code {((Process)sender)?.ExitCode}{Environment.NewLine}";
		}

		private void process_ErrorDataReceived(object sender, DataReceivedEventArgs e)
		{
			lock (_processMessagesLock) _processMessages += String.Format("Error: {0}", e.Data) + Environment.NewLine;
		}

		private void process_OutputDataReceived(object sender, DataReceivedEventArgs e)
		{
			lock (_processMessagesLock) _processMessages += String.Format("Data: {0}", e.Data) + Environment.NewLine;
		}
	}
}
