/*
 * Wraps a BouncyCastle block cipher for use on strings. Encrypt turns the text into bytes with the
 * given encoding, runs the padded cipher and returns base64, and Decrypt reverses each of those
 * steps. SetPadding should run before either method, because Process passes the stored padding to
 * PaddedBufferedBlockCipher.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace AutomationManager.Common.Utils
{
    /// <summary>
    /// Encrypts and decrypts text with a BouncyCastle block cipher; the cipher text is base64.
    /// </summary>
    public class BCEngine
    {
        private readonly IBlockCipher _blockCipher;
        private readonly Encoding _encoding;
        /// <summary>
        /// Not readonly because SetPadding assigns it after construction; Process reads it on every
        /// call.
        /// </summary>
        private IBlockCipherPadding _padding;

        public BCEngine(IBlockCipher blockCipher, Encoding encoding)
        {
            _blockCipher = blockCipher;
            _encoding = encoding;
        }

        public void SetPadding(IBlockCipherPadding padding)
        {
            _padding = padding;
        }

        public string Encrypt(string plain, string key)
        {
            byte[] result = Process(true, _encoding.GetBytes(plain), key);
            return Convert.ToBase64String(result);
        }

        public string Decrypt(string cipher, string key)
        {
            byte[] result = Process(false, Convert.FromBase64String(cipher), key);
            return _encoding.GetString(result);
        }

        private byte[] Process(bool forEncryption, byte[] input, string key)
        {
            // A new buffered cipher is built for each call, but every call wraps the same
            // _blockCipher instance.
            var cipher = new PaddedBufferedBlockCipher(_blockCipher, _padding);
            // The encoded bytes of the key string are used directly as the raw key, so their
            // length must be one the cipher accepts.
            cipher.Init(forEncryption, new KeyParameter(_encoding.GetBytes(key)));
            // DoFinal adds padding when encrypting and checks and strips it when decrypting. A
            // wrong key usually fails that check with InvalidCipherTextException, as
            // EncryptUtilTests expects.
            return cipher.DoFinal(input);
        }
    }
}
