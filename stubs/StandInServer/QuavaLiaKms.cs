// Stand-in for AWS KMS as QuavaLia (002) reaches it through the AWS SDK (ServiceURL setting
// KmsServiceUrl): the JSON 1.1 actions TrentService.Encrypt and TrentService.Decrypt with
// RSAES_OAEP_SHA_256 on an RSA key of its own, made at start. Any alias names that key.
using System;
using System.Linq;
using System.Net;
using System.Numerics;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace StandInServer
{
    public class QuavaLiaKms : IStandIn
    {
        public string Prefix => "http://127.0.0.1:18022/";

        /// <summary>
        /// A new key pair is made at each start, so a blob encrypted in an earlier run fails here
        /// with InvalidCiphertextException, whereas a KMS key outlives restarts.
        /// </summary>
        static readonly RSAParameters Key = new RSACryptoServiceProvider(2048).ExportParameters(true);
        const string KeyArn = "arn:aws:kms:ap-northeast-2:000000000000:key/quavalia-stand-in";

        /// <summary>
        /// Neither the request's signature nor its KeyId is checked, and every reply names KeyArn;
        /// KMS refuses a badly signed request and gives NotFoundException for a key it does not
        /// have.
        /// </summary>
        public void Handle(HttpListenerContext ctx)
        {
            var target = ctx.Request.Headers["X-Amz-Target"] ?? "";
            var body = JObject.Parse(Program.Body(ctx));
            const string type = "application/x-amz-json-1.1";
            if ((string)body["EncryptionAlgorithm"] != "RSAES_OAEP_SHA_256")
            {
                Program.Reply(ctx, 400, type, new JObject { ["__type"] = "InvalidKeyUsageException", ["message"] = "only RSAES_OAEP_SHA_256" }.ToString());
                return;
            }
            try
            {
                if (target.EndsWith(".Encrypt"))
                {
                    var cipher = Encrypt(Convert.FromBase64String((string)body["Plaintext"]));
                    Program.Reply(ctx, 200, type, new JObject { ["CiphertextBlob"] = Convert.ToBase64String(cipher), ["KeyId"] = KeyArn, ["EncryptionAlgorithm"] = "RSAES_OAEP_SHA_256" }.ToString());
                }
                else if (target.EndsWith(".Decrypt"))
                {
                    var plain = Decrypt(Convert.FromBase64String((string)body["CiphertextBlob"]));
                    Program.Reply(ctx, 200, type, new JObject { ["Plaintext"] = Convert.ToBase64String(plain), ["KeyId"] = KeyArn, ["EncryptionAlgorithm"] = "RSAES_OAEP_SHA_256" }.ToString());
                }
                else
                    Program.Reply(ctx, 400, type, new JObject { ["__type"] = "UnknownOperationException", ["message"] = target }.ToString());
            }
            catch (CryptographicException e)
            {
                Program.Reply(ctx, 400, type, new JObject { ["__type"] = "InvalidCiphertextException", ["message"] = e.Message }.ToString());
            }
        }

        // RSAES-OAEP (RFC 8017) with SHA-256 and MGF1-SHA-256, empty label; Mono's RSA lacks it.
        public static byte[] Encrypt(byte[] message)
        {
            int k = Key.Modulus.Length, h = 32;
            if (message.Length > k - 2 * h - 2) throw new CryptographicException("message too long");
            var db = new byte[k - h - 1];
            Sha256(new byte[0]).CopyTo(db, 0);
            db[db.Length - message.Length - 1] = 1;
            message.CopyTo(db, db.Length - message.Length);
            var seed = new byte[h];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(seed);
            Xor(db, Mgf1(seed, db.Length));
            Xor(seed, Mgf1(db, h));
            var em = new byte[k];
            seed.CopyTo(em, 1);
            db.CopyTo(em, 1 + h);
            return ToBytes(BigInteger.ModPow(FromBytes(em), FromBytes(Key.Exponent), FromBytes(Key.Modulus)), k);
        }

        public static byte[] Decrypt(byte[] cipher)
        {
            int k = Key.Modulus.Length, h = 32;
            if (cipher.Length != k) throw new CryptographicException("ciphertext length");
            var em = ToBytes(BigInteger.ModPow(FromBytes(cipher), FromBytes(Key.D), FromBytes(Key.Modulus)), k);
            var seed = em.Skip(1).Take(h).ToArray();
            var db = em.Skip(1 + h).ToArray();
            Xor(seed, Mgf1(db, h));
            Xor(db, Mgf1(seed, db.Length));
            int one = Array.IndexOf(db, (byte)1, h);
            if (em[0] != 0 || !db.Take(h).SequenceEqual(Sha256(new byte[0])) || one < 0 || db.Skip(h).Take(one - h).Any(b => b != 0))
                throw new CryptographicException("decryption error");
            return db.Skip(one + 1).ToArray();
        }

        static byte[] Sha256(byte[] data) { using (var sha = SHA256.Create()) return sha.ComputeHash(data); }

        static byte[] Mgf1(byte[] seed, int length)
        {
            var mask = new byte[length];
            for (int counter = 0, done = 0; done < length; counter++)
            {
                var block = Sha256(seed.Concat(new[] { (byte)(counter >> 24), (byte)(counter >> 16), (byte)(counter >> 8), (byte)counter }).ToArray());
                Array.Copy(block, 0, mask, done, Math.Min(block.Length, length - done));
                done += block.Length;
            }
            return mask;
        }

        static void Xor(byte[] target, byte[] mask) { for (int i = 0; i < target.Length; i++) target[i] ^= mask[i]; }

        static BigInteger FromBytes(byte[] bigEndian) => new BigInteger(bigEndian.Reverse().Concat(new byte[] { 0 }).ToArray());

        static byte[] ToBytes(BigInteger value, int length)
        {
            var little = value.ToByteArray();
            var result = new byte[length];
            for (int i = 0; i < Math.Min(length, little.Length); i++) result[length - 1 - i] = little[i];
            return result;
        }
    }
}
