/*
 * Names two hash algorithms, SHA1 and SHA256, as an enum.
 */
namespace LocalServer.UI.Wpf.Certificate
{
	public enum AlgorithmEnum
	{
		SHA1,
		SHA256
	}

}
