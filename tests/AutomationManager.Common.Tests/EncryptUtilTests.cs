/*
 * Tests that each EncryptUtil key pair (default, AMXStart, AMAgentStart and TripleDES) decrypts
 * what it encrypted. Also tests that cipher text made under one key fails under another, and that
 * blank cipher text decrypts to an empty string.
 */
using System.Text;
using AutomationManager.Common.Utils;
using Org.BouncyCastle.Crypto;
using Xunit;

namespace AutomationManager.Common.Tests
{
    public class EncryptUtilTests
    {
        /// <summary>
        /// A settings XML line, the kind of text settings files hold encrypted line by line.
        /// </summary>
        private const string Text = "<InternalAssemly>AutomationManager.Engine.dll</InternalAssemly>";

        [Fact]
        public void DecryptGivesTextBackUnderEachKey()
        {
            Assert.Equal(Text, EncryptUtil.Decrypt(EncryptUtil.Encrypt(Text)));
            Assert.Equal(Text, EncryptUtil.DecryptAMXStart(EncryptUtil.EncryptAMXStart(Text, Encoding.UTF8), Encoding.UTF8));
            Assert.Equal(Text, EncryptUtil.DecryptAMAgentStart(EncryptUtil.EncryptAMAgentStart(Text, Encoding.UTF8), Encoding.UTF8));
        }

        [Fact]
        public void DecryptUnderAnotherKeyFails()
        {
            string cipher = EncryptUtil.EncryptAMXStart(Text, Encoding.UTF8);

            // Different cipher text for the same input shows that the default key and the AMXStart
            // key differ.
            Assert.NotEqual(EncryptUtil.Encrypt(Text, Encoding.UTF8), cipher);
            // The padding check fails under the wrong key and surfaces as
            // InvalidCipherTextException.
            Assert.Throws<InvalidCipherTextException>(() => EncryptUtil.DecryptAMAgentStart(cipher, Encoding.UTF8));
        }

        [Fact]
        public void TripleDES_GivesNonAsciiTextBack()
        {
            Assert.Equal("Zürich é", EncryptUtil.TripleDESDecrypt(EncryptUtil.TripleDESEncrypt("Zürich é")));
        }

        [Fact]
        public void BlankCipherTextGivesEmpty()
        {
            // Whitespace, empty and null input all give empty text instead of a base64 error.
            Assert.Equal("", EncryptUtil.Decrypt(" "));
            Assert.Equal("", EncryptUtil.DecryptAMXStart("", Encoding.UTF8));
            Assert.Equal("", EncryptUtil.DecryptAMAgentStart(null, Encoding.UTF8));
            Assert.Equal("", EncryptUtil.TripleDESDecrypt(""));
        }
    }
}
