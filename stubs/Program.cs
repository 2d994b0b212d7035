// Stand-in for the bank payment provider, for local runs and tests; not the provider's code.
// Usage: ProviderStub PORT APP_ID MERCHANT_SM2_PUBLIC_KEY_HEX SM4_KEY_HEX
// Listens on 127.0.0.1:PORT. Each request is the JSON envelope that PosBussiness posts: the
// app_id is checked, biz_content is SM4-decrypted and its SM2 signature verified, and the
// business reply is SM2-encrypted with the merchant's public key. Orders and refunds are kept in
// memory for as long as the process runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;

namespace ProviderStub
{
    public class Program
    {
        static string appId;
        static ECPublicKeyParameters merchantKey;
        static byte[] sm4Key;
        static readonly Dictionary<string, JObject> ordersById = new Dictionary<string, JObject>();
        static readonly Dictionary<string, JObject> ordersByOutTradeNo = new Dictionary<string, JObject>();
        static readonly Dictionary<string, long> refundedById = new Dictionary<string, long>();
        static readonly Dictionary<string, JObject> refundsByNo = new Dictionary<string, JObject>();
        static int sequence;

        public static void Main(string[] args)
        {
            var curve = GMNamedCurves.GetByName("sm2p256v1");
            appId = args[1];
            merchantKey = new ECPublicKeyParameters(curve.Curve.DecodePoint(Hex.Decode(args[2])), new ECDomainParameters(curve));
            sm4Key = Hex.Decode(args[3]);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("provider stand-in listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                byte[] reply = Encoding.UTF8.GetBytes(Handle(body).ToString());
                ctx.Response.ContentType = "application/json; charset=utf-8";
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            }
        }

        static JObject Handle(string body)
        {
            JObject req = JObject.Parse(body);
            if ((string)req["app_id"] != appId)
                return new JObject { ["result_code"] = "10" };
            string content;
            try
            {
                content = Sm4Decrypt((string)req["biz_content"]);
            }
            catch (Exception)
            {
                return new JObject { ["result_code"] = "11" };
            }
            if (!Verify(content, (string)req["sign"]))
                return new JObject { ["result_code"] = "12" };

            JObject biz = JObject.Parse(content);
            JObject res;
            switch ((string)req["trans_type"])
            {
                case "01": res = Pay(biz); break;
                case "02": res = Find(ordersByOutTradeNo, (string)biz["out_trade_no"], "订单不存在"); break;
                case "04": res = Refund(biz); break;
                case "05": res = Find(refundsByNo, (string)biz["reject_no"], "退款单不存在"); break;
                default: return new JObject { ["result_code"] = "13" };
            }
            return new JObject { ["result_code"] = "00", ["response_biz_content"] = Sm2Encrypt(res.ToString(Newtonsoft.Json.Formatting.None)) };
        }

        static JObject Pay(JObject biz)
        {
            string channel = Channel((string)biz["qr_code"] ?? "");
            if (channel == null)
                return Fail("不支持的付款码");
            long amt;
            if (!long.TryParse((string)biz["order_amt"], out amt) || amt <= 0)
                return Fail("订单金额错误");
            JObject order = new JObject
            {
                ["return_code"] = "00",
                ["return_msg"] = "支付成功",
                ["mer_id"] = biz["mer_id"],
                ["term_id"] = biz["term_id"],
                ["out_trade_no"] = biz["out_trade_no"],
                ["order_id"] = NewId("P"),
                ["pay_channel"] = channel,
                ["pay_time"] = DateTime.Now.ToString("yyyyMMddHHmmss"),
                ["total_amt"] = amt.ToString(),
                ["payment_amt"] = amt.ToString(),
                ["tp_disc_amt"] = "0",
                ["bank_disc_amt"] = "0"
            };
            ordersById[(string)order["order_id"]] = order;
            ordersByOutTradeNo[(string)biz["out_trade_no"] ?? ""] = order;
            return order;
        }

        // 10-15 WeChat, 25-30 Alipay, 62 UnionPay QR
        static string Channel(string qrCode)
        {
            int prefix;
            if (qrCode.Length < 2 || !int.TryParse(qrCode.Substring(0, 2), out prefix))
                return null;
            if (prefix >= 10 && prefix <= 15) return "1";
            if (prefix >= 25 && prefix <= 30) return "2";
            if (prefix == 62) return "3";
            return null;
        }

        static JObject Refund(JObject biz)
        {
            JObject order;
            if (!ordersById.TryGetValue((string)biz["order_id"] ?? "", out order))
                return Fail("原订单不存在");
            string orderId = (string)order["order_id"];
            long refunded, amt;
            refundedById.TryGetValue(orderId, out refunded);
            long left = long.Parse((string)order["total_amt"]) - refunded;
            if (!long.TryParse((string)biz["reject_amt"], out amt) || amt <= 0 || amt > left)
                return Fail("退款金额错误,可退金额" + left);
            refundedById[orderId] = refunded + amt;
            JObject refund = new JObject
            {
                ["return_code"] = "00",
                ["return_msg"] = "退款成功",
                ["mer_id"] = biz["mer_id"],
                ["term_id"] = biz["term_id"],
                ["out_trade_no"] = order["out_trade_no"],
                ["reject_no"] = biz["reject_no"],
                ["reject_order_id"] = NewId("R"),
                ["reject_channel"] = order["pay_channel"],
                ["reject_amt"] = amt.ToString(),
                ["real_reject_amt"] = amt.ToString(),
                ["reject_time"] = DateTime.Now.ToString("yyyyMMdd HH:mm:ss"),
                ["reject_tp_disc_amt"] = "0",
                ["reject_bank_disc_amt"] = "0"
            };
            refundsByNo[(string)biz["reject_no"] ?? ""] = refund;
            return refund;
        }

        static JObject Find(Dictionary<string, JObject> store, string key, string notFound)
        {
            JObject found;
            return store.TryGetValue(key ?? "", out found) ? found : Fail(notFound);
        }

        static JObject Fail(string msg)
        {
            return new JObject { ["return_code"] = "02", ["return_msg"] = msg };
        }

        static string NewId(string prefix)
        {
            return prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + (++sequence).ToString("D6");
        }

        static string Sm4Decrypt(string hex)
        {
            var cipher = CipherUtilities.GetCipher("SM4/ECB/PKCS7Padding");
            cipher.Init(false, new KeyParameter(sm4Key));
            return Encoding.UTF8.GetString(cipher.DoFinal(Hex.Decode(hex)));
        }

        static bool Verify(string content, string signHex)
        {
            try
            {
                SM2Signer signer = new SM2Signer(new SM3Digest());
                signer.Init(false, merchantKey);
                byte[] data = Encoding.UTF8.GetBytes(content);
                signer.BlockUpdate(data, 0, data.Length);
                return signer.VerifySignature(Hex.Decode(signHex));
            }
            catch (Exception)
            {
                return false;
            }
        }

        static string Sm2Encrypt(string content)
        {
            SM2Engine engine = new SM2Engine(SM2Engine.Mode.C1C3C2);
            engine.Init(true, new ParametersWithRandom(merchantKey, new SecureRandom()));
            byte[] data = Encoding.UTF8.GetBytes(content);
            return Hex.ToHexString(engine.ProcessBlock(data, 0, data.Length));
        }
    }
}
