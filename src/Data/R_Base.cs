namespace PrilaTix.Data
{
    /// <summary>
    /// id返回报文
    /// </summary>
    public class R_Base
    {
        /// <summary>
        /// 接口返回码
        /// </summary>
        public string result_code;

        /// <summary>
        /// 签名
        /// </summary>
        public string sign;

        /// <summary>
        /// 业务数据json报文采用AES128算法模式cbc，根据设定的密钥加密后的 32进制字符串
        /// </summary>
        public string response_biz_content;
    }
}
