/*
 * Refund-query reply on top of BaseResponse. It holds the platform and merchant refund numbers,
 * the channel bill number and type, the refund status with error details, the refund amount, the
 * original total, the refund time and the remaining amount. Unlike R_REFUND, the properties have
 * no JsonProperty names. Under Newtonsoft they bind to snake_case keys only through
 * case-insensitive matching, and they would be written with capitalised names.
 */
namespace PrilaTix.Data
{
    /// <summary>
    /// 退款查询交易响应报文
    /// </summary>
    public class R_REFUNDQUERY : BaseResponse
    {
        /// <summary>
        /// 退款订单号 
        /// 交易平台产生的订单号，以S开头的纯数字退款单号
        /// </summary>
        private string refund_no;

        /// <summary>
        /// 商户退款单号
        /// 商户系统唯一退款单号
        /// </summary>
        private string out_refund_no;

        /// <summary>
        /// 三方账单号
        /// 支付宝、微信等交易成功后返回的交易单号。 如果没有全额退款 则没有三方账单号
        /// </summary>
        private string channel_trade_no;

        /// <summary>
        /// 交易类型 （以下为描述）
        /// alipaymicro：支付宝主扫（反扫）
        /// wxpaymicro：微信主扫（反扫）
        /// iswipe：刷卡（反扫）
        /// </summary>
        private string trade_type;

        /// <summary>
        /// 退款状态 
        /// 0 退款失败 
        /// 1 退款成功 
        /// 3 未知 （未知交易状态的，需要调用退款单查询接口）
        /// </summary>
        private int refund_status;

        /// <summary>
        /// 退款请求错误码
        /// </summary>
        private string error_code;

        /// <summary>
        /// 错误描述
        /// </summary>
        private string error_msg;

        /// <summary>
        /// 退款金额 文本型整数，以“分”为单位整数，10000表示退款金额为：100
        /// </summary>
        private string refund_amount;

        /// <summary>
        /// 原始交易订单总金额 
        /// 文本型整数，以“分”为单位整数 10000表最交易金额为：100
        /// </summary>
        private string total_amount;

        /// <summary>
        /// 退款时间 格式：yyyy-MM-dd HH:mm:ss 2017-08-18 13:52:28
        /// </summary>
        private string trade_end_time;

        /// <summary>
        /// 该订单剩余退款金额
        /// </summary>
        private string remanent_amount;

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

        /// <summary>
        /// Holds the merchant refund number, the same kind of value as P_REFUND.Out_refund_no and
        /// P_REFUNDQUERY.Out_refund_no for that refund.
        /// </summary>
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

        public string Trade_type
        {
            get
            {
                return trade_type;
            }

            set
            {
                trade_type = value;
            }
        }

        /// <summary>
        /// A missing refund_status reads as 0, a failed refund. A 3 is still unknown and, per the
        /// field comment, needs another refund query, so only 0 and 1 are final outcomes.
        /// </summary>
        public int Refund_status
        {
            get
            {
                return refund_status;
            }

            set
            {
                refund_status = value;
            }
        }

        /// <summary>
        /// Left null when the reply omits it; read it together with Error_msg when Refund_status is
        /// 0.
        /// </summary>
        public string Error_code
        {
            get
            {
                return error_code;
            }

            set
            {
                error_code = value;
            }
        }

        public string Error_msg
        {
            get
            {
                return error_msg;
            }

            set
            {
                error_msg = value;
            }
        }

        /// <summary>
        /// The amount of this refund, as opposed to Total_amount for the whole original order. Both
        /// are integer text in fen, so "500" is 5 yuan.
        /// </summary>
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

        public string Total_amount
        {
            get
            {
                return total_amount;
            }

            set
            {
                total_amount = value;
            }
        }

        /// <summary>
        /// Holds the refund time, per the field comment, in the same format as
        /// R_QUERY.Trade_end_time.
        /// </summary>
        public string Trade_end_time
        {
            get
            {
                return trade_end_time;
            }

            set
            {
                trade_end_time = value;
            }
        }

        /// <summary>
        /// Remaining refundable amount of the order as text in fen; parse it before comparing.
        /// </summary>
        public string Remanent_amount
        {
            get
            {
                return remanent_amount;
            }

            set
            {
                remanent_amount = value;
            }
        }
    }
}
