/*
 * Drives the row-entry grids of the order page: lookup popups for products and stamps, weight and
 * fine arithmetic for the main rows, value arithmetic for the BOM sub-grid, and arrow-key and
 * Enter navigation between BOM cells. Each handler finds the current row's text boxes by name
 * through getTextbox or getTextboxBOM, with ClickedPos, ClickedPosBOM or ClickedPosPaymode as the
 * row index. Those indices must already point at the row being edited. A selection from the
 * product list goes to one of three targets: the open BOM popup, the payment-mode grid, or the
 * main item grid. Shared flags (checkchange, isselectedProduct, isselectedStamp,
 * PaymentModeProduct) stop some text-change handlers from acting while code writes to the boxes,
 * or pick the target of a selection.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Markup;
using WindowPosPL;
using System.Windows.Controls.Primitives;
using System.Data.SQLite;

namespace GarnoNia.Pages
{
    public partial class PlaceOrder : System.Windows.Controls.Page
    {
        /// <summary>
        /// Copies the highlighted product into a row. The target is chosen in priority order: the
        /// BOM row at ClickedPosBOM if the BOM popup is open, else the payment-mode row at
        /// ClickedPosPaymode if PaymentModeProduct is 1, else the main row at ClickedPos. Each
        /// branch writes both the visible text boxes and the backing data list, closes the product
        /// popup, sets isselectedProduct and moves focus to the next cell.
        /// </summary>
        private void SelectProduct()
        {

            try
            {
                int pos = lstProduct.SelectedIndex;
                // SelectedIndex is -1 when nothing is highlighted, and the count check keeps pos
                // inside lstProductList, so a stale index does nothing.
                if (pos >= 0 && lstProductList.Count > pos)
                {
                    if (PopBOM.IsOpen)
                    {
                        // BOM Product Selection

                        txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                        // Only the name and unit are shown in the BOM row; the category and item
                        // identifiers go only into mDataBOM.
                        txtFind.Text = lstProductList[pos].ItemName;

                        txtFind = getTextboxBOM("txtbomUnit", ClickedPosBOM);
                        txtFind.Text = lstProductList[pos].UnitType;

                        // Store into List
                        mDataBOM[ClickedPosBOM].ItemName = lstProductList[pos].ItemName;
                        mDataBOM[ClickedPosBOM].CategoryType = lstProductList[pos].CategoryType;
                        mDataBOM[ClickedPosBOM].CategoryName = lstProductList[pos].CategoryName;
                        mDataBOM[ClickedPosBOM].CategorySr = lstProductList[pos].CategorySr;
                        mDataBOM[ClickedPosBOM].ItemSr = lstProductList[pos].ItemSr;
                        mDataBOM[ClickedPosBOM].ItemCode = lstProductList[pos].ItemCode;

                        // Some local names differ from the boxes they hold: txtUnit holds
                        // txtbomPart, txtQty holds txtbomStamp, and txtGrWt and txtNetWt hold
                        // txtbomPc and txtbomWt.
                        TextBox txtQty = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                        TextBox txtUnit = getTextboxBOM("txtbomPart", ClickedPosBOM);
                        TextBox txtRemarks = getTextboxBOM("txtbomRemarks", ClickedPosBOM);
                        TextBox txtGrWt = getTextboxBOM("txtbomPc", ClickedPosBOM);
                        TextBox txtNetWt = getTextboxBOM("txtbomWt", ClickedPosBOM);
                        TextBox txtRate = getTextboxBOM("txtbomRate", ClickedPosBOM);
                        TextBox txtDisc = getTextboxBOM("txtbomDisc", ClickedPosBOM);
                        TextBox txtTunch = getTextboxBOM("txtbomTunch", ClickedPosBOM);
                        TextBox txtAddVal = getTextboxBOM("txtbomValue", ClickedPosBOM);

                        // Picking a new product resets the rest of the BOM row, so values typed
                        // for the previous product are not kept. The part box starts at 1 and
                        // every other entry box starts empty.
                        txtQty.Text = "";
                        txtUnit.Text ="1";
                        txtRemarks.Text = "";
                        txtGrWt.Text = "";
                        txtNetWt.Text = "";
                        txtRate.Text = "";
                        txtDisc.Text = "";
                        txtTunch.Text = "";
                        txtAddVal.Text = "";
                        PopProductList.IsOpen = false;
                        isselectedProduct = true;

                        // Move Next Controls 
                        txtFind = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                        txtFind.Focus();
                    }
                    else if (PaymentModeProduct == 1)  // Payment Mode Product Selection
                    {
                        // The flag is reset at once, so the next selection goes back to the BOM or
                        // main-grid target unless the flag is set to 1 again.
                        PaymentModeProduct = 0;

                        // The page is made clickable and fully opaque again here, and in the
                        // main-grid branch, after the popup has disabled it.
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopProductList.IsOpen = false;
                        isselectedProduct = true;

                        // For payment-mode rows the product's ItemSr is stored as ProdId. After
                        // the name is filled in, focus jumps straight to the weight box.
                        mDataPayMode[ClickedPosPaymode].ItemName = lstProductList[pos].ItemName;
                        mDataPayMode[ClickedPosPaymode].ProdId = lstProductList[pos].ItemSr;

                        txtFind = getTextboxPayMode("txtpaymode", ClickedPosPaymode);
                        txtFind.Text = lstProductList[pos].ItemName;

                        txtFind = getTextboxPayMode("txtweight", ClickedPosPaymode);
                        txtFind.Focus();

                    }

                    else   // Default Product Selection
                    {

                        txtFind = getTextbox("txtitemName", ClickedPos);
                        txtFind.Text = lstProductList[pos].ItemName;

                        txtFind = getTextbox("txtunit", ClickedPos);
                        txtFind.Text = lstProductList[pos].UnitType;



                        // CategoryType is written again below with the same value, together with
                        // the other product fields.
                        mData[ClickedPos].CategoryType = lstProductList[pos].CategoryType;

                        txtFind = getTextbox("txttag", ClickedPos);
                        txtFind.Text = lstProductList[pos].ItemCode;

                        // The on-unit box is always reset to "Net.Wt" for a newly picked product.
                        txtFind = getTextbox("txtonUnit", ClickedPos);
                        txtFind.Text = "Net.Wt";

                        mData[ClickedPos].ItemName = lstProductList[pos].ItemName;
                        mData[ClickedPos].CategoryType = lstProductList[pos].CategoryType;
                        mData[ClickedPos].CategoryName = lstProductList[pos].CategoryName;
                        mData[ClickedPos].CategorySr = lstProductList[pos].CategorySr;
                        mData[ClickedPos].ItemSr = lstProductList[pos].ItemSr;
                        mData[ClickedPos].ItemCode = lstProductList[pos].ItemCode;
                        mData[ClickedPos].HSN = lstProductList[pos].HSN;

                        // Each tax rate is converted only when its text parses as a decimal. A
                        // non-numeric rate leaves the row's existing value unchanged instead of
                        // setting it to zero.
                        if (CommonFunction.IsDecimal(lstProductList[pos].CGST))
                        {
                            mData[ClickedPos].CGST = Convert.ToDecimal(lstProductList[pos].CGST);
                        }
                        if (CommonFunction.IsDecimal(lstProductList[pos].SGST))
                        {
                            mData[ClickedPos].SGST = Convert.ToDecimal(lstProductList[pos].SGST);
                        }
                        if (CommonFunction.IsDecimal(lstProductList[pos].IGST))
                        {
                            mData[ClickedPos].IGST = Convert.ToDecimal(lstProductList[pos].IGST);
                        }

                        txtFind = getTextbox("txtTax", ClickedPos);
                        // The tax box shows only CGST plus SGST; IGST is stored but not added in.
                        // For example, CGST 1.5 and SGST 1.5 display as "3.00".
                        txtFind.Text = (mData[ClickedPos].SGST + mData[ClickedPos].CGST).ToString("0.00");

                        // For category types 6 and 7 the less-weight and net-weight boxes become
                        // read-only. For any other type they are made editable again, so a row
                        // that changes product also gets its editability reset.
                        if (lstProductList[pos].CategoryType == 6 || lstProductList[pos].CategoryType == 7)
                        {
                            txtFind = getTextbox("txtlesswt", ClickedPos);
                            txtFind.IsReadOnly = true;
                            txtFind = getTextbox("txtnetwt", ClickedPos);
                            txtFind.IsReadOnly = true;
                        }
                        else
                        {
                            txtFind = getTextbox("txtlesswt", ClickedPos);
                            txtFind.IsReadOnly = false;
                            txtFind = getTextbox("txtnetwt", ClickedPos);
                            txtFind.IsReadOnly = false;


                        }
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopProductList.IsOpen = false;
                        isselectedProduct = true;

                        txtFind = getTextbox("txtstamp", ClickedPos);
                        txtFind.Focus();

                    }

                }
                // The list's source is cleared in every case, even if nothing was selected, so the
                // next search repopulates it from scratch.
                lstProduct.ItemsSource = null;
            }
            catch (Exception ex)
            {

            }
        }

        private void txtbx_KeyDownCategorySearch(object sender, KeyEventArgs e)
        {
            // Pressing Down in the product search box moves focus into the result list with the
            // first item highlighted. It does nothing when the list is empty.
            if (e.Key == Key.Down && lstProduct.Items.Count > 0)
            {
                lstProduct.SelectedIndex = 0;
                lstProduct.Focus();
            }
        }

        private void ListViewItem_PreviewKeyDownSearchCategory(object sender, KeyEventArgs e)
        {
            // Any key other than the arrows and Enter sends focus back to the search box, so
            // typing while in the list keeps editing the filter text.
            if (!(e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right))
            {
                txtsearchProduct.Focus();
            }
            else
            {
                // Up on the first item leaves the list for the search box instead of staying at
                // index 0. Enter on any highlighted item commits it.
                if (lstProduct.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtsearchProduct.Focus();
                }
                else
                {
                    if (lstProduct.SelectedIndex >= 0 && e.Key == Key.Return)
                    {
                        SelectProduct();
                    }
                }
            }
        }


        private void OpenStampPopUp()
        {
            
            // The page is made non-clickable while the stamp popup is open. SelectStamp's
            // main-grid branch turns hit testing back on.
            this.IsHitTestVisible = false;
            PopTamp.IsOpen = true;
            FillStanpList();
            txtsearchStamp.Focus();
        }

        private void FillStanpList()
        {
            // ItemsSource is set to null before the refill so the list rebinds to the list object
            // that FillStamp returns.
            lstStamp.ItemsSource = null;
            FillStamp();
            lstStamp.ItemsSource = lstStampList;
        }

        private void FillStamp()
        {
            // The search text filters stamps for the category of the row being edited: the BOM row
            // if the BOM popup is open, otherwise the main row.
            string filter = txtsearchStamp.Text;
            if (PopBOM.IsOpen)
            {
                lstStampList = objSql.getStampItemListBOM(filter, mDataBOM[ClickedPosBOM].CategoryType);
            }
            else
             lstStampList = objSql.getStampItemList(filter, mData[ClickedPos].CategoryType);
        }


        private void OnGotKeyboardFocusStampSearch(object sender, EventArgs e)
        {
            FillStanpList();
        }

        private void textBox_TextChangedStampSearch(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Right after a stamp is chosen, isselectedStamp is true, so the next text change
                // skips refiltering. The flag is then cleared either way, so later typing
                // refilters normally.
                if (isselectedStamp == false)
                {
                    FillStanpList();
                }
                isselectedStamp = false;
            }
            catch (Exception ex)
            {

            }
        }

        // List Event


        private void lvItems_SelectionChangedStamp(object sender, MouseButtonEventArgs e)
        {
            SelectStamp();
        }

        /// <summary>
        /// Writes the highlighted stamp's name into the stamp box of the current BOM row or main
        /// row and closes the popup. In the main-grid branch it also fills the purity (tunch) box
        /// from the stamp's PurTunch, formatted to two decimals.
        /// </summary>
        private void SelectStamp()
        {

            try
            {
                int pos = lstStamp.SelectedIndex;
                // Same bounds guard as in SelectProduct: -1 or an index past lstStampList does
                // nothing, apart from clearing the list.
                if (pos >= 0 && lstStampList.Count > pos)
                {
                    if (PopBOM.IsOpen)
                    {
                        txtFind = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                        txtFind.Text = lstStampList[pos].StampName;
                        PopTamp.IsOpen = false;
                        // Setting isselectedStamp makes the search-box text handler skip one
                        // refill.
                        isselectedStamp = true;

                        // Move Next Control

                        txtFind = getTextboxBOM("txtbomRemarks", ClickedPosBOM);
                        txtFind.Focus();
                    }
                    else
                    {

                        txtFind = getTextbox("txtstamp", ClickedPos);
                        txtFind.Text = lstStampList[pos].StampName;
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        PopTamp.IsOpen = false;
                        isselectedStamp = true;

                        // Tab Next Control

                        txtFind = getTextbox("txtpc", ClickedPos);
                        txtFind.Focus();

                        txtFind = getTextbox("txttunch", ClickedPos);
                        txtFind.Text = lstStampList[pos].PurTunch.ToString("0.00");
                    }
                }

                // The stamp list is emptied after every attempt, as in SelectProduct.
                lstStamp.ItemsSource = null;
            }
            catch (Exception ex)
            {

            }
        }

        private void txtbx_KeyDownStampSearch(object sender, KeyEventArgs e)
        {
            // Down from the stamp search box enters the list at the first item, as in the product
            // search.
            if (e.Key == Key.Down && lstStamp.Items.Count > 0)
            {
                lstStamp.SelectedIndex = 0;
                lstStamp.Focus();
            }
        }

        private void ListViewItem_PreviewKeyDownSearchStamp(object sender, KeyEventArgs e)
        {
            // Same key routing as the product list: non-navigation keys return to the search box,
            // Up on the first item returns to it too, and Enter commits the highlighted stamp.
            if (!(e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right))
            {
                txtsearchStamp.Focus();
            }
            else
            {
                if (lstStamp.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtsearchStamp.Focus();
                }
                else
                {
                    if (lstStamp.SelectedIndex >= 0 && e.Key == Key.Return)
                    {
                        SelectStamp();
                    }
                }
            }
        }

        private void textBox_TextChangedProduct(object sender, TextChangedEventArgs e)
        {
            try
            {
                TextBox txtProduct = (TextBox)sender;
                // When the typed product text no longer matches the stored name, the stored name
                // is cleared. A row then has a product name only when it came from the list and
                // was not edited afterwards.
                if (!(mData[ClickedPos].ItemName == txtProduct.Text))
                {
                    mData[ClickedPos].ItemName = "";
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Recomputes the main row's weights and fine whenever one of its numeric boxes changes,
        /// then calls CalculatePrice. Any box whose text is not a valid decimal counts as zero.
        /// </summary>
        private void textBox_TextChangedQty(object sender, TextChangedEventArgs e)
        {
            try
            {
                // checkchange guards against re-entry. The writes to netWt, txtlessWt and txtfine
                // below raise TextChanged again, and clearing the flag first makes any such nested
                // call skip its body.
                if (checkchange == true)
                {

                    checkchange = false;
                    TextBox txtPc = getTextbox("txtpc", ClickedPos);
                    TextBox txtgrWt = getTextbox("txtgrwt", ClickedPos);
                    TextBox txtlessWt = getTextbox("txtlesswt", ClickedPos);
                    TextBox netWt = getTextbox("txtnetwt", ClickedPos);
                    TextBox txtTunch = getTextbox("txttunch", ClickedPos);
                    TextBox txtRate = getTextbox("txtRate", ClickedPos);
                    TextBox txtfine = getTextbox("txtfine", ClickedPos);
                    TextBox netAmt = getTextbox("txtnetAmt", ClickedPos);
                    TextBox txtMc = getTextbox("txtlbr", ClickedPos);
                    TextBox txtWst = getTextbox("txtwstg", ClickedPos);
                    decimal pcs = new decimal();
                    decimal grswt = new decimal();
                    decimal Lesswt = new decimal();
                    decimal Netwt = new decimal();
                    decimal Rate = new decimal();
                    decimal Tunch = new decimal();
                    decimal mcher = new decimal();
                    decimal Wstg = new decimal();
                    decimal Fine = new decimal();

                    // The name of the box that changed decides which weight is derived from the
                    // others.
                    TextBox targetTxt = (TextBox)sender;
                    if (CommonFunction.IsDecimal(txtgrWt.Text))
                    {
                        grswt = Convert.ToDecimal(txtgrWt.Text);
                    }
                    if (CommonFunction.IsDecimal(txtlessWt.Text))
                    {
                        Lesswt = Convert.ToDecimal(txtlessWt.Text);
                    }
                    if (CommonFunction.IsDecimal(netWt.Text))
                    {
                        Netwt = Convert.ToDecimal(netWt.Text);
                    }
                    if (CommonFunction.IsDecimal(txtRate.Text))
                    {
                        Rate = Convert.ToDecimal(txtRate.Text);
                    }

                    if (CommonFunction.IsDecimal(txtPc.Text))
                    {
                        pcs = Convert.ToDecimal(txtPc.Text);
                    }
                    if (CommonFunction.IsDecimal(txtTunch.Text))
                    {
                        Tunch = Convert.ToDecimal(txtTunch.Text);
                    }

                    if (CommonFunction.IsDecimal(txtWst.Text))
                    {
                        Wstg = Convert.ToDecimal(txtWst.Text);
                    }
                    if (CommonFunction.IsDecimal(txtfine.Text))
                    {
                        Fine = Convert.ToDecimal(txtfine.Text);
                    }
                    if (CommonFunction.IsDecimal(txtMc.Text))
                    {
                        mcher = Convert.ToDecimal(txtMc.Text);
                    }

                    // Net weight is gross minus less weight. For example, gross 10.50 and less
                    // 0.50 give net 10.00.
                    if (targetTxt.Name == "txtgrwt")
                    {
                        Netwt = grswt - Lesswt;
                        netWt.Text = Netwt.ToString("0.00");
                    }

                    // Editing net weight works the other way and derives less weight. Gross 10.50
                    // and net 10.00 give less 0.50.
                    if (targetTxt.Name == "txtnetwt")
                    {
                        Lesswt = grswt - Netwt;
                        txtlessWt.Text = Lesswt.ToString("0.00");
                    }
                    if (targetTxt.Name == "txtlesswt")
                    {
                        Netwt = grswt - Lesswt;
                        netWt.Text = Netwt.ToString("0.00");
                    }

                    // Fine is computed only when no rate is entered: (tunch + wastage) × net
                    // weight / 100. For example, tunch 91.6, wastage 2 and net 10 give 9.36. With
                    // any rate, fine is forced to 0.00.
                    if (Rate == 0)
                    {
                        Fine = (Tunch + Wstg) * Netwt / 100;
                        txtfine.Text = Fine.ToString("0.00");
                    }
                    else
                    {
                        txtfine.Text = "0.00";
                    }

                    CalculatePrice();

                    // The flag is set back to true after CalculatePrice, and also in the catch
                    // block, so an exception cannot leave later edits blocked.
                    checkchange = true;
                }
            }
            catch (Exception ex)
            {

                checkchange = true;
            }
        }


       

        /// <summary>
        /// Makes a mouse click select the clicked BOM row and records its index in ClickedPosBOM,
        /// which every BOM helper uses. The previously clicked container, kept in oldItemBOM, is
        /// deselected first, so that row does not stay marked selected.
        /// </summary>
        private void ListViewItem_PreviewMouseLeftButtonDownBOM(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListViewItem item = sender as ListViewItem;
                if (item.IsSelected == true)
                {
                    // An already selected row only refreshes ClickedPosBOM from the list's
                    // SelectedIndex.
                    ClickedPosBOM = lstbom.SelectedIndex;
                }
                else
                {
                    if (oldItemBOM != null)
                    {
                        oldItemBOM.IsSelected = false;
                    }
                    item.IsSelected = true;
                    ClickedPosBOM = lstbom.SelectedIndex;
                }
                oldItemBOM = item;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Unfocused BOM boxes get a one-pixel border on the right side only, which works as a
        /// column divider. The focus handler below switches to a full one-pixel border in a
        /// different colour. Each call builds a new brush from the hex string.
        /// </summary>
        private void TextBoxLostEventBOM(object sender, RoutedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.BorderThickness = new System.Windows.Thickness(0, 0, 1, 0);
            tb.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D5DADD"));
        }
        private void TextBoxGotKeyboardListBOM(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            tb.BorderThickness = new System.Windows.Thickness(1, 1, 1, 1);
            tb.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#07C"));
        }

        

        

        /// <summary>
        /// Moves between BOM cells by keyboard. Right and Left go to the adjacent column through
        /// NextItemSelectRight and NextItemSelectLeft. Enter moves forward along ItemName, Stamp,
        /// Remarks, Pc, Wt, Unit, Rate, Disc and then back to ItemName of the same row. Enter on
        /// the item name opens the product popup instead of moving.
        /// </summary>
        private void ListViewItem_PreviewProductKeyDownBOM(object sender, KeyEventArgs e)
        {
            TextBox textbox = (TextBox)sender;
            if (textbox.Name == "txtbomItemName")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    OpenProducPopUpBOM();
                    return;
                }
            }


            if (textbox.Name == "txtbomStamp")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomRemarks", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                // Enter on the stamp cell opens the stamp lookup. FillStamp then filters by the
                // category of this BOM row.
                if (e.Key == Key.Return)
                {
                    OpenStampPopUp();
                    return;
                }
            }

            // The part, value and tunch boxes are not on the Enter path from any other cell. Their
            // own keys lead into it: part goes to Remarks or Stamp, and value and tunch go Right
            // to ItemName and Left to Rate.
            if (textbox.Name == "txtbomPart")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomRemarks", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomRemarks", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }

            if (textbox.Name == "txtbomRemarks")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomPc", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                // Left from Remarks goes to Stamp, not to the part box.
                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }


                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomPc", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }

            if (textbox.Name == "txtbomPc")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomWt", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomRemarks", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomWt", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }


            if (textbox.Name == "txtbomWt")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomUnit", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomPc", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomUnit", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }
            if (textbox.Name == "txtbomUnit")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomRate", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomWt", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomRate", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }

            if (textbox.Name == "txtbomRate")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomDisc", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomUnit", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomDisc", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }

            // Right and Enter from the discount cell wrap around to the item name of the same row;
            // the row index does not change.
            if (textbox.Name == "txtbomDisc")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomRate", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }

            if (textbox.Name == "txtbomValue")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomRate", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }

            if (textbox.Name == "txtbomTunch")
            {

                if (e.Key == Key.Right)
                {
                    txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    NextItemSelectRight(textbox, txtFind);
                }

                if (e.Key == Key.Left)
                {
                    txtFind = getTextboxBOM("txtbomRate", ClickedPosBOM);
                    NextItemSelectLeft(textbox, txtFind);
                }

                if (e.Key == Key.Return)
                {
                    txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    txtFind.Focus();
                    return;
                }
            }
        }

        /// <summary>
        /// Finds a named text box inside the BOM row at Pos. It returns null when the row has no
        /// generated container, because ContainerFromIndex returns null for rows not yet realized,
        /// or when the lookup throws. Callers set .Text and call Focus on the result directly, so
        /// the row must be realized first.
        /// </summary>
        private TextBox getTextboxBOM(string txtboxID, int Pos)
        {
            TextBox textbox = null;
            try
            {
                ListViewItem item = (ListViewItem)lstbom.ItemContainerGenerator.ContainerFromIndex(Pos);
                textbox = AddPurchase.GetDescendantByType(item, typeof(TextBox), txtboxID) as TextBox;
            }
            catch (Exception ex)
            {
            }
            return textbox;
        }




        /// <summary>
        /// Recomputes the BOM row value whenever one of its numeric boxes changes. It uses the same
        /// checkchange guard as the main-row handler, since writing txtVal raises TextChanged.
        /// </summary>
        private void textBox_TextChangedQtyBOM(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (checkchange == true)
                {

                    checkchange = false;
                    TextBox txtItemName = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                    TextBox txtStamp = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                    TextBox txtpart = getTextboxBOM("txtbomPart", ClickedPosBOM);
                    TextBox txtRemarks = getTextboxBOM("txtbomRemarks", ClickedPosBOM);
                    TextBox txtPc = getTextboxBOM("txtbomPc", ClickedPosBOM);
                    TextBox txtWt = getTextboxBOM("txtbomWt", ClickedPosBOM);
                    TextBox txtRate = getTextboxBOM("txtbomRate", ClickedPosBOM);
                    TextBox txtDisc = getTextboxBOM("txtbomDisc", ClickedPosBOM);
                    TextBox txtVal = getTextboxBOM("txtbomValue", ClickedPosBOM);
                    TextBox txtTunch = getTextboxBOM("txtbomTunch", ClickedPosBOM);
                    decimal pcs = new decimal();
                    decimal Wt = new decimal();
                    decimal Rate = new decimal();
                    decimal Value = new decimal();
                    decimal Tunch = new decimal();
                    decimal Disc = new decimal();

                    // Pieces and tunch are parsed here but do not enter the value formula; only
                    // weight, rate and discount do.
                    TextBox targetTxt = (TextBox)sender;
                    if (CommonFunction.IsDecimal(txtPc.Text))
                    {
                        pcs = Convert.ToDecimal(txtPc.Text);
                    }
                    if (CommonFunction.IsDecimal(txtWt.Text))
                    {
                        Wt = Convert.ToDecimal(txtWt.Text);
                    }
                    if (CommonFunction.IsDecimal(txtRate.Text))
                    {
                        Rate = Convert.ToDecimal(txtRate.Text);
                    }
                    if (CommonFunction.IsDecimal(txtTunch.Text))
                    {
                        Tunch = Convert.ToDecimal(txtTunch.Text);
                    }

                    if (CommonFunction.IsDecimal(txtDisc.Text))
                    {
                        Disc = Convert.ToDecimal(txtDisc.Text);
                    }


                    // Value is weight × rate less a percentage discount. For example, weight 5 and
                    // rate 200 give 1000, and a discount of 10 reduces it to 900.00. Non-numeric
                    // boxes count as zero, so an empty rate gives 0.00.
                    Value = Wt * Rate;
                    Value = Value - (Value * Disc / 100);

                    txtVal.Text = Value.ToString("0.00");

                    checkchange = true;
                }
            }
            catch (Exception ex)
            {
                checkchange = true;
            }
        }
        
      

        /// <summary>
        /// Loads the BOM entries saved on the current main row into the BOM grid, one entry per row
        /// index. mDataBOM and lstbom's containers must each have at least objBOM.Count entries. If
        /// objBOM is null, nothing is loaded.
        /// </summary>
        private void FillBOMData()
        {
            if (mData[ClickedPos].objBOM != null)
            {
                for (int i = 0; i < mData[ClickedPos].objBOM.Count; i++)
                {
                    ItemTBPLBOM b = mData[ClickedPos].objBOM[i];

                    TextBox txtItemName = getTextboxBOM("txtbomItemName", i);
                    TextBox txtStamp = getTextboxBOM("txtbomStamp", i);
                    TextBox txtpart = getTextboxBOM("txtbomPart", i);
                    TextBox txtRemarks = getTextboxBOM("txtbomRemarks", i);
                    TextBox txtPc = getTextboxBOM("txtbomPc", i);
                    TextBox txtWt = getTextboxBOM("txtbomWt", i);
                    TextBox txtRate = getTextboxBOM("txtbomRate", i);
                    TextBox txtDisc = getTextboxBOM("txtbomDisc", i);
                    TextBox txtTunch = getTextboxBOM("txtbomTunch", i);
                    TextBox txtUnit = getTextboxBOM("txtbomUnit", i);
                    TextBox txtValue = getTextboxBOM("txtbomValue", i);

                    // The item name goes only into the text box, while the category, item and
                    // stamp identifiers are copied into mDataBOM[i], so those fields match the
                    // entry being shown.
                    txtItemName.Text = b.ItemName;
                    mDataBOM[i].CategoryType = b.CategoryType;
                    mDataBOM[i].CategoryName = b.CategoryName;
                    mDataBOM[i].CategorySr = b.CategorySr;
                    mDataBOM[i].ItemSr = b.ItemSr;
                    mDataBOM[i].ItemCode = b.ItemCode;
                    mDataBOM[i].StampName = b.StampName;


                    // Numeric fields are written with the default ToString, not the "0.00" format
                    // used elsewhere, so they appear as stored.
                    txtpart.Text = b.part.ToString();
                    txtStamp.Text = b.StampName;
                    txtRemarks.Text = b.Remarks;
                    txtPc.Text = b.PC.ToString();
                    txtWt.Text = b.Wt.ToString();
                    txtRate.Text = b.Rate.ToString();
                    txtDisc.Text = b.Disc.ToString();
                    txtTunch.Text = b.Tunch.ToString();
                    txtUnit.Text = b.UnitType.ToString();
                    txtValue.Text = b.Value.ToString();

                }

            }
        }
    }
}
