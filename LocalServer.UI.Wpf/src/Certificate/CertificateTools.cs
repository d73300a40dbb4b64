/*
 * Looks up certificates in the current user's personal store, either without any dialog by
 * thumbprint or holder identifier, or by letting the user pick in the standard Windows selection
 * dialog. Each method opens the store and narrows its certificates, either to those valid now plus
 * a holder identifier read from each certificate, or to those with digital-signature key usage. It
 * then closes the store and returns the match or the selection. ParseResult is the shape whose
 * HolderEGN and HolderEIK values the identifier filters compare against.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace LocalServer.UI.Wpf.Certificate
{
    internal class CertificateTools
    {
        public static X509Certificate2 FindCertificate(string thumbprint)
        {
            // "MY" names the same personal store that the methods below open through StoreName.My.
            X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
            // OpenExistingOnly alone gives read-only access and does not create the store if it is
            // missing.
            store.Open(OpenFlags.OpenExistingOnly);

            // With validOnly false, only the certificate's validity period is checked against the
            // current time, and the chain is not validated.
            var validCertificates = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
            X509Certificate2 foundCertificate = null;
            foreach (X509Certificate2 item in validCertificates)
            {
                // The comparison is exact and ordinal, so the argument must match the store's
                // thumbprint string character for character. The loop does not stop on a match, so
                // if several match, the last one wins, and null is returned when none does.
                if (item.Thumbprint == thumbprint)
                {
                    foundCertificate = item;
                }

            }
            store.Close();
            return foundCertificate;
        }

        public static X509Certificate2 FindCertificateByEgn(string egn)
        {
            X509Store store = new X509Store("MY", StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);

            var validCertificates = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
            X509Certificate2 foundCertificate = null;
            foreach (X509Certificate2 item in validCertificates)
            {
                // This lookup has no try block, so an exception from decoding any time-valid
                // certificate leaves the method instead of skipping that certificate.
                var tempEgn = DigitalSignatureParser.DecodeCert(item).HolderEGN;
                if (tempEgn == egn)
                {
                    foundCertificate = item;
                }

            }
            store.Close();
            return foundCertificate;
        }

        public static X509Certificate2 SelectCertificateByEgn(string egn)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            //открива личния сторидж на потребителя
            store.Open(OpenFlags.MaxAllowed);

            //взима само валидните сертификати
            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
            // Holds the candidates shown in the dialog, which are certificates whose decoded EGN
            // equals the argument plus those that could not be decoded.
            X509Certificate2Collection filteredCollection = new X509Certificate2Collection();
            foreach (var item in collection)
            {

                try
                {
                   
                    var tempEgn = DigitalSignatureParser.DecodeCert(item).HolderEGN;

                    if (tempEgn == egn)
                    {
                        filteredCollection.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    // A certificate whose decoding throws is still offered, so the user may see
                    // certificates whose holder could not be read.
                    filteredCollection.Add(item);
                }

            }
            //показва диалог за избор на сертификат
            X509Certificate2Collection sel = X509Certificate2UI.SelectFromCollection(filteredCollection, "Избор", "Изберете сертификат с ЕГН " + egn, X509SelectionFlag.SingleSelection);
            //затваря хранилището
            store.Close();
            // The dialog returns an empty collection when the user cancels or picks nothing, and
            // then null is returned.
            if (sel.Count > 0)
                return sel[0];
            return null;
        }
        /// <summary>
        /// Works like the EGN variant, but compares HolderEIK and opens the store read-only.
        /// </summary>
        public static X509Certificate2 SelectCertificateByEIK(string eik)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            //открива личния сторидж на потребителя за четене
            store.Open(OpenFlags.ReadOnly);

            //взима само валидните сертификати
            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);
            X509Certificate2Collection filteredCollection = new X509Certificate2Collection();
            foreach (var item in collection)
            {

                try
                {

                    var tempEIK = DigitalSignatureParser.DecodeCert(item).HolderEIK;

                    if (tempEIK == eik)
                    {
                        filteredCollection.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    filteredCollection.Add(item);
                }

            }
            //показва диалог за избор на сертификат
            X509Certificate2Collection sel = X509Certificate2UI.SelectFromCollection(filteredCollection, "Избор", "Изберете сертификат с ЕИК " + eik, X509SelectionFlag.SingleSelection);
            //затваря хранилището
            store.Close();
            if (sel.Count > 0)
                return sel[0];
            return null;
        }
        /// <summary>
        /// Filters by digital-signature key usage instead of holder identity. With validOnly true,
        /// the Find call keeps only certificates that pass chain validation.
        /// </summary>
        public static X509Certificate2 SelectCertificate()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            //открива личния сторидж на потребителя
            store.Open(OpenFlags.MaxAllowed);

            //взима само сертификатите за цифров подпис
            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, true);

            //показва диалог за избор на сертификат
            X509Certificate2Collection sel = X509Certificate2UI.SelectFromCollection(collection, "Избор", "Изберете сертификат", X509SelectionFlag.SingleSelection);
            //затваря хранилището
            store.Close();
            // An empty selection, which happens on cancel, yields null.
            if (sel.Count > 0)
                return sel[0];
            return null;
        }

        /// <summary>
        /// Lets the user pick several certificates and copies the result into a list, which is
        /// empty, never null, when nothing is chosen.
        /// </summary>
        public static List<X509Certificate2> SelectCertificates()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);

            //открива личния сторидж на потребителя за четене
            store.Open(OpenFlags.ReadOnly);

            //взима само сертификатите за цифров подпис
            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, true);

            //показва диалог за избор на сертификат
            X509Certificate2Collection sel = X509Certificate2UI.SelectFromCollection(collection, "Избор", "Изберете сертификати", X509SelectionFlag.MultiSelection);
            //затваря хранилището
            store.Close();
            List<X509Certificate2> selectedCerts = new List<X509Certificate2>();
            foreach (var item in sel)
            {
                selectedCerts.Add(item);
            }

            return selectedCerts;
        }

    }
    /// <summary>
    /// Success starts false and Errors starts as an empty list, so callers can add errors without a
    /// null check. The holder and issuer fields stay null until set.
    /// </summary>
    public class ParseResult
    {
        public ParseResult()
        {
            Errors = new List<string>();
            Success = false;
        }
        public bool Success { get; set; }
        public string HolderName { get; set; }
        public string HolderEGN { get; set; }
        public string HolderEIK { get; set; }
        public string HolderEmail { get; set; }
        public string IssuerName { get; set; }
        public List<string> Errors { get; set; }
    }
}
