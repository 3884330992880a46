/*
 * Handles the bill-of-materials rows, the price of the clicked order row, the bill totals, one
 * shared choice popup and keyboard movement across the payment-mode row for the order page.
 * getBoMData reads the BOM grid into mData[ClickedPos] and then calls CalculatePrice, which calls
 * CalculateAllPrice, which calls textBox_TextChangedDeduction. The popup serves five purposes,
 * chosen by wstglbrOn: labour basis, wastage basis, payment mode, rate-on and bill type. A caller
 * sets wstglbrOn, calls OpenLabourPopUp, and a click or Return then runs SelectLabour. That method
 * writes the choice back into the order row, the payment row or the bill type box. The shared
 * indexes ClickedPos and ClickedPosPaymode choose which row of mData or mDataPayMode every lookup
 * and write touches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WindowPosPL;


namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for PlaceOrder.xaml
    /// </summary>
    public partial class PlaceOrder : Page
    {
        /// <summary>
        /// Replaces the BOM list of the clicked order row with one built from the grid rows, so
        /// earlier BOM entries for that row are dropped each time this runs. It then rolls diamond
        /// and stone weights and values up into the row and recalculates its price.
        /// </summary>
        public void getBoMData()
        {
            // A new list is made before the loop, so a grid with an empty first item name leaves
            // the row with an empty BOM and zero diamond and stone totals.
            mData[ClickedPos].objBOM = new List<ItemTBPLBOM>();
            ItemTBPLBOM objBOM;
            for (int i = 0; i < mDataBOM.Count; i++)
            {
                objBOM = new ItemTBPLBOM();
                TextBox ItemName = getTextboxBOM("txtbomItemName", i);
                // Reading stops at the first row whose item name is empty; rows after it are
                // neither read nor cleared.
                if (string.IsNullOrEmpty(ItemName.Text))
                {
                    break;
                }
                TextBox StampName = getTextboxBOM("txtbomStamp", i);
                TextBox PartWt = getTextboxBOM("txtbomPart", i);
                TextBox Remarks = getTextboxBOM("txtbomRemarks", i);
                TextBox PC = getTextboxBOM("txtbomPc", i);
                TextBox Wt = getTextboxBOM("txtbomWt", i);
                TextBox Rate = getTextboxBOM("txtbomRate", i);
                TextBox Discount = getTextboxBOM("txtbomDisc", i);
                TextBox Tunch = getTextboxBOM("txtbomTunch", i);
                TextBox UnitCalc = getTextboxBOM("txtbomUnit", i);
                TextBox Value = getTextboxBOM("txtbomValue", i);


                // Any numeric box that fails CommonFunction.IsDecimal keeps the value 0 set here
                // instead of stopping the loop.
                decimal partWt = 0;
                decimal pc = 0;
                decimal wt = 0;
                decimal rate = 0;
                decimal tunch = 0;
                decimal discount = 0;
                decimal value = 0;
                string itemName = "";
                string stampName = "";
                string Remarksnew = "";
                itemName = ItemName.Text;
                stampName = StampName.Text;
                Remarksnew = Remarks.Text;


                if (CommonFunction.IsDecimal(PartWt.Text))
                {
                    partWt = Convert.ToDecimal(PartWt.Text);
                }
                if (CommonFunction.IsDecimal(PC.Text))
                {
                    pc = Convert.ToDecimal(PC.Text);
                }
                if (CommonFunction.IsDecimal(Wt.Text))
                {
                    wt = Convert.ToDecimal(Wt.Text);
                }
                if (CommonFunction.IsDecimal(Rate.Text))
                {
                    rate = Convert.ToDecimal(Rate.Text);
                }
                if (CommonFunction.IsDecimal(Tunch.Text))
                {
                    tunch = Convert.ToDecimal(Tunch.Text);
                }
                if (CommonFunction.IsDecimal(Discount.Text))
                {
                    discount = Convert.ToDecimal(Discount.Text);
                }
                string unitCalc = UnitCalc.Text;
                // The line value is weight times rate less a percentage discount, and it ignores
                // pieces, part weight, tunch and the Value box. For example, weight 2, rate 500
                // and discount 10 give 1000 - 100 = 900.
                value = wt * rate;
                value -= value * discount / 100;


                objBOM.ItemName = itemName;
                // Category and item identity come from mDataBOM at the same index, not from the
                // textboxes, so grid row i must line up with mDataBOM[i].
                objBOM.CategoryType = mDataBOM[i].CategoryType;
                objBOM.CategoryName = mDataBOM[i].CategoryName;
                objBOM.CategorySr = mDataBOM[i].CategorySr;
                objBOM.ItemSr = mDataBOM[i].ItemSr;
                objBOM.ItemCode = mDataBOM[i].ItemCode;

                objBOM.StampName = stampName;
                objBOM.part = partWt;
                objBOM.Remarks = Remarksnew;
                objBOM.PC = pc;
                objBOM.Wt = wt;
                objBOM.Rate = rate;
                objBOM.Disc = discount;
                objBOM.Value = value;
                objBOM.Tunch = tunch;
                objBOM.UnitType = unitCalc;

                mData[ClickedPos].objBOM.Add(objBOM);

                // Each row that is read is blanked, so the next time the grid opens it starts
                // empty for the rows that were taken in.
                ItemName.Text = "";
                StampName.Text = "";
                PartWt.Text = "";
                Remarks.Text = "";
                PC.Text = "";
                Wt.Text = "";
                Rate.Text = "";
                Discount.Text = "";
                Tunch.Text = "";
                UnitCalc.Text = "";
                Value.Text = "";

            }
            // CategoryType 3 rows are summed into the diamond fields and CategoryType 2 rows into
            // the stone fields. Rows of any other type add to neither.
            decimal diaWt = mData[ClickedPos].objBOM.Where(d => d.CategoryType == 3).Sum(d => d.Wt);
            decimal diaValue = mData[ClickedPos].objBOM.Where(d => d.CategoryType == 3).Sum(d => d.Value);
            decimal stoneWt = mData[ClickedPos].objBOM.Where(d => d.CategoryType == 2).Sum(d => d.Wt);
            decimal stoneValue = mData[ClickedPos].objBOM.Where(d => d.CategoryType == 2).Sum(d => d.Value);
            mData[ClickedPos].DiamonWt = diaWt;
            mData[ClickedPos].DiamonValue = diaValue;
            mData[ClickedPos].StonWt = stoneWt;
            mData[ClickedPos].StoneValue = stoneValue;
            txtFind = (TextBox)getTextbox("txtDiaWt", ClickedPos);
            txtFind.Text = diaWt.ToString("0.00");
            txtFind = (TextBox)getTextbox("txtstnwt", ClickedPos);
            txtFind.Text = stoneWt.ToString("0.00");
            txtFind = (TextBox)getTextbox("txtlesswt", ClickedPos);
            // The less weight box is set to the combined diamond and stone weight divided by 5, so
            // 2.5 + 2.5 gives 1.00. CalculatePrice then reads this box back as lwt.
            txtFind.Text = ((diaWt + stoneWt) / 5).ToString("0.00");
            // CalculatePrice adds the DiamonValue and StoneValue stored just above into the row
            // amount.
            CalculatePrice();
        }
        /// <summary>
        /// Reads the clicked row's boxes, works out fine, net amount, GST split and bill amount,
        /// and writes them to both the boxes and mData[ClickedPos]. It finishes by refreshing the
        /// bill totals.
        /// </summary>
        private void CalculatePrice()
        {
            // checkchange stays false while this method writes into the row's textboxes and is set
            // true again only just before the totals are refreshed.
            checkchange = false;
            TextBox Piece = getTextbox("txtpc", ClickedPos);
            TextBox GrossWt = getTextbox("txtgrwt", ClickedPos);
            TextBox LessWt = getTextbox("txtlesswt", ClickedPos);
            TextBox NetWt = getTextbox("txtnetwt", ClickedPos);
            TextBox Tunch = getTextbox("txttunch", ClickedPos);
            TextBox Rate = getTextbox("txtRate", ClickedPos);
            TextBox txtFine = getTextbox("txtfine", ClickedPos);
            TextBox NetAmt = getTextbox("txtnetAmt", ClickedPos);
            TextBox Labour = getTextbox("txtlbr", ClickedPos);
            TextBox Taxrate = getTextbox("txtTax", ClickedPos);
            TextBox BillAmt = getTextbox("txtbillamt", ClickedPos);
            TextBox OnUnit = getTextbox("txtonUnit", ClickedPos);
            TextBox Wastage = getTextbox("txtwstg", ClickedPos);
            TextBlock WastageOn = getTextBlock("txtwstgon", ClickedPos);
            decimal gwt = 0;
            decimal lwt = 0;
            decimal nwt = 0;
            decimal rt = 0;
            decimal pc = 0;
            decimal tch = 0;
            decimal fin = 0;
            decimal amt = 0;
            decimal lbr = 0;
            decimal tax = 0;
            decimal wste = 0;
            string unit = OnUnit.Text;
            // Any box that is empty or not decimal counts as 0 in the sums below.
            if (CommonFunction.IsDecimal(GrossWt.Text))
            {
                gwt = Convert.ToDecimal(GrossWt.Text);
            }
            if (CommonFunction.IsDecimal(LessWt.Text))
            {
                lwt = Convert.ToDecimal(LessWt.Text);
            }
            if (CommonFunction.IsDecimal(NetWt.Text))
            {
                nwt = Convert.ToDecimal(NetWt.Text);
            }
            if (CommonFunction.IsDecimal(Rate.Text))
            {
                rt = Convert.ToDecimal(Rate.Text);
            }
            if (CommonFunction.IsDecimal(Piece.Text))
            {
                pc = Convert.ToDecimal(Piece.Text);
            }
            if (CommonFunction.IsDecimal(Tunch.Text))
            {
                tch = Convert.ToDecimal(Tunch.Text);
            }
            if (CommonFunction.IsDecimal(txtFine.Text))
            {
                fin = Convert.ToDecimal(txtFine.Text);
            }
            if (CommonFunction.IsDecimal(Labour.Text))
            {
                lbr = Convert.ToDecimal(Labour.Text);
            }
            if (CommonFunction.IsDecimal(Taxrate.Text))
            {
                tax = Convert.ToDecimal(Taxrate.Text);
            }
            if (CommonFunction.IsDecimal(Wastage.Text))
            {
                wste = Convert.ToDecimal(Wastage.Text);
            }
            
            string wstgon = WastageOn.Text;
            // Wastage is added straight onto tunch, so tunch 92 with wastage 3 is used as 95 in
            // both the fine and the amount.
            tch = tch + wste;
            decimal wtCaltulation = 0;
            // Only the exact text "Gr.Wt" selects gross weight. Any other text, including an empty
            // wastage basis, uses net weight.
            if (wstgon == "Gr.Wt")
            {
                wtCaltulation = gwt;
            }
            else
            {
                wtCaltulation = nwt;
            }
            // Fine is computed only for rows with no rate whose category type is neither 2 nor 3.
            // For example, tunch 95 on net weight 10 gives a fine of 9.50.
            if (rt == 0 && mData[ClickedPos].CategoryType != 2 && mData[ClickedPos].CategoryType != 3)
            {
                fin = tch * wtCaltulation / 100;
                txtFine.Text = fin.ToString("0.00");
            }
            else
            {
                txtFine.Text = "0.00";
            }
            // With tunch above zero, the rate applies to the fine weight: tunch 95, weight 10 and
            // rate 6000 give 9.5 × 6000 = 57000. With tunch at zero, the rate applies to net
            // weight directly.
            if (tch > 0)
            {
                amt = tch * wtCaltulation / 100;
                amt = rt * amt;
            }
            else
            {
                amt = rt * nwt;
            }
            // The labour basis comes from the txtonUnit text chosen in the popup. "Gr.Wt" charges
            // per gross weight, "Rs." adds labour as a flat sum, and anything else, including
            // "Net.Wt" or empty, charges per net weight. For example, labour 200 on net weight 10
            // adds 2000.
            if (unit == "Gr.Wt")
            {
                amt = amt + gwt * lbr;
            }
            else if (unit == "Rs.")
            {
                amt = amt + lbr;
            }
            else
            {
                amt = amt + nwt * lbr;
            }

            // Net amount includes the BOM diamond and stone values that getBoMData last stored on
            // the row.
            amt = amt + mData[ClickedPos].DiamonValue + mData[ClickedPos].StoneValue;
            NetAmt.Text = amt.ToString("0.00");
            mData[ClickedPos].NetAmt = amt;
            decimal igstamt = 0;
            decimal cgstamt = 0;
            decimal sgstamt = 0;
            string custState = txtsate.Text;
            // The "Select State" placeholder is treated as no state chosen.
            if (custState == "Select State") custState = "";
            int calcBillType = 1;
            // Tax is split into CGST and SGST unless both the customer and outlet states are known
            // and they differ. Only then is the whole rate charged as IGST.
            if (string.IsNullOrEmpty(custState)) {
                calcBillType = (int)CommonData.PayType.CGST_SGST;
            }else if (string.IsNullOrEmpty(OutletState))
            {
                calcBillType = (int)CommonData.PayType.CGST_SGST;
            }
            else if (custState == OutletState) {
                calcBillType = (int)CommonData.PayType.CGST_SGST;
            }
            else { calcBillType = (int)CommonData.PayType.IGST; }
            if (calcBillType == (int)CommonData.PayType.CGST_SGST) {
                // The entered tax rate is halved between CGST and SGST. For example, tax 3 on
                // 60000 gives 900 each, so the bill is 61800.
                mData[ClickedPos].CGST = tax/2;
                mData[ClickedPos].SGST = tax/2;
                cgstamt = amt * mData[ClickedPos].CGST / 100;
                sgstamt = amt * mData[ClickedPos].SGST / 100;
            }
            else {
                mData[ClickedPos].IGST = tax;
                igstamt = amt * mData[ClickedPos].IGST / 100;
            }
            // Only one branch sets its amounts, so the other tax amounts stay 0 and the stored
            // IGSTAmt or CGSTAmt/SGSTAmt for the row come out as 0.
            decimal taxAmt = cgstamt + sgstamt + igstamt;
            amt = amt + taxAmt;
            BillAmt.Text = amt.ToString("0.00");
            mData[ClickedPos].Fine = fin;
            mData[ClickedPos].CGSTAmt = cgstamt;
            mData[ClickedPos].SGSTAmt = sgstamt;
            mData[ClickedPos].IGSTAmt = igstamt;
            mData[ClickedPos].BillAmt = amt;
            checkchange = true;
            CalculateAllPrice();
        }

        /// <summary>
        /// Rebuilds the bill-level totals from every order row that has an item name. Rows whose
        /// ItemName is null or empty are left out of every sum and of the count.
        /// </summary>
        private void CalculateAllPrice()
        {
            // Math.Round with 0 digits on a decimal rounds a midpoint to the even neighbour. For
            // example, 1234.5 shows as 1234 and 1235.5 shows as 1236.
            txttotalamt.Text = Math.Round(mData.Where(d => d.ItemName != "" && d.ItemName != null).Sum(d => d.BillAmt), 0).ToString();

            string Fine = CommonFunction.RoundDecimal(mData.Where(d => d.ItemName != "" && d.ItemName != null).Sum(d => d.Fine));
            txtbilltotalgoldwt.Text = Fine.ToString();
            // The payable is the bill total less the deductions; the amount or bank box and the
            // payment mode figures follow it.
            textBox_TextChangedDeduction(null, null);

            txtnetamt.Text = (mData.Where(d => d.ItemName != "" && d.ItemName != null).Sum(d => d.NetAmt)).ToString("0.00");
            txtqty.Text = (mData.Where(d => d.ItemName != "" && d.ItemName != null).Count()).ToString();
            txtcgstamtotal.Text = (mData.Where(d => d.ItemName != "" && d.ItemName != null).Sum(d => d.CGSTAmt)).ToString("0.00");
            txtsgstamtotal.Text = (mData.Where(d => d.ItemName != "" && d.ItemName != null).Sum(d => d.SGSTAmt)).ToString("0.00");
            txtigstamtotal.Text = (mData.Where(d => d.ItemName != "" && d.ItemName != null).Sum(d => d.IGSTAmt)).ToString("0.00");
            
        }

        /// <summary>
        /// Blocks input to the page while the popup is open. SelectLabour sets IsHitTestVisible
        /// back to true when a valid choice is made. Only the bill type mode dims the page.
        /// </summary>
        void OpenLabourPopUp()
        {
            this.IsHitTestVisible = false;
            if (wstglbrOn == (int)CommonData.WastageOn.selBillType) this.Opacity = 0.5;
            PopLbrOn.IsOpen = true;
            // The list is rebuilt for the current wstglbrOn before focus moves to it, so the
            // options always match the title set below.
            FillLabourList();
            lstLabour.Focus();
            // Any wstglbrOn value not tested here, such as Labour, falls through to the "Labour
            // On" title.
            if (wstglbrOn == (int)CommonData.WastageOn.Wastage)
            {
                txtlabourOntitle.Text = "Wastage On";
            }
            else if (wstglbrOn == (int)CommonData.WastageOn.PaymentMode)
            {
                txtlabourOntitle.Text = "Payment Mode";
            }
            else if (wstglbrOn == (int)CommonData.WastageOn.RateOn)
            {
                txtlabourOntitle.Text = "Rate On";
            }
            else if (wstglbrOn == (int)CommonData.WastageOn.selBillType)
            {
                txtlabourOntitle.Text = "Select";
            }
            else
            {
                txtlabourOntitle.Text = "Labour On";
            }
        }

        /// <summary>
        /// Builds a fresh option list on each call, with contents that depend on wstglbrOn and, for
        /// payment modes, on the bill type box.
        /// </summary>
        void FillLabourList()
        {
            lstLabourList = new List<LabourOnPL>();
            lstLabour.ItemsSource = null;
            if (wstglbrOn == (int)CommonData.WastageOn.PaymentMode)
            {
                LabourOnPL objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Cash";
                lstLabourList.Add(objLbrOn);
                // An "Estimate" bill offers only cash and the three metals as payment modes; other
                // bill types also offer Card, Wallet and Bank.
                if(txtbilltype.Text != "Estimate") {
                    objLbrOn = new LabourOnPL();
                    objLbrOn.Name = "Card";
                    lstLabourList.Add(objLbrOn);

                    objLbrOn = new LabourOnPL();
                    objLbrOn.Name = "Wallet";
                    lstLabourList.Add(objLbrOn);

                    objLbrOn = new LabourOnPL();
                    objLbrOn.Name = "Bank";
                    lstLabourList.Add(objLbrOn);
                }

                objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Gold Metal";
                lstLabourList.Add(objLbrOn);

                objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Silver Metal";
                lstLabourList.Add(objLbrOn);

                objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Platinum Metal";
                lstLabourList.Add(objLbrOn);
            }else if (wstglbrOn == (int)CommonData.WastageOn.RateOn)
            {
                LabourOnPL objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Cash";
                lstLabourList.Add(objLbrOn);
                // The rate-on list gains "Bank" only when the bill is not an estimate.
                if (txtbilltype.Text != "Estimate")
                {
                    objLbrOn = new LabourOnPL();
                    objLbrOn.Name = "Bank";
                    lstLabourList.Add(objLbrOn);
                }
            }else if(wstglbrOn == (int)CommonData.WastageOn.selBillType) {
                LabourOnPL objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Estimate";
                lstLabourList.Add(objLbrOn);
                objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Invoice";
                lstLabourList.Add(objLbrOn);
                objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Invoice Without Delivery";
                lstLabourList.Add(objLbrOn);
            }
            else
            {
                // Wastage and labour both offer the two weight bases. Only the labour mode also
                // offers "Rs.", which CalculatePrice treats as a flat labour sum.
                LabourOnPL objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Gr.Wt";
                lstLabourList.Add(objLbrOn);

                objLbrOn = new LabourOnPL();
                objLbrOn.Name = "Net.Wt";
                lstLabourList.Add(objLbrOn);

                if (wstglbrOn == (int)CommonData.WastageOn.Labour)
                {
                    objLbrOn = new LabourOnPL();
                    objLbrOn.Name = "Rs.";
                    lstLabourList.Add(objLbrOn);
                }
            }
            lstLabour.ItemsSource = lstLabourList;
        }
        /// <summary>
        /// A mouse event on the popup list applies the current selection in the same way as Return
        /// does.
        /// </summary>
        void lvItems_SelectionChangedLabour(object sender, MouseButtonEventArgs e)
        {
            SelectLabour();
        }

        /// <summary>
        /// Applies the selected popup entry according to wstglbrOn. Every branch clears the page
        /// lock and closes the popup, and the wastage and labour branches then reprice the clicked
        /// row.
        /// </summary>
        void SelectLabour()
        {
            try
            {
                int k = lstLabour.SelectedIndex;
                // An index outside the option list applies nothing, leaving the popup open and the
                // page locked.
                if (k >= 0 && (lstLabourList.Count > k))
                {
                    if (wstglbrOn == (int)CommonData.WastageOn.Wastage)
                    {
                        TextBlock WastageOn = getTextBlock("txtwstgon", ClickedPos);
                        // The wastage basis is kept only as the text of txtwstgon, which
                        // CalculatePrice compares against "Gr.Wt".
                        WastageOn.Text = lstLabourList[k].Name;
                        txtFind = getTextbox("txtRate", ClickedPos);
                        txtFind.Focus();
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopLbrOn.IsOpen = false;
                        this.CalculatePrice();
                    }else if (wstglbrOn == (int)CommonData.WastageOn.selBillType)
                    {
                        // The bill type text written here is what FillLabourList later checks for
                        // "Estimate". CalculateAllPrice then reruns the totals and the deduction
                        // step.
                        CategoryNamePaymode = lstLabourList[k].Name;
                        txtbilltype.Text = CategoryNamePaymode;
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopLbrOn.IsOpen = false;
                        txtMobile.Focus();
                        CalculateAllPrice();
                    }
                    else if (wstglbrOn == (int)CommonData.WastageOn.PaymentMode)
                    {
                        CategoryNamePaymode = lstLabourList[k].Name;
                        mDataPayMode[ClickedPosPaymode].Paymode = CategoryNamePaymode;
                        // A metal payment makes the weight, tunch, fine, rate and rate-on boxes
                        // editable and locks the amount box. It also sets PaymentModeProduct to 1
                        // and opens the category popup to pick the metal.
                        if (CategoryNamePaymode == "Gold Metal" || CategoryNamePaymode == "Silver Metal" || CategoryNamePaymode == "Platinum Metal")
                        {
                            PaymentModeProduct = 1;
                            OpenCategoryPopUp();
                            txtFind = getTextboxPayMode("txtweight", ClickedPosPaymode);
                            txtFind.IsReadOnly = false;
                            txtFind = getTextboxPayMode("txttunch", ClickedPosPaymode);
                            txtFind.IsReadOnly = false;
                            txtFind = getTextboxPayMode("txtfine", ClickedPosPaymode);
                            txtFind.IsReadOnly = false;
                            txtFind = getTextboxPayMode("txtrate", ClickedPosPaymode);
                            txtFind.IsReadOnly = false;
                            txtFind = getTextboxPayMode("txtpaymenton", ClickedPosPaymode);
                            txtFind.IsReadOnly = false;
                            txtFind = getTextboxPayMode("txtamt", ClickedPosPaymode);
                            txtFind.IsReadOnly = true;
                        }
                        else
                        {
                            // A non-metal mode shows its name in the row, locks the metal fields
                            // and leaves only the amount box editable and focused.
                            txtFind = getTextboxPayMode("txtpaymode", ClickedPosPaymode);
                            txtFind.Text = lstLabourList[k].Name;
                            txtFind = getTextboxPayMode("txtweight", ClickedPosPaymode);
                            txtFind.IsReadOnly = true;
                            txtFind = getTextboxPayMode("txttunch", ClickedPosPaymode);
                            txtFind.IsReadOnly = true;
                            txtFind = getTextboxPayMode("txtfine", ClickedPosPaymode);
                            txtFind.IsReadOnly = true;
                            txtFind = getTextboxPayMode("txtrate", ClickedPosPaymode);
                            txtFind.IsReadOnly = true;
                            txtFind = getTextboxPayMode("txtpaymenton", ClickedPosPaymode);
                            txtFind.IsReadOnly = true;
                            txtFind = getTextboxPayMode("txtamt", ClickedPosPaymode);
                            txtFind.IsReadOnly = false;
                            txtFind.Focus();
                        }
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopLbrOn.IsOpen = false;
                    }
                    else if (wstglbrOn == (int)CommonData.WastageOn.RateOn)
                    {
                        CategoryNamePaymode = lstLabourList[k].Name;
                        // The rate-on choice is stored on the payment row and shown in its
                        // txtpaymenton box.
                        mDataPayMode[ClickedPosPaymode].RateOn = CategoryNamePaymode;
                        txtFind = getTextboxPayMode("txtpaymenton", ClickedPosPaymode);
                        txtFind.Text = CategoryNamePaymode;
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopLbrOn.IsOpen = false;
                    }
                    else
                    {
                        // The labour basis is written to txtonUnit of the clicked order row before
                        // CalculatePrice reads it.
                        txtFind = getTextbox("txtonUnit", ClickedPos);
                        txtFind.Text = lstLabourList[k].Name;
                        txtFind = getTextbox("txtTax", ClickedPos);
                        txtFind.Focus();
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopLbrOn.IsOpen = false;
                        this.CalculatePrice();
                    }
                }
                // The option list is dropped after each selection attempt and is rebuilt by
                // FillLabourList the next time the popup opens.
                lstLabour.ItemsSource = null;
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Return applies the highlighted entry only when something in the list is selected.
        /// </summary>
        void ListViewItem_PreviewKeyDownSearchLabour(object sender, KeyEventArgs e)
        {
            if (lstLabour.SelectedIndex >= 0 && e.Key == Key.Return)
            {
                SelectLabour();
            }
        }

        /// <summary>
        /// Once the typed text no longer matches the product chosen for the payment row, that row's
        /// ItemName and ProdId are cleared, so the stale product id is not kept with the edited
        /// text.
        /// </summary>
        void textBox_TextPaymode(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox txt = (TextBox)sender;
                if (mDataPayMode[ClickedPosPaymode].ItemName != txt.Text)
                {
                    mDataPayMode[ClickedPosPaymode].ItemName = "";
                    mDataPayMode[ClickedPosPaymode].ProdId = 0;
                }
            }
            catch (Exception ex) { }
        }
        /// <summary>
        /// Moves focus along the payment row's boxes by their names. Right follows paymode, weight,
        /// tunch, fine, rate, rate-on, amount and wraps back to paymode, and Left goes back one
        /// step. Left from the amount box goes to rate, skipping rate-on.
        /// </summary>
        void ListViewItem_PreviewPaymentModeKeyDown(object sender, KeyEventArgs e)
        {
            TextBox ctl = (TextBox)sender;
            if (ctl.Name == "txtpaymode")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxPayMode("txtweight", ClickedPosPaymode);
                    NextItemSelectRight(ctl, txtFind);
                }
                else if (e.Key == Key.Return)
                {
                    // Return on the payment mode box opens the shared popup in payment mode
                    // instead of moving on.
                    wstglbrOn = (int)CommonData.WastageOn.PaymentMode;
                    OpenLabourPopUp();
                }
            }
            else if (ctl.Name == "txtweight")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxPayMode("txttunch", ClickedPosPaymode);
                    NextItemSelectRight(ctl, txtFind);
                }
                else if (e.Key == Key.Left)
                {
                    txtFind = getTextboxPayMode("txtpaymode", ClickedPosPaymode);
                    NextItemSelectLeft(ctl, txtFind);
                }
                else if (e.Key == Key.Return)
                {
                    // Return on the metal fields moves focus forward by calling Focus directly,
                    // not through NextItemSelectRight as the Right key does.
                    txtFind = getTextboxPayMode("txttunch", ClickedPosPaymode);
                    txtFind.Focus();
                }
            }
            else if (ctl.Name == "txttunch")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxPayMode("txtfine", ClickedPosPaymode);
                    NextItemSelectRight(ctl, txtFind);
                }
                else if (e.Key == Key.Left)
                {
                    txtFind = getTextboxPayMode("txtweight", ClickedPosPaymode);
                    NextItemSelectLeft(ctl, txtFind);
                }
                else if (e.Key == Key.Return)
                {
                    txtFind = getTextboxPayMode("txtfine", ClickedPosPaymode);
                    txtFind.Focus();
                }
            }
            else if (ctl.Name == "txtfine")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxPayMode("txtrate", ClickedPosPaymode);
                    NextItemSelectRight(ctl, txtFind);
                }
                else if (e.Key == Key.Left)
                {
                    txtFind = getTextboxPayMode("txttunch", ClickedPosPaymode);
                    NextItemSelectLeft(ctl, txtFind);
                }
                else if (e.Key == Key.Return)
                {
                    txtFind = getTextboxPayMode("txtrate", ClickedPosPaymode);
                    txtFind.Focus();
                }
            }
            else if (ctl.Name == "txtrate")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxPayMode("txtpaymenton", ClickedPosPaymode);
                    NextItemSelectRight(ctl, txtFind);
                }
                else if (e.Key == Key.Left)
                {
                    txtFind = getTextboxPayMode("txtfine", ClickedPosPaymode);
                    NextItemSelectLeft(ctl, txtFind);
                }
                else if (e.Key == Key.Return)
                {
                    txtFind = getTextboxPayMode("txtpaymenton", ClickedPosPaymode);
                    txtFind.Focus(); 
                }
            }

            if (ctl.Name == "txtpaymenton")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxPayMode("txtamt", ClickedPosPaymode);
                    NextItemSelectRight(ctl, txtFind);
                }
                else if (e.Key == Key.Left)
                {
                    txtFind = getTextboxPayMode("txtrate", ClickedPosPaymode);
                    NextItemSelectLeft(ctl, txtFind);
                }
                else if (e.Key == Key.Return)
                {
                    // Return on the rate-on box opens the shared popup with the rate-on choices.
                    wstglbrOn = (int)CommonData.WastageOn.RateOn;
                    OpenLabourPopUp();

                }
            }
            else if (ctl.Name == "txtamt")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxPayMode("txtpaymode", ClickedPosPaymode);
                    NextItemSelectRight(ctl, txtFind);
                }
                else if (e.Key == Key.Left)
                {
                    txtFind = getTextboxPayMode("txtrate", ClickedPosPaymode);
                    NextItemSelectLeft(ctl, txtFind);
                }
                else if (e.Key == Key.Return)
                {
                    // Return on the amount box wraps focus back to the payment mode box of the
                    // same row.
                    txtFind = getTextboxPayMode("txtpaymode", ClickedPosPaymode);
                    txtFind.Focus();
                }
            }
        }

        /// <summary>
        /// Keeps a single selected payment row by hand: the previously clicked item is deselected,
        /// the new one is selected, and ClickedPosPaymode records its index for the handlers above.
        /// </summary>
        private void ListViewItem_PreviewMouseLeftButtonDownPaymode(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListViewItem newItem = sender as ListViewItem;
                if (newItem.IsSelected)
                {
                    // Clicking an item that is already selected only refreshes the stored index.
                    ClickedPosPaymode = lstpaymodedata.SelectedIndex;
                }
                else
                {
                    if (oldItemPayMode != null)
                    {
                        oldItemPayMode.IsSelected = false;
                    }
                    newItem.IsSelected = true;
                    ClickedPosPaymode = lstpaymodedata.SelectedIndex;
                }
                // The clicked item is kept so the next click on another row can deselect it.
                oldItemPayMode = newItem;
            }
            catch (Exception ex) { }

        }
    }
}
