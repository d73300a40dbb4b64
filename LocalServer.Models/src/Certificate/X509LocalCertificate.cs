/*
 * Summary of a local X.509 certificate: thumbprint, common name and the ValidFrom to ValidTo
 * window.
 */
using System;

namespace LocalServer.Models.Certificate
{
    public class X509LocalCertificate
    {
        public string Thumbprint { get; set; }
        public string CommonName { get; set; }
        public DateTime ValidFrom { get; set; }
        public DateTime ValidTo { get; set; }
    }
}
