// Replacement of the Encryptx library: only the members the app calls. AES is AES-CBC with PKCS7 padding, the IV being the first 16 bytes of the key; RSA is PKCS#1 v1.5 with Base64 DER keys (X.509 SubjectPublicKeyInfo / PKCS#8); MAC is HMAC-MD5. Text is UTF-8, results are Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Encryptx
{
    public static class AES
    {
        public static string EncryptBase64(string data, byte[] key)
        {
            return Convert.ToBase64String(Run(Encoding.UTF8.GetBytes(data), key, true));
        }

        public static byte[] DecryptBase64(string b64, byte[] key)
        {
            return Run(Convert.FromBase64String(b64), key, false);
        }

        public static string NewString(byte[] data)
        {
            return data == null ? null : Encoding.UTF8.GetString(data);
        }

        private static byte[] Run(byte[] data, byte[] key, bool encrypt)
        {
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                byte[] iv = new byte[16];
                Array.Copy(key, iv, 16);
                using (var t = encrypt ? aes.CreateEncryptor(key, iv) : aes.CreateDecryptor(key, iv))
                {
                    return t.TransformFinalBlock(data, 0, data.Length);
                }
            }
        }
    }

    public static class RSA
    {
        public static string EncryptBase64Pk1(string data, string publicKeyBase64)
        {
            using (var rsa = Load(publicKeyBase64, false))
            {
                return Convert.ToBase64String(rsa.Encrypt(Encoding.UTF8.GetBytes(data), false));
            }
        }

        public static string DecryptFromBase64Pk1(string b64, string privateKeyBase64)
        {
            using (var rsa = Load(privateKeyBase64, true))
            {
                return Encoding.UTF8.GetString(rsa.Decrypt(Convert.FromBase64String(b64), false));
            }
        }

        // Reads the RSA integers out of the DER: SPKI is SEQ{SEQ{alg}, BIT STRING{SEQ{n, e}}};
        // PKCS#8 is SEQ{INT 0, SEQ{alg}, OCTET STRING{SEQ{0, n, e, d, p, q, dp, dq, qinv}}}.
        private static RSACryptoServiceProvider Load(string keyBase64, bool isPrivate)
        {
            byte[] der = Convert.FromBase64String(keyBase64);
            int pos = 0;
            byte[] outer = Next(der, ref pos, out _);
            pos = 0;
            if (isPrivate)
            {
                Next(outer, ref pos, out _); // version
            }
            Next(outer, ref pos, out _); // algorithm
            byte[] wrapped = Next(outer, ref pos, out byte tag);
            int start = tag == 0x03 ? 1 : 0; // a BIT STRING starts with its unused-bits byte
            pos = 0;
            byte[] key = Next(wrapped, ref pos, out _, start);
            pos = 0;
            var p = new RSAParameters();
            if (isPrivate)
            {
                Next(key, ref pos, out _); // version
            }
            p.Modulus = Int(Next(key, ref pos, out _), 0);
            p.Exponent = Int(Next(key, ref pos, out _), 0);
            if (isPrivate)
            {
                int n = p.Modulus.Length, h = (n + 1) / 2;
                p.D = Int(Next(key, ref pos, out _), n);
                p.P = Int(Next(key, ref pos, out _), h);
                p.Q = Int(Next(key, ref pos, out _), h);
                p.DP = Int(Next(key, ref pos, out _), h);
                p.DQ = Int(Next(key, ref pos, out _), h);
                p.InverseQ = Int(Next(key, ref pos, out _), h);
            }
            var rsa = new RSACryptoServiceProvider();
            rsa.ImportParameters(p);
            return rsa;
        }

        // Reads one TLV at pos (skipping `skip` bytes first) and returns its value.
        private static byte[] Next(byte[] b, ref int pos, out byte tag, int skip = 0)
        {
            pos += skip;
            tag = b[pos++];
            int len = b[pos++];
            if (len > 0x80)
            {
                int count = len & 0x7F;
                len = 0;
                while (count-- > 0)
                {
                    len = (len << 8) | b[pos++];
                }
            }
            byte[] value = new byte[len];
            Array.Copy(b, pos, value, 0, len);
            pos += len;
            return value;
        }

        // Drops the sign byte(s) of a DER integer and left-pads it to size (0 = no padding).
        private static byte[] Int(byte[] v, int size)
        {
            int i = 0;
            while (i < v.Length - 1 && v[i] == 0)
            {
                i++;
            }
            int len = v.Length - i;
            byte[] r = new byte[Math.Max(len, size)];
            Array.Copy(v, i, r, r.Length - len, len);
            return r;
        }
    }

    public static class MAC
    {
        public static string EncodeBase64(string data, byte[] key)
        {
            using (var hmac = new HMACMD5(key))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }
    }
}
