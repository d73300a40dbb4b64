/*
 * Holds issuer names as string constants; most take their member name through nameof, while
 * iNotary and BTrust carry hyphenated text.
 */
namespace LocalServer.UI.Wpf.Certificate
{
	public static class Issuers
	{
		public const string Evrotrust = nameof(Evrotrust);
		public const string eSign = nameof(eSign);
		public const string SEP = nameof(SEP);
		public const string Spektar = nameof(Spektar);
		public const string iNotary = "i-Notary";
		public const string BTrust = "B-Trust";
		public const string StampIT = nameof(StampIT);
	}
}
