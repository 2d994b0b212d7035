/*
 * Query reply on top of BaseResponse. It has the same order identifiers, channel type, statuses
 * and time as the payment reply, plus the order's total, refunded and remaining amounts and the
 * payer's userid and openid. Amounts are integer text in fen, so a caller must parse them and
 * divide by 100 to get yuan. Properties have no JsonProperty names; when read with Newtonsoft,
 * they bind to snake_case keys through case-insensitive matching.
 */
using Newtonsoft.Json;

namespace PrilaTix.Data
{
    /// <summary>
    /// 查询返回报文
    /// </summary>
    public class R_QUERY : BaseResponse
    {
        #region 属性
        /// <summary>
        /// 对应入参的商户订单号
        /// </summary>
        private string out_trade_no;

        /// <summary>
        /// 平台订单号 
        /// 交易平台产生的订单号，以S开头的纯数字订单号
        /// </summary>
        private string trade_no;

        /// <summary>
        /// 三方账单号
        /// 支付宝、微信等交易成功后返回的交易单号。
        /// </summary>
        private string channel_trade_no;

        /// <summary>
        /// 交易类型
        /// 以下为描述
        /// alipaymicro：支付宝主扫（反扫）
        /// wxpaymicro：微信主扫（反扫）
        /// iswipe：刷卡（反扫）
        /// </summary>
        private string trade_type;

        /// <summary>
        /// 订单状态
        /// 0失败
        /// 1成功
        /// 2等待支付
        /// 3未知，需要调用查询接口
        /// </summary>
        private int trade_status;

        /// <summary>
        /// 受理状态
        /// 0失败
        /// 1成功
        /// 受理成功不代表交易成功
        /// </summary>
        private string accept_status;

        /// <summary>
        /// 交易时间
        /// 格式：yyyy-MM-dd HH:mm:ss
        /// 2017-08-18 13:52:28
        /// </summary>
        private string trade_end_time;

        /// <summary>
        /// 交易金额
        /// 文本型整数
        /// 以“分”为单位
        /// 10000表示交易金额为：100元
        /// </summary>
        private string total_amount;

        /// <summary>
        /// 已退金额
        /// 文本型整数
        /// 以“分”为单位
        /// 10000表示已退金额为：100元
        /// </summary>
        private string refunded_amount;

        /// <summary>
        /// 剩余退款金额
        /// 文本型整数
        /// 以“分”为单位
        /// 10000表示剩余退款金额为：100元
        /// </summary>
        private string remanent_amount;

        /// <summary>
        /// 用户ID
        /// </summary>
        private string userid;

        /// <summary>
        /// openid
        /// </summary>
        private string openid;
        #endregion

        #region 属性重写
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

        /// <summary>
        /// The platform number starting with S, which is the kind of value P_REFUND.Trade_no takes
        /// when refunding by platform order.
        /// </summary>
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
        /// An absent trade_status deserializes to 0, the failure code, not to an unknown state. A 2
        /// (waiting) or a 3 (unknown) is not a final outcome.
        /// </summary>
        public int Trade_status
        {
            get
            {
                return trade_status;
            }

            set
            {
                trade_status = value;
            }
        }

        public string Accept_status
        {
            get
            {
                return accept_status;
            }

            set
            {
                accept_status = value;
            }
        }

        /// <summary>
        /// Format is yyyy-MM-dd HH:mm:ss. R_REFUND_BRILEDOR.reject_time uses yyyyMMdd HH:mm:ss per
        /// its comment, so one parse format will not read both.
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
        /// For example, "12550" means 125.50 yuan. It is stored as text, so arithmetic needs
        /// parsing first.
        /// </summary>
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
        /// All three amounts are strings, so comparing them as text misorders values of different
        /// length: "900" sorts after "10000".
        /// </summary>
        public string Refunded_amount
        {
            get
            {
                return refunded_amount;
            }

            set
            {
                refunded_amount = value;
            }
        }

        /// <summary>
        /// Remaining refundable amount in fen. Compare it with a planned P_REFUND.Refund_amount
        /// numerically, not as strings.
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

        public string Userid
        {
            get
            {
                return userid;
            }

            set
            {
                userid = value;
            }
        }

        public string Openid
        {
            get
            {
                return openid;
            }

            set
            {
                openid = value;
            }
        }
        #endregion

        #region 构造
        /// <summary>
        /// Leaves strings null and trade_status at 0 until they are set.
        /// </summary>
        public R_QUERY()
        {

        }
        #endregion
    }
}
