/*
 * Turns the payment JSON stored on the loaded invoice (objlst.pModeJsn) into display rows, binds
 * them to lstpaymodedata, then fills the bill-total, paid-total and balance boxes for cash, bank,
 * gold, silver and platinum. The rows are kept in the objpModeJsn field, and the gold bill weight
 * comes from objPrdLst, so objlst and objPrdLst must be set before this runs. Totals are written
 * to text boxes first and then parsed back from them to compute the balances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using WindowPosPL;


namespace GarnoNia.Pages
{
    public partial class InvoiceViewOffline : Window
    {
        private void FillGridPaymentJsn()
        {
            JavaScriptSerializer js = new JavaScriptSerializer();
            // Replaced on each call so repeated loads do not pile up rows from earlier invoices.
            objpModeJsn = new List<PaymentModePL>(); ;
            // The serializer yields dictionaries, so the payload needs a top-level "json" key
            // holding an array of objects with the keys read below.
            dynamic objs = js.Deserialize<dynamic>(objlst.pModeJsn);
            foreach (var p in objs["json"])
            {
                // Entries without a Paymode are dropped entirely and count toward no total.
                if (!string.IsNullOrEmpty(p["Paymode"]))
                {
                    PaymentModePL objp = new PaymentModePL();
                    objp.Paymode = p["Paymode"];
                    objp.ItemName = p["ItemName"];
                    objp.ProdId = p["ProdId"];
                    objp.TotalAmt = p["TotalAmt"];
                    objp.Fine = p["Fine"];
                    objp.GrWt = p["GrWt"];
                    objp.Tunch = p["Tunch"];
                    objp.Rate = p["Rate"];
                    objp.RateOn = p["RateOn"];
                    // Money modes show their mode name and get a blank RateOn, so the totals below
                    // sort them by Paymode alone.
                    if (objp.Paymode == "Bank" || objp.Paymode == "Card" || objp.Paymode == "Wallet" || objp.Paymode == "Bank" || objp.Paymode == "Cash")
                    {
                        objp.strItemName = objp.Paymode;
                        objp.RateOn = "";
                    }
                    else
                    {
                        objp.strItemName = objp.ItemName;
                        // A metal or item row with an amount but no RateOn defaults to "Cash",
                        // which makes its TotalAmt count as cash paid.
                        if (string.IsNullOrEmpty(objp.RateOn) && objp.TotalAmt > 0)
                        {
                            objp.RateOn = "Cash";
                        }
                    }
                    if (objp.TotalAmt > 0)
                    {
                        // G29 drops trailing zeros, e.g. 12.500 shows as "12.5"; zero or negative
                        // values show blank instead.
                        objp.strTotalAmt = objp.TotalAmt.ToString("G29");
                    }
                    else
                    {
                        objp.strTotalAmt = string.Empty;
                    }
                    if (objp.Fine > 0)
                    {
                        objp.strFine = objp.Fine.ToString("G29");
                    }
                    else
                    {
                        objp.strFine = string.Empty;
                    }
                    if (objp.GrWt > 0)
                    {
                        objp.strGrWt = objp.GrWt.ToString("G29");
                    }
                    else
                    {
                        objp.strGrWt = string.Empty;
                    }
                    if (objp.Tunch > 0)
                    {
                        objp.strTunch = objp.Tunch.ToString("G29");
                    }
                    else
                    {
                        objp.strTunch = string.Empty;
                    }
                    if (objp.Rate > 0)
                    {
                        objp.strRate = objp.Rate.ToString("G29");
                    }
                    else
                    {
                        objp.strRate = string.Empty;
                    }
                    objpModeJsn.Add(objp);
                }
            }

            // Clearing ItemsSource first makes the list rebind to the new list object.
            lstpaymodedata.ItemsSource = null;
            lstpaymodedata.ItemsSource = objpModeJsn;
            txtbilltotalBank.Text = "";
            txtbilltotalAmt.Text = "";
            // Bill type "34" treats payAmt as a cash bill and other types as a bank bill; the box
            // left blank parses to 0 further down.
            if (objlst.billType == "34")
            {
                txtbilltotalAmt.Text = objlst.payAmt.ToString();
            }
            else
            {
                txtbilltotalBank.Text = objlst.payAmt.ToString();
            }
            string tempTotalAmt = "0";
            // The gold bill weight is the fine weight of named products only; blank or null names
            // are skipped.
            tempTotalAmt = CommonFunction.RoundDecimal(objPrdLst.Where(d => d.name != "" && d.name != null).Sum(d => d.Finedec));
            txtbilltotalgoldwt.Text = tempTotalAmt.ToString();
            // Cash paid is every Cash-mode row plus any row rated on Cash, rounded to whole units
            // with banker's rounding (2.5 becomes 2). Example: Cash 1000.4 plus a metal row rated
            // Cash 500 gives 1500.
            decimal tempAmt = Math.Round(objpModeJsn.Where(d => (d.Paymode == "Cash" || d.RateOn == "Cash")).Sum(d => d.TotalAmt), 0);
            txttotalAmtPaid.Text = tempAmt.ToString("G29");
            // Bank paid is the exact complement of the cash filter, so each row with an amount
            // lands in one of the two totals.
            txttotalBankPaid.Text = Math.Round(objpModeJsn.Where(d => (d.Paymode != "Cash" && d.RateOn != "Cash")).Sum(d => d.TotalAmt), 0).ToString();
            // Metal payments are summed by fine weight, not by amount, for the matching Paymode.
            tempTotalAmt = CommonFunction.RoundDecimal(objpModeJsn.Where(d => d.Paymode == "Gold Metal").Sum(d => d.Fine));
            txttotalGoldPaid.Text = tempTotalAmt;

            tempTotalAmt = CommonFunction.RoundDecimal(objpModeJsn.Where(d => d.Paymode == "Silver Metal").Sum(d => d.Fine));
            txttotalSilverPaid.Text = tempTotalAmt;

            tempTotalAmt = CommonFunction.RoundDecimal(objpModeJsn.Where(d => d.Paymode == "Platinum Metal").Sum(d => d.Fine));
            txttotalPlatinumPaid.Text = tempTotalAmt;

            decimal Totalamt = 0;
            decimal CashAmt = 0;
            decimal billtotalwt = 0;
            decimal billtotalsilverwt = 0;
            decimal billtotalplatinumwt = 0;
            // Each value is read back from its box, and a box that does not parse as a decimal
            // counts as 0.
            if (CommonFunction.IsDecimal(txtbilltotalAmt.Text))
            {
                CashAmt = Convert.ToDecimal(txtbilltotalAmt.Text);
            }
            if (CommonFunction.IsDecimal(txtbilltotalBank.Text))
            {
                Totalamt = Convert.ToDecimal(txtbilltotalBank.Text);
            }
            if (CommonFunction.IsDecimal(txtbilltotalgoldwt.Text))
            {
                billtotalwt = Convert.ToDecimal(txtbilltotalgoldwt.Text);
            }
            // The silver and platinum bill weights are not set by this method, so they use
            // whatever text those boxes already hold.
            if (CommonFunction.IsDecimal(txtbilltotalsilverwt.Text))
            {
                billtotalsilverwt = Convert.ToDecimal(txtbilltotalsilverwt.Text);
            }
            if (CommonFunction.IsDecimal(txtbilltotalplatinumwt.Text))
            {
                billtotalplatinumwt = Convert.ToDecimal(txtbilltotalplatinumwt.Text);
            }


            decimal paidcash = 0;
            decimal paidbank = 0;
            decimal paidwt = 0;
            decimal paidsilverwt = 0;
            decimal paidplatinumwt = 0;
            if (CommonFunction.IsDecimal(txttotalAmtPaid.Text))
            {
                paidcash = Convert.ToDecimal(txttotalAmtPaid.Text);
            }
            if (CommonFunction.IsDecimal(txttotalBankPaid.Text))
            {
                paidbank = Convert.ToDecimal(txttotalBankPaid.Text);
            }
            if (CommonFunction.IsDecimal(txttotalGoldPaid.Text))
            {
                paidwt = Convert.ToDecimal(txttotalGoldPaid.Text);
            }
            if (CommonFunction.IsDecimal(txttotalSilverPaid.Text))
            {
                paidsilverwt = Convert.ToDecimal(txttotalSilverPaid.Text);
            }
            if (CommonFunction.IsDecimal(txttotalPlatinumPaid.Text))
            {
                paidplatinumwt = Convert.ToDecimal(txttotalPlatinumPaid.Text);
            }
            // Balance is bill minus paid, formatted to two decimals, e.g. bill 2000 and paid 1500
            // gives "500.00"; overpayment shows as a negative value.
            txtbalCash.Text = (CashAmt - paidcash).ToString("0.00");
            txtbalBank.Text = (Totalamt - paidbank).ToString("0.00");
            txtbalgold.Text = (billtotalwt - paidwt).ToString("0.00");
            txtbalSilverwt.Text = (billtotalsilverwt - paidsilverwt).ToString("0.00");
            txtbalplat.Text = (billtotalplatinumwt - paidplatinumwt).ToString("0.00");
        }
    }
}
