// Stand-in for UnityEngine.Purchasing.Security (Unity IAP receipt validation): there are no store keys here, so no receipt validates.
using System;

namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public static class AppleTangle
    {
        public static byte[] Data() => new byte[0];
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        // Throws, as a receipt can't be checked without the stores' keys.
        public object[] Validate(string unityIAPReceipt)
        {
            throw new NotSupportedException("no store keys to validate receipts");
        }
    }
}
