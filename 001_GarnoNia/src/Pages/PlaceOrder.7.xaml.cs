/*
 * Recomputes one payment-mode line when one of its text boxes changes, then re-totals every line
 * into the paid and balance summary boxes. The edited line is the mDataPayMode entry at
 * ClickedPosPaymode, and its boxes are found through getTextboxPayMode. The handler reads the
 * line's boxes, derives fine and amount, fills in the boxes it computes, and stores all five
 * values back into that entry. Only then does it call CalculatePaymentMode, which sums the whole
 * collection and subtracts the sums from the bill totals. The shared checkchangePaymode flag stops
 * the handler's own text writes from re-running the calculation.
 */
using MaterialDesignThemes.Wpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WindowPosPL;

namespace GarnoNia.Pages
{
    public partial class PlaceOrder : Page
    {
        #region TextBox Calculation

        private void textBox_TextChangedPayment(object sender, TextChangedEventArgs e)
        {
            try
            {
                // The flag is cleared before any box is written, because setting txtFine or txtAmt
                // raises this same event again, and that nested call must do nothing. The catch
                // sets the flag back so that one failed edit does not leave later edits ignored.
                if (checkchangePaymode)
                {
                    checkchangePaymode = false;

                    TextBox txtWeight = getTextboxPayMode("txtweight", ClickedPosPaymode);
                    TextBox txtTunch = getTextboxPayMode("txttunch", ClickedPosPaymode);
                    TextBox txtFine = getTextboxPayMode("txtfine", ClickedPosPaymode);
                    TextBox txtRate = getTextboxPayMode("txtrate", ClickedPosPaymode);
                    TextBox txtAmt = getTextboxPayMode("txtamt", ClickedPosPaymode);

                    decimal decWeight = 0, decTunch = 0, decRate = 0, decFine = 0, decAmount = 0;
                    TextBox txtBox = (TextBox)sender;

                    // Empty or non-numeric boxes count as zero, so a blank weight gives zero fine
                    // and zero amount.
                    if (CommonFunction.IsDecimal(txtWeight.Text))
                        decWeight = Convert.ToDecimal(txtWeight.Text);
                    if (CommonFunction.IsDecimal(txtRate.Text))
                        decRate = Convert.ToDecimal(txtRate.Text);
                    if (CommonFunction.IsDecimal(txtTunch.Text))
                        decTunch = Convert.ToDecimal(txtTunch.Text);
                    if (CommonFunction.IsDecimal(txtFine.Text))
                        decFine = Convert.ToDecimal(txtFine.Text);

                    // With no rate, the line is settled in metal: fine = tunch × weight / 100. For
                    // example, weight 10 and tunch 91.6 give 9.16.
                    if (decRate == 0)
                    {
                        decFine = (decTunch * decWeight) / 100;
                        txtFine.Text = decFine.ToString("0.00");
                    }
                    else
                    {
                        decFine = 0;
                        txtFine.Text = "0.00";
                    }

                    if (decRate == 0)
                    {
                        decFine = (decTunch * decWeight) / 100;
                        txtFine.Text = decFine.ToString("0.00");
                    }
                    else
                        txtFine.Text = "0.00";

                    // With a tunch, the rate applies to the derived fine, so weight 10, tunch 91.6
                    // and rate 5000 give 9.16 × 5000 = 45800. Without a tunch, the rate applies to
                    // the weight, so the same line gives 50000.
                    if (decTunch > 0)
                    {
                        decAmount = (decTunch * decWeight) / 100;
                        decAmount = decRate * decAmount;
                    }
                    else
                    {
                        decAmount = decRate * decWeight;
                    }

                    // When the user is typing in the amount box, the typed value replaces the
                    // computed amount and the box is left untouched. An edit to any other box
                    // overwrites the amount box with the computed value.
                    if (txtBox.Name == "txtamt")
                    {
                        if (CommonFunction.IsDecimal(txtBox.Text))
                            decAmount = Convert.ToDecimal(txtBox.Text);
                    }
                    else
                        txtAmt.Text = decAmount.ToString("0.00");

                    // A rated line stores fine zero, as its box shows, so its amount alone counts.
                    mDataPayMode[ClickedPosPaymode].TotalAmt = decAmount;
                    mDataPayMode[ClickedPosPaymode].Fine = decFine;
                    mDataPayMode[ClickedPosPaymode].GrWt = decWeight;
                    mDataPayMode[ClickedPosPaymode].Tunch = decTunch;
                    mDataPayMode[ClickedPosPaymode].Rate = decRate;
                    checkchangePaymode = true;
                    CalculatePaymentMode();
                }

            }
            catch (Exception)
            {
                checkchangePaymode = true;
            }
        }

        /// <summary>
        /// Every total is rebuilt from the whole of mDataPayMode on each call rather than adjusted
        /// by the changed line, so the result does not depend on the order of edits.
        /// </summary>
        private void CalculatePaymentMode()
        {
            // A line counts as cash if either its Paymode or its RateOn is "Cash". The bank filter
            // is the exact negation, so each line's amount goes into exactly one of the two
            // totals. Rounding to whole units with G29 formatting turns 45800.40 into 45800.
            txttotalAmtPaid.Text = Math.Round(mDataPayMode.Where(d => d.Paymode == "Cash" || d.RateOn == "Cash").Sum(d => d.TotalAmt), 0).ToString("G29");
            txttotalBankPaid.Text = Math.Round(mDataPayMode.Where(d => d.Paymode != "Cash" && d.RateOn != "Cash").Sum(d => d.TotalAmt), 0).ToString();

            // Each metal total sums Fine only for lines whose Paymode names that metal, so a rated
            // line adds nothing to it.
            string roundString = CommonFunction.RoundDecimal(mDataPayMode.Where(d => d.Paymode == "Gold Metal").Sum(d => d.Fine));
            txttotalGoldPaid.Text = roundString;

            roundString = CommonFunction.RoundDecimal(mDataPayMode.Where(d => d.Paymode == "Silver Metal").Sum(d => d.Fine));
            txttotalSilverPaid.Text = roundString;

            roundString = CommonFunction.RoundDecimal(mDataPayMode.Where(d => d.Paymode == "Platinum Metal").Sum(d => d.Fine));
            txttotalPlatinumPaid.Text = roundString;

            decimal TotalBankPaid = 0, TotalAmt = 0, TotalGoldWeight = 0, TotalSilverWeight = 0, TotalPlatinumWeight = 0;
            // Bill totals are read back from their boxes, and any box that does not parse counts
            // as zero.
            if (CommonFunction.IsDecimal(txtbilltotalAmt.Text))
                TotalAmt = Convert.ToDecimal(txtbilltotalAmt.Text);
            if (CommonFunction.IsDecimal(txtbilltotalBank.Text))
                TotalBankPaid = Convert.ToDecimal(txtbilltotalBank.Text);
            if (CommonFunction.IsDecimal(txtbilltotalgoldwt.Text))
                TotalGoldWeight = Convert.ToDecimal(txtbilltotalgoldwt.Text);
            if (CommonFunction.IsDecimal(txtbilltotalsilverwt.Text))
                TotalSilverWeight = Convert.ToDecimal(txtbilltotalsilverwt.Text);
            if (CommonFunction.IsDecimal(txtbilltotalplatinumwt.Text))
                TotalPlatinumWeight = Convert.ToDecimal(txtbilltotalplatinumwt.Text);

            // Paid totals are re-parsed from the boxes just written, so the balances use the
            // rounded values on screen, not the raw sums.
            decimal _TotalAmtPaid = 0, _TotalBankPaid = 0, _TotalGoldPaid = 0, _TotalSilverPaid = 0, _TotalPlatinumPaid = 0;
            if (CommonFunction.IsDecimal(txttotalAmtPaid.Text))
                _TotalAmtPaid = Convert.ToDecimal(txttotalAmtPaid.Text);
            if (CommonFunction.IsDecimal(txttotalBankPaid.Text))
                _TotalBankPaid = Convert.ToDecimal(txttotalBankPaid.Text);
            if (CommonFunction.IsDecimal(txttotalGoldPaid.Text))
                _TotalGoldPaid = Convert.ToDecimal(txttotalGoldPaid.Text);
            if (CommonFunction.IsDecimal(txttotalSilverPaid.Text))
                _TotalSilverPaid = Convert.ToDecimal(txttotalSilverPaid.Text);
            if (CommonFunction.IsDecimal(txttotalPlatinumPaid.Text))
                _TotalPlatinumPaid = Convert.ToDecimal(txttotalPlatinumPaid.Text);

            // Each balance is bill minus paid and goes negative when more is paid than billed. For
            // example, a bill of 50000 with 45800 paid in cash gives 4200.00.
            txtbalCash.Text = (TotalAmt - _TotalAmtPaid).ToString("0.00");
            txtbalBank.Text = (TotalBankPaid - _TotalBankPaid).ToString("0.00");
            txtbalgold.Text = (TotalGoldWeight - _TotalGoldPaid).ToString("0.00");
            txtbalSilverwt.Text = (TotalSilverWeight - _TotalSilverPaid).ToString("0.00");
            txtbalplat.Text = (TotalPlatinumWeight - _TotalPlatinumPaid).ToString("0.00");
        }

        #endregion TextBox Calculation
    }
}
