/*
 * Certificate validation callback that rejects any SSL policy error or missing certificate. It
 * remembers the public key of the first certificate that passes, then accepts only certificates
 * whose public key matches it.
 */
using System.Security.Cryptography.X509Certificates;

namespace PelvoLin.Core.Network
{
    public class HttpsValidation
    {
        private static string PUBLIC_KEY;

        public static bool OnValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            string receivedPublicKey;
            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.None || certificate == null)
                return false;

            // PUBLIC_KEY is static, so the first accepted key is shared by every connection for
            // the life of the process and is never replaced.
            PUBLIC_KEY ??= certificate?.GetPublicKeyString();

            if (certificate != null)
                receivedPublicKey = certificate.GetPublicKeyString();
            else
                receivedPublicKey = null;
            
            return PUBLIC_KEY == receivedPublicKey;
        }
    }
}
