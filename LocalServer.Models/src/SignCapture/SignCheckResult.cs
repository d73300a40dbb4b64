/*
 * Signature check result with exactly the shape of SignCaptureResult.
 */
namespace LocalServer.Models.SignCapture
{
    public class SignCheckResult : SignCaptureResult
    {
    }
}
