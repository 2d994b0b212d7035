/*
 * Saves and reads payment records in table ORDER_PAYMENT_O2O through DbHelper. Each parameter name
 * given is sent as a parameter that fills the matching :NAME placeholder. SavePayment_o2o joins
 * the cashier's identifiers from the request with the provider's result. It converts fen to yuan
 * and stamps the record as paid. GetOrderPayment_o2o builds a query from the filters that are set,
 * reads one page, and turns each row into an OrderPayitem of strings. Failures come back as false
 * with an E2002 MsgInfo, but only the save catches database exceptions; a failing read throws to
 * the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using CommonService.PubData;
using CommonService.Utils.Db;

namespace BaseService.Common
{
    /// <summary>
    /// Payment records of the O2O payments, in table ORDER_PAYMENT_O2O.
    /// </summary>
    public class OrderPaymentProc
    {
        /// <summary>
        /// Saves one paid result. Amounts are stored in yuan with 2 decimals, the pay time is now,
        /// and the status is ORS_PAY.
        /// </summary>
        public static bool SavePayment_o2o(P_PosO2OPay req, R_PosO2OPay res, out MsgInfo msgInfo)
        {
            // On success msgInfo stays null, so callers test the bool and not the message.
            msgInfo = null;
            try
            {
                // Dividing by 100m is decimal division, so 1050 fen becomes 10.50; integer
                // division would give 10 and lose the fen. PAY_TIME is local time as a 14-digit
                // string, such as 20261213120000, not a timestamp value. STATUS is stored as the
                // text "1".
                DbHelper.Execute("insert into ORDER_PAYMENT_O2O (ORDERNO,PAYCODE,SKTNO,JLBH,JYTYPE,SCANCODE,GUID,TRANSACTIONID,OUTTRADENO,PAY_AMOUNT,PAY_YHJE,PAY_YHJE_SHOP,PAY_TIME,STATUS) "
                               + "values (:ORDERNO,:PAYCODE,:SKTNO,:JLBH,:JYTYPE,:SCANCODE,:GUID,:TRANSACTIONID,:OUTTRADENO,:PAY_AMOUNT,:PAY_YHJE,:PAY_YHJE_SHOP,:PAY_TIME,:STATUS)",
                    new
                    {
                        ORDERNO = req.Orderno,
                        PAYCODE = req.PayCode,
                        SKTNO = req.PosId,
                        JLBH = req.ReceiptNo,
                        JYTYPE = req.AppType,
                        SCANCODE = req.BuyerCode,
                        GUID = req.Guid,
                        TRANSACTIONID = res.transactionId,
                        OUTTRADENO = res.outTradeNo,
                        PAY_AMOUNT = res.actTotalFee / 100m,
                        PAY_YHJE = res.couponFee / 100m,
                        PAY_YHJE_SHOP = res.couponFee_Shop / 100m,
                        PAY_TIME = DateTime.Now.ToString("yyyyMMddHHmmss"),
                        STATUS = ((int)OR_STATUS.ORS_PAY).ToString()
                    });
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the insert, such as a failed connection or a rejected row,
                // becomes E2002 with the exception text appended. Nothing is rethrown.
                msgInfo = ErrorMsg.E2002("保存支付记录失败:" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads one page of records, newest save first, filtered on each non-empty argument.
        /// Returns false with msgInfo when nothing matches.
        /// </summary>
        public static bool GetOrderPayment_o2o(string outTradeNo, string sktno, string jlbh, string orderNo, string status,
                                               ref List<OrderPayitem> dataList, out MsgInfo msgInfo,
                                               int pageIndex, int pageSize)
        {
            msgInfo = null;
            // "where 1=1" lets every filter below start with " and" without tracking whether it is
            // the first condition.
            StringBuilder sql = new StringBuilder("select * from ORDER_PAYMENT_O2O where 1=1");
            // A null or empty argument leaves its condition out, so passing only sktno returns
            // every record of that terminal. The unused parameter is still sent, and DbHelper
            // turns it into DBNull.
            if (!string.IsNullOrEmpty(outTradeNo)) sql.Append(" and OUTTRADENO = :OUTTRADENO");
            if (!string.IsNullOrEmpty(sktno)) sql.Append(" and SKTNO = :SKTNO");
            if (!string.IsNullOrEmpty(jlbh)) sql.Append(" and JLBH = :JLBH");
            if (!string.IsNullOrEmpty(orderNo)) sql.Append(" and ORDERNO = :ORDERNO");
            if (!string.IsNullOrEmpty(status)) sql.Append(" and STATUS = :STATUS");
            // pageIndex counts from zero: pageIndex 0 with pageSize 1 returns only the row with
            // the highest ID, and pageIndex 2 with pageSize 10 skips 20 rows.
            sql.Append(" order by ID desc limit :PAGESIZE offset :SKIP");
            DataTable table = DbHelper.SelectAll(sql.ToString(), new
            {
                OUTTRADENO = outTradeNo,
                SKTNO = sktno,
                JLBH = jlbh,
                ORDERNO = orderNo,
                STATUS = status,
                PAGESIZE = pageSize,
                SKIP = pageIndex * pageSize
            });
            // An empty result, including a page past the end, returns false with E2002 and adds
            // nothing to dataList.
            if (table.Rows.Count == 0)
            {
                msgInfo = ErrorMsg.E2002("未找到支付记录");
                return false;
            }
            // Rows are appended to the caller's list rather than replacing it, so dataList must
            // not be null. param1 and param2 are never set here and stay null.
            foreach (DataRow row in table.Rows)
            {
                // Each column is read as text through DbUtils.GetString, so a NULL column becomes
                // "" rather than null.
                dataList.Add(new OrderPayitem()
                {
                    pay_amount = DbUtils.GetString(row["PAY_AMOUNT"]),
                    pay_yhje = DbUtils.GetString(row["PAY_YHJE"]),
                    pay_yhje_shop = DbUtils.GetString(row["PAY_YHJE_SHOP"]),
                    pay_time = DbUtils.GetString(row["PAY_TIME"]),
                    outTradeNo = DbUtils.GetString(row["OUTTRADENO"]),
                    transactionId = DbUtils.GetString(row["TRANSACTIONID"]),
                    status = DbUtils.GetString(row["STATUS"]),
                    jytype = DbUtils.GetString(row["JYTYPE"]),
                    scanCode = DbUtils.GetString(row["SCANCODE"]),
                    sktno = DbUtils.GetString(row["SKTNO"]),
                    jlbh = DbUtils.GetString(row["JLBH"])
                });
            }
            return true;
        }
    }
}
