/*
 * Lets the user add a sub category under an existing category: the parent comes from a popup list
 * that filters as txtCategory is typed, and the name comes from txtsubcategoryName. Typing
 * refreshes Search, clears CategoryId and reloads the list through FillCategory, and SelectAddress
 * then takes the picked row's name and sr. The save checks both inputs, fixes the parent id in
 * SaveCategoryId and starts a BackgroundWorker that posts to the viaInsSubCategory web endpoint.
 * When the reply is a number, the completion handler stores the sub category locally under that
 * number and resets the form; otherwise it shows the reply as a message.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using System.ComponentModel;
using System.Net;
using System.Collections.Specialized;
using System.Web.Script.Serialization;
using WindowPosPL;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for AddSubCategory.xaml
    /// </summary>
    public partial class AddSubCategory : Window
    {
        DbConnection objSql;
        /// <summary>
        /// Current filter text from txtCategory, which FillCategory reads.
        /// </summary>
        string Search = "";
        List<ProductCategoryPL> objCategory = new List<ProductCategoryPL>();
        /// <summary>
        /// Set by each FillCategory and cleared by SelectAddress, so each list fill allows one
        /// selection.
        /// </summary>
        bool ClickAddressLst = false;
        string CategoryName = "";
        /// <summary>
        /// Parent category picked in the popup; 0 means none, and the save refuses to start while
        /// it is 0.
        /// </summary>
        int CategoryId = 0;
        // The category id sent by the running save, which its local copy also takes.
        int SaveCategoryId = 0;
        BackgroundWorker backgroundWorker;
        public AddSubCategory()
        {
            InitializeComponent();
            objSql = new DbConnection(0);
            BackgroundWorkerForm();
        }
        /// <summary>
        /// Focusing the category box loads the list for the current Search and opens the popup.
        /// </summary>
        private void OnGotKeyboardFocusAddressSearch(object sender, EventArgs e)
        {
            FillCategory();
        }

        /// <summary>
        /// Navigation keys stay in the list, and Up on the first row goes back to the category box;
        /// any other key returns focus to the box so typing continues.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchAddress(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down || e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right)
            {
                if (lstAddresslst.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtCategory.Focus();
                }
            }
            else
            {
                txtCategory.Focus();
            }
        }
        private void lvItems_SelectionChangedAddresslst(object sender, MouseButtonEventArgs e)
        {
            SelectAddress();
        }

        private void SelectAddress()
        {
            try
            {
                // Acts only once per list fill, because ClickAddressLst is cleared here.
                if (ClickAddressLst)
                {
                    ClickAddressLst = false;
                    int index = lstAddresslst.SelectedIndex;
                    if (index >= 0 && objCategory.Count > index)
                    {
                        // Setting this text raises TextChanged, which clears CategoryId, refills
                        // objCategory and reopens the popup, so the picked row is kept first and
                        // its id set after the text.
                        ProductCategoryPL picked = objCategory[index];
                        txtCategory.Text = picked.ProductCategoryName;
                        CategoryId = picked.sr;
                        popAddressList.IsOpen = false;
                    }
                    lstAddresslst.ItemsSource = null;
                }
            }
            catch (Exception)
            {
            }
        }
        private void FillCategory()
        {
            // getCategoryList is queried with the current Search, and its other two arguments are
            // always 0 here; the result replaces what the list view shows.
            objCategory = new List<ProductCategoryPL>();
            objCategory = objSql.getCategoryList(Search, 0, 0);
            lstAddresslst.ItemsSource = null;
            lstAddresslst.ItemsSource = objCategory;
            if (popAddressList.IsOpen == false)
            {
                popAddressList.IsOpen = true;
            }
            ClickAddressLst = true;
        }

        /// <summary>
        /// Down moves focus to the first row only when the popup is open and has rows.
        /// </summary>
        private void txtbx_KeyDownAddressSearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (lstAddresslst.Items.Count > 0)
                {
                    if (popAddressList.IsOpen == true)
                    {
                        lstAddresslst.SelectedIndex = 0;
                        lstAddresslst.Focus();
                    }
                }
            }
        }

        private void textBox_TextChangedAddress(object sender, TextChangedEventArgs e)
        {
            Search = txtCategory.Text.ToString();
            // Typed text drops an earlier pick, so the category has to be picked again.
            CategoryId = 0;
            try
            {
                if (popAddressList.IsOpen == false)
                {
                    popAddressList.IsOpen = true;
                }
                FillCategory();
            }
            catch (Exception)
            {
            }
        }
        private void Button_Click_Save(object sender, RoutedEventArgs e)
        {
            // The Save button is hidden only once the worker has started; a second click before
            // that is ignored while the save runs.
            if (backgroundWorker.IsBusy)
            {
                return;
            }
            CategoryName = txtsubcategoryName.Text.Trim();
            if (string.IsNullOrEmpty(CategoryName))
            {
                MessageBox.Show("Enter Sub Category! Blank Not Allowed");
                txtsubcategoryName.Focus();
                return;

            }
            if (CategoryId==0)
            {
                MessageBox.Show("Select Category!");
                return;

            }
            // The copy keeps the parent that was validated here for the worker and the completion
            // handler, even if typing resets CategoryId while the request runs.
            SaveCategoryId = CategoryId;
            backgroundWorker.RunWorkerAsync();
        }

        private void BackgroundWorkerForm()
        {
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += BackgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string Result = "";
            // DoWork runs off the UI thread, so the control changes go through the Dispatcher; the
            // button stays hidden until the completion handler shows it again.
            this.Dispatcher.Invoke(new Action(() =>
            {
                prgsubmit.Visibility = Visibility.Visible;
                btsubmit.Visibility = Visibility.Collapsed;
            }));
            using (var webClient = new System.Net.WebClient())
            {
                var postData = new System.Collections.Specialized.NameValueCollection();
                // The user id from settings, the trimmed name and the parent id are posted as form
                // fields, and the reply body is decoded as UTF-8 text.
                string Userid = Properties.Settings.Default.Userid;
                postData["Userid"] = Userid;
                postData["CategoryName"] = CategoryName;
                postData["CategorySr"] = SaveCategoryId.ToString ();
                var response = webClient.UploadValues(CommonFunction.BASE_URL + "viaInsSubCategory", "POST", postData);
                Result = System.Text.Encoding.UTF8.GetString(response);
            }
            e.Result = Result;
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread. An exception thrown in DoWork, such as one from the web
            // request, arrives as e.Error and is reported only as a failure.
            prgsubmit.Visibility = Visibility.Collapsed;
            btsubmit.Visibility = Visibility.Visible;
            if (e.Error != null)
            {
                MessageBox.Show("Failed! Try again");
                return;
            }
            string Result = e.Result.ToString();
            // A numeric reply is taken as the new sub category's id and saved locally with
            // SaveCategoryId as its parent; any other reply text is shown to the user as it is.
            if (CommonFunction.IsNumber(Result))
            {
                objSql.InsertCategoryTBInd(CategoryName, Convert.ToInt32(Result),
                    "", "", "", "", 0, SaveCategoryId, "");
                MessageBox.Show("Successfully Added");
                txtCategory.Text = "";
                txtsubcategoryName.Text = "";
                CategoryId = 0;
            }
            else
            {
                MessageBox.Show(Result);
            }
        }
    }
}
