/*
 * Reads interface settings and terminal numbers from the database, and moves payment records
 * between the POS response form R_Innner_Resp and the shared order payment store in
 * BaseService.Common.OrderPaymentProc. The two lookup methods each query one table. They catch
 * query exceptions and report failure through a bool and a message. PosProc.MakeResponse calls
 * SavePaymentDetail after a successful provider reply, and GetPaymentDetail turns stored payment
 * items back into R_Innner_Resp objects.
 */
using System.Collections.Generic;
using System.Text;
using CommonService.PubData;
using CommonService.Utils.Common;
using CommonService.Utils.Db;
using PrilaTix.Data;
using System;
using System.Data;
using PrilaTix.InnerData;

namespace PrilaTix.DBProc
{
    public class PosDBProc
    {
        /// <summary>
        /// Loads one interface's settings by fdbh and interface id and uses the first matching row.
        /// Both strings are parsed with int.Parse before the try block, so a non-numeric or null
        /// value throws to the caller instead of producing a message. A missing row returns false
        /// with a not-defined message, and a query exception returns false with the exception text.
        /// </summary>
        public static bool GetInterfaceParam(string fdbh, string id, out InterfaceParam res, out string msg)
        {
            msg = string.Empty;
            res = null;
            int int_id = int.Parse(id);
            int int_fdbh = int.Parse(fdbh);
            StringBuilder sql = new StringBuilder();
            try
            {    
                sql.Append("select ID,NAME,APPKEY,APPSECRET,URL,VAL1,VAL2,VAL3,VAL4,VAL5,VAL6 from POS_INTERFACE WHERE FDBH =:FDBH AND ID= :ID ");
                object sqlParams = new
                {
                    FDBH = int_fdbh,
                    ID = int_id
                };
                var table = DbHelper.SelectAll(sql.ToString(), sqlParams);
                if (table != null && table.Rows.Count > 0)
                {
                    res = new InterfaceParam();
                    // Id comes from the parsed argument rather than the selected ID column; the
                    // WHERE clause makes the two equal.
                    res.Id = int_id;
                    res.Name = DbUtils.GetString(table.Rows[0]["NAME"]);
                    res.Url = DbUtils.GetString(table.Rows[0]["URL"]);
                    res.Appkey = DbUtils.GetString(table.Rows[0]["APPKEY"]);
                    res.Appsecret = DbUtils.GetString(table.Rows[0]["APPSECRET"]);
                    res.Val1 = DbUtils.GetString(table.Rows[0]["VAL1"]);
                    res.Val2 = DbUtils.GetString(table.Rows[0]["VAL2"]);
                    res.Val3 = DbUtils.GetString(table.Rows[0]["VAL3"]);
                    res.Val4 = DbUtils.GetString(table.Rows[0]["VAL4"]);
                    res.Val5 = DbUtils.GetString(table.Rows[0]["VAL5"]);
                    res.Val6 = DbUtils.GetString(table.Rows[0]["VAL6"]);

                }
                else
                {
                    msg = "此接口参数未定义";
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                msg = "查询接口参数异常:"+ex.Message;
                CommonService.LogHelper.Info(msg + ":" + ex.Message, "");
                return false;
            }
         
        }
        /// <summary>
        /// Reads ABC_TERMINAL for the given sktno from the first matching row. With no row it
        /// returns false and leaves terminalNo empty; a query exception returns false with the
        /// exception text.
        /// </summary>
        public static bool GetTerminalNo(string sktno,out string terminalNo, out string msg)
        {
             msg = string.Empty;
             terminalNo = string.Empty;
             StringBuilder sql = new StringBuilder();
             try
             {    
                 sql.Append("select ABC_TERMINAL from SKT WHERE SKTNO =:SKTNO  ");
                 object sqlParams = new
                 {
                     SKTNO = sktno
                 };
                 var table = DbHelper.SelectAll(sql.ToString(), sqlParams);
                 if (table != null && table.Rows.Count > 0)
                 {
                     terminalNo = DbUtils.GetString(table.Rows[0]["ABC_TERMINAL"]);

                 }
                 else
                 {
                     msg = "此接口终端号未定义";
                     return false;
                 }
                 return true;
             }
             catch (Exception ex)
             {
                 msg = "查询接口参数异常:" + ex.Message;
                 CommonService.LogHelper.Info(msg + ":" + ex.Message, "");
                 return false;
             }
        }
        /// <summary>
        /// Saves one successful transaction through SavePayment_o2o. The request side takes the
        /// order, channel and terminal data plus a fresh GUID in the "N" format (32 hex digits, no
        /// hyphens). The result side parses ActTotalFee, CouponFee and CouponFee_Shop with
        /// int.Parse, so they must be whole-number strings such as "1250"; "12.50" or null throws
        /// before anything is saved. The exception goes to the caller, where PosProc.MakeResponse
        /// logs it.
        /// </summary>
        public static bool SavePaymentDetail(string orderNo,
                                            string tradeType,
                                            string channelType,
                                            string payCode,
                                            string sktno,
                                            string jlbh,
                                            R_Innner_Resp res,
                                            out MsgInfo msgInfo)
        {
            msgInfo = null;
            P_PosO2OPay req = new P_PosO2OPay()
            {
                Orderno = orderNo,
                PayCode = payCode,
                PosId = sktno,
                ReceiptNo = jlbh.ToString(),
                AppType = tradeType,
                BuyerCode = channelType,
                Guid = System.Guid.NewGuid().ToString("N")
               

            };
            R_PosO2OPay r = new R_PosO2OPay()
            {   

                actTotalFee =int.Parse(res.ActTotalFee),
                couponFee = int.Parse(res.CouponFee),
                couponFee_Shop = int.Parse(res.CouponFee_Shop),
                transactionId = res.TransactionId,
                outTradeNo = res.OutTradeNo
            };

            // On failure the reason is logged and msgInfo is cleared, so the caller gets false
            // with no message.
            bool b = BaseService.Common.OrderPaymentProc.SavePayment_o2o(req, r, out msgInfo);
            if (!b)
            {
                 CommonService.LogHelper.Info("SavePayment_o2o失败：" + orderNo + ":" +msgInfo, "");
                 msgInfo = null;
            }

            return b;

        }

        /// <summary>
        /// Fetches stored payments matching outTradeNo, sktno, jlbh and status, and converts each
        /// one into an R_Innner_Resp. A failed lookup is logged with the original message, which is
        /// then replaced by E2002. A successful lookup with no items returns true and an empty
        /// list.
        /// </summary>
        public static bool GetPaymentDetail(int queryType,string outTradeNo,string sktno,string jlbh,int status,out List<R_Innner_Resp> resList,out MsgInfo msgInfo)
        {
            msgInfo = null;
            resList =null;
            List<OrderPayitem> dataList = new List<OrderPayitem>();
            bool b = BaseService.Common.OrderPaymentProc.GetOrderPayment_o2o(outTradeNo, sktno, jlbh, "", status.ToString(), ref dataList, out msgInfo, 0, 1);
            if(!b){
                CommonService.LogHelper.Info("GetPaymentDetail：" + outTradeNo + ":" + msgInfo, "");
                msgInfo = ErrorMsg.E2002("未找到对应交易");
                return false;
            }
            else
            {
                resList = new List<R_Innner_Resp>();
                foreach(OrderPayitem item in dataList)
                {
                    //商户端需要将金额映射到12个字节长度，保留小数后2位          
                    R_Innner_Resp res = new R_Innner_Resp();
                    res.ActTotalFee = CommonUtils.StringToMoney(item.pay_amount).ToString();//实际金额
                    res.CouponFee = CommonUtils.StringToMoney(item.pay_yhje).ToString();//银行优惠
                    res.CouponFee_Shop = CommonUtils.StringToMoney(item.pay_yhje_shop).ToString();//店铺优惠
                    // Example: a pay_amount of 10, a pay_yhje of 1.5 and a pay_yhje_shop of 0.5
                    // give a TotalFee of 12.
                    res.TotalFee = (CommonUtils.StringToMoney(item.pay_amount) + CommonUtils.StringToMoney(item.pay_yhje) + CommonUtils.StringToMoney(item.pay_yhje_shop)).ToString();//订单金额=实际金额+银行优惠+店铺优惠
                    // Stored items carry a single time, so OrderTime repeats PayTime.
                    res.PayTime = item.pay_time;
                    res.OrderTime = res.PayTime;
                    res.OutTradeNo = item.outTradeNo;
                    res.TransactionId = item.transactionId;
                    res.Status = item.status;
                    res.TradeType = item.jytype;
                    res.ChannelType = item.scanCode;
                    res.Sktno =item.sktno;
                    res.Jlbh = item.jlbh;
                    res.Operator1 = item.param1;
                    res.OutRefundNo = item.param2;//退款：保存tid
                    resList.Add(res);

                }
                return true;
            }
        }

       
    }

}
