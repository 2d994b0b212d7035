/*
 * Defines the trade type codes that PosProc.General compares against the request's TradeType. It
 * also maps the ChannelType enum to the channel names that are stored with payments.
 */
namespace PrilaTix.InnerData
{
    public class CommonData
    {

        public const string TRADETYPE_SALE = "SALE";
        public const string TRADETYPE_QUERY = "SALEQUERY";
        public const string TRADETYPE_REFUND = "REFUND";
        public const string TRADETYPE_REFUNDQUERY = "REFUNDQUERY";
        public const string TRADETYPE_REPRINT = "REPRINT";
        public const string TRADETYPE_QUERYDETAIL = "QUERYDETAIL";
        /// <summary>
        /// General has no branch for CANCEL, so a request with this type is rejected as
        /// unsupported.
        /// </summary>
        public const string TRADETYPE_CANCEL = "CANCEL";


        /// <summary>
        /// Enum values not listed here give an empty string.
        /// </summary>
        public static string GetChannelType(ChannelType channelType)
        {
            switch (channelType)
            {
                case ChannelType.CT_BANK:
                    return "BANK";
                case ChannelType.CT_WX:
                    return "WECHAT";
                case ChannelType.CT_ZFB:
                    return "ALIPAY";
                case ChannelType.CT_YLEWM:
                    return "YLEWM";
                case ChannelType.CT_OTHERS:
                    return "OTHER";
                default:
                        return "";
                
            }        
        }

    }
}
