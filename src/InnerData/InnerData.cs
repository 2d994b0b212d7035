/*
 * Enumerations for payment channel and trade status, each value with a fixed integer; every
 * ChannelType value also carries a Description text that can be read through
 * System.ComponentModel.
 */
using System.ComponentModel;

namespace PrilaTix.InnerData
{
    public enum ChannelType
    {
        [DescriptionAttribute("WECHAT")]
        CT_WX = 1,

        [DescriptionAttribute("ALIPAY")]
        CT_ZFB = 2,

        [DescriptionAttribute("YLEWM")]
        CT_YLEWM = 3,

        [DescriptionAttribute("BANK")]
        CT_BANK = 4,

        [DescriptionAttribute("OTHER")]
        CT_OTHERS = 5
    }

    public enum TradeStatus
    {
        TS_FAILED = 0,
        TS_SUCCESS = 1,
        TS_NEEDQUERY = 2,
        TS_UNKNOWN = 3
    }
}
