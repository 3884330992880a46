/*
 * Uploads bills saved in the local offline SQLite table to the server on a BackgroundWorker
 * thread, one POST per row in ascending sr order. Rows the server accepts, or refuses only because
 * the invoice number already exists, are collected. After the loop ends, even when an exception
 * cuts it short, those invoices and their offline shipping addresses are deleted locally and a
 * SyncProduct run is started. Rows the server refuses stay in the table for the next call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data.SQLite;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Net;
using Newtonsoft.Json;
using WindowPosPL;

namespace GarnoNia
{
    public class InsertProduct
    {

        /// <summary>
        /// Holds only the most recent worker. Each BackgroundWorkerForm call builds a new one and
        /// overwrites this field, while any earlier worker keeps running on its own.
        /// </summary>
        static BackgroundWorker _backgroundWorker1;


        /// <summary>
        /// completed, when given, runs on the caller's thread once the upload has ended.
        /// </summary>
        public static void BackgroundWorkerForm(RunWorkerCompletedEventHandler completed = null)
        {
            // Exceptions while starting the worker are swallowed, so the caller gets no signal and
            // completed never runs.
            try
            {
                _backgroundWorker1 = new BackgroundWorker();
                _backgroundWorker1.DoWork += new DoWorkEventHandler(BackgroundWorker1_DoWork);
                if (completed != null)
                {
                    _backgroundWorker1.RunWorkerCompleted += completed;
                }
                _backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Reads each pending bill, posts it and records which rows to delete. e.Result ends up as
        /// the last reply text, or empty when the table has no rows.
        /// </summary>
        public static void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            SQLiteConnection conn=null;
            // These lines sit outside the try, so an exception here skips the finally block and
            // BackgroundWorker hands it to the completed handler as Error.
            DbConnection db = new DbConnection(0);
            conn = new SQLiteConnection(db.getOfflineBillingnTB());

            // Parallel lists filled only for accepted rows. They are declared outside the try so
            // the finally block can still clean up what was uploaded before a failure.
            List<string> deleteInvoiceSrArr = new List<string>();
            List<string> deleteShipSrArr = new List<string>();
            try
            {
                string res = "";
                conn.Open();
                SQLiteCommand cmd = conn.CreateCommand();
                cmd.CommandText = "select * from billingNTB order by sr asc";
                SQLiteDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    string ShipSr = "";
                    using (var client = new WebClient())
                    {
                        // Form field names match the column names, except BillDate, which is sent
                        // as billDt.
                        var values = new NameValueCollection();
                        values["billPayModJsn"] = reader["billPayModJsn"].ToString();
                        values["customerName"] = reader["customerName"].ToString();
                        values["countryCode"] = reader["countryCode"].ToString();
                        values["customerMobile"] = reader["customerMobile"].ToString();
                        values["customerEmail"] = reader["customerEmail"].ToString();
                        values["keyCmpName"] = reader["keyCmpName"].ToString();
                        // The shipping-address delete is keyed on keyCmpName: an address added
                        // offline reaches the bill with no serial (keyCmpShpSr is empty), so the
                        // store removes it by company name.
                        ShipSr = reader["keyCmpName"].ToString();
                        values["keyCmpAdress"] = reader["keyCmpAdress"].ToString();
                        values["keyCmpLocation"] = reader["keyCmpLocation"].ToString();
                        values["keyCmpCity"] = reader["keyCmpCity"].ToString();
                        values["keyCmpState"] = reader["keyCmpState"].ToString();
                        values["keyCmpCountry"] = reader["keyCmpCountry"].ToString();
                        values["keyCmpPincode"] = reader["keyCmpPincode"].ToString();
                        values["gstNo"] = reader["gstNo"].ToString();
                        values["grossAmt"] = reader["grossAmt"].ToString();
                        values["ttBilAmt"] = reader["ttBilAmt"].ToString();
                        values["payAmt"] = reader["payAmt"].ToString();
                        values["taxPercent"] = reader["taxPercent"].ToString();
                        values["taxAmt"] = reader["taxAmt"].ToString();
                        values["othChargesAmt"] = reader["othChargesAmt"].ToString();
                        values["paidAmt"] = reader["paidAmt"].ToString();
                        values["billRemarks"] = reader["billRemarks"].ToString();
                        values["tdsAmt"] = reader["tdsAmt"].ToString();
                        values["tdsPer"] = reader["tdsPer"].ToString();
                        values["netAmt"] = reader["netAmt"].ToString();
                        string InvoiceSr = reader["InVoiceNo"].ToString();
                        values["InVoiceNo"] = InvoiceSr;
                        values["raoundOffAmt"] = reader["raoundOffAmt"].ToString();
                        values["billedToType"] = reader["billedToType"].ToString();
                        values["billType"] = reader["billType"].ToString();
                        values["cBy"] = reader["cBy"].ToString();
                        values["sBy"] = reader["sBy"].ToString();
                        values["DraftInvoiceSr"] = reader["DraftInvoiceSr"].ToString();
                        values["pType"] = reader["pType"].ToString();
                        values["tokenKey"] = reader["tokenKey"].ToString();
                        values["prodtJsn"] = reader["prodtJsn"].ToString();
                        values["prodtTaxJsn"] = reader["prodtTaxJsn"].ToString();
                        values["allTaxJsn"] = reader["allTaxJsn"].ToString();
                        values["keyCmpShpSr"] = reader["keyCmpShpSr"].ToString();
                        values["DelAddress"] = reader["DelAddress"].ToString();
                        values["DelCity"] = reader["DelCity"].ToString();
                        values["DelState"] = reader["DelState"].ToString();
                        values["DelPincode"] = reader["DelPincode"].ToString();
                        values["billDt"] = reader["BillDate"].ToString();
                        values["PaymentRemarks"] = reader["PaymentRemarks"].ToString();
                        // UploadValues sends a form-encoded POST and blocks until the reply
                        // arrives. A network failure or an HTTP error status throws, ends the loop
                        // and leaves the later rows for the next run.
                        var response = client.UploadValues(CommonFunction.BASE_URL + "generateOrderJewellery", "POST", values);
                        res = Encoding.UTF8.GetString(response);
                        // Acceptance is judged by substring. A reply saying the invoice number
                        // already exists also counts as done, so a bill that reached the server
                        // but was never deleted locally gets removed instead of being posted again
                        // on every run.
                        if (res.Contains("Success!") || res.Contains("Failed! Invoice number already exists."))
                        {
                            deleteInvoiceSrArr.Add(InvoiceSr);
                            deleteShipSrArr.Add(ShipSr);
                            
                        }
                    }
                }
                // Reached only when every row was posted, and only the final reply is kept.
                e.Result = res;
            }
            catch (Exception ex)
            {
                // Swallows the failure, leaving e.Result null for any completed handler; the
                // finally block still runs.
                return;
            }
            finally
            {
                // The reading connection is closed before the DbConnection delete calls run.
                if (conn != null)
                {
                    conn.Close();
                }
                if (deleteInvoiceSrArr.Count > 0)
                {
                    db.DeleteInvoice(deleteInvoiceSrArr);
                }
                if (deleteShipSrArr.Count > 0)
                {
                    db.BulkDeleteShipingAddress(deleteShipSrArr);
                }
                if (deleteInvoiceSrArr.Count > 0)
                {
                    // Started only when at least one bill was accepted, so a run that uploaded
                    // nothing triggers no product sync.
                    SyncProduct.BackgroundWorkerForm();
                }                
            }

        }
    }
}
