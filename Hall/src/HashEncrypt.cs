using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The login's encryption of a request with the key the server hands out (PEM, bare base64 or
/// XML): RSA in PKCS#1 blocks (OAEP when asked), the blocks joined and given as base64.
/// </summary>
public static class HashEncrypt
{
    public static string RSAEncrypt(string content, string publicKey, bool oaep)
    {
        using RSA rsa = RSA.Create();
        string key = publicKey.Trim();
        if (key.StartsWith("<")) rsa.FromXmlString(key);
        else if (key.StartsWith("-----")) rsa.ImportFromPem(key);
        else rsa.ImportSubjectPublicKeyInfo(Convert.FromBase64String(key), out _);
        RSAEncryptionPadding padding = oaep ? RSAEncryptionPadding.OaepSHA1 : RSAEncryptionPadding.Pkcs1;
        int block = rsa.KeySize / 8 - (oaep ? 42 : 11);
        byte[] data = Encoding.UTF8.GetBytes(content);
        var result = new List<byte>();
        for (int i = 0; i < data.Length; i += block)
        {
            result.AddRange(rsa.Encrypt(data.AsSpan(i, Math.Min(block, data.Length - i)).ToArray(), padding));
        }
        return Convert.ToBase64String(result.ToArray());
    }
}
