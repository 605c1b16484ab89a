/*
 * Encrypts a short XML text with a key and IV derived from a password, salt and source, checks the
 * ciphertext differs, and decrypts it back.
 */
using System.Text;
using GallaRia.DotNet.Safari.Security;
using Xunit;

namespace Tests
{
    public class SecurityTests
    {
        [Fact]
        public void StringEncryptedWithDerivedKeyDecryptsBack()
        {
            SecurityHandler.SecurityEncoding = typeof(ASCIIEncoding);
            byte[] iv;
            // The IV comes back through the out parameter and must be passed unchanged to both
            // calls.
            byte[] key = SecurityHandler.generateKeyIV_SHA1("0123456789abcdef", "salt", "source", out iv);
            string secret = SecurityHandler.encryptWithRijndael("<AppData/>", key, iv);
            Assert.NotEqual("<AppData/>", secret);
            Assert.Equal("<AppData/>", SecurityHandler.decryptWithRijndael(secret, key, iv));
        }
    }
}
