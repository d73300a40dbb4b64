/*
 * Declares P/Invoke entry points into the native PIS.dll; each one marshals its string arguments
 * as ANSI and returns a pointer to ANSI text. Several operations come as a pair, a plain export
 * and a Test export with the same signature, and callers pick the export. GetMonthNotifPisSharpPtr
 * and UploadElInvoiceSharpPtr take an isTest flag instead of having a pair. The class holds no
 * state.
 */
using System;
using System.Runtime.InteropServices;

namespace LocalServer.UI.Wpf.NHIF
{
	internal static class PisClient
	{
		/// <summary>
		/// Every call returns a native pointer to an ANSI text, read with Marshal.PtrToStringAnsi.
		/// </summary>
		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "GetMonthNotifPisSharpPtr")]
		internal static extern IntPtr GetMonthNotifPisSharpPtr(string softwareCode, string egn, string viewName, string operation, string fieldName, string fieldValue, string serNum, bool isTest, string practiceCode);

		/// <summary>
		/// Arguments are passed by position, because the managed parameter names never reach native
		/// code, so their order must match the export. The bool uses default marshalling as a
		/// 4-byte Win32 BOOL.
		/// </summary>
		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "UploadElInvoiceSharpPtr")]
		internal static extern IntPtr UploadElInvoiceSharpPtr(string softwareCode, string userId, string lzNumber, string purpose, string fileName, string serNum, bool isTest);

		/// <summary>
		/// Seventeen string parameters and no test flag; test calls go through the separate export
		/// UploadFinanceSharpPtrTest below.
		/// </summary>
		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "UploadFinanceSharpPtr")]
		internal static extern IntPtr UploadFinanceSharpPtr(string softwareCode, string userId, string lzNumber, string uin, string contractNumber, string contractDate, string contractType, string specCode, string startDate, string endDate, string purpose, string fileName, string serNum, string invoiceNumber, string docDate, string invoiceDate, string signaturePosition);

		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "UploadFinanceSharpPtrTest")]
		internal static extern IntPtr UploadFinanceSharpPtrTest(string softwareCode, string userId, string lzNumber, string uin, string contractNumber, string contractDate, string contractType, string specCode, string startDate, string endDate, string purpose, string fileName, string serNum, string invoiceNumber, string docDate, string invoiceDate, string signaturePosition);

		/// <summary>
		/// Unlike GetMonthNotifPisSharpPtr this takes userId and lzNumber in place of egn,
		/// practiceCode and isTest, and it has its own Test export.
		/// </summary>
		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "GetViewPisSharpPtr")]
		internal static extern IntPtr GetViewPisSharpPtr(string softwareCode, string userId, string viewName, string operation, string fieldName, string fieldValue, string serNum, string lzNumber);

		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "GetViewPisSharpPtrTest")]
		internal static extern IntPtr GetViewPisSharpPtrTest(string softwareCode, string userId, string viewName, string operation, string fieldName, string fieldValue, string serNum, string lzNumber);

		/// <summary>
		/// The encoding argument is passed through as text, and lzNumber comes last here, unlike in
		/// the upload exports above.
		/// </summary>
		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "UploadOtchetSharpPtr")]
		internal static extern IntPtr UploadOtchetSharpPtr(string softwareCode, string userId, string fileName, string purpose, string serNum, string encoding, string lzNumber);

		[DllImport("PIS.dll", CharSet = CharSet.Ansi, EntryPoint = "UploadOtchetSharpPtrTest")]
		internal static extern IntPtr UploadOtchetSharpPtrTest(string softwareCode, string userId, string fileName, string purpose, string serNum, string encoding, string lzNumber);
	}
}
