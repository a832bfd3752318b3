/*
 * Implements IEncryption with DES. A password is stretched into an 8-byte key with PBKDF2, salted
 * with a random IV, and the output is Base64 text holding the IV followed by the ciphertext.
 * TryDecrypt reads back the same layout and reports failure instead of throwing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class DESEncryption : IEncryption
{
    /// <summary>
    /// PBKDF2 round count; both methods must use the same value, or decryption derives a different
    /// key.
    /// </summary>
    private const Int32 Iterations = 1000;

    public string Encrypt(string plainText, string password)
    {
        if (plainText == null) throw new System.ArgumentNullException("plainText");
        if (String.IsNullOrEmpty(password)) throw new System.ArgumentNullException("password");
 
        var des = new DESCryptoServiceProvider();
        des.GenerateIV();
 
        // The random IV doubles as the salt, so encrypting the same text twice gives different
        // output.
        var deriveBytes = new Rfc2898DeriveBytes(password, des.IV, Iterations);
        var key = deriveBytes.GetBytes(8);
 
        using (var encryptedStream = new MemoryStream())
        using (var encryptor = des.CreateEncryptor(key, des.IV))
        using (var encryptStream = new CryptoStream(encryptedStream, encryptor, CryptoStreamMode.Write))
        {
            // write IV first
            encryptedStream.Write(des.IV, 0, des.IV.Length);
 
            // write encrypted data
            var plainBytes = Encoding.UTF8.GetBytes(plainText);
            encryptStream.Write(plainBytes, 0, plainBytes.Length);
            // Pads and writes the final block before the buffer is read out.
            encryptStream.FlushFinalBlock();
 
            return Convert.ToBase64String(encryptedStream.ToArray());
        }
    }
 
    public bool TryDecrypt(string cipherText, string password, out string plainText)
    {
        // Empty input returns false with an empty result and does not throw.
        if (String.IsNullOrEmpty(cipherText) || String.IsNullOrEmpty(password))
        {
            plainText = String.Empty;
            return false;
        }
 
        try
        {
            var cipherBytes = Convert.FromBase64String(cipherText);
            using (var encryptedStream = new MemoryStream(cipherBytes))
            {
                // read IV first; then read encrypted content
                var des = new DESCryptoServiceProvider();
                var iv = new Byte[8];
                // The first 8 bytes are the IV that Encrypt wrote.
                encryptedStream.Read(iv, 0, iv.Length);
                var deriveBytes = new Rfc2898DeriveBytes(password, iv, Iterations);
                var key = deriveBytes.GetBytes(8);
                using (var decryptor = des.CreateDecryptor(key, iv))
                using (var decryptStream = new CryptoStream(encryptedStream, decryptor, CryptoStreamMode.Read))
                using (var reader = new StreamReader(decryptStream))
                {
                    plainText = reader.ReadToEnd();
                    return true;
                }
            }
        }
        catch(Exception e)
        {
            // Bad Base64, a wrong password and damaged data all end here and return false.
            System.Console.WriteLine(e);
            plainText = String.Empty;
            return false;
        }
    }
}
