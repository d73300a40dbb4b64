using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using LocalServer.Models.Certificate;

namespace LocalServer.UI.Wpf.Certificate
{
    public class SignUtils
    {
        /// <summary>
        /// Returns an encoded CMS/PKCS#7 signature of data; the data is carried inside it unless
        /// detached is true.
        /// </summary>
        public static byte[] SignData(byte[] data, X509Certificate2 cert, bool detached)
        {
            SignedCms signedCms = new SignedCms(new ContentInfo(data), detached);
            signedCms.ComputeSignature(new CmsSigner(cert));
            return signedCms.Encode();
        }

        /// <summary>
        /// Checks the signature only, not the signer's chain. A signature that does not check, or
        /// that covers other contents, gives IsValid false with the reason in Message.
        /// </summary>
        public static VerifyResult Verify(byte[] contents, byte[] signature, bool detached)
        {
            try
            {
                SignedCms signedCms = detached ? new SignedCms(new ContentInfo(contents), true) : new SignedCms();
                signedCms.Decode(signature);
                signedCms.CheckSignature(true);

                if (!signedCms.ContentInfo.Content.SequenceEqual(contents))
                {
                    return new VerifyResult() { IsValid = false, Message = "Подписът не се отнася за това съдържание" };
                }

                return new VerifyResult() { IsValid = true };
            }
            catch (CryptographicException ex)
            {
                return new VerifyResult() { IsValid = false, Message = ex.Message };
            }
        }
    }
}
