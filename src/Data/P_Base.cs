using System;

namespace PrilaTix.Data
{
    /// <summary>
    /// 统一请求公共参数
    /// </summary>
    public class P_Base
    {
        /// <summary>
        /// 交易类型  （以下为描述）
        /// 01是“支付”
        /// 02是“查询”
        /// 03是“撤销”
        /// 04是“退款”
        /// </summary>
        public string trans_type;

        /// <summary>
        /// 机构id  （测试demo: test_client_id）
        /// 4级机构编号，由商户平台分配
        /// 长度不超过64位
        /// </summary>
        public string app_id;

        /// <summary>
        /// 公共参数 （以下为描述）
        /// 编码格式 默认JSON
        /// 长度不超过40位
        /// </summary>
        public string format;

        /// <summary>
        /// 公共参数 （以下为描述）
        /// 编码格式 UTF-8
        /// 长度不超过10位
        /// </summary>
        public string charset;

        /// <summary>
        /// 公共参数 （以下为描述）
        /// 加密格式 默认RSA
        /// 长度不超过10位
        /// </summary>
        public string encrypt_type;

        /// <summary>
        /// 签名类型 默认RSA
        /// 长度不超过10位
        /// </summary>
        public string sign_type;

        /// <summary>
        /// 签名
        /// 长度不超过512位
        /// </summary>
        public string sign;

        /// <summary>
        /// 发送请求的时间
        /// 格式：yyyy-MM-dd HH:mm:ss
        /// 2017-08-18 13:52:28
        /// </summary>
        public string timestamp;

        /// <summary>
        /// 业务数据json报文采用AES128算法模式cbc，根据设定的密钥加密后的 32进制字符串
        /// </summary>
        public string biz_content;

        /// <summary>
        /// The defaults let every request carry format, charset, encryption type and signature type
        /// without each caller setting them. sign_type defaults to RSA2. timestamp is taken from
        /// the local clock at construction in yyyy-MM-dd HH:mm:ss, e.g. 2017-08-18 13:52:28, so
        /// build the object just before sending.
        /// </summary>
        public P_Base()
        {
            format = "json";
            charset = "UTF-8";
            encrypt_type = "RSA";
            sign_type = "RSA2";
            timestamp = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
