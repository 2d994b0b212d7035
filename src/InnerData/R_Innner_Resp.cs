/*
 * Carries one transaction result back to the POS as strings. PosProc.MakeResponse fills it from
 * provider replies, and PosDBProc.GetPaymentDetail rebuilds it from stored payments.
 * PosDBProc.SavePaymentDetail reads its amounts, TransactionId and OutTradeNo when saving.
 */
namespace PrilaTix.InnerData
{
    public class R_Innner_Resp
    {
        private string returnCode; // ReturnCode
        private string returnMsg; // ReturnMsg
        private string status; //状态1支付成功，2支付中，3退款成功，4退款失败,0支付失败,5支付失败转退款成功
        private string outTradeNo; //商户订单号 OutTradeNo
        private string transactionId; // TransactionId
        /// <summary>
        /// MakeResponse and GetPaymentDetail both copy the pay or refund time here, so it equals
        /// payTime.
        /// </summary>
        private string orderTime; // 订单生成时间，yyyyMMddHHmmss
        private string payTime; // 订单支付时间，yyyyMMddHHmmss
        private string merchantId; // Merchantid
        private string merchantName; // 商户全称
        /// <summary>
        /// SavePaymentDetail parses this value and the two coupon amounts with int.Parse, so they
        /// must be whole numbers when a record is saved. For refunds on channel "3", MakeResponse
        /// stores reject_amt here.
        /// </summary>
        private string actTotalFee; // 实付金额（不含券包，单位：分）整数（银联）
        private string couponFee; //发卡方优惠金额（整数，不含券包，单位：分）银联
        private string couponFee_Shop; // 商家优惠金额（整数，不含券包，单位：分）银联
        private string channelTradeNo; // 微信或支付宝订单号 ChannelTradeNo
        /// <summary>
        /// After MakeResponse this holds WECHAT, ALIPAY or YLEWM for the codes 1 to 3; any other
        /// code stays as received.
        /// </summary>
        private string channelType; // 渠道类型1微信2支付宝3银联二维码
        private string totalFee; //交易总金额(整数，单位：分)
        /// <summary>
        /// Only GetPaymentDetail fills this, from param2.
        /// </summary>
        private string outRefundNo; //退货交易号
        private string tradeType;  //交易类型
        private string sktno;  // 收款机编号
        private string jlbh;  //收款机的流水号
        private string operator1;  //操作员

        

        public string ReturnCode { get => returnCode; set => returnCode = value; }
        public string ReturnMsg { get => returnMsg; set => returnMsg = value; }
        public string Status { get => status; set => status = value; }
        public string OutTradeNo { get => outTradeNo; set => outTradeNo = value; }
        public string TransactionId { get => transactionId; set => transactionId = value; }
        public string OrderTime { get => orderTime; set => orderTime = value; }
        public string PayTime { get => payTime; set => payTime = value; }
        public string MerchantId { get => merchantId; set => merchantId = value; }
        public string MerchantName { get => merchantName; set => merchantName = value; }
        public string ActTotalFee { get => actTotalFee; set => actTotalFee = value; }
        public string CouponFee { get => couponFee; set => couponFee = value; }
        public string CouponFee_Shop { get => couponFee_Shop; set => couponFee_Shop = value; }
        public string ChannelTradeNo { get => channelTradeNo; set => channelTradeNo = value; }
        public string ChannelType { get => channelType; set => channelType = value; }
        public string TotalFee { get => totalFee; set => totalFee = value; }
        public string OutRefundNo { get => outRefundNo; set => outRefundNo = value; }
        public string TradeType { get => tradeType; set => tradeType = value; }
        public string Sktno { get => sktno; set => sktno = value; }
        public string Jlbh { get => jlbh; set => jlbh = value; }
        public string Operator1 { get => operator1; set => operator1 = value; }
        
    }
}
