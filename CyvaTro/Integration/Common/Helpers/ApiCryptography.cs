/*
 * Encrypts request objects and decrypts responses with AES-GCM, using a key supplied as Base64
 * text. EncryptRequest serializes to JSON, encrypts with a fresh random nonce, and returns Base64
 * of nonce, ciphertext and tag joined in that order. DecryptResponse expects exactly that layout
 * and undoes each step. Both sides must use the same key, the 12-byte nonce and the 16-byte tag,
 * or the split offsets will not line up.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace CyvaTro.Integration.Common.Helpers;

public static class ApiCryptography
{
    private const int AES_TAG_SIZE_BYTES = 16; //default to 16bytes as per https://learn.microsoft.com/en-us/dotnet/api/system.security.cryptography.aesgcm?view=net-9.0
    private const int GCM_NONCE_SIZE_BYTES = 12; //recommended 12bytes size for nonce/IV

    public static string EncryptRequest(object request, string payloadPassword)
    {
        //serialize request
        var json = JsonSerializer.Serialize(request);
        var plaintext = Encoding.UTF8.GetBytes(json);
        var key = Convert.FromBase64String(payloadPassword); //need encodubg and decoding due to invalid characters in encode string password

        // A new random nonce on every call, because GCM must never reuse a nonce with the same
        // key.
        var nonce = RandomNumberGenerator.GetBytes(GCM_NONCE_SIZE_BYTES);
        var ciphertext = new byte[plaintext.Length];
        var tag = new byte[AES_TAG_SIZE_BYTES];


        // AesGcm accepts only 16-, 24- or 32-byte keys, so the decoded password selects AES-128,
        // -192 or -256.
        using var aesGcm = new AesGcm(key, AES_TAG_SIZE_BYTES);
        aesGcm.Encrypt(nonce, plaintext, ciphertext, tag); //encrypt

        // For a 100-byte JSON payload the buffer is 12 + 100 + 16 = 128 bytes.
        var combined = new byte[nonce.Length + ciphertext.Length + tag.Length];

        Buffer.BlockCopy(nonce, 0, combined, 0, nonce.Length); //copy nonce bytes to combined
        Buffer.BlockCopy(ciphertext, 0, combined, nonce.Length, ciphertext.Length); //copy encrypted data bytes to combined
        Buffer.BlockCopy(tag, 0, combined, nonce.Length + ciphertext.Length, tag.Length); //copy encrypted tag data bytes to combined

        return Convert.ToBase64String(combined);
    }

    public static T DecryptResponse<T>(string response, string payloadPassword) where T : class
    {
        var combined = Convert.FromBase64String(response);
        var key = Convert.FromBase64String(payloadPassword);

        var nonce = new byte[GCM_NONCE_SIZE_BYTES];
        Buffer.BlockCopy(combined, 0, nonce, 0, GCM_NONCE_SIZE_BYTES);

        // The ciphertext is whatever lies between the fixed-size nonce and tag, so a 128-byte
        // input gives 100 bytes.
        int ciphertextLength = combined.Length - GCM_NONCE_SIZE_BYTES - AES_TAG_SIZE_BYTES;
        var ciphertext = new byte[ciphertextLength];
        var tag = new byte[AES_TAG_SIZE_BYTES];

        Buffer.BlockCopy(combined, GCM_NONCE_SIZE_BYTES, ciphertext, 0, ciphertextLength);
        Buffer.BlockCopy(combined, GCM_NONCE_SIZE_BYTES + ciphertextLength, tag, 0, AES_TAG_SIZE_BYTES);

        var plaintext = new byte[ciphertext.Length];

        using var aesGcm = new AesGcm(key, AES_TAG_SIZE_BYTES);
        // Decrypt throws a CryptographicException when the tag does not match the key, nonce and
        // ciphertext, so altered or wrongly keyed input never reaches deserialization.
        aesGcm.Decrypt(nonce, ciphertext, tag, plaintext);

        return JsonSerializer.Deserialize<T>(Encoding.UTF8.GetString(plaintext));
    }
}
