/*
 * Checks the Encryptx AES, RSA and MAC helpers against .NET's own crypto classes. Der and Int
 * encode DER by hand. This turns keys generated by RSACryptoServiceProvider into the Base64 public
 * and private key strings that Encryptx takes, and that provider then also decrypts Encryptx's
 * ciphertext.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Encryptx;
using Xunit;

namespace WinFrmTalk.Tests
{
    public class EncryptxTests
    {
        // DER: tag, length, value.
        private static byte[] Der(byte tag, params byte[][] parts)
        {
            byte[] body = parts.SelectMany(p => p).ToArray();
            // The length in big-endian without leading zeros, reversed from BitConverter's
            // little-endian order; 300 gives 01 2C.
            byte[] len = Enumerable.Reverse(BitConverter.GetBytes(body.Length)).SkipWhile(b => b == 0).ToArray();
            // Short form below 128; otherwise 0x80 plus the count of length bytes, so 300 becomes
            // 82 01 2C.
            byte[] head = body.Length < 128 ? new[] { (byte)body.Length } : new[] { (byte)(0x80 | len.Length) }.Concat(len).ToArray();
            return new[] { tag }.Concat(head).Concat(body).ToArray();
        }

        // Minimal big-endian integer, with a 0 byte in front when the top bit is set.
        private static byte[] Int(byte[] v)
        {
            // Strips leading zeros and keeps one 0 for an all-zero value. For example, 00 80
            // becomes 80 and then gets 00 put back in front, so it reads as positive.
            v = v.SkipWhile(b => b == 0).DefaultIfEmpty((byte)0).ToArray();
            return Der(0x02, v[0] >= 0x80 ? new byte[] { 0 }.Concat(v).ToArray() : v);
        }

        /// <summary>
        /// A SEQUENCE of the algorithm's OBJECT IDENTIFIER and a NULL, which Der(0x05) writes as 05
        /// 00.
        /// </summary>
        private static readonly byte[] RsaAlgorithm = Der(0x30, Der(0x06, new byte[] { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01 }), Der(0x05));

        // X.509 SubjectPublicKeyInfo, as a Java server issues it.
        private static string PublicKeyBase64(RSAParameters p) =>
            Convert.ToBase64String(Der(0x30, RsaAlgorithm, Der(0x03, new byte[] { 0 }, Der(0x30, Int(p.Modulus), Int(p.Exponent)))));

        // PKCS#8 PrivateKeyInfo.
        private static string PrivateKeyBase64(RSAParameters p) =>
            Convert.ToBase64String(Der(0x30, Int(new byte[] { 0 }), RsaAlgorithm, Der(0x04, Der(0x30, Int(new byte[] { 0 }),
                Int(p.Modulus), Int(p.Exponent), Int(p.D), Int(p.P), Int(p.Q), Int(p.DP), Int(p.DQ), Int(p.InverseQ)))));

        [Fact]
        public void AesRoundTripsAndIsCbcWithTheKeyAsIv()
        {
            // Both a 16-byte and a 32-byte key. Seeding Random with the size makes each key the
            // same on every run.
            foreach (int size in new[] { 16, 32 })
            {
                byte[] key = new byte[size];
                new Random(size).NextBytes(key);
                // The non-ASCII characters check the UTF-8 round trip.
                string text = "{\"serial\":\"pc-1\",\"mac\":\"签名\"}";

                string cipher = AES.EncryptBase64(text, key);
                Assert.Equal(text, AES.NewString(AES.DecryptBase64(cipher, key)));

                // Decrypting with stock Aes (default CBC with PKCS7 padding) and the key's first
                // 16 bytes as IV must give the text back.
                using (var aes = Aes.Create())
                using (var dec = aes.CreateDecryptor(key, key.Take(16).ToArray()))
                {
                    byte[] data = Convert.FromBase64String(cipher);
                    Assert.Equal(text, Encoding.UTF8.GetString(dec.TransformFinalBlock(data, 0, data.Length)));
                }
            }
        }

        [Fact]
        public void RsaRoundTripsWithBase64DerKeys()
        {
            for (int i = 0; i < 3; i++)
            {
                // Three fresh 1024-bit keys, so the encoders and Encryptx meet more than one
                // modulus.
                using (var rsa = new RSACryptoServiceProvider(1024))
                {
                    RSAParameters p = rsa.ExportParameters(true);
                    string chatKey = Guid.NewGuid().ToString("N");

                    string cipher = Encryptx.RSA.EncryptBase64Pk1(chatKey, PublicKeyBase64(p));
                    Assert.Equal(chatKey, Encryptx.RSA.DecryptFromBase64Pk1(cipher, PrivateKeyBase64(p)));
                    // PKCS#1 v1.5, so any other RSA implementation reads it.
                    Assert.Equal(chatKey, Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(cipher), false)));
                }
            }
        }

        [Fact]
        public void MacIsHmacMd5()
        {
            // RFC 2202, HMAC-MD5 test case 2.
            string mac = MAC.EncodeBase64("what do ya want for nothing?", Encoding.ASCII.GetBytes("Jefe"));
            // The Base64 MAC is turned into lowercase hex to compare with the expected digest.
            Assert.Equal("750c783e6ab0b503eaa86e310a5db738", BitConverter.ToString(Convert.FromBase64String(mac)).Replace("-", "").ToLowerInvariant());
        }
    }
}
