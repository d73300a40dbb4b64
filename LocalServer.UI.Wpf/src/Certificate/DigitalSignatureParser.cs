/*
 * Extracts the holder's identity fields and the issuer from an X.509 certificate into a
 * ParseResult, and adds a Bulgarian error text for each field it cannot find. DecodeCert reads the
 * common name and e-mail through GetNameInfo. It hands the EGN and EIK lookups to GetSubjectValue,
 * and matches the issuer against the public static string fields of Issuers by reflection. A
 * missing field never stops parsing, so the error list can reach five entries while Success
 * depends only on the name plus one identifier.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;

namespace LocalServer.UI.Wpf.Certificate
{
    public class DigitalSignatureParser
    {
        /// <summary>
        /// GetSubjectValue compares these with the encoded attribute type, so a subject written as
        /// SERIALNUMBER=... or OID.2.5.4.97=... matches either way.
        /// </summary>
        private const string SerialNumberOid = "2.5.4.5";
        private const string OrganizationIdentifierOid = "2.5.4.97";
        /// <summary>
        /// The prefix is cut off the returned value, so PNOBG-8001010000 yields 8001010000, and the
        /// prefix match ignores case.
        /// </summary>
        private const string EgnPrefix = "PNOBG-";
        private const string EikPrefix = "NTRBG-";

        /// <summary>
        /// Reads the holder's name, EGN (serialNumber PNOBG-...), EIK (organizationIdentifier
        /// NTRBG-...) and e-mail from the subject, and the issuer as one of the Issuers constants.
        /// Success means the holder was identified by name and by EGN or EIK.
        /// </summary>
        public static ParseResult DecodeCert(X509Certificate2 cert)
        {
            var result = new ParseResult();

            result.HolderName = cert.GetNameInfo(X509NameType.SimpleName, false);
            if (string.IsNullOrEmpty(result.HolderName))
            {
                result.Errors.Add("Не е намерено име на титуляра (CN)");
            }

            result.HolderEGN = GetSubjectValue(cert, SerialNumberOid, EgnPrefix);
            if (result.HolderEGN == null)
            {
                result.Errors.Add("Не е намерено ЕГН (serialNumber " + EgnPrefix + ")");
            }

            result.HolderEIK = GetSubjectValue(cert, OrganizationIdentifierOid, EikPrefix);
            if (result.HolderEIK == null)
            {
                result.Errors.Add("Не е намерен ЕИК (organizationIdentifier " + EikPrefix + ")");
            }

            result.HolderEmail = cert.GetNameInfo(X509NameType.EmailName, false);
            if (string.IsNullOrEmpty(result.HolderEmail))
            {
                // GetNameInfo gives an empty string when there is no e-mail, and this turns it
                // into null so HolderEmail reads like HolderEGN and HolderEIK.
                result.HolderEmail = null;
                result.Errors.Add("Не е намерен e-mail");
            }

            // Takes the first Issuers constant, in the order GetFields returns them, that occurs
            // anywhere in cert.Issuer ignoring case. For example an issuer "CN=B-Trust Operational
            // Qualified CA, O=BORICA AD" maps to Issuers.BTrust.
            result.IssuerName = typeof(Issuers).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(f => (string)f.GetValue(null))
                .FirstOrDefault(issuer => cert.Issuer.Contains(issuer, StringComparison.OrdinalIgnoreCase));
            if (result.IssuerName == null)
            {
                result.Errors.Add("Неизвестен издател: " + cert.Issuer);
            }

            // E-mail and issuer errors do not affect Success: a certificate with a CN and only
            // NTRBG-... succeeds even though the EGN error is still listed.
            result.Success = !string.IsNullOrEmpty(result.HolderName) && (result.HolderEGN != null || result.HolderEIK != null);
            return result;
        }

        /// <summary>
        /// The value of the subject attribute with the given OID after the prefix, or null.
        /// </summary>
        private static string GetSubjectValue(X509Certificate2 cert, string oid, string prefix)
        {
            // Walks the subject's RDNs in order and returns the first single-valued one whose OID
            // matches and whose value starts with the prefix. An attribute inside a multi-valued
            // RDN is never found.
            foreach (var rdn in cert.SubjectName.EnumerateRelativeDistinguishedNames())
            {
                if (rdn.HasMultipleElements || rdn.GetSingleElementType().Value != oid)
                {
                    continue;
                }

                var value = rdn.GetSingleElementValue();
                if (value != null && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return value.Substring(prefix.Length);
                }
            }

            // Null when no RDN has the OID, or when every matching one lacks the prefix, such as a
            // serialNumber without PNOBG-.
            return null;
        }
    }
}
