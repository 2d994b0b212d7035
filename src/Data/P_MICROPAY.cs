/*
 * Describes a payment request whose JSON body carries the merchant number, trade number, amount,
 * auth code and sn under fixed snake_case names. The channel fields and the base class's ignored
 * fields stay out of the body.
 */
using Newtonsoft.Json;

namespace PrilaTix.Data
{
    public class P_MICROPAY : BaseRequest
    {

        /// <summary>
        /// Newtonsoft skips private fields by default, so the attributed properties below define
        /// the JSON.
        /// </summary>
        private string merch_no;
        private string channel_no;
        private string channel_merch_no;
        private string out_trade_no;
        private string total_amount;
        private string auth_code;
        private string sn;

        [JsonProperty("merch_no")]
        public string Merch_no { get => merch_no; set => merch_no = value; }

        /// <summary>
        /// JsonIgnore takes precedence over JsonProperty, so channel_no is never written to the
        /// body.
        /// </summary>
        [JsonProperty("channel_no"), JsonIgnore]
        public string Channel_no { get => channel_no; set => channel_no = value; }

        [JsonIgnore]
        public string Channel_merch_no { get => channel_merch_no; set => channel_merch_no = value; }

        [JsonProperty("out_trade_no")]
        public string Out_trade_no { get => out_trade_no; set => out_trade_no = value; }

        [JsonProperty("total_amount")]
        public string Total_amount { get => total_amount; set => total_amount = value; }

        /// <summary>
        /// 取值是微信、支付宝,银联二维码场景下，取值不需要输入（移到前置参数channel_no里面，避免与verifyFacePay冲突）
        /// 银联刷卡场景下，取值只能输入01刷卡芯片闪付，
        /// 银联生码场景下，取值 19（能在线获取key情况），62（线下保存key时）
        /// </summary>
        [JsonProperty("auth_code")]
        public string Auth_code { get => auth_code; set => auth_code = value; }

        [JsonProperty("sn")]
        public string Sn { get => sn; set => sn = value; }
    }
}
