namespace CommonService.PubData
{
    /// <summary>
    /// A payment record to save: who paid where.
    /// </summary>
    public class P_PosO2OPay
    {
        public string Orderno { get; set; }     //销售唯一单号
        public string PayCode { get; set; }     //收款方式
        public string PosId { get; set; }       //收款机编号
        public string ReceiptNo { get; set; }   //收款机流水号
        public string AppType { get; set; }     //交易类型
        public string BuyerCode { get; set; }   //渠道名称
        public string Guid { get; set; }
    }

    /// <summary>
    /// The provider's result for a payment record. Amounts are integer fen.
    /// </summary>
    public class R_PosO2OPay
    {
        public int actTotalFee { get; set; }    //实付金额
        public int couponFee { get; set; }      //银行优惠
        public int couponFee_Shop { get; set; } //店铺优惠
        public string transactionId { get; set; }
        public string outTradeNo { get; set; }
    }

    /// <summary>
    /// A saved payment record as read back. Amounts are yuan with 2 decimals.
    /// </summary>
    public class OrderPayitem
    {
        public string pay_amount { get; set; }
        public string pay_yhje { get; set; }
        public string pay_yhje_shop { get; set; }
        public string pay_time { get; set; }
        public string outTradeNo { get; set; }
        public string transactionId { get; set; }
        public string status { get; set; }
        public string jytype { get; set; }
        public string scanCode { get; set; }
        public string sktno { get; set; }
        public string jlbh { get; set; }
        public string param1 { get; set; }
        public string param2 { get; set; }
    }
}
