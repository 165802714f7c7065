/*
 * Checks a Google Play purchase record against its signature: an RSA public key in XML form
 * verifies a SHA-1 signature over the UTF-8 bytes of the purchase JSON text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class GooglePlayPurchaseGuard
{
    public static bool Verify(string purchaseJsonStr, string base64Sign, string publicKey)
    {
        var result = false;
        try
        {
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(publicKey);

            var dataBytes = Convert.FromBase64String(base64Sign);
            var sha1 = new SHA1Managed();
            var shaData = Encoding.UTF8.GetBytes(purchaseJsonStr);
            result = rsa.VerifyData(shaData, sha1, dataBytes);

        }
        catch (Exception e)
        {
            // Bad Base64, malformed key XML and other errors end up here, so Verify returns false.
            Debug.Log("Guard exception: " + e);
        }
        return result;
    }
}
