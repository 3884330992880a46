/*
 * Builds the payment-mode summary shown in lstpaymentmode for the bill held in objlst, which must
 * already be loaded when FillPaymentMode runs. The bill's own payment type and paid amount become
 * one receipt entry in objrcpt. Its split-payment JSON is parsed into objrcptPayMod. Both lists
 * are then summed into Cash, Card, Bank, Wallet and Sale Return totals, and each nonzero total is
 * bound as a labelled row.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows;
using WindowPosPL;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for InvoiceViewOffline.xaml
    /// </summary>
    public partial class InvoiceViewOffline : Window
    {
        private void FillPaymentMode()
        {
            // objrcpt and objrcptPayMod are fields that are replaced on every call, so calling
            // this again for another bill does not carry over entries from the previous one.
            objrcpt = new List<Receiptdetails>();
            Receiptdetails r1 = new Receiptdetails();
            // A pType that fails CommonFunction.IsNumber is stored back into objlst as "0" before
            // the Convert.ToInt16 below. This also changes the value that the later pType == "22"
            // checks compare against.
            if (!CommonFunction.IsNumber(objlst.pType))
            {
                objlst.pType = "0";
            }
            r1.pType = Convert.ToInt16(objlst.pType);
            r1.PaidAmt = Convert.ToDecimal(objlst.paidAmt);
            // The single header receipt is always tagged billType 2, which the totalling loop
            // below uses to decide whether its amount is added or subtracted.
            r1.billType = 2;
            objrcpt.Add(r1);

            objrcptPayMod = new List<ReceiptPaymentModeDetails>();
            System.Web.Script.Serialization.JavaScriptSerializer sr = new System.Web.Script.Serialization.JavaScriptSerializer();
            // billPayModJsn is read as an object whose "json" member holds a list of entries with
            // name, amount, reference and pType. A bill without split payment lines saves it
            // empty, and it is then read as an empty list.
            dynamic paymentList = sr.Deserialize<dynamic>(string.IsNullOrEmpty(objlst.billPayModJsn) ? "{\"json\":[]}" : objlst.billPayModJsn);

            // Entries with an empty name, a pType failing IsNumber or an amount failing IsDecimal
            // are dropped without error, so a partly malformed JSON still yields the valid lines.
            foreach (var bil in paymentList["json"])
            {
                if (!string.IsNullOrEmpty(bil["name"]))
                {
                    if (CommonFunction.IsNumber(bil["pType"]) && CommonFunction.IsDecimal(bil["amount"]))
                    {
                        ReceiptPaymentModeDetails r = new ReceiptPaymentModeDetails();
                        r.PaymentMode = bil["name"];
                        r.Amount = Convert.ToDecimal(bil["amount"]);
                        r.ReferenceNo = bil["reference"];
                        r.pType = Convert.ToInt16(bil["pType"]);
                        objrcptPayMod.Add(r);
                    }
                }
            }

            List<ReceiptPaymentModeDetails> lstReceiptPaymentModeDetails = new List<ReceiptPaymentModeDetails>();

            // For these four bill types the totalling is skipped entirely, so the bound list stays
            // empty and no payment rows are shown.
            if (objlst.billType != "29" && objlst.billType != "11" && objlst.billType != "18" && objlst.billType != "24")
            {
                decimal CashAmt = 0, BankAmt = 0, CardAmt = 0, WalletAmt = 0, SaleRtnAmt = 0;
                // Split lines only count when the bill's own pType is "22". Line pType 1 goes to
                // cash, 21 to wallet, 6 to card and 26 to bank, and any other line type is
                // ignored. For example, lines {1, 300} and {6, 200} give Cash 300 and Card 200.
                foreach (ReceiptPaymentModeDetails rtnObj in objrcptPayMod)
                {
                    if (rtnObj.pType == 1 && objlst.pType == "22")
                    {
                        CashAmt = CashAmt + rtnObj.Amount;
                    }
                    else if (rtnObj.pType == 21 && objlst.pType == "22")
                    {
                        WalletAmt = WalletAmt + rtnObj.Amount;
                    }
                    else if (rtnObj.pType == 6 && objlst.pType == "22")
                    {
                        CardAmt = CardAmt + rtnObj.Amount;
                    }
                    else if (rtnObj.pType == 26 && objlst.pType == "22")
                    {
                        BankAmt += rtnObj.Amount;
                    }
                }
                // The header receipt is then bucketed by its pType. For a pType "6" bill paid 500,
                // it adds 500 to CardAmt, while the split lines were skipped above. For a pType
                // "22" bill, 22 matches none of these lists, so its paid amount is not added on
                // top of the split lines.
                foreach (Receiptdetails rctObj in objrcpt)
                {
                    if (rctObj.billType == 2 && rctObj.pType == 1)
                    {
                        CashAmt = CashAmt + rctObj.PaidAmt;
                    }
                    else if ((rctObj.billType == 30) && (rctObj.pType == 1 || rctObj.pType == 24))
                    {
                        CashAmt = CashAmt - rctObj.PaidAmt;
                    }
                    else if ((rctObj.billType == 2) && (rctObj.pType == 2 || rctObj.pType == 3 || rctObj.pType == 4 || rctObj.pType == 5 || rctObj.pType == 7 || rctObj.pType == 8 || rctObj.pType == 10 || rctObj.pType == 11 || rctObj.pType == 12 || rctObj.pType == 16 || rctObj.pType == 26))
                    {
                        BankAmt += rctObj.PaidAmt;
                    }
                    else if ((rctObj.billType == 2) && (rctObj.pType == 6 || rctObj.pType == 9))
                    {
                        CardAmt += rctObj.PaidAmt;
                    }
                    else if ((rctObj.billType == 30) && (rctObj.pType == 2 || rctObj.pType == 3 || rctObj.pType == 4 || rctObj.pType == 5 || rctObj.pType == 7 || rctObj.pType == 8 || rctObj.pType == 10 || rctObj.pType == 11 || rctObj.pType == 12 || rctObj.pType == 16 || rctObj.pType == 26 || rctObj.pType == 28 || rctObj.pType == 26))
                    {
                        BankAmt -= rctObj.PaidAmt;
                    }
                    else if ((rctObj.billType == 30) && (rctObj.pType == 6 || rctObj.pType == 9 || rctObj.pType == 24 || rctObj.pType == 29))
                    {
                        CardAmt -= rctObj.PaidAmt;
                    }
                    else if (rctObj.billType == 2 && rctObj.pType == 21)
                    {
                        WalletAmt = WalletAmt + rctObj.PaidAmt;
                    }
                    else if ((rctObj.billType == 30) && (rctObj.pType == 21 || rctObj.pType == 27))
                    {
                        WalletAmt = WalletAmt - rctObj.PaidAmt;
                    }
                    else if (rctObj.billType == 29)
                    {
                        SaleRtnAmt = SaleRtnAmt + rctObj.PaidAmt;
                    }
                }
                // Only nonzero totals produce a row, in the fixed order Cash, Card, Bank, Wallet,
                // Sale Return. A negative total still shows, with its sign. Amounts are formatted
                // to two decimals using the current culture's separator.
                ReceiptPaymentModeDetails objOb = new ReceiptPaymentModeDetails();
                if (CashAmt != 0)
                {
                    objOb = new ReceiptPaymentModeDetails();
                    objOb.strReceiptSr = "Cash: ";
                    // The formatted amount goes into PaymendMode and the label into strReceiptSr;
                    // the list's item template reads these two members.
                    objOb.PaymendMode = CashAmt.ToString("0.00");
                    lstReceiptPaymentModeDetails.Add(objOb);
                }
                if (CardAmt != 0)
                {
                    objOb = new ReceiptPaymentModeDetails();
                    objOb.strReceiptSr = "Card: ";
                    objOb.PaymendMode = CardAmt.ToString("0.00");
                    lstReceiptPaymentModeDetails.Add(objOb);
                }
                if (BankAmt != 0)
                {
                    objOb = new ReceiptPaymentModeDetails();
                    objOb.strReceiptSr = "Bank: ";
                    objOb.PaymendMode = BankAmt.ToString("0.00");
                    lstReceiptPaymentModeDetails.Add(objOb);
                }
                if (WalletAmt != 0)
                {
                    objOb = new ReceiptPaymentModeDetails();
                    objOb.strReceiptSr = "Wallet: ";
                    objOb.PaymendMode = WalletAmt.ToString("0.00");
                    lstReceiptPaymentModeDetails.Add(objOb);
                }
                if (SaleRtnAmt != 0)
                {
                    objOb = new ReceiptPaymentModeDetails();
                    objOb.strReceiptSr = "Sale Return: ";
                    objOb.PaymendMode = SaleRtnAmt.ToString("0.00");
                    lstReceiptPaymentModeDetails.Add(objOb);
                }
            }

            // Assigning ItemsSource replaces whatever list a previous call bound, including with
            // an empty list for the skipped bill types.
            lstpaymentmode.ItemsSource = lstReceiptPaymentModeDetails;
        }
    }
}
