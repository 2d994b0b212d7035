/*
 * Routes POS payment requests by trade type to the provider calls in PosBussiness and converts the
 * replies into the shared R_Innner_Resp form. General turns the incoming object into a
 * P_Innner_Request through a JSON round trip and dispatches on TradeType. The SALE, SALEQUERY,
 * REFUND and REFUNDQUERY handlers share one path: MakeRequest builds the provider request and
 * PosBussiness performs the call. MakeResponse then maps the reply to a status and amounts and
 * records successes through PosDBProc.SavePaymentDetail. Reprint and detail queries skip this path
 * and return the list that PosBussiness gives them.
 */
using CommonService.PubData;
using CommonService.Utils.Common;
using PrilaTix.Bussiness;
using PrilaTix.Data;
using PrilaTix.InnerData;
using System;
using System.Collections.Generic;

namespace PrilaTix.Proc
{
    public class PosProc
    {
        /// <summary>
        /// Entry point for every trade type. A failed input conversion or an empty TradeType
        /// returns false with E2001. Names are compared case-sensitively, so "sale" does not match
        /// SALE. CANCEL is defined in CommonData but falls to the unsupported branch.
        /// </summary>
        public static bool General(object reqObj,out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            P_Innner_Request _Innner_Request = null;
            try
            {
                // Any exception from the JSON round trip becomes E2001 and a false result.
                _Innner_Request = JsonHelper.FromJson<P_Innner_Request>(JsonHelper.ToJson(reqObj));
            }
            catch (Exception)
            {
                msgInfo = ErrorMsg.E2001("入参转化失败");
                return false;
            }

            string tradetype = _Innner_Request.TradeType;
            if(string.IsNullOrEmpty(tradetype))
            {
                msgInfo = ErrorMsg.E2001("交易类型错误");
                return false;
            }
            else if(tradetype.Equals(CommonData.TRADETYPE_SALE))
            {
                return Func_SALE(_Innner_Request, out resObj, out msgInfo);
            }
            else if(tradetype.Equals(CommonData.TRADETYPE_QUERY))
            {
                return Func_QUERY(_Innner_Request, out resObj, out msgInfo);
            }
            else if(tradetype.Equals(CommonData.TRADETYPE_REFUND))
            {
                return Func_REFUND(_Innner_Request, out resObj, out msgInfo);
            }
            else if(tradetype.Equals(CommonData.TRADETYPE_REFUNDQUERY))
            {
                return Func_REFUNDQUERY(_Innner_Request, out resObj, out msgInfo);
            }
            else if(tradetype.Equals(CommonData.TRADETYPE_REPRINT))
            {
                return Func_Reprint(_Innner_Request, out resObj, out msgInfo);
            }
            else if(tradetype.Equals(CommonData.TRADETYPE_QUERYDETAIL))
            {
                return Func_QueryDetail(_Innner_Request, out resObj, out msgInfo);
            }
             else
            {
                msgInfo = ErrorMsg.E2001("不支持此交易类型");
                return false;
            }
        }

        /// <summary>
        /// The cast to P_PAY depends on MakeRequest taking its SALE branch, which holds because
        /// General calls this method only for SALE. When Pay fails, resObj stays null and msgInfo
        /// keeps Pay's message. When Pay succeeds, MakeResponse replaces msgInfo, leaving only what
        /// a successful save put there.
        /// </summary>
        public static bool Func_SALE(P_Innner_Request innerReqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            // MakeRequest always returns true, so its result carries no error.
            MakeRequest(innerReqObj,out object reqObjObj,out msgInfo);
            P_PAY reqObj = (P_PAY) reqObjObj;

            bool b = PosBussiness.Pay(reqObj, out R_PAY r_pay, out msgInfo);
            if(b)
            {
                MakeResponse(innerReqObj, r_pay, out R_Innner_Resp _Innner_Resp, out msgInfo);
                resObj = _Innner_Resp;
            }

            return b;
        }

        /// <summary>
        /// Handles SALEQUERY the same way as SALE, using P_QUERY_BRILEDOR requests and replies; the
        /// reply codes map to statuses exactly as for a sale.
        /// </summary>
        public static bool Func_QUERY(P_Innner_Request innerReqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            MakeRequest(innerReqObj,out object reqObjObj,out msgInfo);
            P_QUERY_BRILEDOR reqObj = (P_QUERY_BRILEDOR) reqObjObj;

            bool b = PosBussiness.Query(reqObj, out R_QUERY_BRILEDOR r_query, out msgInfo);
            if(b)
            {
                MakeResponse(innerReqObj,r_query, out R_Innner_Resp _Innner_Resp, out msgInfo);
                resObj = _Innner_Resp;
            }

            return b;
        }

        /// <summary>
        /// Handles REFUND. The original trade number goes out as reject_no and RefundNo as
        /// order_id. MakeResponse also saves a successful refund as a payment record.
        /// </summary>
        public static bool Func_REFUND(P_Innner_Request innerReqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            MakeRequest(innerReqObj,out object reqObjObj,out msgInfo);
            P_REFUND_BRILEDOR reqObj = (P_REFUND_BRILEDOR) reqObjObj;

            bool b = PosBussiness.Refund(reqObj, out R_REFUND_BRILEDOR r_refund, out msgInfo);
            if(b)
            {
                MakeResponse(innerReqObj, r_refund, out R_Innner_Resp _Innner_Resp, out msgInfo);
                resObj = _Innner_Resp;
            }

            return b;
        }

        /// <summary>
        /// Handles REFUNDQUERY, which uses RefundNo as the reject_no key.
        /// </summary>
        public static bool Func_REFUNDQUERY(P_Innner_Request innerReqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            MakeRequest(innerReqObj,out object reqObjObj,out msgInfo);
            P_REFUNDQUERY_BRILEDOR reqObj = (P_REFUNDQUERY_BRILEDOR) reqObjObj;
            
            bool b = PosBussiness.RefundQuery(reqObj, out R_REFUNDQUERY_BRILEDOR r_refund, out msgInfo);
            if(b)
            {
                MakeResponse(innerReqObj, r_refund, out R_Innner_Resp _Innner_Resp, out msgInfo);
                resObj = _Innner_Resp;
            }

            return b;
        }


        /// <summary>
        /// Copies the fields each provider request needs from the inner request and picks the
        /// request type by TradeType. For any other trade type req stays null, and a handler's cast
        /// would then give null, so only the four handlers above should call it.
        /// </summary>
        private static bool MakeRequest(P_Innner_Request reqObj,out object req,out MsgInfo msgInfo)
        {
            req = null;
            msgInfo = null;
            // TradeType is non-null here because General checks it before any handler runs.
            if(reqObj.TradeType.Equals(CommonData.TRADETYPE_SALE))
            {
                req = new P_PAY()
                {
                    interfaceId = reqObj.InterfaceId,
                    out_trade_no = reqObj.OutTradeNo,
                    qr_code = reqObj.BuyerCode,
                    storeId = reqObj.StoreId,
                    order_amt = reqObj.TotalFee,
                    trade_date = reqObj.TradeDate,
                    trade_time = reqObj.TradeTime,
                    sktno = reqObj.Sktno
                };
               
            }
            else if(reqObj.TradeType.Equals(CommonData.TRADETYPE_QUERY))
            {
                req = new P_QUERY_BRILEDOR()
                {
                    interfaceId = reqObj.InterfaceId,
                    out_trade_no = reqObj.OutTradeNo,
                    trade_date = reqObj.TradeDate,
                    trade_time = reqObj.TradeTime,
                    storeId = reqObj.StoreId,
                    sktno = reqObj.Sktno
                };
               
            }
            else if(reqObj.TradeType.Equals(CommonData.TRADETYPE_REFUND))
            {
                // For refunds, OutTradeNo becomes reject_no, RefundNo becomes order_id and
                // TotalFee becomes reject_amt.
                req = new P_REFUND_BRILEDOR()
                {
                    interfaceId = reqObj.InterfaceId,
                    storeId = reqObj.StoreId,
                    reject_no = reqObj.OutTradeNo,
                    reject_amt = reqObj.TotalFee,
                    order_id = reqObj.RefundNo,
                    sktno = reqObj.Sktno
                };
             
            }
            else if(reqObj.TradeType.Equals(CommonData.TRADETYPE_REFUNDQUERY))
            {
                // The refund query looks up by RefundNo, not by OutTradeNo.
                req = new P_REFUNDQUERY_BRILEDOR()
                {
                    interfaceId = reqObj.InterfaceId,
                    reject_no = reqObj.RefundNo,
                    storeId = reqObj.StoreId,
                    sktno = reqObj.Sktno
                };
             
            }
            return true;
        }

        /// <summary>
        /// Builds the R_Innner_Resp for the four provider trade types and saves successful results.
        /// resObj must be castable to R_InnerBase and to the reply type that matches TradeType, and
        /// return_code must be non-null; otherwise a cast or Equals throws. The method always
        /// returns true, and the outcome is carried in Status.
        /// </summary>
        private static bool MakeResponse(P_Innner_Request _Innner_Request,Object resObj,out R_Innner_Resp _Innner_Resp, out MsgInfo msgInfo)
        {
            msgInfo = null;
            _Innner_Resp = new R_Innner_Resp();
            R_InnerBase _InnerBase = (R_InnerBase) resObj;
            // Codes other than "00" and "01" stop here: only the code and message are copied,
            // Status becomes ORS_FAIL and nothing is saved. For example, a sale reply with code
            // "05" gives a failed response with no amounts.
            if(!_InnerBase.return_code.Equals("00") && !_InnerBase.return_code.Equals("01"))
            {
                _Innner_Resp.Status = ((int)OR_STATUS.ORS_FAIL).ToString();
                _Innner_Resp.ReturnCode = _InnerBase.return_code;
                _Innner_Resp.ReturnMsg = _InnerBase.return_msg;
            }
            else
            {
                _Innner_Resp.ReturnCode = _InnerBase.return_code;
                _Innner_Resp.ReturnMsg = _InnerBase.return_msg;
                _Innner_Resp.MerchantName = _InnerBase.merchantName;
                // Only "00" and "01" reach this branch. For sales and sale queries, "00" means
                // paid and "01" means in progress. For refunds and refund queries, "00" becomes
                // ORS_PAY and "01" becomes ORS_UNKNOWN.
                string tradetype = _Innner_Request.TradeType;
                if(tradetype.Equals(CommonData.TRADETYPE_SALE))
                {
                    R_PAY r_pay = (R_PAY) resObj;
                    if(r_pay.return_code.Equals("01"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_DOING).ToString();
                    }
                    else if(r_pay.return_code.Equals("02"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_FAIL).ToString();
                    }
                    else if(r_pay.return_code.Equals("00"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_PAY).ToString();
                    }
                    else
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_UNKNOWN).ToString();
                    }
                    // Sale replies fill both OrderTime and PayTime from pay_time, and order_id
                    // becomes TransactionId.
                    _Innner_Resp.OutTradeNo = r_pay.out_trade_no;
                    _Innner_Resp.TransactionId = r_pay.order_id;
                    _Innner_Resp.ActTotalFee = r_pay.payment_amt;
                    _Innner_Resp.MerchantId = r_pay.mer_id;
                    _Innner_Resp.OrderTime = r_pay.pay_time;
                    _Innner_Resp.PayTime =r_pay.pay_time;
                    _Innner_Resp.ChannelType = r_pay.pay_channel;
                    _Innner_Resp.CouponFee = r_pay.bank_disc_amt;
                    _Innner_Resp.CouponFee_Shop = r_pay.tp_disc_amt;
                    _Innner_Resp.TotalFee = r_pay.total_amt;
                }
                else if(tradetype.Equals(CommonData.TRADETYPE_QUERY))
                {
                    R_QUERY_BRILEDOR r = (R_QUERY_BRILEDOR) resObj;
                    if(r.return_code.Equals("01"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_DOING).ToString();
                    }
                    else if(r.return_code.Equals("02"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_FAIL).ToString();
                    }
                    else if(r.return_code.Equals("00"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_PAY).ToString();
                    }
                    else
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_UNKNOWN).ToString();
                    }
                    _Innner_Resp.OutTradeNo = r.out_trade_no;
                    _Innner_Resp.TransactionId = r.order_id;
                    _Innner_Resp.ActTotalFee = r.payment_amt;
                    _Innner_Resp.MerchantId = r.mer_id;
                    _Innner_Resp.OrderTime = r.pay_time;
                    _Innner_Resp.PayTime = r.pay_time;
                    _Innner_Resp.ChannelType = r.pay_channel;
                    _Innner_Resp.CouponFee = r.bank_disc_amt;
                    _Innner_Resp.CouponFee_Shop = r.tp_disc_amt;
                    _Innner_Resp.TotalFee =r.total_amt;
                }
                else if(tradetype.Equals(CommonData.TRADETYPE_REFUND))
                {
                    R_REFUND_BRILEDOR r = (R_REFUND_BRILEDOR) resObj;
                    if(r.return_code.Equals("01"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_UNKNOWN).ToString();
                    }
                    else if(r.return_code.Equals("00"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_PAY).ToString();
                    }
                    else
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_FAIL).ToString();
                    }
                    // Refund replies reuse the payment fields: reject_no becomes OutTradeNo,
                    // reject_order_id becomes TransactionId and real_reject_amt becomes
                    // ActTotalFee.
                    _Innner_Resp.OutTradeNo = r.reject_no;
                    _Innner_Resp.TransactionId = r.reject_order_id;
                    _Innner_Resp.ActTotalFee = r.real_reject_amt;
                    _Innner_Resp.MerchantId = r.mer_id;
                    _Innner_Resp.OrderTime = r.reject_time;
                    _Innner_Resp.PayTime = r.reject_time;
                    _Innner_Resp.ChannelType = r.reject_channel;
                    _Innner_Resp.CouponFee = r.reject_bank_disc_amt;
                    _Innner_Resp.CouponFee_Shop =r.reject_tp_disc_amt;
                    _Innner_Resp.TotalFee = r.reject_amt;

                    // This check runs while ChannelType still holds the raw code, and for channel
                    // "3" it takes reject_amt as the actual amount. For example, real_reject_amt
                    // 90 and reject_amt 100 on channel "3" give an ActTotalFee of 100, and the
                    // mapping below then turns the channel into YLEWM.
                    if("3".Equals(_Innner_Resp.ChannelType))
                        _Innner_Resp.ActTotalFee = r.reject_amt;
                }
                else if(tradetype.Equals(CommonData.TRADETYPE_REFUNDQUERY))
                {
                    R_REFUNDQUERY_BRILEDOR r = (R_REFUNDQUERY_BRILEDOR) resObj;
                    if(r.return_code.Equals("01"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_UNKNOWN).ToString();
                    }
                    else if(r.return_code.Equals("00"))
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_PAY).ToString();
                    }
                    else
                    {
                        _Innner_Resp.Status = ((int)OR_STATUS.ORS_FAIL).ToString();
                    }
                    _Innner_Resp.OutTradeNo = r.reject_no;
                    _Innner_Resp.TransactionId = r.reject_order_id;
                    _Innner_Resp.ActTotalFee = r.real_reject_amt;
                    _Innner_Resp.MerchantId = r.mer_id;
                    _Innner_Resp.OrderTime = r.reject_time;
                    _Innner_Resp.PayTime = r.reject_time;
                    _Innner_Resp.ChannelType = r.reject_channel;
                    _Innner_Resp.CouponFee = r.reject_bank_disc_amt;
                    _Innner_Resp.CouponFee_Shop =r.reject_tp_disc_amt;
                    _Innner_Resp.TotalFee = r.reject_amt;

                    // This is the same raw-code check as for refunds, and it must stay above the
                    // channel mapping, which replaces "3".
                    if("3".Equals(_Innner_Resp.ChannelType))
                        _Innner_Resp.ActTotalFee = r.reject_amt;
                }
                // Turns the provider's channel code into the internal name. This must run before
                // the save below, which stores the mapped ChannelType. Codes other than "1" to "3",
                // and a missing one, are kept as they are.
                if("1".Equals(_Innner_Resp.ChannelType))
                    _Innner_Resp.ChannelType = CommonData.GetChannelType(ChannelType.CT_WX);
                else if("2".Equals(_Innner_Resp.ChannelType))
                    _Innner_Resp.ChannelType = CommonData.GetChannelType(ChannelType.CT_ZFB);
                else if("3".Equals(_Innner_Resp.ChannelType))
                    _Innner_Resp.ChannelType = CommonData.GetChannelType(ChannelType.CT_YLEWM);

                // Every branch reachable from the four handlers has set Status by this point.
                // ORS_PAY covers both a paid sale and a successful refund, so both are saved, and
                // tradetype tells them apart.
                if(_Innner_Resp.Status.Equals(((int)OR_STATUS.ORS_PAY).ToString()))
                {//保存支付记录
                    try{

                       
                       // Skfs goes in as payCode. Whatever the save returns, the response still
                       // goes back to the POS. Save exceptions, such as int.Parse failures on
                       // non-integer amounts, are only logged.
                       DBProc.PosDBProc.SavePaymentDetail(  _Innner_Request.OrderNo,
                                                            tradetype,
                                                            _Innner_Resp.ChannelType,
                                                            _Innner_Request.Skfs,
                                                            _Innner_Request.Sktno,                                                          
                                                            _Innner_Request.Jlbh,                                                       
                                                            _Innner_Resp,
                                                            out msgInfo);
                    }catch(Exception ex){
                         CommonService.LogHelper.Info("写表失败：" + ex.Message, "");
                    }
                }
             
            }

            return true;
        }
        /// <summary>
        /// Returns the list of R_Innner_Resp that PosBussiness.Reprint finds for StoreId,
        /// InterfaceId, Sktno and Jlbh. On failure resObj stays null and msgInfo comes from
        /// PosBussiness.
        /// </summary>
        public static bool Func_Reprint(P_Innner_Request reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            bool b = PosBussiness.Reprint(reqObj.StoreId,reqObj.InterfaceId,reqObj.Sktno,reqObj.Jlbh,out List<R_Innner_Resp> resList,out msgInfo);
            if(!b)
            {
                return false;
            }
            else
            {
                resObj = resList;
                return true;
            }
        }

        /// <summary>
        /// Works like Func_Reprint but calls PosBussiness.QueryDetail with the same four keys.
        /// </summary>
        public static bool Func_QueryDetail(P_Innner_Request reqObj, out object resObj, out MsgInfo msgInfo)
        {
            resObj = null;
            msgInfo = null;
            bool b = PosBussiness.QueryDetail(reqObj.StoreId,reqObj.InterfaceId,reqObj.Sktno,reqObj.Jlbh,out List<R_Innner_Resp> resList,out msgInfo);
            if(!b)
            {
                return false;
            }
            else
            {
                resObj = resList;
                return true;
            }
        }
    }
}
