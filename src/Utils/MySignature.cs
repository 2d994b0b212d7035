using System.Text;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

namespace PrilaTix.Utils
{
    /// <summary>
    /// The provider's SM2/SM4 message protection. Keys and outputs are hex strings.
    /// </summary>
    public class MySignature
    {
        private static readonly X9ECParameters curve = GMNamedCurves.GetByName("sm2p256v1");

        private static ECPrivateKeyParameters PrivateKey(string privateKeyHex)
        {
            return new ECPrivateKeyParameters(new BigInteger(privateKeyHex, 16), new ECDomainParameters(curve));
        }

        /// <summary>
        /// SM2 signature (SM3, default user id) of content in the given charset.
        /// </summary>
        public static string Signature(string content, string privateKeyHex, string charset)
        {
            SM2Signer signer = new SM2Signer(new SM3Digest());
            signer.Init(true, PrivateKey(privateKeyHex));
            byte[] data = Encoding.GetEncoding(charset).GetBytes(content);
            signer.BlockUpdate(data, 0, data.Length);
            return Hex.ToHexString(signer.GenerateSignature());
        }

        /// <summary>
        /// SM4 of the UTF-8 content: ECB with PKCS7 when iv is empty, else CBC with the hex iv.
        /// </summary>
        public static string Encrypt(string content, string sm4KeyHex, string iv)
        {
            KeyParameter key = new KeyParameter(Hex.Decode(sm4KeyHex));
            IBufferedCipher cipher = CipherUtilities.GetCipher(string.IsNullOrEmpty(iv) ? "SM4/ECB/PKCS7Padding" : "SM4/CBC/PKCS7Padding");
            cipher.Init(true, string.IsNullOrEmpty(iv) ? (ICipherParameters)key : new ParametersWithIV(key, Hex.Decode(iv)));
            return Hex.ToHexString(cipher.DoFinal(Encoding.UTF8.GetBytes(content)));
        }

        /// <summary>
        /// SM2 decryption (C1C3C2) of a hex ciphertext with the merchant's private key.
        /// </summary>
        public static string SM2Decrypt(string privateKeyHex, string cipherHex)
        {
            SM2Engine engine = new SM2Engine(SM2Engine.Mode.C1C3C2);
            engine.Init(false, PrivateKey(privateKeyHex));
            byte[] data = Hex.Decode(cipherHex);
            return Encoding.UTF8.GetString(engine.ProcessBlock(data, 0, data.Length));
        }
    }
}
