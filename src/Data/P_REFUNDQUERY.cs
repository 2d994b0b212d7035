/*
 * Refund-query request that identifies a refund by merchant refund number, platform refund number
 * or third-party bill number, on top of BaseRequest. Its properties have no JsonProperty names, so
 * a Newtonsoft serializer writes the keys Out_refund_no, Refund_no and Channel_trade_no.
 */
namespace PrilaTix.Data
{
    /// <summary>
    /// 退款查询交易请求报文
    /// </summary>
    public class P_REFUNDQUERY : BaseRequest
    {
        /// <summary>
        /// 商户退款单号
        /// </summary>
        private string out_refund_no;

        /// <summary>
        /// 退款订单号（平台流水号）
        /// 平台订单号 
        /// 交易平台产生的订单号，以S开头的纯数字订单号
        /// </summary>
        private string refund_no;

        /// <summary>
        /// 三方账单号
        /// 支付宝、微信等交易成功后返回的交易单号。
        /// </summary>
        private string channel_trade_no;
        public string Out_refund_no
        {
            get
            {
                return out_refund_no;
            }

            set
            {
                out_refund_no = value;
            }
        }

        public string Refund_no
        {
            get
            {
                return refund_no;
            }

            set
            {
                refund_no = value;
            }
        }

        public string Channel_trade_no
        {
            get
            {
                return channel_trade_no;
            }

            set
            {
                channel_trade_no = value;
            }
        }
    }
}
