/*
 * Refund request built on BaseRequest. It holds the refund's own number and amount, identifiers
 * for the original order, an asynchronous notify URL, the operator and a remark. JsonProperty ties
 * each property to its snake_case key, so renaming a property leaves the JSON unchanged, while
 * changing a PropertyName changes the wire format.
 */
using Newtonsoft.Json;

namespace PrilaTix.Data
{
    /// <summary>
    /// 退款
    /// 请求报文
    /// </summary>
    public class P_REFUND : BaseRequest
    {
        /// <summary>
        /// 商户退款单号
        /// 商户系统唯一退款单号，长度不超过64位
        /// 支持英文、数字、-_*
        /// </summary>
        private string out_refund_no;

        /// <summary>
        /// 退款姐
        /// 文本型整数
        /// 以“分”为单位
        /// 1000表示退款金额为10元
        /// </summary>
        private string refund_amount;

        /// <summary>
        /// 平台订单号（与“商户订单号”/“三方订单号”2选填1）
        /// 交易平台产生的订单号，以S开头的纯数字订单号
        /// </summary>
        private string trade_no;

        /// <summary>
        /// 商户订单号 （与“平台订单号”“三方订单号”2选填1）
        /// 原交易订单号
        /// </summary>
        private string out_trade_no;

        /// <summary>
        /// 三方账单号 （与“平台订单号”“商户订单号”2选填1）
        /// 支付宝、微信等交易成功后返回的交易单号。
        /// </summary>
        private string channel_trade_no;

        /// <summary>
        /// 退款推送通知地址，机构自己的处理
        /// 退款单结果异步推送的URL
        /// 长度不超过512
        /// </summary>
        private string notify_url;

        /// <summary>
        /// 退款操作员
        /// </summary>
        private string sn;

        /// <summary>
        /// 备注
        /// </summary>
        private string remark;

        /// <summary>
        /// The field comment limits this to 64 characters of letters, digits and -_*, but the
        /// setter accepts any string.
        /// </summary>
        [JsonProperty(PropertyName = "out_refund_no")]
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

        /// <summary>
        /// The amount travels as integer text in fen: to refund 12.50 yuan, set "1250", not
        /// "12.50". No parsing or range check happens here.
        /// </summary>
        [JsonProperty(PropertyName = "refund_amount")]
        public string Refund_amount
        {
            get
            {
                return refund_amount;
            }

            set
            {
                refund_amount = value;
            }
        }

        /// <summary>
        /// Nothing in this class checks that exactly one of Trade_no, Out_trade_no and
        /// Channel_trade_no is filled; that choice rests with whoever builds the request.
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

        [JsonProperty(PropertyName = "notify_url")]
        public string Notify_url
        {
            get
            {
                return notify_url;
            }

            set
            {
                notify_url = value;
            }
        }

        /// <summary>
        /// Serialized under the short key sn although it holds the refund operator.
        /// </summary>
        [JsonProperty(PropertyName = "sn")]
        public string Sn
        {
            get
            {
                return sn;
            }

            set
            {
                sn = value;
            }
        }

        [JsonProperty(PropertyName = "remark")]
        public string Remark
        {
            get
            {
                return remark;
            }

            set
            {
                remark = value;
            }
        }
    }
}
