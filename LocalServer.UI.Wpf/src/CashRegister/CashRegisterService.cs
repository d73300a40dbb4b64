/*
 * Drives a fiscal printer by running FpDos.exe from the assembly's folder and swapping text files
 * with it in a Bon subfolder. Each public operation builds a command name or a bon text. SendData
 * writes that text to a timestamped input file, builds the command line, runs the process through
 * ExecuteProcessService and parses the output file the tool leaves behind. ListDevices instead
 * passes a dash-prefixed switch and no input file. A missing output file, a thrown exception and
 * an unparsable response all come back as a ResponseModel with an Error result code instead of an
 * exception.
 */
using LocalServer.Models.CashRegister;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace LocalServer.UI.Wpf.CashRegister
{
	public class CashRegisterService
	{
		private readonly string _basePath;
		private readonly string _bonPath;
		private const string _exeFilename = "FpDos.exe";

		public CashRegisterService()
		{
			// Paths resolve against the assembly's directory, not the working directory, so the
			// exe and the Bon folder are found however the app is started.
			_basePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			_bonPath = Path.Combine(_basePath, "Bon");
			if (!Directory.Exists(_bonPath))
			{
				Directory.CreateDirectory(_bonPath);
			}
		}

		public ResponseModel ListDevices()
		{
			var result = SendCommand(null, "listDevices");
			// Expects the device list as JSON in the response's Json field; without it the response
			// is returned as it is.
			if (result.Json != null)
				result.DeviceList = JsonSerializer.Deserialize<DeviceInfosModel>(result.Json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true }).Items;
			return result;
		}

		public ResponseModel PrintBon(BonModel model)
		{
			return SendData(model.DeviceMemoryNumber, GetBonData(model));
		}

		public ResponseModel CancelBon(string deviceMemoryNumber)
		{
			return SendData(deviceMemoryNumber, "FiscalBonCancel");
		}

		public ResponseModel SetDateTime(string deviceMemoryNumber)
		{
			return SendData(deviceMemoryNumber, "DateTimeSet");
		}

		public ResponseModel ReportPeriodShort(BonPeriodModel model)
		{
			// Both dates follow the command name in yyyy-MM-dd form, separated by semicolons.
			return SendData(model.DeviceMemoryNumber, $"ReportPeriodShort;{model.DateFrom:yyyy-MM-dd};{model.DateTo:yyyy-MM-dd}");
		}

		public ResponseModel XReport(string deviceMemoryNumber)
		{
			return SendData(deviceMemoryNumber, "XReport");
		}

		public ResponseModel ZReport(string deviceMemoryNumber)
		{
			return SendData(deviceMemoryNumber, "ZReport");
		}



		private ResponseModel SendData(string deviceMemoryNumber, string data)
		{
			return SendData(deviceMemoryNumber, data, null);
		}

		private ResponseModel SendCommand(string deviceMemoryNumber, string command)
		{
			// Commands travel as a command-line switch, not as file data, so data is null and no
			// input file is made; "listDevices" becomes "-listDevices".
			return SendData(deviceMemoryNumber, null, "-" + command);
		}

		private ResponseModel SendData(string deviceMemoryNumber, string data, string addArguments)
		{
			// One millisecond timestamp names both files of a call, pairing "<stamp> input.txt"
			// with "<stamp> output.txt" in the Bon folder; this method never deletes them.
			string timestamp = DateTime.Now.ToString("yyyy-MM-dd HHmmss.fff");

			// With no data there is no input file, which also drops the -writeBon and -input
			// arguments.
			string inputFilename = !String.IsNullOrEmpty(data) ? Path.Combine(_bonPath, timestamp + " input.txt") : null;
			string outputFilename = Path.Combine(_bonPath, timestamp + " output.txt");
			var args = GetCommandArguments(deviceMemoryNumber, inputFilename, outputFilename, addArguments);
			if (!String.IsNullOrEmpty(data))
			{
				CreateRequestFile(inputFilename, data);
			}

			string message = "";
			var service = new ExecuteProcessService();
			try
			{
				// message collects the tool's stdout, stderr and exit code and is added to the
				// error text if anything below throws.
				service.ExecuteProcess(Path.Combine(_basePath, _exeFilename), args, out message);
				// Success is judged only from the output file; the exit code is not checked here.
				if (!File.Exists(outputFilename))
				{
					throw new Exception("Резултатният файл не е създаден.");
				}
				else
				{
					return ParseResponse(outputFilename);
				}
			}
			catch (Exception e)
			{
				return new ResponseModel()
				{
					ResultCode = CashRegisterResultCode.Error,
					ErrorMessage = e.Message + Environment.NewLine + message
				};
			}
		}

		private ResponseModel ParseResponse(string filename)
		{
			const string RESPONSE_SEPARATOR = "\r\n\r\n";

			var fileContents = File.ReadAllText(filename);
			// The output holds key: value lines, then a blank line, then free-form extended data
			// kept as it is.
			var index = fileContents.IndexOf(RESPONSE_SEPARATOR);
			if (index == -1)
			{
				return new ResponseModel()
				{
					ResultCode = CashRegisterResultCode.Error,
					ErrorMessage = "Не е намерен търсеният разделител основна <-> допълнителна информация (\\n\\n).",
					RawResponse = fileContents
				};
			}
			try
			{
				var mainInfo = fileContents.Substring(0, index);
				var extendedInfo = fileContents.Substring(index + RESPONSE_SEPARATOR.Length);

				// Each line splits at its first colon only, so a value such as a time keeps its
				// own colons. A line without a colon, a repeated key or a bad FpDateTime throws
				// and lands in the catch below.
				var parsed = mainInfo
					.Split(Environment.NewLine)
					.Select(row => row.Split(":", 2, StringSplitOptions.TrimEntries))
					.ToDictionary(s => s[0], s => s[1]);

				var result = new ResponseModel()
				{
					ResultCode = parsed.TryGetValue("ResultCode", out var resultCode) && resultCode == "OK" ? CashRegisterResultCode.Ok : CashRegisterResultCode.Error,
					CashRegisterNo = parsed.TryGetValue("FpNo", out var fpNo) ? fpNo : null,
					FiscalMemoryNo = parsed.TryGetValue("FpMem", out var fpMem) ? fpMem : null,
					BonNo = parsed.TryGetValue("FpBonNo", out var fpBonNo) ? fpBonNo : null,
					CashRegisterDateTime = parsed.TryGetValue("FpDateTime", out var fpDateTime) ? DateTime.Parse(fpDateTime) : null,
					Json = parsed.TryGetValue("Json", out var json) ? json : null,
					ExtendedData = extendedInfo
				};
				if (result.ResultCode == CashRegisterResultCode.Error)
				{
					result.ErrorMessage = parsed.TryGetValue("ResultText", out var resultText) ? resultText : null;
				}
				return result;
			}
			catch (Exception ex)
			{
				return new ResponseModel()
				{
					ResultCode = CashRegisterResultCode.Error,
					ErrorMessage = "Грешка при разделяне на основната информация: " + ex.Message,
					RawResponse = fileContents
				};
			}
		}

		private string GetCommandArguments(string deviceMemoryNumber, string infilename, string outfilename, string addArguments)
		{
			// Whitespace and quotes are stripped so the number stays one argument, e.g. "12 34"
			// gives -fiscalMemoryNo:1234; a blank number sends no such switch.
			string fiscalNoArg = !String.IsNullOrWhiteSpace(deviceMemoryNumber) ? $" -fiscalMemoryNo:{SanitizeArgument(deviceMemoryNumber)}" : null;
			string inputArg = !String.IsNullOrWhiteSpace(infilename) ? $" -writeBon -input:\"{infilename}\"" : "";
			string addArgs = !String.IsNullOrWhiteSpace(addArguments) ? $" {addArguments}" : null;
			// E.g. a bon for device 1234 gives ' -fiscalMemoryNo:1234 -writeBon -input:"<in>"
			// -output:"<out>"'.
			return $"{fiscalNoArg}{inputArg} -output:\"{outfilename}\"{addArgs}";
		}

		private static string SanitizeArgument(string value)
		{
			return new string(value.Where(c => !char.IsWhiteSpace(c) && c != '"').ToArray());
		}

		private void CreateRequestFile(string filename, string data)
		{
			File.WriteAllText(filename, data);
		}

		private string GetBonData(BonModel model)
		{
			return model.ToString();
		}
	}
}
