/*
 * Defines the request and response shapes that PosBussiness sends to and reads from the gateway,
 * plus the per-interface configuration record. Request classes inherit three routing fields that
 * select configuration and terminal but are kept out of the JSON by JsonIgnore. Response classes
 * inherit return_code, return_msg and merchantName, which PosBussiness fills either from the
 * decrypted reply or, on a non-"00" gateway code, by hand. PosBussiness reads InterfaceParam for
 * the URL, the app key, the merchant number and name, and the keys used to sign, encrypt and
 * decrypt.
 */
using Newtonsoft.Json;

namespace PrilaTix.Data
{
    /// <summary>
    /// These fields are used only locally, to pick the store's configuration and terminal before
    /// sending; Newtonsoft's JsonIgnore keeps them out of the serialized business JSON.
    /// </summary>
    public class P_InnerBase
    {
        /// <summary>
        /// Paired with storeId as the key for PosDBProc.GetInterfaceParam.
        /// </summary>
        [JsonIgnore]
        public string interfaceId;

        [JsonIgnore]
        public string storeId;

        /// <summary>
        /// Resolved through PosDBProc.GetTerminalNo into term_id.
        /// </summary>
        [JsonIgnore]
        public string sktno;
    }

    public class P_PAY : P_InnerBase
    {
        /// <summary>
        /// Only P_PAY carries qr_code; its other fields match P_QUERY_BRILEDOR.
        /// </summary>
        public string qr_code;

        /// <summary>
        /// PosBussiness overwrites this with InterfaceParam.Val1 before serialization, so a value
        /// supplied by the caller is not sent.
        /// </summary>
        public string mer_id;

        /// <summary>
        /// Overwritten with the terminal number looked up from sktno.
        /// </summary>
        public string term_id;

        public string out_trade_no;

        public string order_amt;

        public string trade_date;

        public string trade_time;
    }

    /// <summary>
    /// On a "00" reply, return_code and return_msg are whatever the decrypted body contains. On any
    /// other code, return_code holds the gateway result_code and return_msg holds "调用异常:" followed
    /// by that code.
    /// </summary>
    public class R_InnerBase
    {
        public string return_code;

        public string return_msg;

        /// <summary>
        /// PosBussiness sets this from InterfaceParam.Val5 after a "00" reply and leaves it null
        /// otherwise.
        /// </summary>
        public string merchantName;
    }

    /// <summary>
    /// Filled only by deserializing the decrypted gateway reply; R_QUERY_BRILEDOR has the same
    /// field set.
    /// </summary>
    public class R_PAY : R_InnerBase
    {
        public string mer_id;

        public string term_id;

        public string out_trade_no;

        public string order_id;

        public string pay_channel;

        public string pay_time;

        public string cust_id;

        public string card_no;

        public string total_amt;

        public string tp_disc_amt;

        public string bank_disc_amt;

        public string payment_amt;

        public string posp_rrn;
    }

    /// <summary>
    /// Same fields as P_PAY without qr_code; sent with trans_type "02".
    /// </summary>
    public class P_QUERY_BRILEDOR : P_InnerBase
    {
        public string mer_id;

        public string term_id;

        public string out_trade_no;

        public string order_amt;

        public string trade_date;

        public string trade_time;
    }

    public class R_QUERY_BRILEDOR : R_InnerBase
    {
        public string mer_id;

        public string term_id;

        public string out_trade_no;

        public string order_id;

        public string pay_channel;

        public string pay_time;

        public string cust_id;

        public string card_no;

        public string total_amt;

        public string tp_disc_amt;

        public string bank_disc_amt;

        public string payment_amt;

        public string posp_rrn;
    }

    /// <summary>
    /// Sent with trans_type "04". reject_no and reject_amt describe the refund, while out_trade_no
    /// and order_id identify the payment being refunded.
    /// </summary>
    public class P_REFUND_BRILEDOR : P_InnerBase
    {
        public string mer_id;   //  	商户号

        public string term_id;  // 	终端号

        public string out_trade_no; //  	商户订单号

        public string order_id; //   	平台订单号

        public string reject_no;//  	商户退款单号

        public string reject_amt;// 	退款金额
    }

    /// <summary>
    /// Filled by deserializing the decrypted refund reply; R_REFUNDQUERY_BRILEDOR has the same
    /// field set.
    /// </summary>
    public class R_REFUND_BRILEDOR : R_InnerBase
    {
        public string mer_id;   //  	商户号

        public string term_id;  //  	终端号

        public string out_trade_no; //  	商户订单号

        public string reject_no;    //  	商户退款单号

        public string reject_order_id;  //  	平台退款单号

        public string reject_posp_rrn;  //  	退款时pos参考号

        public string reject_batch_no;  // 	退款时pos批次号

        public string reject_system_trace;  // 	退款时pos流水号

        public string reject_channel;   //  	退款渠道

        public string cust_id;//  	客户代码

        public string card_no;//     	卡号

        public string reject_amt;    // 	退款金额

        public string reject_time;   // 	退款时间
                                     //格式：yyyyMMdd HH:mm:ss

        public string real_reject_amt;   // 	实退金额

        public string reject_point;//  	退款使用积分

        public string reject_tp_disc_amt;//  	退款第三方优惠金额

        public string reject_bank_disc_amt; //	退款银联优惠金额

        public string reject_total_disc_amt;//  	退款优惠金额总计
    }

    /// <summary>
    /// Sent with trans_type "05". It carries no out_trade_no or order_id, so the refund is
    /// identified by reject_no together with the original trade date and time.
    /// </summary>
    public class P_REFUNDQUERY_BRILEDOR : P_InnerBase
    {
        public string mer_id;//  	商户号	

        public string term_id;// 	终端号	

        public string reject_no;//  	商户退款单号	

        public string reject_amt;//  	退款金额	

        public string trade_date;//  	原交易日期	

        public string trade_time;// 	原交易时间	        
    }

    public class R_REFUNDQUERY_BRILEDOR : R_InnerBase
    {
        public string mer_id;//  	商户号

        public string term_id;//  	终端号

        public string out_trade_no; //  	商户订单号

        public string reject_no; //  	商户退款单号

        public string reject_order_id;// 	平台退款单号

        public string reject_posp_rrn;// 	退款时pos参考号

        public string reject_batch_no;//  	退款时pos批次号

        public string reject_system_trace;//  	退款时pos流水号

        public string reject_channel;// 	退款渠道

        public string cust_id;//  	客户代码

        public string card_no;//  部分卡号

        public string reject_amt;//  	退款单金额	

        public string reject_time;//  	退款时间	
                                  //格式：yyyyMMdd HH:mm:ss

        public string real_reject_amt;// 	实退金额	

        public string reject_point;//  	退款使用积分	

        public string reject_tp_disc_amt; //  	退款第三方优惠金额	

        public string reject_bank_disc_amt;//  	退款银联优惠金额	

        public string reject_total_disc_amt; //    退款优惠金额总计
    }

    /// <summary>
    /// Per-interface configuration loaded by PosDBProc.GetInterfaceParam. PosBussiness reads Url as
    /// the post target, Appkey as app_id, Val1 as mer_id and MerchantId, Val3 to sign requests and
    /// decrypt replies, Val5 as the merchant name, and Val6 to encrypt the business body.
    /// </summary>
    public class InterfaceParam
    {
        private int id;         //  接口ID

        private string name;   //   接口名称

        private string url;     //  接口URL

        private string appkey;  //  机构id

        private string appsecret;   //  机构密钥

        private string val1;    //  商户号

        private string val2;    //  终端号

        /// <summary>
        /// The same value both signs outgoing JSON and decrypts response_biz_content, so changing
        /// it affects both directions.
        /// </summary>
        private string val3;    //  接口请求私钥

        private string val4;    //  接口返回公钥

        private string val5;    //  商户名称

        /// <summary>
        /// PosBussiness uses this only to encrypt the outgoing business JSON; replies are decrypted
        /// with Val3 instead.
        /// </summary>
        private string val6;    //  业务数据sm4加密密钥

        private string val7;

        private string val8;

        private string val9;

        private string val10;

        /// <summary>
        /// Each property below is a plain pass-through to its private field with no validation or
        /// defaults, so unset strings read as null and Id as 0.
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }

            set
            {
                id = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public string Url
        {
            get
            {
                return url;
            }

            set
            {
                url = value;
            }
        }

        public string Appkey
        {
            get
            {
                return appkey;
            }

            set
            {
                appkey = value;
            }
        }

        public string Appsecret
        {
            get
            {
                return appsecret;
            }

            set
            {
                appsecret = value;
            }
        }

        public string Val1
        {
            get
            {
                return val1;
            }

            set
            {
                val1 = value;
            }
        }

        public string Val2
        {
            get
            {
                return val2;
            }

            set
            {
                val2 = value;
            }
        }

        public string Val3
        {
            get
            {
                return val3;
            }

            set
            {
                val3 = value;
            }
        }

        public string Val4
        {
            get
            {
                return val4;
            }

            set
            {
                val4 = value;
            }
        }

        public string Val5
        {
            get
            {
                return val5;
            }

            set
            {
                val5 = value;
            }
        }

        public string Val6
        {
            get
            {
                return val6;
            }

            set
            {
                val6 = value;
            }
        }

        public string Val7
        {
            get
            {
                return val7;
            }

            set
            {
                val7 = value;
            }
        }

        public string Val8
        {
            get
            {
                return val8;
            }

            set
            {
                val8 = value;
            }
        }

        public string Val9
        {
            get
            {
                return val9;
            }

            set
            {
                val9 = value;
            }
        }

        public string Val10
        {
            get
            {
                return val10;
            }

            set
            {
                val10 = value;
            }
        }
    }
}
