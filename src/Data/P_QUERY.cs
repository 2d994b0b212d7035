/*
 * Query request that names the order by trade_no, out_trade_no or channel_trade_no, on top of
 * BaseRequest. Each JsonProperty name repeats the private field name, so Newtonsoft writes
 * lowercase snake_case keys rather than the capitalised property names.
 */
using Newtonsoft.Json;

namespace PrilaTix.Data
{
    /// <summary>
    /// 查询请求报文
    /// </summary>
    public class P_QUERY : BaseRequest
    {
        /// <summary>
        /// 交易流水号
        /// </summary>
        private string trade_no;

        /// <summary>
        /// 商户订单号
        /// 原始订单号
        /// </summary>
        private string out_trade_no;

        /// <summary>
        /// 三方账单号
        /// 支付宝、微信等交易成功后返回的交易单号。
        /// </summary>
        private string channel_trade_no;

        /// <summary>
        /// Nothing in this class checks which of the three identifiers is set.
        /// </summary>
        [JsonProperty(PropertyName = "trade_no")]
        public string Trade_no
        {
            get
            {
                return trade_no;
            }

            set
            {
                trade_no = value;
            }
        }

        [JsonProperty(PropertyName = "out_trade_no")]
        public string Out_trade_no
        {
            get
            {
                return out_trade_no;
            }

            set
            {
                out_trade_no = value;
            }
        }

        [JsonProperty(PropertyName = "channel_trade_no")]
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
