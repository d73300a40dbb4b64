/*
 * Declares two entry points of the native NZIS.dll under shorter managed names, each returning a
 * raw IntPtr rather than a managed string.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace LocalServer.UI.Wpf.NHIS
{
	internal static class NHISClient
	{
		[DllImport("NZIS.dll", CharSet = CharSet.Ansi, EntryPoint = "GetTokenNZISSharp")]
		internal static extern IntPtr GetTokenNZIS(string serNum, bool isTest);

		/// <summary>
		/// CharSet.Auto marshals these strings as Unicode on current Windows, unlike the ANSI token
		/// call above.
		/// </summary>
		[DllImport("NZIS.dll", CharSet = CharSet.Auto, EntryPoint = "SendXmlToNZISSharp")]
		internal static extern IntPtr SendXmlToNZIS(string URL, string Token, string XMLtoSend, string serNum, bool isTest);
	}
}
