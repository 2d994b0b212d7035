/*
 * Holds the POS request once PosProc.General has decoded it. TradeType selects the handler, and
 * MakeRequest copies the other fields into the provider request for that trade type.
 */
namespace PrilaTix.InnerData
{
    public class P_Innner_Request
    {
        private string interfaceId;         //接口代码
        private string tradeType; //交易类型
        private string sktno;  //终端号
        /// <summary>
        /// Reprint and detail queries pass this together with StoreId, InterfaceId and Sktno.
        /// </summary>
        private string jlbh;  //流水号
        private string operator1;  //操作员
        /// <summary>
        /// For REFUND this is sent as reject_no.
        /// </summary>
        private string outTradeNo;  //交易单号
        /// <summary>
        /// For REFUND this is sent as the refund amount reject_amt.
        /// </summary>
        private string totalFee;   //总金额   整数（银联      ）    Decimal2位小数
        private string buyerCode;  //扫码内容
        private string attach;   //备注
        private string storeId; // 门店号
        /// <summary>
        /// REFUND sends this as order_id and REFUNDQUERY as reject_no.
        /// </summary>
        private string refundNo; //退款单号
        /// <summary>
        /// Passed to SavePaymentDetail as payCode.
        /// </summary>
        private string skfs;  //收款方式
        private string tradeDate; // yyyyMMdd
        private string tradeTime;  // HHmmss
        private string transactionId;//支付交易号
        /// <summary>
        /// Used only when a successful result is saved, as the record's Orderno.
        /// </summary>
        private string orderNo;//销售唯一单号

        public string InterfaceId { get => interfaceId; set => interfaceId = value; }
        public string TradeType { get => tradeType; set => tradeType = value; }
        public string Sktno { get => sktno; set => sktno = value; }
        public string Jlbh { get => jlbh; set => jlbh = value; }
        public string Operator1 { get => operator1; set => operator1 = value; }
        public string OutTradeNo { get => outTradeNo; set => outTradeNo = value; }
        public string TotalFee { get => totalFee; set => totalFee = value; }
        public string BuyerCode { get => buyerCode; set => buyerCode = value; }
        public string Attach { get => attach; set => attach = value; }
        public string StoreId { get => storeId; set => storeId = value; }
        public string RefundNo { get => refundNo; set => refundNo = value; }
        public string Skfs { get => skfs; set => skfs = value; }
        public string TradeDate { get => tradeDate; set => tradeDate = value; }
        public string TradeTime { get => tradeTime; set => tradeTime = value; }
        public string TransactionId { get => transactionId; set => transactionId = value; }
        public string OrderNo { get => orderNo; set => orderNo = value; }
    }
}
