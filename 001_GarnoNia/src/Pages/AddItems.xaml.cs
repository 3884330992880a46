/*
 * A WPF window for adding an item with a name, category, sub-category, unit type and item code.
 * Category and sub-category are picked from a popup filled by objSql.getCategoryList, and the unit
 * from a popup holding two fixed entries. Each pick stores the shown name in a field, and for
 * categories also a serial number; typing in a box clears that field, so only picked values count.
 * Save checks the fields, then a BackgroundWorker posts them to the AddProduct endpoint. A
 * positive numeric reply is stored locally through InsItemTB, and the form is then reset.
 */
using MaterialDesignThemes.Wpf;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Data;
using System.ComponentModel;
using System.Net;
using System.Collections.Specialized;
using WindowPosPL;
using System.Text;

namespace GarnoNia.Pages
{
    public partial class AddItems : Window
    {
        /// <summary>
        /// Local store, used both for the category lookups and for recording the item once the
        /// server accepts it.
        /// </summary>
        DbConnection objSql;
        /// <summary>
        /// Unit chosen in the unit popup. It is emptied whenever txtUm's text stops matching it,
        /// and an empty value blocks the save.
        /// </summary>
        string UnityType = "";
        /// <summary>
        /// Name of the picked category, kept together with CategroySr. Empty means nothing is
        /// picked, because typing in txcategory clears it.
        /// </summary>
        string Categroy = "";
        string SubCategroy = "";
        /// <summary>
        /// Copied from the text boxes on the UI thread in Button_Click_Save, so that DoWork reads
        /// these fields and not the controls.
        /// </summary>
        string ItemName;
        string ItemCode;
        /// <summary>
        /// Created in BackgroundWorkerForm; its IsBusy flag stops a second add from starting while
        /// one is running.
        /// </summary>
        BackgroundWorker backgroundWorker;
        /// <summary>
        /// Rebuilt and filtered by FillStateList and then bound as lststatelst's ItemsSource, so a
        /// list index is also an index into this list.
        /// </summary>
        public List<StateLstPL> lstStateList = new List<StateLstPL>();
        /// <summary>
        /// Set after a unit pick so that the next textBox_TextChangedState call skips one refill of
        /// the list; that handler clears it on every call.
        /// </summary>
        bool isselectedState = false;
        public List<ProductCategoryPL> lstCategoryList = new List<ProductCategoryPL>();
        /// <summary>
        /// Serial of the picked category, 0 when none. It is posted as CategorySr and passed to
        /// getCategoryList on every category lookup.
        /// </summary>
        int CategroySr = 0;
        int SubCategroySr = 0;
        /// <summary>
        /// 0 when the category popup serves txcategory, 1 when it serves txSubcategory. It selects
        /// the heading, the lookup kind and which fields SelectCategory writes.
        /// </summary>
        int CatType = 0;
        bool isselectedCategory = false;

        /// <summary>
        /// Makes the store, hooks KeyDown for the whole window and builds the worker; the worker
        /// must exist before any save, because Button_Click_Save reads its IsBusy.
        /// </summary>
        public AddItems()
        {
            InitializeComponent();
            objSql = new DbConnection(0);
            this.KeyDown += new KeyEventHandler(MainWindow_KeyDown);
            BackgroundWorkerForm();
        }
        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves on from category, sub-category or unit only when that box already holds
            // a pick. Otherwise the later branches open the matching popup. For example, Enter in
            // txcategory with CategroySr 0 skips the second branch and reaches the one that opens
            // the category popup. Enter in the item name always moves on.
            if (e.Key == Key.Return)
            {
                if (txtitemName.IsFocused)
                {
                    txcategory.Focus();
                }
                else if (txcategory.IsFocused && CategroySr>0)
                {
                    txSubcategory.Focus();
                }
                else if (txSubcategory.IsFocused && SubCategroySr > 0)
                {
                    txtUm.Focus();
                }
                else if (txtUm.IsFocused && !string.IsNullOrEmpty(UnityType))
                {
                    txtitemcode.Focus();
                }
                else if (txtitemcode.IsFocused)
                {
                    btsubmit.Focus();
                }
                else if (txtUm.IsFocused)
                {
                    // Reached only when txtUm has focus but no unit is picked, because the earlier
                    // branch takes the case with a pick.
                    try
                    {
                        OpenStatePopUp();
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (popUM.IsOpen && lststatelst.SelectedIndex >= 0)
                {
                    // Enter inside the open unit list takes the highlighted entry.
                    SelectState();
                }
                else if (txcategory.IsFocused)
                {
                    try
                    {
                        // CatType must be set before the popup opens, since FillCategory and the
                        // heading both read it.
                        CatType = 0;
                        OpenCategoryPopUp();
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (txSubcategory.IsFocused)
                {
                    try
                    {
                        // The value 1 makes the lookup and SelectCategory work on the sub-category
                        // instead.
                        CatType = 1;
                        OpenCategoryPopUp();
                    }
                    catch (Exception)
                    {

                    }
                }
                else if (popCategory.IsOpen && lstcategory.SelectedIndex >= 0)
                {
                    SelectCategory();
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape closes the popup that is open and brings the form back to full opacity
                // and hit testing. With no popup open it closes the window.
                bool istrue = false;
                if (popUM.IsOpen)
                {
                    istrue = true;
                    this.IsHitTestVisible = true;
                    this.Opacity = 1.0;
                    popUM.IsOpen = false;
                }
                else if(popCategory.IsOpen)
                {
                    istrue = true;
                    this.IsHitTestVisible = true;
                    this.Opacity = 1.0;
                    popCategory.IsOpen = false;
                }
                else
                {
                    Close();
                }
                if (istrue)
                {

                }
                else
                {
                    this.IsHitTestVisible = true;
                    this.Opacity = 1.0;
                }
            }
            else if (e.Key == Key.Down)
            {
                // Down moves to the next field, the same as txtbx_KeyDown does for the text boxes.
                KeyDownFunction();
            }
        }
        /// <summary>
        /// Moves focus one field forward in the order name, category, sub-category, unit, code,
        /// submit, but only while neither popup is open. Any element other than these and the
        /// submit button sends focus back to the item name, while the submit button keeps it.
        /// </summary>
        void KeyDownFunction()
        {
            if (!popUM.IsOpen && !popCategory.IsOpen)
            {
                if (txtitemName.IsFocused)
                {
                    txcategory.Focus();
                }
                else if (txcategory.IsFocused)
                {
                    txSubcategory.Focus();
                }
                else if (txSubcategory.IsFocused)
                {
                    txtUm.Focus();
                }
                else if (txtUm.IsFocused)
                {
                    txtitemcode.Focus();
                }
                else if (txtitemcode.IsFocused)
                {
                    btsubmit.Focus();
                }
                else if (!btsubmit.IsFocused)
                {
                    txtitemName.Focus();
                }
            }
        }
        /// <summary>
        /// Moves focus one field back in the same order. The item name, being first, keeps focus.
        /// Nothing happens while a popup is open.
        /// </summary>
        void KeyUpFunction()
        {
            if (!popUM.IsOpen && !popCategory.IsOpen)
            {
                if (txtitemName.IsFocused)
                {
                    
                }
                else if (txcategory.IsFocused)
                {
                    txtitemName.Focus();
                }
                else if (txSubcategory.IsFocused)
                {
                    txcategory.Focus();
                }
                else if (txtUm.IsFocused)
                {
                    txSubcategory.Focus();
                }
                else if (txtitemcode.IsFocused)
                {
                    txtUm.Focus();
                }
                else if (btsubmit.IsFocused)
                {
                    txtitemcode.Focus();
                }
            }
        }
        private void txtbx_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                KeyDownFunction();              
            }
            else if (e.Key == Key.Up)
            {
                KeyUpFunction();               
            }
        }
        private void Button_Click_Save(object sender, RoutedEventArgs e)
        {
            // The submit button is hidden only once the worker has started; a second click or
            // Enter before that is ignored while the add runs.
            if (backgroundWorker.IsBusy)
            {
                return;
            }
            // Only the name, category and unit are required here; the sub-category and item code
            // may be left empty and are posted as they are.
            ItemName=txtitemName.Text;
            ItemCode = txtitemcode.Text;
            if (string.IsNullOrEmpty(ItemName))
            {
                txtitemName.Focus();
                MessageBox.Show("Enter Item Name");
                return;
            }
            if (string.IsNullOrEmpty(Categroy))
            {
                txcategory.Focus();
                MessageBox.Show("Select Category");
                return;
            }
            if (string.IsNullOrEmpty(UnityType))
            {
                txtUm.Focus();
                MessageBox.Show("Select Unit Type");
                return;
            }
          
            // The reply is handled in BackgroundWorker_RunWorkerCompleted back on the UI thread.
            backgroundWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Wires the add request and its result handler to a single reusable worker.
        /// </summary>
        void BackgroundWorkerForm()
        {
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
        }
        /// <summary>
        /// Runs on a worker thread, so the progress bar and button are switched through
        /// Dispatcher.Invoke. It posts the stored fields as a form and hands the raw UTF-8 reply
        /// back as e.Result. If UploadValues throws, the exception arrives as e.Error in the
        /// completed handler.
        /// </summary>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string ResCode = "";
            this.Dispatcher.Invoke(() =>
            {
                prgsubmit.Visibility = Visibility.Visible;
                btsubmit.Visibility = Visibility.Collapsed;
            });
            using (var wb = new System.Net.WebClient())
            {

                var data = new NameValueCollection();
                string userid = Properties.Settings.Default.Userid;
                data["Userid"] = userid;
                data["Tokenkey"] = "";
                data["ProductName"] = ItemName;
                // The serials are sent as numbers; SubCategorySr is 0 when no sub-category was
                // picked.
                data["CategorySr"] = CategroySr.ToString();
                data["SubCategorySr"] = SubCategroySr.ToString();
                data["UnitType"] = UnityType;
                data["ItemCode"] = ItemCode;
              
                // WebClient.UploadValues sends a form-encoded POST and blocks this worker thread
                // until the reply arrives.
                var response = wb.UploadValues(CommonFunction.BASE_URL + "AddProduct", "POST", data);
                ResCode = Encoding.UTF8.GetString(response);
            }
            e.Result = ResCode;
        }
        /// <summary>
        /// Reads the reply: a number greater than 0 is an id returned by the server, -1 means a
        /// duplicate, any other number is a failure, and any text that is not a number is shown as
        /// it is. For example, "57" leads to InsItemTB being called with jCode 57, "0" shows the
        /// failure message, and "-1" shows "Item Already Added".
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The progress bar is hidden and the button shown again before any message, so the
            // form can be used after both a failure and a success.
            prgsubmit.Visibility = Visibility.Collapsed;
            btsubmit.Visibility = Visibility.Visible;
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            string ResCode = e.Result.ToString();
            if (CommonFunction.IsNumber(ResCode))
            {
                int jCode = Convert.ToInt32(ResCode);
                if (jCode > 0)
                {
                    // The server id is saved with both the names and the serials. A result of 1
                    // means saved, 2 means the item is already in the local store, and anything
                    // else is a failure.
                    int id = objSql.InsItemTB(ItemName, Categroy, CategroySr, SubCategroy, SubCategroySr, UnityType, ItemCode, jCode);
                    if (id == 1)
                    {
                        MessageBox.Show("Successfully Saved");
                        // Clears both the stored picks and the boxes, so the next save needs fresh
                        // picks.
                        txtitemName.Text = "";
                        txtitemcode.Text = "";
                        Categroy = "";
                        CategroySr = 0;
                        SubCategroy = "";
                        SubCategroySr = 0;
                        UnityType = "";
                        txtUm.Text = "";
                        txcategory.Text = "";
                        txSubcategory.Text = "";
                    }
                    else if (id == 2)
                    {
                        MessageBox.Show("Item Already Added");
                    }
                    else
                    {
                        MessageBox.Show("Failed! Please try Again");
                    }
                }
                else if (jCode == -1)
                {
                    MessageBox.Show("Item Already Added");
                }
                else
                {
                    MessageBox.Show("Failed! Please try Again");
                }
            }
            else
            {
                MessageBox.Show(ResCode);
            }
        }
        /// <summary>
        /// Any edit that makes the text differ from the picked unit drops the pick. SelectState
        /// sets the text before the field, so this handler clears the old value first and the next
        /// line then stores the new one.
        /// </summary>
        private void textBox_TextChangedUnitType(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (txtUm.Text != UnityType)
                {
                    UnityType = "";
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Dims and blocks the form while the popup is open. Each way of closing it (a pick, the
        /// cancel button or Escape) restores opacity and hit testing.
        /// </summary>
        private void OpenStatePopUp()
        {
            this.IsHitTestVisible = false;
            this.Opacity = 0.5;
            popUM.IsOpen = true;
            FillStateList();
            txtsearchdstate.Focus();
        }
        /// <summary>
        /// Rebuilds the full list, then keeps only the entries whose name contains the search text,
        /// ignoring case. For example, "ar" keeps "Carat", "G" keeps "Gm", and an empty search
        /// keeps both.
        /// </summary>
        private void FillStateList()
        {
            string strsearch = txtsearchdstate.Text;
            lststatelst.ItemsSource = null;
            Fillstate();
            lstStateList = lstStateList.Where(d => d.State.ToLower().Contains(strsearch.ToLower())).ToList();
            lststatelst.ItemsSource = lstStateList;
        }
        /// <summary>
        /// The unit choices are fixed here and not loaded from the store.
        /// </summary>
        private void Fillstate()
        {
            lstStateList = new List<StateLstPL>();
            StateLstPL objquote = new StateLstPL();
            objquote.State = "Carat";
            lstStateList.Add(objquote);
            objquote = new StateLstPL();
            objquote.State = "Gm";
            lstStateList.Add(objquote);
        }
        private void Button_Click_CancelStateList(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1.0;
                popUM.IsOpen = false;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Refilters the list each time the search box gets keyboard focus.
        /// </summary>
        private void OnGotKeyboardFocusState(object sender, EventArgs e)
        {
            FillStateList();
        }
        private void textBox_TextChangedState(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (!isselectedState)
                {
                    FillStateList();
                }
                isselectedState = false;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Clicking an entry picks it, the same as Enter does.
        /// </summary>
        private void lvItems_SelectionChangedState(object sender, MouseButtonEventArgs e)
        {
            SelectState();
        }
        /// <summary>
        /// The index is checked against lstStateList, which is the list bound to lststatelst. After
        /// a pick, focus moves on to the item code. The ItemsSource is cleared even when nothing
        /// was picked; FillStateList binds it again the next time the popup opens. Any exception is
        /// ignored.
        /// </summary>
        private void SelectState()
        {
            try
            {
                int selectedindex = lststatelst.SelectedIndex;
                if (selectedindex >= 0)
                {
                    if (lstStateList.Count > selectedindex)
                    {

                        txtUm.Text = lstStateList[selectedindex].State;
                        UnityType=lstStateList[selectedindex].State;
                        this.IsHitTestVisible = true;
                        this.Opacity = 1.0;
                        popUM.IsOpen = false;
                        isselectedState = true;
                        txtitemcode.Focus();
                    }
                }
                lststatelst.ItemsSource = null;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Down in the search box moves into the list at its first entry, but only if the filter
        /// left any entries.
        /// </summary>
        private void txtbx_KeyDownStateSearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if(lststatelst.Items.Count>0)
                { 
                lststatelst.SelectedIndex = 0;
                lststatelst.Focus();
                }
            }
        }
        /// <summary>
        /// Up on the first entry goes back to the search box. Arrow keys and Enter stay in the
        /// list, and any other key sends focus to the search box so that typing goes to the filter.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchState(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
            }
            else if (e.Key == Key.Up)
            {
                if (lststatelst.SelectedIndex == 0)
                {
                    txtsearchdstate.Focus();
                }
            }
            else if (e.Key == Key.Enter)
            {
                
            }
            else if (e.Key == Key.Left)
            {
               
            }
            else if (e.Key == Key.Right)
            {
                
            }
            else
            {
                txtsearchdstate.Focus();
            }
        }
        /// <summary>
        /// The same rule as for the unit: an edit that differs from the picked category drops both
        /// its name and its serial.
        /// </summary>
        private void textBox_TextChangedCategory(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (txcategory.Text != Categroy)
                {
                    Categroy = "";
                    CategroySr = 0;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// The same rule for the sub-category name and serial.
        /// </summary>
        private void textBox_TextChangedSubCategory(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (txSubcategory.Text != SubCategroy)
                {
                    SubCategroy = "";
                    SubCategroySr = 0;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// The heading and the lookup both depend on CatType, which the caller sets first.
        /// </summary>
        private void OpenCategoryPopUp()
        {
            this.IsHitTestVisible = false;
            this.Opacity = 0.5;
            popCategory.IsOpen = true;
            FillCategoryList();
            txtsearchCategory.Focus();
            if (CatType == 1)
                txtCategoryheading.Text = "Sub Category";
            else
                txtCategoryheading.Text = "Category";
        }
        /// <summary>
        /// Replaces the bound list with a fresh lookup, so a list index always points into
        /// lstCategoryList.
        /// </summary>
        private void FillCategoryList()
        {
            lstcategory.ItemsSource = null;
            FillCategory();
            lstcategory.ItemsSource = lstCategoryList;
        }
        /// <summary>
        /// The search text, CatType and CategroySr together decide which rows getCategoryList
        /// returns.
        /// </summary>
        private void FillCategory()
        {
            string strsearch = txtsearchCategory.Text;
            lstCategoryList = objSql.getCategoryList(strsearch, CatType, CategroySr);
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
        private void OnGotKeyboardFocusrdoloose(object sender, EventArgs e)
        {
            
        }
        private void OnGotKeyboardFocusrdoTag(object sender, EventArgs e)
        {
            
        }
        private void OnGotKeyboardFocusrdoboth(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// As with the unit search, one refill is skipped after a pick and the flag is cleared on
        /// every call.
        /// </summary>
        private void textBox_TextChangedCategorySearch(object sender, TextChangedEventArgs e)
        {
            try
            {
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
        /// <summary>
        /// CatType decides whether the row fills the sub-category (focus then goes to the unit) or
        /// the category (focus then goes to the sub-category). The text is set before the field so
        /// that the TextChanged handler clears only the old pick.
        /// </summary>
        private void SelectCategory()
        {
            try
            {
                int selectedindex = lstcategory.SelectedIndex;
                if (selectedindex >= 0)
                {
                    if (lstCategoryList.Count > selectedindex)
                    {
                        if (CatType == 1)
                        {
                            txSubcategory.Text = lstCategoryList[selectedindex].ProductCategoryName;
                            SubCategroy= lstCategoryList[selectedindex].ProductCategoryName;
                            SubCategroySr = lstCategoryList[selectedindex].sr;
                            txtUm.Focus();
                        }
                        else
                        {
                            // A sub-category belongs to the category it was picked under, so
                            // picking another category clears it.
                            if (CategroySr != lstCategoryList[selectedindex].sr)
                            {
                                // When the box held text, clearing it fires
                                // textBox_TextChangedSubCategory, which resets SubCategroy and
                                // SubCategroySr as well.
                                txSubcategory.Text = "";
                            }
                            txcategory.Text = lstCategoryList[selectedindex].ProductCategoryName;
                            Categroy = lstCategoryList[selectedindex].ProductCategoryName;
                            CategroySr = lstCategoryList[selectedindex].sr;
                            txSubcategory.Focus();
                        }
                        this.IsHitTestVisible = true;
                        this.Opacity = 1.0;
                        popCategory.IsOpen = false;
                        isselectedCategory = true;
                    }
                }
                // Cleared after every attempt; FillCategoryList binds it again when the popup is
                // next opened.
                lstcategory.ItemsSource = null;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Down in the category search box moves into the list at its first row, but only when rows
        /// exist.
        /// </summary>
        private void txtbx_KeyDownCategorySearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (lstcategory.Items.Count > 0)
                {
                    lstcategory.SelectedIndex = 0;
                    lstcategory.Focus();
                }
            }
        }
        /// <summary>
        /// Up on the first row goes back to the search box. Arrow keys and Enter stay in the list,
        /// and any other key sends focus to the search box.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchCategory(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
            }
            else if (e.Key == Key.Up)
            {
                if (lstcategory.SelectedIndex == 0)
                {
                    txtsearchCategory.Focus();
                }
            }
            else if (e.Key == Key.Enter)
            {
               

            }
            else if (e.Key == Key.Left)
            {
                

            }
            else if (e.Key == Key.Right)
            {
                

            }
            else
            {
                txtsearchCategory.Focus();
            }
        }
    }
}
