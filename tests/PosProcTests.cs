/*
 * Integration tests call PosProc.General with anonymous request objects and check the returned
 * R_Innner_Resp, list or MsgInfo. NewSktno gives a test its own terminal, so lookups by terminal
 * see only that test's records. AddInterface copies interface 1 under a new ID with another app
 * key or URL. PendingProvider serves one fixed reply that says the payment is in progress. The
 * on-conflict insert and the cached listener let tests run in any order within one process.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using BaseService.Common;
using CommonService.PubData;
using CommonService.Utils.Db;
using PrilaTix.InnerData;
using PrilaTix.Proc;
using Org.BouncyCastle.Asn1.GM;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Xunit;

// Runs through PosProc.General against the database and the provider stand-in that
// scripts/run.sh starts (interface 1 of store 1 in stubs/sample.sql).
public class PosProcTests
{
    static string NewSktno()
    {
        // "T" plus 12 random hex characters, so runs and tests do not share terminals.
        string sktno = "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
        // Registers the new terminal in SKT before any trade uses it.
        DbHelper.Execute("insert into SKT (SKTNO,ABC_TERMINAL) values (:SKTNO,'10000009')", new { SKTNO = sktno });
        return sktno;
    }

    /// <summary>
    /// Assert.True fails the test on any false from General and shows Code:Msg. RefundNo carries
    /// the original TransactionId for REFUND and the refund number for REFUNDQUERY. The cast throws
    /// if resObj is not an R_Innner_Resp.
    /// </summary>
    static R_Innner_Resp Trade(string tradeType, string sktno, string jlbh, string outTradeNo, string buyerCode, string fee,
                               string refundNo = null, string interfaceId = "1")
    {
        object resObj;
        MsgInfo msg;
        Assert.True(PosProc.General(new
        {
            TradeType = tradeType, StoreId = "1", InterfaceId = interfaceId, Sktno = sktno, Jlbh = jlbh,
            OutTradeNo = outTradeNo, BuyerCode = buyerCode, TotalFee = fee, RefundNo = refundNo,
            OrderNo = "O" + jlbh, Skfs = "08", TradeDate = "20261213", TradeTime = "120000"
        }, out resObj, out msg), msg?.ToString());
        return (R_Innner_Resp)resObj;
    }

    static R_Innner_Resp Sale(string sktno, string jlbh, string buyerCode, string fee)
    {
        // A fresh OutTradeNo on each sale keeps the provider's orders, which are kept by
        // out_trade_no, from overwriting each other.
        return Trade("SALE", sktno, jlbh, Guid.NewGuid().ToString("N"), buyerCode, fee);
    }

    static List<R_Innner_Resp> Lookup(string tradeType, string sktno, string jlbh, out MsgInfo msg)
    {
        object resObj;
        // The result is not asserted. When General finds nothing, resObj is null and the cast
        // gives null, which the bad buyer code test checks.
        PosProc.General(new { TradeType = tradeType, StoreId = "1", InterfaceId = "1", Sktno = sktno, Jlbh = jlbh }, out resObj, out msg);
        return (List<R_Innner_Resp>)resObj;
    }

    static void AddInterface(int id, string appkey, string url)
    {
        // Copies the row with FDBH=1 and ID=1, changing only ID, APPKEY and URL. Because of "on
        // conflict do nothing", a later call with the same ID keeps the first URL.
        DbHelper.Execute("insert into POS_INTERFACE (FDBH,ID,NAME,APPKEY,URL,VAL1,VAL3,VAL5,VAL6) "
                       + "select FDBH,:ID,NAME,:APPKEY,:URL,VAL1,VAL3,VAL5,VAL6 from POS_INTERFACE where FDBH=1 and ID=1 on conflict do nothing",
                         new { ID = id, APPKEY = appkey, URL = url });
    }

    static string pendingUrl;

    // A provider on 127.0.0.1:18381 that answers every request "01" (in progress) with no channel,
    // encrypted for the merchant key of interface 1.
    static string PendingProvider()
    {
        // The listener is started once per test process, because a second listener on the same
        // prefix would fail to start.
        if (pendingUrl != null)
            return pendingUrl;
        var curve = GMNamedCurves.GetByName("sm2p256v1");
        // VAL3 of interface 1 is read as the hex SM2 private key.
        string val3 = DbUtils.GetString(DbHelper.SelectAll("select VAL3 from POS_INTERFACE where FDBH=1 and ID=1", new { }).Rows[0][0]);
        SM2Engine engine = new SM2Engine(SM2Engine.Mode.C1C3C2);
        // The public key is G multiplied by the private key. C1C3C2 matches
        // MySignature.SM2Decrypt, so PosProc can decrypt this reply with VAL3.
        engine.Init(true, new ParametersWithRandom(new ECPublicKeyParameters(curve.G.Multiply(new BigInteger(val3, 16)), new ECDomainParameters(curve)), new SecureRandom()));
        // The reply has return_code "01" and no pay_channel.
        byte[] data = Encoding.UTF8.GetBytes("{\"return_code\":\"01\",\"return_msg\":\"支付中\"}");
        byte[] reply = Encoding.UTF8.GetBytes("{\"result_code\":\"00\",\"response_biz_content\":\"" + Hex.ToHexString(engine.ProcessBlock(data, 0, data.Length)) + "\"}");
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:18381/");
        listener.Start();
        // The background loop answers every request with the same bytes, ignores the request body,
        // and never stops.
        Task.Run(() =>
        {
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ctx.Response.OutputStream.Write(reply, 0, reply.Length);
                ctx.Response.Close();
            }
        });
        return pendingUrl = "http://127.0.0.1:18381/";
    }

    [Fact]
    public void EmptyOrUnknownTradeType_IsE2001()
    {
        object resObj;
        MsgInfo msg;
        // An empty trade type and an unknown one both give E2001; the message is checked only for
        // the unknown type.
        Assert.False(PosProc.General(new { TradeType = "", StoreId = "1", InterfaceId = "1" }, out resObj, out msg));
        Assert.Equal("E2001", msg.Code);
        Assert.False(PosProc.General(new { TradeType = "CANCEL", StoreId = "1", InterfaceId = "1" }, out resObj, out msg));
        Assert.Equal("E2001", msg.Code);
        Assert.Equal("不支持此交易类型", msg.Msg);
    }

    [Fact]
    public void InterfaceWithoutRow_IsE2002()
    {
        object resObj;
        MsgInfo msg;
        // Store 999 has no interface row, so General fails with E2002 before any provider call.
        Assert.False(PosProc.General(new { TradeType = "SALE", StoreId = "999", InterfaceId = "1", Sktno = "001", BuyerCode = "13", TotalFee = "1" }, out resObj, out msg));
        Assert.Equal("E2002", msg.Code);
        Assert.Equal("此接口参数未定义", msg.Msg);
    }

    /// <summary>
    /// The first two digits of the buyer code pick the channel: 13 gives WeChat, 28 Alipay and 62
    /// UnionPay QR.
    /// </summary>
    [Theory]
    [InlineData("134567890123456789", "WECHAT")]
    [InlineData("284567890123456789", "ALIPAY")]
    [InlineData("6212345678901234567", "YLEWM")]
    public void Sale_IsPaidAndMapsChannel(string buyerCode, string channel)
    {
        R_Innner_Resp res = Sale("001", "1", buyerCode, "1000");
        Assert.Equal("1", res.Status);
        Assert.Equal("00", res.ReturnCode);
        Assert.StartsWith("P", res.TransactionId);
        Assert.Equal(channel, res.ChannelType);
        Assert.Equal("1000", res.TotalFee);
        Assert.Equal("1000", res.ActTotalFee);
        Assert.Equal("0", res.CouponFee);
        Assert.Equal("103881234560001", res.MerchantId);
        Assert.Equal("测试商户", res.MerchantName);
    }

    [Fact]
    public void SaleQuery_OfPaidOrder_ComesBackTheSame()
    {
        string sktno = NewSktno();
        R_Innner_Resp paid = Sale(sktno, "1", "284567890123456789", "2550");
        R_Innner_Resp res = Trade("SALEQUERY", sktno, "2", paid.OutTradeNo, null, null);
        Assert.Equal("1", res.Status);
        Assert.Equal(paid.TransactionId, res.TransactionId);
        Assert.Equal("ALIPAY", res.ChannelType);
        Assert.Equal("2550", res.TotalFee);
        // REPRINT with an empty jlbh returns the terminal's newest record, which is the one saved
        // by the query, with TradeType SALEQUERY.
        Assert.Equal("SALEQUERY", Lookup("REPRINT", sktno, "", out _)[0].TradeType);

        // An unknown order still gives true from General; the failure shows only as Status "0".
        Assert.Equal("0", Trade("SALEQUERY", sktno, "3", "no-such-order", null, null).Status);
    }

    [Fact]
    public void Refund_OfPart_ThenBeyondWhatIsLeft_Fails()
    {
        string sktno = NewSktno();
        R_Innner_Resp paid = Sale(sktno, "1", "134567890123456789", "1000");
        // Refunds 300 of a 1000 sale.
        R_Innner_Resp res = Trade("REFUND", sktno, "2", "R" + Guid.NewGuid().ToString("N"), null, "300", paid.TransactionId);
        Assert.Equal("1", res.Status);
        Assert.Equal("300", res.TotalFee);
        Assert.Equal("WECHAT", res.ChannelType);
        // REPRINT with jlbh "2" finds the refund's record.
        Assert.Equal("REFUND", Lookup("REPRINT", sktno, "2", out _)[0].TradeType);

        // After 300 of 1000 is refunded, 700 is left, so 701 fails with "02" and a message
        // containing 700.
        res = Trade("REFUND", sktno, "3", "R" + Guid.NewGuid().ToString("N"), null, "701", paid.TransactionId);
        Assert.Equal("0", res.Status);
        Assert.Equal("02", res.ReturnCode);
        Assert.Contains("700", res.ReturnMsg);
    }

    [Fact]
    public void RefundQuery_ReturnsTheRefund_WithRejectAmtForUnionPay()
    {
        string sktno = NewSktno();
        R_Innner_Resp paid = Sale(sktno, "1", "6212345678901234567", "800");
        string rejectNo = "R" + Guid.NewGuid().ToString("N");
        R_Innner_Resp refund = Trade("REFUND", sktno, "2", rejectNo, null, "500", paid.TransactionId);
        // The refund is found by its RefundNo, and OutTradeNo in the answer is that refund number.
        // Both amounts are the refunded 500.
        R_Innner_Resp res = Trade("REFUNDQUERY", sktno, "3", null, null, null, rejectNo);
        Assert.Equal("1", res.Status);
        Assert.Equal(rejectNo, res.OutTradeNo);
        Assert.Equal(refund.TransactionId, res.TransactionId);
        Assert.Equal("YLEWM", res.ChannelType);
        Assert.Equal("500", res.ActTotalFee);
        Assert.Equal("500", res.TotalFee);
    }

    [Fact]
    public void Sale_WithBadBuyerCode_FailsWithProviderMessage_AndIsNotSaved()
    {
        string sktno = NewSktno();
        // Prefix 99 is not a supported channel, so the provider answers "02" with its message.
        R_Innner_Resp res = Sale(sktno, "1", "991234567890", "1000");
        Assert.Equal("0", res.Status);
        Assert.Equal("02", res.ReturnCode);
        Assert.Equal("不支持的付款码", res.ReturnMsg);

        MsgInfo msg;
        // No record exists for the terminal afterwards, which shows that the failed sale was not
        // saved.
        Assert.Null(Lookup("REPRINT", sktno, "", out msg));
        Assert.Equal("E2002", msg.Code);
        Assert.Equal("未找到对应交易", msg.Msg);
    }

    [Fact]
    public void ProviderRefusingTheEnvelope_IsStatusFailWithItsCode()
    {
        // The provider does not know this app key and answers result_code "10". That code reaches
        // ReturnCode, with Status "0".
        AddInterface(2, "unknown_app", "http://127.0.0.1:18380/");
        R_Innner_Resp res = Trade("SALE", "001", "1", "X1", "134567890123456789", "100", null, "2");
        Assert.Equal("0", res.Status);
        Assert.Equal("10", res.ReturnCode);
    }

    [Theory]
    [InlineData("SALE", "2")]
    [InlineData("REFUND", "9")]
    public void InProgressReplyWithoutChannel_IsAnswered(string tradeType, string status)
    {
        // The same in-progress reply maps to Status "2" for SALE and "9" for REFUND. ChannelType
        // stays null because the reply has no pay_channel.
        AddInterface(4, "test_app", PendingProvider());
        R_Innner_Resp res = Trade(tradeType, "001", "1", "X1", "134567890123456789", "100", "P1", "4");
        Assert.Equal(status, res.Status);
        Assert.Equal("01", res.ReturnCode);
        Assert.Null(res.ChannelType);
    }

    [Fact]
    public void ProviderUnreachable_IsE2002()
    {
        // Nothing listens on port 1, so the call fails before any reply and General returns false
        // with E2002.
        AddInterface(3, "test_app", "http://127.0.0.1:1/");
        object resObj;
        MsgInfo msg;
        Assert.False(PosProc.General(new { TradeType = "REFUNDQUERY", StoreId = "1", InterfaceId = "3", Sktno = "001", RefundNo = "R1" }, out resObj, out msg));
        Assert.Equal("E2002", msg.Code);
        Assert.StartsWith("调用失败:", msg.Msg);
    }

    [Theory]
    [InlineData("REPRINT")]
    [InlineData("QUERYDETAIL")]
    public void Lookup_ReturnsNewestPaidRecordOfTerminal(string tradeType)
    {
        string sktno = NewSktno();
        // Two sales on a new terminal, where the second has the higher ID.
        R_Innner_Resp first = Sale(sktno, "1", "134567890123456789", "1000");
        R_Innner_Resp second = Sale(sktno, "2", "284567890123456789", "2550");

        MsgInfo msg;
        // An empty jlbh returns exactly one record, the newest; passing jlbh "1" finds the first
        // sale.
        List<R_Innner_Resp> list = Lookup(tradeType, sktno, "", out msg);
        R_Innner_Resp res = Assert.Single(list);
        Assert.Equal(second.TransactionId, res.TransactionId);
        Assert.Equal(second.OutTradeNo, res.OutTradeNo);
        // Stored amounts are yuan: the sale of 2550 fen reads back as "25.50".
        Assert.Equal("25.50", res.ActTotalFee);
        Assert.Equal("0.00", res.CouponFee);
        Assert.Equal("25.50", res.TotalFee);
        Assert.Equal("ALIPAY", res.ChannelType);
        Assert.Equal("SALE", res.TradeType);
        Assert.Equal("1", res.Status);
        Assert.Equal(sktno, res.Sktno);
        Assert.Equal("2", res.Jlbh);
        Assert.Equal("103881234560001", res.MerchantId);
        Assert.Equal("测试商户", res.MerchantName);

        Assert.Equal(first.TransactionId, Lookup(tradeType, sktno, "1", out msg)[0].TransactionId);
    }

    [Fact]
    public void Lookup_TotalFeeIsTheSumOfTheThreeAmounts()
    {
        string sktno = NewSktno();
        MsgInfo msg;
        // Saves directly, without a provider call, with 1000, 100 and 50 fen, which are stored as
        // 10.00, 1.00 and 0.50 yuan.
        Assert.True(OrderPaymentProc.SavePayment_o2o(
            new P_PosO2OPay { Orderno = "O1", PayCode = "08", PosId = sktno, ReceiptNo = "1", AppType = "SALE", BuyerCode = "WECHAT", Guid = "g" },
            new R_PosO2OPay { actTotalFee = 1000, couponFee = 100, couponFee_Shop = 50, transactionId = "P1", outTradeNo = "T1" },
            out msg));
        R_Innner_Resp res = Lookup("QUERYDETAIL", sktno, "", out msg)[0];
        Assert.Equal("10.00", res.ActTotalFee);
        Assert.Equal("1.00", res.CouponFee);
        Assert.Equal("0.50", res.CouponFee_Shop);
        // TotalFee is the sum of the three amounts: 10.00 + 1.00 + 0.50 = 11.50.
        Assert.Equal("11.50", res.TotalFee);
    }
}
