/*
 * Lets the user enter a stamp with its tunch, rate and piece-weight values, optionally link it to
 * a product item picked from a searchable popup, and save it through DbConnection.InsStampTB. The
 * constructor's type argument picks the mode: 1 shows the purity panel with the metal category
 * fixed, and 2 shows the rate and link panels with stones, diamond and others choices. The popup
 * path runs OpenCategoryPopUp, FillCategoryList and FillCategory, and then SelectCategory copies
 * the picked row's name and ItemSr into fields that the save reads. CatType, ItemName, ItemSr and
 * lstCategoryList are shared across these handlers, and editing the link text clears the picked
 * item.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.ComponentModel;
using WindowPosPL;
using System.Text.RegularExpressions;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for AddStampPurity.xaml
    /// </summary>
    public partial class AddStampPurity : Window
    {
        /// <summary>
        /// Mode from the constructor: 1 for the purity form and 2 for the price form; the save
        /// requires both tunch values only when it is 1.
        /// </summary>
        int type;
        string StampName = "";
        string ItemName = "";
        DbConnection objSql;
        /// <summary>
        /// Category code taken from the radio buttons: 1 metal, 2 stones, 3 diamond, 4 others, and
        /// 0 at save time when none is checked.
        /// </summary>
        int CatType; decimal SaleTunch; decimal PurTunch; decimal PcWt;
        decimal StkTunch; decimal RateTunch; decimal PurRateTunch;
        decimal SaleRate; decimal PurRate; decimal StkRate;
        /// <summary>
        /// Rows last loaded for the popup; SelectCategory indexes it with the list view's selected
        /// index, so it must be the same list that is bound.
        /// </summary>
        public List<ItemTBPL> lstCategoryList;
        /// <summary>
        /// Id of the linked item sent with the save; 0 until a row is picked, and 0 again whenever
        /// the link text stops matching ItemName.
        /// </summary>
        int ItemSr;
        /// <summary>
        /// Set by SelectCategory so that the next search-text change skips one reload of the list.
        /// </summary>
        bool isselectedCategory = false;
        public AddStampPurity(int type)
        {
            InitializeComponent();
            this.type = type;
            // In mode 1 the metal radio is checked though hidden, so both the save and
            // FillCategory resolve CatType to 1 without user input.
            if (type == 1)
            {
                CatType = 1;
                txtstampheading.Text = "Stamp/Purity";
                stkpurity.Visibility = Visibility.Visible;
                rdometal.Visibility = Visibility.Collapsed;
                rdometal.IsChecked = true;
                rdoothers.Visibility = Visibility.Collapsed;
                rdodiamond.Visibility = Visibility.Collapsed;
                rdostones.Visibility = Visibility.Collapsed;
                stklinkto.Visibility = Visibility.Collapsed;
            }
            else if (type == 2)
            {
                // Mode 2 hides the metal choice and leaves stones, diamond and others; nothing
                // here checks one of them.
                txtstampheading.Text = "Stamp/Price";
                stklinkto.Visibility = Visibility.Visible;
                stkrate.Visibility = Visibility.Visible;
                rdometal.Visibility = Visibility.Collapsed;
                rdoothers.Visibility = Visibility.Visible;
                rdodiamond.Visibility = Visibility.Visible;
                rdostones.Visibility = Visibility.Visible;
            }
            this.KeyDown += new KeyEventHandler(MainWindow_KeyDown);
            objSql = new DbConnection(0);
        }
        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
              
            // Return in the link box opens the item popup, and with the popup open and a row
            // selected it picks that row; Escape closes the popup if it is open, otherwise the
            // window.
            if (e.Key == Key.Return)
            {
                if (txtlinkitem.IsFocused)
                {
                    OpenCategoryPopUp();
                }
                else if (popCategory.IsOpen && lstcategory.SelectedIndex>=0)
                {
                    SelectCategory();
                }
            }
            else if (e.Key == Key.Escape)
            {
                if (popCategory.IsOpen)
                {
                    // Undo the dimming and hit-test block that OpenCategoryPopUp applied.
                    this.IsHitTestVisible = true;
                    this.Opacity = 1.0;
                    popCategory.IsOpen = false;
                }
                else
                {
                    Close();
                }
            }
        }
        /// <summary>
        /// Typed-text filter: e.Text is accepted when it is digits with at most one dot and would
        /// not add a second dot to the box. With "12.5" in the box, "7" passes, "." is blocked
        /// because a dot is already there, and "a" fails the pattern; setting e.Handled to true
        /// drops the input.
        /// </summary>
        private void DecimalValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(@"^[0-9]*(?:\.[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                if (e.Text != "." || !((TextBox)sender).Text.Contains(e.Text))
                {
                    e.Handled = false;
                    return;
                }
            }
            e.Handled = true;
        }
        private void Button_Click_Save(object sender, RoutedEventArgs e)
        {
            // Radios are tested in the order metal, stones, diamond, others; the first checked one
            // wins, and 0 remains when none is checked.
            CatType = 0;
            if (rdometal.IsChecked == true )
            {
                CatType = 1;
            }
            else if (rdostones.IsChecked == true )
            {
                CatType = 2;
            }
            else if (rdodiamond.IsChecked == true)
            {
                CatType = 3;          
            }
            else if (rdoothers.IsChecked == true)
            {
                CatType = 4;       
            }
            // Every value starts at 0, so a blank or non-numeric box is saved as 0 rather than
            // keeping a value from an earlier save.
            SaleTunch = 0; PurTunch = 0; PcWt = 0; StkTunch = 0; RateTunch = 0; PurRateTunch = 0;
            SaleRate = 0; PurRate = 0; StkRate = 0;
            StampName = txtstampName.Text.Trim();
            if (CommonFunction.IsDecimal(txtsaletunch.Text))
            {
                SaleTunch = Convert.ToDecimal (txtsaletunch.Text);
            }
            if (CommonFunction.IsDecimal(txtpurtunch.Text))
            {
                PurTunch = Convert.ToDecimal(txtpurtunch.Text);
            }
            if (CommonFunction.IsDecimal(txtPcWT.Text))
            {
                PcWt = Convert.ToDecimal(txtPcWT.Text);
            }
            if (CommonFunction.IsDecimal(txtstktunch.Text))
            {
                StkTunch = Convert.ToDecimal(txtstktunch.Text);
            }
            if (CommonFunction.IsDecimal(txtRateTunch.Text))
            {
                RateTunch = Convert.ToDecimal(txtRateTunch.Text);
            }
            if (CommonFunction.IsDecimal(txtPurRateTunch.Text))
            {
                PurRateTunch = Convert.ToDecimal(txtPurRateTunch.Text);
            }
            if (CommonFunction.IsDecimal(txtSaleRate.Text))
            {
                SaleRate = Convert.ToDecimal(txtSaleRate.Text);
            }
            if (CommonFunction.IsDecimal(txtPurRate.Text))
            {
                PurRate = Convert.ToDecimal(txtPurRate.Text);
            }
            if (CommonFunction.IsDecimal(txtStkRate.Text))
            {
                StkRate = Convert.ToDecimal(txtStkRate.Text);
            }
            if (string.IsNullOrEmpty(StampName))
            {
                MessageBox.Show("Enter Stamp Name! Blank Not Allowed");
                txtstampName.Focus();
                return;

            }
            else
            {
                // Only mode 1 requires both tunch values; a value of 0, including one left at 0 by
                // unparsable text, counts as missing.
                if (type == 1)
                {
                    if (SaleTunch == 0)
                    {
                        MessageBox.Show("Enter Sale Tunch!");
                        txtstampName.Focus();
                        return;
                    }
                    else if (PurTunch == 0)
                    {
                        MessageBox.Show("Enter Purchase Tunch!");
                        txtstampName.Focus();
                        return;
                    }
                }
            }
            // ItemSr is 0 when no item was linked. A result of 1 means saved and 2 means the name
            // already exists; any other value is reported as a failure.
            int res = objSql.InsStampTB(StampName, ItemSr, SaleTunch, PurTunch, PcWt, StkTunch, RateTunch, PurRateTunch,
                CatType, SaleRate, PurRate, StkRate);
            if (res == 1)
            {
                // The numeric boxes reset to "0.00", but the link box and ItemSr are left as they
                // are, so the next stamp keeps the same linked item.
                txtstampName.Text = "";
                txtsaletunch.Text = "0.00";
                txtpurtunch.Text = "0.00";
                txtPcWT.Text = "0.00";
                txtstktunch.Text = "0.00";
                txtRateTunch.Text = "0.00";
                txtPurRateTunch.Text = "0.00";
                txtSaleRate.Text = "0.00";
                txtPurRate.Text = "0.00";
                txtStkRate.Text = "0.00";
                MessageBox.Show("Successfully Saved");
            }
            else if (res == 2)
            {
                MessageBox.Show("Stamp Name Already Added");
            }
            else
            {
                MessageBox.Show("Failed! Try again");
            }

        }
        private void textBox_TextChangedCategory(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Any edit that makes the text differ from the picked name drops the link, so a
                // typed name is never saved with an earlier ItemSr.
                if (txtlinkitem.Text != ItemName)
                {
                    ItemName = "";
                    ItemSr = 0;
                }
            }
            catch (Exception)
            {
            }
        }

        #region Category List
        #region Popup category list

        private void OpenCategoryPopUp()
        {
            // The window is dimmed and ignores mouse input while the popup is open; each close
            // path resets both.
            this.IsHitTestVisible = false;
            this.Opacity = 0.5;
            popCategory.IsOpen = true;
            FillCategoryList();
            txtsearchCategory.Focus();
        }

        private void FillCategoryList()
        {
            // Clearing ItemsSource first makes the list view rebind even if the same list object
            // is assigned again.
            lstcategory.ItemsSource = null;
            FillCategory();
            lstcategory.ItemsSource = lstCategoryList;
        }

        private void FillCategory()
        {
            // Unlike the save, this does not reset CatType, so with no radio checked the query
            // uses the previous value.
            if (rdometal.IsChecked == true)
            {
                CatType = 1;
            }
            else if (rdostones.IsChecked == true)
            {
                CatType = 2;
            }
            else if (rdodiamond.IsChecked == true)
            {
                CatType = 3;
            }
            else if (rdoothers.IsChecked == true)
            {
                CatType = 4;
            }

            string Search = txtsearchCategory.Text;             
            // Results are filtered by the search text and the category, and the list is kept so
            // that SelectCategory can map the selected index back to an item.
            lstCategoryList = objSql.getProductItem(Search, CatType);
        }

        private void Button_Click_CancelCategoryList(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1.0;
                popCategory.IsOpen = false;
            }
            catch (Exception)
            {
            }
        }



        private void OnGotKeyboardFocusCategorySearch(object sender, EventArgs e)
        {
            FillCategoryList();
        }

        private void textBox_TextChangedCategorySearch(object sender, TextChangedEventArgs e)
        {
            try
            {
                // A change right after a selection skips the reload once; every other change
                // reloads the list for the new text.
                if (!isselectedCategory)
                {
                    FillCategoryList();
                }
                isselectedCategory = false;
            }
            catch (Exception)
            {


            }
        }
        private void lvItems_SelectionChangedCategory(object sender, MouseButtonEventArgs e)
        {
            SelectCategory();
        }

        private void SelectCategory()
        {
            try
            {
                int index = lstcategory.SelectedIndex;
                // The bounds check against lstCategoryList guards against a selected index that no
                // longer fits the loaded rows.
                if (index >= 0 && lstCategoryList.Count > index)
                {
                    // Text is set before ItemName and ItemSr because the TextChanged handler
                    // clears both when the text differs from ItemName; assigning them afterwards
                    // keeps the new pick.
                    txtlinkitem.Text = lstCategoryList[index].ItemName;
                    ItemName = lstCategoryList[index].ItemName;
                    ItemSr = lstCategoryList[index].ItemSr;
                    btsubmit.Focus();
                    this.IsHitTestVisible = true;
                    this.Opacity = 1.0;
                    popCategory.IsOpen = false;
                    isselectedCategory = true;
                }
                // The list is unbound even when nothing valid was selected; it is filled again the
                // next time the popup opens or the search text changes.
                lstcategory.ItemsSource = null;
            }
            catch (Exception)
            {

            }
        }

        private void txtbx_KeyDownCategorySearch(object sender, KeyEventArgs e)
        {
            // Down from the search box moves focus to the first row so the arrow keys work inside
            // the list.
            if (e.Key == Key.Down && lstcategory.Items.Count > 0)
            {
                lstcategory.SelectedIndex = 0;
                lstcategory.Focus();
            }
        }
        private void ListViewItem_PreviewKeyDownSearchCategory(object sender, KeyEventArgs e)
        {
            // Navigation keys stay in the list, and Up on the first row goes back to the search
            // box; any other key sends focus to the search box so typing continues the search.
            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right)
            {
                if (lstcategory.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtsearchCategory.Focus();
                }
            }
            else
            {
                txtsearchCategory.Focus();
            }
        }
        #endregion
        #endregion
    }
}
