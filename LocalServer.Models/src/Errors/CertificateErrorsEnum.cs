/*
 * Certificate error codes, with OperationCanceled at 100, set apart from codes 1 and 2.
 */
namespace LocalServer.Models.Errors
{ 
    public enum CertificateErrorsEnum 
    {
        None = 0,
        CertificateNotFound = 1,
        SigningError = 2,
        OperationCanceled = 100
    }
}
