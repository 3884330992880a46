/*
 * Saves a bill from the PlaceOrder page and opens its invoice, and handles the page's sales
 * person, split bill, day start, address and deduction popups. A BackgroundWorker reads the
 * customer, totals and delivery fields, passes them to objSql.AddBillingTB with a timestamp
 * invoice number, and on success fills objlst for the invoice view. The product, per-line tax and
 * bill tax strings it sends are built by GetprodtJsn, GetprodtTaxJsn and GetallTaxJsn from the
 * grid rows in mData and the total boxes. Each popup is shown by dimming the page and blocking its
 * input. Its cancel or select handler closes it and restores the page. The day start and sales
 * person lists are fetched from web endpoints on worker threads and shown in completed handlers.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WindowPosPL;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Media;

namespace GarnoNia.Pages
{
    public partial class PlaceOrder
    {
        #region "GENERATE INVOICE PRINT"
        /// <summary>
        /// Runs on a worker thread, so every read of a control goes through Dispatcher.Invoke. The
        /// other inputs come from page members set elsewhere. e.Result carries "Success!" plus the
        /// invoice number, an empty string when the save returns zero or less, or an exception's
        /// message.
        /// </summary>
        private void BackgroundWorker1_DoWorkGerateOrder(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Stays empty unless the save succeeds. The completed handler then shows this
                // empty text in a message box.
                string Sresult = "";

                string paymodetype = "";

                // FFF drops trailing zeros from the milliseconds. At 120 ms the number ends in
                // "12", and at 0 ms the millisecond part is left out, so the number has 14 to 17
                // digits.
                string serz = string.Format("{0:yyyyMMddHHmmssFFF}", DateTime.Now);

                // The split bill list is serialized only when it has entries. Otherwise
                // billPayModJsn is saved as an empty string, separate from pModeJsn, which is
                // passed as the last argument.
                if (lstsplitbill.Count > 0)
                {
                    paymodetype = JsonConvert.SerializeObject(new WindowPosPL.billingPaymentModeJson { json = lstsplitbill });
                }

                // The user id and login key are read from the saved settings on each save. They go
                // into the save call as cBy and tokenKey.
                string UserId = Properties.Settings.Default.Userid;
                string Loginkey = Properties.Settings.Default.Loginkey;

                string DelAddress = "";
                string DelCity = "";
                string DelState = "";
                string DelPincode = "";
                string PaymentRemarks = "";

                using (WebClient wb = new WebClient())
                {
                    System.Collections.Specialized.NameValueCollection data = new System.Collections.Specialized.NameValueCollection();

                    data["billPayModJsn"] = paymodetype;
                    data["customerName"] = PersonName;
                    data["countryCode"] = CountryCode;
                    data["customerMobile"] = Mobile;
                    data["customerEmail"] = personEmail;
                    data["keyCmpName"] = BusinessName;
                    data["keyCmpAdress"] = Address;
                    data["keyCmpLocation"] = "";
                    data["keyCmpCity"] = City;
                    data["keyCmpState"] = State;
                    data["keyCmpCountry"] = "India";
                    data["keyCmpPincode"] = Pincode;
                    data["gstNo"] = Gstin;
                    data["grossAmt"] = CommonFunction.RoundDecimal(grossAmt);
                    data["ttBilAmt"] = CommonFunction.RoundDecimal(ttBilAmt);
                    data["payAmt"] = CommonFunction.RoundDecimal(payAmt);
                    data["taxPercent"] = taxPercent.ToString("0.00");
                    data["taxAmt"] = CommonFunction.RoundDecimal(taxAmt);
                    data["othChargesAmt"] = "0";
                    data["paidAmt"] = CommonFunction.RoundDecimal(paidAmt);
                    data["billRemarks"] = "";
                    data["tdsAmt"] = "0";
                    data["tdsPer"] = "0";
                    data["netAmt"] = CommonFunction.RoundDecimal(netAmt);
                    data["InVoiceNo"] = serz;
                    data["raoundOffAmt"] = rounoffAmt.ToString();
                    data["billedToType"] = "2";
                    data["billType"] = billType.ToString();
                    data["cBy"] = UserId;
                    data["sBy"] = SalesUserId;
                    data["DraftInvoiceSr"] = DraftInvoiceSr;
                    data["pType"] = pType.ToString();
                    data["tokenKey"] = Loginkey;
                    data["prodtJsn"] = prodtJsn;
                    data["prodtTaxJsn"] = prodtTaxJsn;
                    data["allTaxJsn"] = allTaxJsn;
                    string keyCmpShpSr = "";

                    // A shipment serial of zero is treated as no shipment record, so an empty
                    // string is saved instead of "0".
                    if (BuyerCompanyShipmentTBSr == 0)
                    {
                        keyCmpShpSr = "";
                        data["keyCmpShpSr"] = "";
                    }
                    else
                    {
                        keyCmpShpSr = BuyerCompanyShipmentTBSr.ToString();
                        data["keyCmpShpSr"] = BuyerCompanyShipmentTBSr.ToString();
                    }

                    // Set inside the dispatcher lambda and read after Invoke returns. Invoke
                    // blocks until the lambda has run, so the value is current when it is checked.
                    bool deliveryMissing = false;
                    // The payment remarks and delivery boxes are read here on the UI thread. The
                    // Del locals keep their empty values unless the delivery box is ticked.
                    Dispatcher.Invoke(() =>
                    {
                        PaymentRemarks = txtpaymentremarks.Text;

                        // IsChecked is a nullable bool, so comparing it to true treats the unset
                        // state the same as unticked.
                        if (chkadddelivery.IsChecked == true)
                        {
                            // DeliveryAddressMissing decides whether the delivery form must be
                            // filled in first. When it returns true, the page is dimmed and the
                            // address popup opened, as the other popups in this page are.
                            if (DeliveryAddressMissing())
                            {
                                this.IsHitTestVisible = false;
                                this.Opacity = 0.5;
                                popaddress.IsOpen = true;

                                deliveryMissing = true;
                                return;
                            }

                            data["DelAddress"] = txtDeladdress.Text;
                            data["DelCity"] = txtDelCity.Text;
                            data["DelState"] = chkDelState.Text;
                            data["DelPincode"] = txtDelPincode.Text;


                            DelAddress = txtDeladdress.Text;
                            DelCity = txtDelCity.Text;
                            DelState = chkDelState.Text;
                            DelPincode = txtDelPincode.Text;
                        }
                    });
                    // The return above leaves only the lambda, so the save is stopped here while
                    // the delivery form is open. e.Result stays null and nothing is saved.
                    if (deliveryMissing)
                    {
                        return;
                    }

                    // Day, abbreviated month name, four-digit year and 24-hour time, taken when
                    // the save runs. The invoice number was fixed earlier from its own
                    // DateTime.Now call, so the two can differ by a few milliseconds.
                    string BillDate = string.Format("{0:dd-MMM-yyyy HH:mm:ss}", DateTime.Now);

                    // Amounts go in through RoundDecimal and taxPercent with two decimals. Other
                    // charges, remarks, TDS amount and TDS percent are fixed at "0" or empty, and
                    // billedToType at "2". Any return above zero counts as a saved bill.
                    if (objSql.AddBillingTB(paymodetype, PersonName, CountryCode, Mobile, personEmail, BusinessName, Address, ""
                        , City, State, "India", Pincode, Gstin, CommonFunction.RoundDecimal(grossAmt), CommonFunction.RoundDecimal(ttBilAmt)
                        , CommonFunction.RoundDecimal(payAmt), taxPercent.ToString("0.00"), CommonFunction.RoundDecimal(taxAmt), "0"
                        , CommonFunction.RoundDecimal(paidAmt), "", "0", "0", CommonFunction.RoundDecimal(netAmt), serz, rounoffAmt.ToString(), "2"
                        , billType.ToString(), UserId, SalesUserId, DraftInvoiceSr, pType.ToString(), Loginkey, prodtJsn, prodtTaxJsn, allTaxJsn, keyCmpShpSr, DelAddress, DelCity, DelState, DelPincode, BillDate, PaymentRemarks, pModeJsn) > 0)
                    {
                        // Called only after a successful save, before the result string is set.
                        InsertProduct.BackgroundWorkerForm();

                        // The completed handler looks for the "Success!" prefix and strips it to
                        // recover the invoice number.
                        Sresult = "Success!" + serz;

                        // objlst receives the same values that were just saved and is passed to
                        // the invoice view. TendorAmt is set only here and is not part of the save
                        // call.
                        objlst.billPayModJsn = paymodetype;
                        objlst.customerName = PersonName;
                        objlst.countryCode = CountryCode;
                        objlst.customerMobile = Mobile;
                        objlst.customerEmail = personEmail;
                        objlst.keyCmpName = BusinessName;
                        objlst.keyCmpAdress = Address;
                        objlst.keyCmpLocation = "";
                        objlst.keyCmpCity = City;
                        objlst.keyCmpState = State;
                        objlst.keyCmpCountry = "India";
                        objlst.keyCmpPincode = Pincode;
                        objlst.gstNo = Gstin;
                        objlst.grossAmt = CommonFunction.RoundDecimal(grossAmt);
                        objlst.ttBilAmt = CommonFunction.RoundDecimal(ttBilAmt);
                        objlst.payAmt = CommonFunction.RoundDecimal(payAmt);
                        objlst.taxPercent = taxPercent.ToString("0.00");
                        objlst.taxAmt = CommonFunction.RoundDecimal(taxAmt);
                        objlst.othChargesAmt = "0";
                        objlst.paidAmt = CommonFunction.RoundDecimal(paidAmt);
                        objlst.billRemarks = "";
                        objlst.tdsAmt = "0";
                        objlst.tdsPer = "0";
                        objlst.netAmt = CommonFunction.RoundDecimal(netAmt);
                        objlst.InVoiceNo = serz;
                        objlst.raoundOffAmt = rounoffAmt.ToString();
                        objlst.billedToType = "2";
                        objlst.billType = billType.ToString();
                        objlst.cBy = UserId;
                        objlst.sBy = SalesUserId;
                        objlst.DraftInvoiceSr = DraftInvoiceSr;
                        objlst.pType = pType.ToString();
                        objlst.tokenKey = Loginkey;
                        objlst.prodtJsn = prodtJsn;
                        objlst.prodtTaxJsn = prodtTaxJsn;
                        objlst.allTaxJsn = allTaxJsn;
                        objlst.pModeJsn = pModeJsn;
                        objlst.keyCmpShpSr = keyCmpShpSr;
                        objlst.DelAddress = DelAddress;
                        objlst.DelCity = DelCity;
                        objlst.DelState = DelState;
                        objlst.DelPincode = DelPincode;
                        objlst.BillDate = BillDate;
                        objlst.TendorAmt = TendorAmt;

                        // The bill type is compared as the string produced from billType. Type 31
                        // sets Autoprint to zero in the copy; every other type takes the page's
                        // AutoPrint value.
                        if (objlst.billType == "31")
                        {
                            objlst.Autoprint = 0;
                           
                        }
                        else
                        {
                            objlst.Autoprint = AutoPrint;
                        }


                    }
                }


                // Reached both on success and when the save returns zero or less. Only the
                // delivery check returns before this line.
                e.Result = Sresult;
            }
            catch (Exception ex)
            {
                // The completed handler shows any result that is not a success.
                e.Result = ex.Message;
            }
        }
        /// <summary>
        /// Restores the submit button first, so the button comes back even when the result cannot
        /// be read. Any exception in this handler is caught and dropped without a message.
        /// </summary>
        private void BackgroundWorker1_RunWorkerCompletedGenrateOrder(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    btsubmit.Visibility = Visibility.Visible;
                    pgrsubmit.Visibility = Visibility.Collapsed;
                });
                // e.Result is null when the delivery form stopped the save. ToString then throws,
                // and the catch below ends the handler.
                string result = e.Result.ToString();

                // A success reloads the page as a new PlaceOrder, then opens the invoice. Any
                // other text, including an exception message from the worker, is shown as it is.
                if (result.Contains("Success!"))
                {

                    // Removing the prefix from "Success!" plus the number leaves just the number.
                    // Trim removes any surrounding whitespace.
                    string internalInvoiceNo = result.Replace("Success!", "");
                    internalInvoiceNo = internalInvoiceNo.Trim();

                    result.Split('!');

                    // Navigating to a new PlaceOrder built from param gives a fresh billing page.
                    // The dialog below opens after that, with objlst as filled by the worker.
                    NavigationService.Navigate(new PlaceOrder(param));
                    // ShowDialog blocks this handler until the invoice window is closed.
                    InvoiceViewOffline openwindow = new InvoiceViewOffline(internalInvoiceNo, objlst);
                    openwindow.ShowDialog();
                }
                else
                {
                    MessageBox.Show(result);
                }
            }
            catch (Exception ex)
            {
               
            }
        }

        /// <summary>
        /// Keeps only the payment mode rows whose Paymode is set and serializes them inside the
        /// json list of a payModeJsnJewellery. With no such rows the list is empty, and an
        /// exception returns an empty string.
        /// </summary>
        public string GetPaymentJsn()
        {
            string strPaymentJson = "";

            try
            {
                var paymentType = new payModeJsnJewellery();
                paymentType.json = new List<PaymentModePL>();

                // Rows with an empty Paymode are skipped, so blank lines left in the payment grid
                // are not sent.
                for (int i = 0; i < mDataPayMode.Count; i++)
                {
                    if (!String.IsNullOrEmpty(mDataPayMode[i].Paymode))
                    {
                        paymentType.json.Add(mDataPayMode[i]);
                    }
                }

                // Serialized only after the loop, so one failure anywhere makes the whole method
                // return an empty string.
                strPaymentJson = JsonConvert.SerializeObject(paymentType);
            }
            catch (Exception ex)
            {
            }
            return strPaymentJson;
        }

        /// <summary>
        /// Builds one billingProductJewelleryPL per grid row that has an item name and serializes
        /// the list. Weights, tunch, rate, labour, fine and amounts are taken from the row's text
        /// boxes as typed. Item identity, HSN, diamond, stone and tax figures come from the mData
        /// row. An exception returns an empty string.
        /// </summary>
        public string GetprodtJsn()
        {
            string strProdt_Json = "";

            try
            {
                var prodtJson = new prodtJsnJewellery();
                prodtJson.json = new List<WindowPosPL.billingProductJewelleryPL>();

                // mData and the grid rows are matched by index i. Rows without an ItemName are
                // skipped, but their index is still used for the box lookup of later rows.
                for (int i = 0; i < mData.Count; i++)
                {
                    if (!String.IsNullOrEmpty(mData[i].ItemName))
                    {
                        // Each box is fetched with getTextbox using its name prefix and the row
                        // index i.
                        TextBox txttag = getTextbox("txttag", i);
                        TextBox txtstamp = getTextbox("txtstamp", i);
                        TextBox txtpc = getTextbox("txtpc", i);
                        TextBox txtgrwt = getTextbox("txtgrwt", i);
                        TextBox txtlesswt = getTextbox("txtlesswt", i);
                        TextBox txtnetwt = getTextbox("txtnetwt", i);
                        TextBox txtunit = getTextbox("txtunit", i);
                        TextBox txttunch = getTextbox("txttunch", i);
                        TextBox txtRate = getTextbox("txtRate", i);
                        TextBox txtfine = getTextbox("txtfine", i);
                        TextBox txtnetAmt = getTextbox("txtnetAmt", i);
                        TextBox txtlbr = getTextbox("txtlbr", i);
                        TextBox txtonUnit = getTextbox("txtonUnit", i);
                        TextBox txtTax = getTextbox("txtTax", i);
                        TextBox txtbillamt = getTextbox("txtbillamt", i);

                        // These locals start at zero, one, zero and zero, and nothing in the loop
                        // changes them. The discount and promo branches below therefore use these
                        // starting values.
                        decimal oldTax = 0;
                        var itemqty = decimal.One;
                        var disPer = decimal.Zero;
                        var promoPer = decimal.Zero;

                        WindowPosPL.billingProductJewelleryPL objProductJson = new WindowPosPL.billingProductJewelleryPL();
                        objProductJson.productName = mData[i].ItemName;
                        objProductJson.productID = mData[i].ItemSr.ToString();
                        objProductJson.hsnSac = mData[i].HSN;
                        objProductJson.narration = "";

                        objProductJson.ProductCode = txttag.Text;
                        objProductJson.StampName = txtstamp.Text;

                        // Each numeric field keeps the box text as typed when
                        // CommonFunction.IsDecimal accepts it, and otherwise becomes "0". A blank
                        // or "abc" box is therefore sent as "0".
                        if (CommonFunction.IsDecimal(txtpc.Text))
                        {
                            objProductJson.PC = txtpc.Text;
                        }
                        else
                        {
                            objProductJson.PC = "0";
                        }
                        if (CommonFunction.IsDecimal(txtgrwt.Text))
                        {
                            objProductJson.GrWt = txtgrwt.Text;
                        }
                        else
                        {
                            objProductJson.GrWt = "0";
                        }
                        if (CommonFunction.IsDecimal(txtnetwt.Text))
                        {
                            objProductJson.NetWt = txtnetwt.Text;
                        }
                        else
                        {
                            objProductJson.NetWt = "0";
                        }
                        objProductJson.unit = txtunit.Text;
                        if (CommonFunction.IsDecimal(txttunch.Text))
                        {
                            objProductJson.Tunch = txttunch.Text;
                        }
                        else
                        {
                            objProductJson.Tunch = "0";
                        }
                        if (CommonFunction.IsDecimal(txtRate.Text))
                        {
                            objProductJson.rat = txtRate.Text;
                        }
                        else
                        {
                            objProductJson.rat = "0";
                        }

                        // Every product line is saved with a quantity of one, whatever the piece
                        // count box holds.
                        objProductJson.qty = "1";

                        // Diamond and stone weights and values are copied from the row data rather
                        // than from a box.
                        objProductJson.DiamonWt = mData[i].DiamonWt;
                        objProductJson.DiamonValue = mData[i].DiamonValue;
                        objProductJson.StonWt = mData[i].StonWt;
                        objProductJson.StoneValue = mData[i].StoneValue;

                        if (CommonFunction.IsDecimal(txtlbr.Text))
                        {
                            objProductJson.Labour = txtlbr.Text;
                        }
                        else
                        {
                            objProductJson.Labour = "0";
                        }
                        objProductJson.LabourOn = txtonUnit.Text;
                        if (CommonFunction.IsDecimal(txtfine.Text))
                        {
                            objProductJson.Fine = txtfine.Text;
                        }
                        else
                        {
                            objProductJson.Fine = "0";
                        }
                        if (CommonFunction.IsDecimal(txtnetAmt.Text))
                        {
                            objProductJson.NetAmt = txtnetAmt.Text;
                        }
                        else
                        {
                            objProductJson.NetAmt = "0";
                        }
                        // The tax percent is the one the line was taxed at: IGST across states
                        // (the row carries an IGST amount, as in the tax JSON below), else the
                        // CGST and SGST pair.
                        objProductJson.ttTxPer = (mData[i].IGSTAmt > 0 ? mData[i].IGST : mData[i].CGST + mData[i].SGST).ToString("0.00");
                        objProductJson.ttTxAmt = (mData[i].CGSTAmt + mData[i].IGSTAmt + mData[i].SGSTAmt).ToString("0.00");

                        if (CommonFunction.IsDecimal(txtbillamt.Text))
                        {
                            objProductJson.amt = txtbillamt.Text;
                        }
                        else
                        {
                            objProductJson.amt = "0";
                        }


                        // The row's objBOM is attached as it is, so whatever structure the row
                        // holds is serialized with the line.
                        objProductJson.objBOM = mData[i].objBOM;
                        


                        // Both amounts start at "0" and change only when their percent is above
                        // zero.
                        objProductJson.disAmt = "0";

                        // disPer stays zero here, so this branch does not run and disAmt stays
                        // "0". G29 on a decimal drops trailing zeros, so 12.50 would be written as
                        // 12.5.
                        if (disPer > decimal.Zero)
                        {
                            objProductJson.disAmt = (oldTax * itemqty * disPer / 100).ToString("G29");
                        }
                        
                        objProductJson.PromoAmt = "0";
                        if (promoPer > decimal.Zero)
                        {

                            objProductJson.PromoAmt = (oldTax * itemqty * promoPer / 100).ToString("G29");
                        }
                        objProductJson.PromoPer = "0";
                        objProductJson.disPer = "0";
                        // disAmt ends up as the discount plus the promo amount, while PromoAmt
                        // keeps its own value. With both at "0" the sum is "0".
                        if (CommonFunction.IsDecimal(objProductJson.disAmt) && CommonFunction.IsDecimal(objProductJson.PromoAmt))
                        {
                            objProductJson.disAmt = (Convert.ToDecimal(objProductJson.disAmt) + Convert.ToDecimal(objProductJson.PromoAmt)).ToString("G29");
                        }
                        // disPer is combined with PromoPer in the same way; both were just set to
                        // "0", so the sum is "0".
                        if (CommonFunction.IsDecimal(objProductJson.disPer) && CommonFunction.IsDecimal(objProductJson.PromoPer))
                        {
                            objProductJson.disPer = (Convert.ToDecimal(objProductJson.disPer) + Convert.ToDecimal(objProductJson.PromoPer)).ToString("G29");
                        }
                        // Only rows that passed the ItemName check reach the list, in grid order.
                        prodtJson.json.Add(objProductJson);
                    }
                }
                // An empty grid still serializes a wrapper with an empty json list.
                strProdt_Json = JsonConvert.SerializeObject(prodtJson);
            }
            catch (Exception ex)
            {
            }
            return strProdt_Json;
        }

        /// <summary>
        /// Writes a separate tax entry for each of CGST, SGST and IGST that has an amount above
        /// zero on a named row. A row taxed with CGST and SGST gives two entries, an IGST row gives
        /// one, and an untaxed row gives none. An exception returns an empty string.
        /// </summary>
        public string GetprodtTaxJsn()
        {
            string strProdt_Tax_Json = "";

            try
            {
                var prodttaxJson = new prodtTaxJsn();
                prodttaxJson.json = new List<WindowPosPL.billingProductTaxsJsonGstCls>();

                // Rows are read by index from mData and filtered on ItemName, the same filter
                // GetprodtJsn uses.
                for (int i = 0; i < mData.Count; i++)
                {
                    if (!String.IsNullOrEmpty(mData[i].ItemName))

                    {
                        // An entry is written only when its amount is above zero. A rate set with
                        // a zero amount produces no line.
                        if (mData[i].CGSTAmt > 0)
                        {
                            WindowPosPL.billingProductTaxsJsonGstCls objGstPrdtTax = new WindowPosPL.billingProductTaxsJsonGstCls();
                            objGstPrdtTax.productName = mData[i].ItemName;
                            objGstPrdtTax.productID = mData[i].ItemSr.ToString();
                            objGstPrdtTax.hsnSac = mData[i].HSN;
                            objGstPrdtTax.taxName = "CGST";
                            objGstPrdtTax.taxPer = CommonFunction.RoundDecimal(mData[i].CGST);
                            // The rate goes through RoundDecimal, but the amount is written with
                            // the decimal's default ToString, keeping all its stored digits.
                            // netRate is the row's NetAmt with two decimals.
                            objGstPrdtTax.taxAmt = (mData[i].CGSTAmt).ToString();
                            objGstPrdtTax.qty = "1";
                            objGstPrdtTax.netRate = mData[i].NetAmt.ToString("0.00");
                            objGstPrdtTax.disPer = "0";

                            prodttaxJson.json.Add(objGstPrdtTax);
                        }



                        if (mData[i].SGSTAmt > 0)
                        {
                            WindowPosPL.billingProductTaxsJsonGstCls objGstPrdtTax = new WindowPosPL.billingProductTaxsJsonGstCls();
                            objGstPrdtTax.productName = mData[i].ItemName;
                            objGstPrdtTax.productID = mData[i].ItemSr.ToString();
                            objGstPrdtTax.hsnSac = mData[i].HSN;
                            objGstPrdtTax.taxName = "SGST";
                            objGstPrdtTax.taxPer = CommonFunction.RoundDecimal(mData[i].SGST);
                            objGstPrdtTax.taxAmt = (mData[i].SGSTAmt).ToString();
                            objGstPrdtTax.qty = "1";
                            objGstPrdtTax.netRate = mData[i].NetAmt.ToString("0.00");
                            objGstPrdtTax.disPer = "0";

                            prodttaxJson.json.Add(objGstPrdtTax);
                        }


                        // IGST is checked on its own, so a row holding IGST together with CGST or
                        // SGST amounts would produce entries for each.
                        if (mData[i].IGSTAmt > 0)
                        {
                            WindowPosPL.billingProductTaxsJsonGstCls objGstPrdtTax = new WindowPosPL.billingProductTaxsJsonGstCls();
                            objGstPrdtTax.productName = mData[i].ItemName;
                            objGstPrdtTax.productID = mData[i].ItemSr.ToString();
                            objGstPrdtTax.hsnSac = mData[i].HSN;
                            objGstPrdtTax.taxName = "IGST";
                            objGstPrdtTax.taxPer = CommonFunction.RoundDecimal(mData[i].IGST);
                            objGstPrdtTax.taxAmt = (mData[i].IGSTAmt).ToString();
                            objGstPrdtTax.qty = "1";
                            objGstPrdtTax.netRate = mData[i].NetAmt.ToString("0.00");
                            objGstPrdtTax.disPer = "0";

                            prodttaxJson.json.Add(objGstPrdtTax);
                        }


                    }

                }

                // Entries appear in row order, and within a row in the order CGST, SGST, IGST.
                strProdt_Tax_Json = JsonConvert.SerializeObject(prodttaxJson);
            }
            catch (Exception ex)
            {
            }



            return strProdt_Tax_Json;

        }

        /// <summary>
        /// Builds the bill-level tax list from the total boxes and sets the page members taxAmt and
        /// taxPercent, which the order worker sends. The list always holds CGST, SGST and IGST with
        /// taxType "1". It can add up to two deductions with taxType "3". An exception returns an
        /// empty string.
        /// </summary>
        public string GetallTaxJsn()
        {
            string strAllTax_Json = "";

            try
            {
                Decimal cgstamt = 0;
                Decimal sgstamt = 0;
                Decimal igstamt = 0;
                // This local netAmt hides the page member of the same name that the order worker
                // sends, so the member is not changed here. Unreadable box text counts as zero in
                // all four totals.
                Decimal netAmt = 0;

                Decimal cgstPer = 0;
                Decimal sgstPer = 0;
                Decimal igstper = 0;


                if (CommonFunction.IsDecimal(txtcgstamtotal.Text))
                {
                    cgstamt = Convert.ToDecimal(txtcgstamtotal.Text);
                }

                if (CommonFunction.IsDecimal(txtsgstamtotal.Text))
                {
                    sgstamt = Convert.ToDecimal(txtsgstamtotal.Text);
                }

                if (CommonFunction.IsDecimal(txtigstamtotal.Text))
                {
                    igstamt = Convert.ToDecimal(txtigstamtotal.Text);
                }

                if (CommonFunction.IsDecimal(txtnetamt.Text))
                {
                    netAmt = Convert.ToDecimal(txtnetamt.Text);
                }


                // taxAmt is assigned on the page member, so the value sent with the bill is the
                // one from the last call to this method.
                taxAmt = igstamt + sgstamt + cgstamt;


                // The percentages are shares of the net amount. With CGST 45, SGST 45 and net
                // 3000, taxAmt is 90, taxPercent is 3, and CGST and SGST are 1.5 each. A net of
                // zero or less sets every percentage to zero instead of dividing.
                if (netAmt > 0)
                {
                    taxPercent = (taxAmt * 100) / netAmt;
                    cgstPer = (cgstamt * 100) / netAmt;
                    sgstPer = (sgstamt * 100) / netAmt;
                    igstper = (igstamt * 100) / netAmt;
                }
                else
                {
                    taxPercent = 0;
                    cgstPer = 0;
                    sgstPer = 0;
                    igstper = 0;
                }

                // All three GST entries are added even when their amount is zero, so the list
                // always starts with CGST, SGST, IGST.
                allTaxJsn allTaxJson = new allTaxJsn();
                allTaxJson.json = new List<WindowPosPL.billingTaxesJsonCls>();

                WindowPosPL.billingTaxesJsonCls objTax = new WindowPosPL.billingTaxesJsonCls();
                objTax.taxName = "CGST";
                objTax.taxPer = CommonFunction.RoundDecimal(cgstPer);
                // The amount is the total box text as it stands, without the IsDecimal check used
                // for the percentages above.
                objTax.taxAmt = txtcgstamtotal.Text;
                objTax.taxType = "1";
                allTaxJson.json.Add(objTax);

                objTax = new WindowPosPL.billingTaxesJsonCls();
                objTax.taxName = "SGST";
                objTax.taxPer = CommonFunction.RoundDecimal(sgstPer);
                objTax.taxAmt = txtsgstamtotal.Text;
                objTax.taxType = "1";
                allTaxJson.json.Add(objTax);

                objTax = new WindowPosPL.billingTaxesJsonCls();
                objTax.taxName = "IGST";
                objTax.taxPer = CommonFunction.RoundDecimal(igstper);
                objTax.taxAmt = txtigstamtotal.Text;
                objTax.taxType = "1";
                allTaxJson.json.Add(objTax);

                // Deduction names come from objPrdTax.objDeduc in list order. The first entry
                // pairs with the deduction 1 boxes and the second with the deduction 2 boxes.
                if (objPrdTax.objDeduc != null && objPrdTax.objDeduc.Count > 0)
                {
                    objTax = new WindowPosPL.billingTaxesJsonCls();
                    objTax.taxName = objPrdTax.objDeduc[0].taxName;

                    if (CommonFunction.IsDecimal(txtdeduction1per.Text))
                    {
                        objTax.taxPer = Convert.ToDecimal(txtdeduction1per.Text).ToString("0.00");
                    }
                    else
                    {
                        objTax.taxPer = "0";
                    }

                    if (CommonFunction.IsDecimal(txtdeduction1value.Text))
                    {
                        objTax.taxAmt = txtdeduction1value.Text;
                    }
                    else
                    {
                        objTax.taxAmt = "0";
                    }

                    // Deductions are marked with type "3", apart from the type "1" GST entries.
                    objTax.taxType = "3";
                    allTaxJson.json.Add(objTax);

                    // Only a second entry is checked, so at most two deductions are written. Any
                    // further entries in objDeduc are not read.
                    if (objPrdTax.objDeduc.Count > 1)
                    {
                        objTax = new WindowPosPL.billingTaxesJsonCls();
                        objTax.taxName = objPrdTax.objDeduc[1].taxName;

                        if (CommonFunction.IsDecimal(txtdeduction2per.Text))
                        {
                            objTax.taxPer = Convert.ToDecimal(txtdeduction2per.Text).ToString("0.00");
                        }
                        else
                        {
                            objTax.taxPer = "0";
                        }

                        if (CommonFunction.IsDecimal(txtdeduction2value.Text))
                        {
                            objTax.taxAmt = txtdeduction2value.Text;
                        }
                        else
                        {
                            objTax.taxAmt = "0";
                        }

                        objTax.taxType = "3";
                        allTaxJson.json.Add(objTax);
                    }
                }

                // The list order is CGST, SGST, IGST, then deduction 1 and deduction 2 when
                // present.
                strAllTax_Json = JsonConvert.SerializeObject(allTaxJson);
            }
            catch (Exception ex)
            {

            }

            return strAllTax_Json;
        }
        #endregion

        #region "FILL SALES PERSON"

        /// <summary>
        /// Sets OpenPostion to -1 while the list is open, then dims and locks the page before
        /// loading the list. The list comes from the local store through FillEmployee, not the web
        /// worker.
        /// </summary>
        private void OpenSalePerson()
        {
            try
            {
                // SlectSalesPerson sets this to -2 and then to 0 once a valid row is chosen.
                // Cancelling leaves it at -1.
                OpenPostion = -1;
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                popSaleperson.IsOpen = true;
                txtsearchsale.Focus();
                // FillEmployee filters on the current SearchTextSales, so reopening shows the list
                // for the last search text.
                FillEmployee();
            }
            catch (Exception ex)
            {
            }
        }

        private void textbox1_MouseLeftButtonDownSalePerson(object sender, MouseButtonEventArgs e)
        {
            OpenSalePerson();
        }

        /// <summary>
        /// Restores the page and closes the list without changing the chosen sales person or
        /// OpenPostion.
        /// </summary>
        private void Button_Click_CancelSalesperson(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popSaleperson.IsOpen = false;
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        /// <summary>
        /// Closes the split bill popup and restores the page; lstsplitbill keeps whatever entries
        /// it holds.
        /// </summary>
        private void Button_Click_Cancelsplitbill(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popsplitbill.IsOpen = false;
            }
            catch (Exception ex)
            {
            }
        }

        #region "Day End"

        /// <summary>
        /// Closes the day report popup without starting the day, and makes the page usable again.
        /// </summary>
        private void Button_Click_Canceldayend(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                PopEndDayreport.IsOpen = false;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Clears issyncProduct and then moves straight to the day end screen through OpenDayEnd.
        /// </summary>
        private void Button_Click_CancelSyncProduct(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popSyncProduct.IsOpen = false;
                // Cleared before OpenDayEnd is called.
                issyncProduct = false;
                OpenDayEnd();

            }
            catch (Exception ex)
            {
            }
        }

        private void Button_Click_startEndday(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// BackgroundWorkerFormDayEnd must have created the worker first. RunWorkerAsync throws
        /// while a run is still busy, and that exception is caught and dropped, so a second click
        /// during a run does nothing.
        /// </summary>
        private void Button_Click_startYourDay(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts BackgroundWorker1_DoWorkDayend on a worker thread; the completed handler
                // runs when it ends.
                backgroundWorkerDayEnd.RunWorkerAsync();

            }
            catch (Exception ex)
            {
            }
        }

        #region "DAY END BACKGROUND WORKER"

        /// <summary>
        /// Creates a new worker and attaches the day start handlers. Calling it again replaces the
        /// worker the start button uses.
        /// </summary>
        private void BackgroundWorkerFormDayEnd()
        {
            try
            {
                backgroundWorkerDayEnd = new BackgroundWorker();
                backgroundWorkerDayEnd.DoWork += BackgroundWorker1_DoWorkDayend;
                backgroundWorkerDayEnd.RunWorkerCompleted += BackgroundWorkerOutlet_RunWorkerCompletedDayEnd;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Swaps the start button for a progress bar and calls the day start endpoint with the user
        /// id and login key as query parameters. The response text becomes e.Result. On any
        /// exception e.Result stays null.
        /// </summary>
        private void BackgroundWorker1_DoWorkDayend(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The button and progress bar are changed through the dispatcher because this
                // method runs off the UI thread.
                this.Dispatcher.Invoke(() =>
                {
                    btnstartday.Visibility = Visibility.Collapsed;
                    pgrdaystart.Visibility = Visibility.Visible;
                });

                string UserId = Properties.Settings.Default.Userid;
                string Loginkey = Properties.Settings.Default.Loginkey;

                // A new WebClient is created for each day start call.
                WebClient wb = new WebClient();

                wb.QueryString.Add("Userid", UserId);
                wb.QueryString.Add("Tokenkey", Loginkey);
                String Result = "";
                // DownloadString sends a GET and returns the whole response body as a string.
                Result = wb.DownloadString(CommonFunction.BASE_URL + "viaGetDayStart");
                e.Result = Result;

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Always hides the progress bar. Only an exact "1" counts as a started day. Anything else,
        /// including an empty or failed response, brings back the start button so the user can try
        /// again.
        /// </summary>
        private void BackgroundWorkerOutlet_RunWorkerCompletedDayEnd(object sender, RunWorkerCompletedEventArgs e)
        {
            pgrdaystart.Visibility = Visibility.Collapsed;
            // Convert.ToString turns a null result into an empty string, so a failed request falls
            // into the else branch instead of throwing.
            if (Convert.ToString(e.Result) == "1")
            {
                // Sets DayEndStatus to false in the settings object, then closes the popup,
                // restores the page and shows stkpalce and grdbtn.
                Properties.Settings.Default.DayEndStatus = false;

                this.IsHitTestVisible = true;
                this.Opacity = 1;
                PopEndDayreport.IsOpen = false;
                stkpalce.Visibility = Visibility.Visible;
                grdbtn.Visibility = Visibility.Visible;

            }
            else
            {
                // Only the start button is restored; the popup stays open and the page stays
                // dimmed.
                btnstartday.Visibility = Visibility.Visible;
            }
        }

        #endregion

        #endregion

        #region "SALES PERSON"

        /// <summary>
        /// Closes the address list and restores the page without choosing an address.
        /// </summary>
        private void Button_Click_CancelAddress(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popAddressList.IsOpen = false;
            }
            catch (Exception ex)
            {
            }
        }


        #region SALES PERSON BACKGROUND WORKER


        /// <summary>
        /// Attaches the web search handlers for the sales person list to a new worker. The worker
        /// must be created here before it can be run.
        /// </summary>
        private void BackgroundWorkerFormSales()
        {
            try
            {
                backgroundWorkerSaleperson = new BackgroundWorker();
                backgroundWorkerSaleperson.DoWork += BackgroundWorkerSales_DoWork;
                backgroundWorkerSaleperson.RunWorkerCompleted += BackgroundWorkersales_RunWorkerCompleted;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Clears the list, shows progress, and requests matching users for SearchTextSales from
        /// the endpoint. The raw JSON text is returned in e.Result, or null if the request throws.
        /// </summary>
        private void BackgroundWorkerSales_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(() =>
                {
                    txtmsgsale.Visibility = Visibility.Collapsed;
                    prgsubmitsale.Visibility = Visibility.Visible;
                    lstsaleperson.ItemsSource = null;
                });

                string UserId = Properties.Settings.Default.Userid;
                string Loginkey = Properties.Settings.Default.Loginkey;

                // A new WebClient is created for each search call.
                WebClient wb = new WebClient();

                wb.QueryString.Add("UserId", UserId);
                wb.QueryString.Add("Tokenkey", Loginkey);
                // SearchTextSales is read on the worker thread, so the search uses the text set
                // before the run started.
                wb.QueryString.Add("txt", SearchTextSales);

                var json = wb.DownloadString(CommonFunction.BASE_URL + "vaiGetAutoFillUsers");

                e.Result = json;


            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fills the list from the local store for SearchTextSales and marks Clicksales true. It
        /// has no try block of its own, so exceptions go to its callers, which catch them.
        /// </summary>
        private void FillEmployee()
        {
            objSaleslst = new List<AutoFillUserInfoCls>();
            objSaleslst = objSql.getEmpLoyeeLst(SearchTextSales);
            for (int i = 0; i < objSaleslst.Count; i++)
            {

                // The mobile number is added to Name, so the text copied into the sales person box
                // on selection includes it too.
                objSaleslst[i].Name = objSaleslst[i].Name + " " + objSaleslst[i].Mobile;
            }
            lstsaleperson.ItemsSource = null;
            lstsaleperson.ItemsSource = objSaleslst;

            // With no matches the list is empty and the message is shown. The message is not
            // hidden here when matches exist.
            if (objSaleslst.Count == 0)
            {
                txtmsgsale.Text = "No Sales Person Found";
                txtmsgsale.Visibility = Visibility.Visible;
            }
            // Set true once the list is filled. textBox_TextChangedSales sets it back to false
            // right after its own call.
            Clicksales = true;
        }

        /// <summary>
        /// Parses the web search result on the UI thread. A body of ten characters or fewer is
        /// treated as no matches, so an empty JSON list "[]" shows the message. A null result
        /// throws on ToString and is dropped by the catch after the progress bar has been hidden.
        /// </summary>
        private void BackgroundWorkersales_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                objSaleslst = new List<AutoFillUserInfoCls>();
                txtmsgsale.Visibility = Visibility.Collapsed;
                prgsubmitsale.Visibility = Visibility.Collapsed;


                // Read only after the message and progress bar are hidden, so a failure here still
                // leaves the progress bar hidden.
                String result = e.Result.ToString();

                // Ten characters is the dividing length between a short reply treated as no
                // matches and a body parsed as the user list.
                if (result.Length > 10)
                {
                    objSaleslst = JsonConvert.DeserializeObject<List<AutoFillUserInfoCls>>(result);

                    for (int i = 0; i < objSaleslst.Count; i++)
                    {
                        // The web list shows name, designation and mobile in one string, while the
                        // local list shows name and mobile only.
                        objSaleslst[i].Name = objSaleslst[i].Name + " " + objSaleslst[i].designation + " " + objSaleslst[i].Mobile;
                    }

                    lstsaleperson.ItemsSource = null;
                    lstsaleperson.ItemsSource = objSaleslst;

                    if (objSaleslst.Count == 0)
                    {
                        txtmsgsale.Text = "No Sales Person Found";
                        txtmsgsale.Visibility = Visibility.Visible;
                    }
                    Clicksales = true;

                    // Focus moves to the list only when nothing has been typed, so a user typing a
                    // search keeps focus in the search box.
                    if (objSaleslst.Count > 0 && String.IsNullOrEmpty(txtsearchsale.Text))
                    {

                        lstsaleperson.Focus();
                    }
                }
                else
                {
                    txtmsgsale.Text = "No Sales Person Found";
                    txtmsgsale.Visibility = Visibility.Visible;
                }


            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Handles a mouse button event on the list and picks the currently selected row.
        /// </summary>
        private void lvItems_SelectionChangedSales(object sender, MouseButtonEventArgs e)
        {
            SlectSalesPerson();
        }

        /// <summary>
        /// Closes the list and restores the page before reading the selection. The chosen name and
        /// user id are copied only when the selected index is inside objSaleslst. SalesUserId is
        /// what the order worker sends as sBy.
        /// </summary>
        private void SlectSalesPerson()
        {
            try
            {
                // Set to -2 first and raised to 0 only when a valid row is chosen. A click with no
                // selection leaves it at -2.
                OpenPostion = -2;
                Clicksales = false;
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popSaleperson.IsOpen = false;

                // SelectedIndex is -1 with no selection. The count check guards against a list
                // replaced since the click.
                int position = lstsaleperson.SelectedIndex;

                if (position >= 0 && objSaleslst.Count > position)
                {
                    txtsaleperson.Text = objSaleslst[position].Name;
                    // UserID is stored as a string because the order worker sends it as text.
                    SalesUserId = objSaleslst[position].UserID.ToString();
                    OpenPostion = 0;

                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each change in the search box reloads the list from the local store with the new text,
        /// then clears Clicksales.
        /// </summary>
        private void textBox_TextChangedSales(object sender, TextChangedEventArgs e)
        {
            SearchTextSales = txtsearchsale.Text.ToString();
            try
            {
                // An exception in FillEmployee skips the Clicksales reset below.
                FillEmployee();

                // Cleared after FillEmployee sets it to true, so the flag ends false after typing.
                Clicksales = false;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// A percentage deduction's rupee box is read-only and follows its percentage of the bill
        /// total. The payable is the bill total less both deductions, rounded to whole rupees as
        /// the bill total is, and the amount or bank box and the payment mode figures follow it.
        /// CalculateAllPrice calls this again whenever the bill total changes.
        /// </summary>
        private void textBox_TextChangedDeduction(object sender, TextChangedEventArgs e)
        {
            // Reads the bill total before recomputing, so the read-only deduction amounts always
            // follow the latest total.
            try
            {
                // Unreadable total text counts as zero, which makes every percentage deduction
                // zero.
                decimal billTotal = CommonFunction.IsDecimal(txttotalamt.Text) ? Convert.ToDecimal(txttotalamt.Text) : 0;
                // An editable rupee box is left as typed and used as it stands. Only read-only
                // boxes are recalculated from their percentage.
                if (txtdeduction1value.IsReadOnly)
                {
                    txtdeduction1value.Text = CommonFunction.IsDecimal(txtdeduction1per.Text) ? CommonFunction.RoundDecimal(billTotal * Convert.ToDecimal(txtdeduction1per.Text) / 100) : "0";
                }
                if (txtdeduction2value.IsReadOnly)
                {
                    txtdeduction2value.Text = CommonFunction.IsDecimal(txtdeduction2per.Text) ? CommonFunction.RoundDecimal(billTotal * Convert.ToDecimal(txtdeduction2per.Text) / 100) : "0";
                }
                decimal deduction1 = CommonFunction.IsDecimal(txtdeduction1value.Text) ? Convert.ToDecimal(txtdeduction1value.Text) : 0;
                decimal deduction2 = CommonFunction.IsDecimal(txtdeduction2value.Text) ? Convert.ToDecimal(txtdeduction2value.Text) : 0;
                // Math.Round with no mode rounds halves to even, so 1234.5 becomes 1234 and 1235.5
                // becomes 1236. With a total of 10000, a 1% deduction of 100 and a typed 50, the
                // payable is 9850.
                decimal payable = Math.Round(billTotal - deduction1 - deduction2, 0);
                txtamtpayble.Text = payable.ToString();
                txtbilltotalBank.Text = "";
                txtbilltotalAmt.Text = "";
                // An "Estimate" bill puts the payable in the amount box; every other bill type
                // puts it in the bank box. The other box stays empty.
                if (txtbilltype.Text == "Estimate")
                {
                    txtbilltotalAmt.Text = payable.ToString();
                }
                else
                {
                    txtbilltotalBank.Text = payable.ToString();
                }
                // Runs after the payable and the amount or bank box are set, so the payment mode
                // figures use the new payable.
                CalculatePaymentMode();
            }
            catch (Exception ex)
            {
            }
        }


        #endregion

        #endregion
    }
}
