/*
 * Reversible string encryption under three fixed keys, one per purpose. The AES methods hand the
 * text, an Encoding and the chosen key to a BCEngine built over BouncyCastle's AesEngine with
 * PKCS7 padding. Each Decrypt* must use the same key and Encoding as the matching Encrypt* call. A
 * separate TripleDES pair derives its key from KEY and uses UTF-16 text and Base64 output.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;

namespace AutomationManager.Common.Utils
{
    public class EncryptUtil
    {
        /// <summary>
        /// Key for Encrypt/Decrypt and for the TripleDES pair; changing it makes all stored
        /// ciphertext unreadable.
        /// </summary>
        private static string KEY = "KEY_PLACEHOLDER_0000000000000000";
        /// <summary>
        /// Key for EncryptAMXStart and DecryptAMXStart only.
        /// </summary>
        private static string AMXKEY = "AMXKEY_PLACEHOLDER_0000000000000";
        /// <summary>
        /// Key for EncryptAMAgentStart and DecryptAMAgentStart only.
        /// </summary>
        private static string SETTINGSKEY = "SETTINGSKEY_PLACEHOLDER_00000000";


        public static string EncryptAMAgentStart(string strPlain, Encoding encoding)
        {
            // A new engine is built on each call, so no engine state is shared between calls.
            BCEngine bcEngine = new BCEngine(new AesEngine(), encoding);
            bcEngine.SetPadding(new Pkcs7Padding());
            return bcEngine.Encrypt(strPlain, SETTINGSKEY);
        }

        public static string EncryptAMXStart(string strPlain, Encoding encoding)
        {
            BCEngine bcEngine = new BCEngine(new AesEngine(), encoding);
            bcEngine.SetPadding(new Pkcs7Padding());
            return bcEngine.Encrypt(strPlain, AMXKEY);
        }

        public static string Encrypt(string strPlain, Encoding encoding)
        {
            BCEngine bcEngine = new BCEngine(new AesEngine(), encoding);
            bcEngine.SetPadding(new Pkcs7Padding());
            return bcEngine.Encrypt(strPlain, KEY);
        }

        /// <summary>
        /// UTF-8 overload; its output only decrypts through Decrypt(string) or through Decrypt with
        /// Encoding.UTF8.
        /// </summary>
        public static string Encrypt(string strPlain)
        {
            
            return Encrypt(strPlain, Encoding.UTF8);
        }

        public static string DecryptAMAgentStart(string strCipher, Encoding encoding)
        {
            // Null, empty or whitespace-only input yields an empty string without touching the
            // engine, so an empty result does not show whether decryption ran.
            if (string.IsNullOrEmpty(strCipher) || string.IsNullOrWhiteSpace(strCipher))
            {
                return string.Empty;
            }
            BCEngine bcEngine = new BCEngine(new AesEngine(), encoding);
            bcEngine.SetPadding(new Pkcs7Padding());
            return bcEngine.Decrypt(strCipher, SETTINGSKEY);
        }

        public static string DecryptAMXStart(string strCipher, Encoding encoding)
        {
            if (string.IsNullOrEmpty(strCipher) || string.IsNullOrWhiteSpace(strCipher))
            {
                return string.Empty;
            }
            BCEngine bcEngine = new BCEngine(new AesEngine(), encoding);
            bcEngine.SetPadding(new Pkcs7Padding());
            return bcEngine.Decrypt(strCipher, AMXKEY);
        }

        public static string Decrypt(string strCipher, Encoding encoding)
        {
            if (string.IsNullOrEmpty(strCipher) || string.IsNullOrWhiteSpace(strCipher))
            {
                return string.Empty;
            }
            BCEngine bcEngine = new BCEngine(new AesEngine(), encoding);
            bcEngine.SetPadding(new Pkcs7Padding());
            return bcEngine.Decrypt(strCipher, KEY);
        }

        public static string Decrypt(string strCipher)
        {            
            // Must stay on UTF-8 to match Encrypt(string).
            return Decrypt(strCipher, Encoding.UTF8);            
        }



        /// <summary>
        /// MD5 turns the UTF-16 bytes of the key string into a 16-byte hash, which TripleDES takes
        /// as a two-key key. The IV is a new array of BlockSize/8 bytes (8 for TripleDES's 64-bit
        /// block), so encryptor and decryptor rebuild the same IV.
        /// </summary>
        private static TripleDES CreateDES(string Key)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            TripleDES des = new TripleDESCryptoServiceProvider();
            des.Key = md5.ComputeHash(Encoding.Unicode.GetBytes(Key));
            des.IV = new byte[des.BlockSize / 8];
            return des;
        }

        public static string TripleDESEncrypt(string Message)
        {
            TripleDES des = CreateDES(KEY);
            ICryptoTransform ct = des.CreateEncryptor();
            // UTF-16 is used here, so two bytes per character: "ab" gives 4 bytes, the provider's
            // default PKCS7 padding fills them to 8, and Base64 of 8 bytes gives 12 characters.
            byte[] input = Encoding.Unicode.GetBytes(Message);
            return Convert.ToBase64String(ct.TransformFinalBlock(input, 0, input.Length));
        }

        public static string TripleDESDecrypt(string strCypherText)
        {
            // Unlike the AES methods, only null or empty returns early; a whitespace string goes
            // on to Base64 decoding.
            if (string.IsNullOrEmpty(strCypherText))
            {
                return string.Empty;
            }
            try
            {
                byte[] b = Convert.FromBase64String(strCypherText);
                TripleDES des = CreateDES(KEY);
                ICryptoTransform ct = des.CreateDecryptor();
                byte[] output = ct.TransformFinalBlock(b, 0, b.Length);
                return Encoding.Unicode.GetString(output);
            }
            catch (Exception exp)
            {
                // Any failure, such as bad Base64, a wrong key or bad padding, is rethrown as a
                // plain Exception whose message starts with "Decryption failed: ".
                throw new Exception("Decryption failed: " + exp.Message);
            }
        }
    }
}
