/// <summary>
/// Encrypts text with a password; TryDecrypt reports success through its bool result.
/// </summary>
public interface IEncryption {
    string Encrypt(string plainText, string password);

    bool TryDecrypt(string cipherText, string password, out string plainText);
}
