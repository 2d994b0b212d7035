/*
 * Error results are carried as MsgInfo values. ErrorMsg builds them with code E2001 for bad input
 * or E2002 for failed processing. OR_STATUS gives the payment states as the numbers that are
 * stored.
 */
namespace CommonService.PubData
{
    /// <summary>
    /// An error code and its message.
    /// </summary>
    public class MsgInfo
    {
        public string Code { get; set; }

        public string Msg { get; set; }

        public override string ToString()
        {
            // Gives text such as "E2002:未找到支付记录", which the tests use as the assertion message.
            return Code + ":" + Msg;
        }
    }

    public class ErrorMsg
    {
        /// <summary>
        /// 入参错误
        /// </summary>
        public static MsgInfo E2001(string msg)
        {
            return new MsgInfo() { Code = "E2001", Msg = msg };
        }

        /// <summary>
        /// 处理失败
        /// </summary>
        public static MsgInfo E2002(string msg)
        {
            return new MsgInfo() { Code = "E2002", Msg = msg };
        }
    }

    /// <summary>
    /// 订单状态：0支付失败，1支付成功，2支付中，9未知
    /// </summary>
    public enum OR_STATUS
    {
        ORS_FAIL = 0,
        ORS_PAY = 1,
        ORS_DOING = 2,
        ORS_UNKNOWN = 9
    }
}
