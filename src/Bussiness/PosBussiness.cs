/*
 * Sends POS payment, query, refund and refund-query requests to a remote gateway, and reads stored
 * payment records for reprinting and detail views. The four gateway methods share one pipeline:
 * load the store's InterfaceParam, resolve the terminal number from sktno, stamp mer_id and
 * term_id onto the request, serialize it, sign and encrypt that JSON, wrap it in a P_Base envelope
 * with a per-method trans_type, post it to param.Url, then decrypt and parse the reply. Reprint
 * and QueryDetail skip the gateway and only label database rows with merchant id and name. The
 * class keeps no state, so every call reloads configuration.
 */
using System;
using System.Collections.Generic;
using CommonService;
using CommonService.Utils.Common;
using CommonService.PubData;
using PrilaTix.DBProc;
using PrilaTix.Utils;
using PrilaTix.Data;
using PrilaTix.InnerData;

namespace PrilaTix.Bussiness
{
    /// <summary>
    /// Static methods only, and results come back through out parameters. A false return comes with
    /// msg, taken either from ErrorMsg.E2002 or, in Reprint and QueryDetail, from GetPaymentDetail.
    /// </summary>
    public class PosBussiness
    {
        /// <summary>
        /// 支付接口
        /// </summary>
        /// <param name="req"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool Pay(P_PAY req, out R_PAY res, out MsgInfo msg)
        {
            // Returns false, with res null and msg set, when the configuration lookup, the
            // terminal lookup or the HTTP post fails. Once the post succeeds it returns true with
            // msg null even if the gateway rejected the request, so callers must inspect
            // res.return_code. For example, a gateway result_code of "13" gives return_code "13",
            // return_msg "调用异常:13" and a true return.
            msg = null;
            string errMsg = string.Empty;
            res = null;
            InterfaceParam param = null;

            // 获取接口参数
            bool result = PosDBProc.GetInterfaceParam(req.storeId, req.interfaceId, out param, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            // 获取终端号
            string terminalNo =string.Empty;
            // The terminal number comes from a lookup on sktno, not from param.Val2, and it
            // replaces any term_id the caller supplied.
            result = PosDBProc.GetTerminalNo(req.sktno, out terminalNo, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            // These assignments change the caller's request object. They must come before ToJson
            // so that the configured merchant and terminal numbers are inside the signed and
            // encrypted body.
            req.mer_id = param.Val1;
            req.term_id = terminalNo;

            // This one JSON string feeds both the signature and the encryption, so both cover
            // identical text. storeId, interfaceId and sktno carry Newtonsoft's JsonIgnore and
            // stay out of it.
            string reqJson = JsonHelper.ToJson(req);

            LogHelper.InfoInterface("交易报文加密前", reqJson);

            string sm2PrivateKey = param.Val3;
            string sm4Key = param.Val6;

            // The signature is taken over the plaintext JSON with Val3, while the body is
            // encrypted with the separate Val6 key.
            string signStr = MySignature.Signature(reqJson, sm2PrivateKey, "UTF-8");
            string encryStr = MySignature.Encrypt(reqJson, sm4Key, "");

            // The P_Base constructor already sets format, charset, encrypt_type, sign_type and the
            // current timestamp, so only the four fields below vary per call.
            P_Base baseReq = new P_Base();
            baseReq.app_id = param.Appkey;
            baseReq.sign = signStr;
            baseReq.trans_type = "01"; // 接口支付用01 
            baseReq.biz_content = encryStr;

            string sendReqJson = JsonHelper.ToJson(baseReq);
            string resJson = string.Empty;
            string url = param.Url;

            // If PostTrans_Json returns false, the call ends with msg built from whatever resJson
            // holds. If it returns true, resJson is parsed as the R_Base envelope.
            if (NetUtils.PostTrans_Json(url, sendReqJson, ref resJson, "", 60000))
            {
                result = true;

                // 调用成功
                R_Base resBase = JsonHelper.FromJson<R_Base>(resJson);
                // Only the exact string "00" counts as success; any other code skips decrypting
                // response_biz_content.
                if (resBase.result_code.Equals("00"))
                {
                     // 解密业务返回报文
                     string resBizContent = MySignature.SM2Decrypt(sm2PrivateKey, resBase.response_biz_content);   
// 返回业务报文                     
LogHelper.InfoInterface("解密交易报文返回", resBizContent);

                    // After parsing, merchantName is overwritten with Val5, so the configured
                    // merchant name wins over any value in the reply.
                    res = JsonHelper.FromJson<R_PAY>(resBizContent);
                    res.merchantName = param.Val5;
                }
                else
                {
                    // On a non-"00" code the reply body is ignored: res carries only return_code
                    // and return_msg, and merchantName stays null.
                    res = new R_PAY();
                    res.return_code = resBase.result_code;
                    res.return_msg = "调用异常:" + resBase.result_code;
                }
            }
            else
            {
                msg = ErrorMsg.E2002("调用失败:" + resJson);
                return false;
            }

            return result;
        }

        /// <summary>
        /// 查询接口
        /// </summary>
        /// <param name="req"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool Query(P_QUERY_BRILEDOR req, out R_QUERY_BRILEDOR res, out MsgInfo msg)
        {
            // Same pipeline and return contract as Pay, differing only in the request and response
            // types and trans_type "02". A change to the envelope, keys or success test has to be
            // repeated in all four gateway methods.
            msg = null;
            string errMsg = string.Empty;
            res = null;
            InterfaceParam param = null;

            // 获取接口参数
            bool result = PosDBProc.GetInterfaceParam(req.storeId, req.interfaceId, out param, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            // 获取终端号
            string terminalNo = string.Empty;
            result = PosDBProc.GetTerminalNo(req.sktno, out terminalNo, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            req.mer_id = param.Val1;
            req.term_id = terminalNo;

            string reqJson = JsonHelper.ToJson(req);

            LogHelper.InfoInterface("交易报文加密前", reqJson);

            string sm2PrivateKey = param.Val3;
            string sm4Key = param.Val6;

            string signStr = MySignature.Signature(reqJson, sm2PrivateKey, "UTF-8");
            string encryStr = MySignature.Encrypt(reqJson, sm4Key, "");

            P_Base baseReq = new P_Base();
            baseReq.app_id = param.Appkey;
            baseReq.sign = signStr;
            baseReq.trans_type = "02"; // 接口查询用02 
            baseReq.biz_content = encryStr;

            string sendReqJson = JsonHelper.ToJson(baseReq);
            string resJson = string.Empty;
            string url = param.Url;

            if (NetUtils.PostTrans_Json(url, sendReqJson, ref resJson, "", 60000))
            {
                result = true;

                // 调用成功
                R_Base resBase = JsonHelper.FromJson<R_Base>(resJson);
                if (resBase.result_code.Equals("00"))
                {
                    // 解密业务返回报文
                    // 返回业务报文                     
                    string resBizContent = MySignature.SM2Decrypt(sm2PrivateKey, resBase.response_biz_content);
LogHelper.InfoInterface("解密交易报文返回", resBizContent);
                    res = JsonHelper.FromJson<R_QUERY_BRILEDOR>(resBizContent);
                    res.merchantName = param.Val5;
                }
                else
                {
                    res = new R_QUERY_BRILEDOR();
                    res.return_code = resBase.result_code;
                    res.return_msg = "调用异常:" + resBase.result_code;
                }
            }
            else
            {
                msg = ErrorMsg.E2002("调用失败:" + resJson);
                return false;
            }

            return result;
        }

        /// <summary>
        /// 退款接口
        /// </summary>
        /// <param name="req"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool Refund(P_REFUND_BRILEDOR req, out R_REFUND_BRILEDOR res, out MsgInfo msg)
        {
            // Same pipeline as Pay with trans_type "04". The refund numbers and amount in req are
            // sent as given, with no check here against the original payment.
            msg = null;
            string errMsg = string.Empty;

            res = null;
            InterfaceParam param = null;


            // 获取接口参数
            bool result = PosDBProc.GetInterfaceParam(req.storeId, req.interfaceId, out param, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            // 获取终端号
            string terminalNo = string.Empty;
            result = PosDBProc.GetTerminalNo(req.sktno, out terminalNo, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            req.mer_id = param.Val1;
            req.term_id = terminalNo;

            string reqJson = JsonHelper.ToJson(req);

            LogHelper.InfoInterface("交易报文加密前", reqJson);

            string sm2PrivateKey = param.Val3;
            string sm4Key = param.Val6;

            string signStr = MySignature.Signature(reqJson, sm2PrivateKey, "UTF-8");
            string encryStr = MySignature.Encrypt(reqJson, sm4Key, "");

            P_Base baseReq = new P_Base();
            baseReq.app_id = param.Appkey;
            baseReq.sign = signStr;
            baseReq.trans_type = "04"; // 退款用04
            baseReq.biz_content = encryStr; // 退款报文

            string sendReqJson = JsonHelper.ToJson(baseReq);
            string resJson = string.Empty;
            string url = param.Url;

            if (NetUtils.PostTrans_Json(url, sendReqJson, ref resJson, "", 60000))
            {
                result = true;

                // 调用成功
                R_Base resBase = JsonHelper.FromJson<R_Base>(resJson);
                if (resBase.result_code.Equals("00"))
                {
                    // 解密业务返回报文
                    // 返回业务报文                     
                    string resBizContent = MySignature.SM2Decrypt(sm2PrivateKey, resBase.response_biz_content);
LogHelper.InfoInterface("解密交易报文返回", resBizContent);
                    res = JsonHelper.FromJson<R_REFUND_BRILEDOR>(resBizContent);
                    res.merchantName = param.Val5;
                }
                else
                {
                    // For example, result_code "05" gives return_msg "调用异常:05" while the method
                    // still returns true.
                    res = new R_REFUND_BRILEDOR();
                    res.return_code = resBase.result_code;
                    res.return_msg = "调用异常:" + resBase.result_code;
                    
                }
            }
            else
            {
                msg = ErrorMsg.E2002("调用失败:" + resJson);
                return false;
            }

            return result;
        }

        /// <summary>
        /// 退款查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="res"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool RefundQuery(P_REFUNDQUERY_BRILEDOR req, out R_REFUNDQUERY_BRILEDOR res, out MsgInfo msg)
        {
            // Same pipeline as Pay with trans_type "05" and the refund-query request and response
            // types.
            msg = null;
            string errMsg = string.Empty;
            res = null;
            InterfaceParam param = null;


            // 获取接口参数
            bool result = PosDBProc.GetInterfaceParam(req.storeId, req.interfaceId, out param, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            // 获取终端号
            string terminalNo = string.Empty;
            result = PosDBProc.GetTerminalNo(req.sktno, out terminalNo, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            req.mer_id = param.Val1;
            req.term_id = terminalNo;

            string reqJson = JsonHelper.ToJson(req);

            LogHelper.InfoInterface("交易报文加密前", reqJson);

            string sm2PrivateKey = param.Val3;
            string sm4Key = param.Val6;

            string signStr = MySignature.Signature(reqJson, sm2PrivateKey, "UTF-8");
            string encryStr = MySignature.Encrypt(reqJson, sm4Key, "");

            P_Base baseReq = new P_Base();
            baseReq.app_id = param.Appkey;
            baseReq.sign = signStr;
            baseReq.trans_type = "05"; // 退款查询用05 
            baseReq.biz_content = encryStr;

            string sendReqJson = JsonHelper.ToJson(baseReq);
            string resJson = string.Empty;
            string url = param.Url;

            if (NetUtils.PostTrans_Json(url, sendReqJson, ref resJson, "", 60000))
            {
                result = true;

                // 调用成功
                R_Base resBase = JsonHelper.FromJson<R_Base>(resJson);
                if (resBase.result_code.Equals("00"))
                {
                    // 解密业务返回报文
                    // 返回业务报文                     
                    string resBizContent = MySignature.SM2Decrypt(sm2PrivateKey, resBase.response_biz_content);
LogHelper.InfoInterface("解密交易报文返回", resBizContent);
                    res = JsonHelper.FromJson<R_REFUNDQUERY_BRILEDOR>(resBizContent);
                    res.merchantName = param.Val5;
                }
                else
                {
                    res = new R_REFUNDQUERY_BRILEDOR();
                    res.return_code = resBase.result_code;
                    res.return_msg = "调用异常:" + resBase.result_code;
                }
            }
            else
            {
                msg = ErrorMsg.E2002("调用失败:" + resJson);
                return false;
            }

            return result;
        }

        /// <summary>
        /// 重新打印小票
        /// 通过终端号查询最后一笔支付记录
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="sktno"></param>
        /// <param name="resList"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool Reprint(string storeId, string interfaceId, string sktno, string jlbh, out List<R_Innner_Resp> resList, out MsgInfo msg)
        {
            // Makes no gateway call. It loads stored payment rows through GetPaymentDetail and
            // uses the interface parameters only to label each row with merchant number and name.
            // No terminal lookup is done, and sktno and jlbh go straight to the query.
            msg = null;
            string errMsg = string.Empty;
            resList = null;
            InterfaceParam param = null;

            // 获取接口参数
            bool result = PosDBProc.GetInterfaceParam(storeId, interfaceId, out param, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            // The only difference from QueryDetail is the first argument, 1 here and 2 there, and
            // rows are filtered by ORS_PAY status. On failure msg is whatever GetPaymentDetail
            // set, without an E2002 wrapper.
            result = PosDBProc.GetPaymentDetail(1, "", sktno, jlbh, (int)OR_STATUS.ORS_PAY, out resList, out msg);

            if (!result)
            {
                return false;
            }

            // Every returned row gets the same merchant id and name, overwriting any stored
            // values.
            foreach (var res in resList)
            {
                res.MerchantId = param.Val1;
                res.MerchantName = param.Val5;
            }

            return result;
        }

        /// <summary>
        /// 查询明细
        /// 通过终端号查询最后一笔支付记录
        /// </summary>
        /// <param name="sktno"></param>
        /// <param name="resList"></param>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static bool QueryDetail(string storeId, string interfaceId, string sktno, string jlbh, out List<R_Innner_Resp> resList, out MsgInfo msg)
        {
            // Identical to Reprint apart from passing 2 as the first GetPaymentDetail argument;
            // keep the two in step when changing either.
            msg = null;
            string errMsg = string.Empty;
            resList = null;
            InterfaceParam param = null;

            // 获取接口参数
            bool result = PosDBProc.GetInterfaceParam(storeId, interfaceId, out param, out errMsg);
            if (!result)
            {
                msg = ErrorMsg.E2002(errMsg);
                return false;
            }

            result = PosDBProc.GetPaymentDetail(2, "", sktno, jlbh, (int)OR_STATUS.ORS_PAY, out resList, out msg);

            if (!result)
            {
                return false;
            }

            foreach (var res in resList)
            {
                res.MerchantId = param.Val1;
                res.MerchantName = param.Val5;
            }

            return result;
        }

    }
}
