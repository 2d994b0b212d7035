namespace PrilaTix.Data
{
    /// <summary>
    /// Fields marked JsonIgnore are used locally and left out of the body sent to the provider.
    /// </summary>
    public class BaseRequest
    {

        /// <summary>
        /// 接口代码
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string interfaceId;

        /// <summary>
        /// 商户方AccessId由随行付分配
        /// </summary>
        public string accessid;

        /// <summary>
        /// 秘钥由随行付分配
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string accesskey;

        /// <summary>
        /// 验签
        /// </summary>
        public string sign;
        /// <summary>
        /// 门店号
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string storeId;

    }
}
