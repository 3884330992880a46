/*
 * Handles part of the billing page: it works out change from the tendered amount, fetches outlet
 * details in the background to check the PC clock and set up deductions, and offers
 * customer-address suggestions from a web worker or from objSql as the user types a mobile number
 * or business name. Picking a suggestion fills the customer form. Flags such as isselectedAddress
 * and ClickAddressLst stop the resulting text changes from restarting the search, and let each
 * filled list be picked from once. The state, payment-mode and address pickers are popups that dim
 * the page and block its clicks until closed. Key handlers chain focus through the customer fields
 * and move it in and out of the popup lists. The remaining buttons open other windows, choose the
 * bill type or start sync workers after checking IsBusy.
 */
using System;
using System.Linq;
using System.Net;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using WindowPosPL;
using GarnoNia.Properties;
using System.Threading;
using Newtonsoft.Json;
using Microsoft.Win32;
using System.Windows.Media.Effects;

namespace GarnoNia.Pages
{
    public partial class PlaceOrder : Page    {
     
        /// <summary>
        /// Shows the change to give back: the tendered amount minus the payable amount. A tender
        /// below the total shows "0" rather than a negative figure. For example, payable 450.50 and
        /// tender 500 give 49.5, while tender 400 gives "0". With both boxes empty, both values are
        /// 0; 0 &lt;= 0 takes the first branch and also shows "0".
        /// </summary>
        private void textBox_TextChangedTendor(object sender, TextChangedEventArgs e)
        {
            decimal tendorAmt =0;
            decimal totalAmt =0;
            try
            {
                // IsDecimal guards both conversions, so an empty box or text such as "12a" counts
                // as 0 instead of throwing.
                if (CommonFunction.IsDecimal(txtamtpayble.Text))
                {
                    totalAmt = Convert.ToDecimal(txtamtpayble.Text);
                }
                if (CommonFunction.IsDecimal(txttendorAmt.Text))
                {
                    tendorAmt = Convert.ToDecimal(txttendorAmt.Text);
                }
                if (totalAmt <= tendorAmt)
                {
                    // G29 prints the decimal without trailing zeros, so 500.00 minus 450.00 shows
                    // as "50" and 49.50 shows as "49.5".
                    txtreturncharge.Text = (tendorAmt - totalAmt).ToString("G29");
                }
                else
                {
                    txtreturncharge.Text = "0";
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Starts one outlet-details fetch. A new BackgroundWorker is created on each call, so
        /// RunWorkerAsync here never meets a busy worker, and the field holds only the latest one.
        /// RunWorkerCompleted is raised through the synchronization context captured at
        /// RunWorkerAsync. When this is called from the UI thread, the completed handler can
        /// therefore touch controls directly.
        /// </summary>
        private void BackgroundWorkerFormOutlet()
        {
            try
            {               
                backgroundWorkerOutlet = new System.ComponentModel.BackgroundWorker();
                backgroundWorkerOutlet.DoWork += new DoWorkEventHandler(BackgroundWorkerOutlet_DoWork);
                backgroundWorkerOutlet.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerOutlet_RunWorkerCompleted);
                backgroundWorkerOutlet.RunWorkerAsync();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Runs off the UI thread. It sends the stored user id and login key as query-string
        /// parameters in a GET to viaGetOutletDetails. The reply text goes on unparsed as e.Result,
        /// so parsing and every control update happen in the completed handler.
        /// </summary>
        private void BackgroundWorkerOutlet_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                string userId = Settings.Default.Userid;
                string tokenkey = Settings.Default.Loginkey;
                WebClient client = new WebClient();
                client.QueryString.Add("UserId", userId);
                client.QueryString.Add("Tokenkey", tokenkey);
                // DownloadString blocks this worker thread until the whole reply has arrived; a
                // network or HTTP error throws into the catch below.
                string response = client.DownloadString(CommonFunction.BASE_URL + "viaGetOutletDetails");
                e.Result = response;

            }
            catch (Exception ex)
            {
                // Shown from this thread; the page then keeps its progress panel up.
                MessageBox.Show(ex.Message);
            }
        }
        private void BackgroundWorkerOutlet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // If the fetch threw, e.Result was never set and reads as empty here; the fetch
                // has already reported the error, and the form keeps its current state.
                string response = Convert.ToString(e.Result);
                // A reply of ten characters or fewer is treated as carrying no outlet data.
                // Nothing is parsed or stored, and the progress panel and order grid are left as
                // they are.
                if (response.Length > 10)
                {
                    // Only a usable reply swaps the progress panel for the order grid.
                    pgrdeduction.Visibility = Visibility.Collapsed;
                    grdplace.Visibility = Visibility.Visible;
                    objPrdTax = JsonConvert.DeserializeObject<BuyerCompanyShipmentTBPLWinow>(response);
                    // Stored as the outlet sync stores it, so the offline invoice has its seller block.
                    objSql.AddMyPartyTB(objPrdTax);
                    // The gap is taken as a positive span in either direction, so a clock running
                    // ahead of the server's date is caught as well as one running behind.
                    TimeSpan timeDifference;

                    if (objPrdTax.TodayDate > DateTime.Now)
                    {
                        timeDifference = objPrdTax.TodayDate - DateTime.Now;
                    }
                    else
                    {
                        timeDifference = DateTime.Now - objPrdTax.TodayDate;
                    }

                    // The whole span decides, days included. A gap of 1 hour 5 minutes or of two
                    // days blocks the form; a gap of 59 minutes does not.
                    if (timeDifference.TotalHours >= 1)
                    {
                        // Only the entry area and the button grid are hidden. The rest of the
                        // handler still runs, so the outlet settings and deductions below are
                        // applied even when the clock check fails.
                        stkpalce.Visibility = Visibility.Collapsed;
                        grdbtn.Visibility = Visibility.Collapsed;
                        MessageBox.Show("Your System DateTime is incorrect. Please correct Datetime");
                    }
                    // Reset on every usable outlet reply; the Save below persists it together with
                    // isEditRate.
                    Settings.Default.DayEndStatus = false;

                    // An empty or null state name leaves OutletState at the value it already had.
                    if (!string.IsNullOrEmpty(objPrdTax.stateName))
                    {
                        OutletState = objPrdTax.stateName;
                    }                   
                    
                    Settings.Default.isEditRate = objPrdTax.isEditRate;
                    Settings.Default.Save();

                    // At most the first two entries of objDeduc are shown; further entries are not
                    // read by this form. valueType 0 is shown as a percentage, and any other value
                    // as a fixed rupee amount.
                    if (objPrdTax.objDeduc != null && objPrdTax.objDeduc.Count > 0)
                    {
                        // Percentage deduction: the rate goes in the percent box, and the rupee
                        // box is made read-only and greyed, so the user cannot type the rupee
                        // figure.
                        if (objPrdTax.objDeduc[0].valueType == 0)//%
                        {
                            txtdeduction1heading.Text = objPrdTax.objDeduc[0].taxName;
                            txtdeduction1per.Text = objPrdTax.objDeduc[0].taxValue.ToString("G29");
                            txtdeduction1per.Visibility = Visibility.Visible;
                            txtdeduction1headingper.Text = "%: Rs.";
                            txtdeduction1value.IsReadOnly = true;
                            txtdeduction1value.Background = (Brush)new BrushConverter().ConvertFromString("#e6ebee");
                        }
                        else//rs
                        {
                            // Fixed deduction: the amount goes straight into the rupee box, which
                            // stays editable on a white background, and the percent box is hidden.
                            txtdeduction1heading.Text = objPrdTax.objDeduc[0].taxName;
                            txtdeduction1value.Text = objPrdTax.objDeduc[0].taxValue.ToString("G29");
                            txtdeduction1per.Visibility = Visibility.Collapsed;
                            txtdeduction1headingper.Text = ": Rs.";
                            txtdeduction1value.IsReadOnly = false;
                            txtdeduction1value.Background = System.Windows.Media.Brushes.White;
                        }
                        // The deductions section and the first row are made visible whenever at
                        // least one deduction arrives.
                        stkdeduction1.Visibility = Visibility.Visible;
                        grddeduction.Visibility = Visibility.Visible;

                        // The second row follows the same percentage or fixed split as the first,
                        // using entry 1.
                        if (objPrdTax.objDeduc.Count > 1)
                        {
                            stkdeduction2.Visibility = Visibility.Visible;
                            if (objPrdTax.objDeduc[1].valueType == 0)//%
                            {
                                txtdeduction2heading.Text = objPrdTax.objDeduc[1].taxName;
                                txtdeduction2per.Text = objPrdTax.objDeduc[1].taxValue.ToString("G29");
                                txtdeduction2per.Visibility = Visibility.Visible;
                                txtdeduction2headingper.Text = "%: Rs.";
                                txtdeduction2value.IsReadOnly = true;
                                txtdeduction2value.Background = (Brush)new BrushConverter().ConvertFromString("#e6ebee");
                            }
                            else//rs
                            {
                                txtdeduction2heading.Text = objPrdTax.objDeduc[1].taxName;
                                txtdeduction2value.Text = objPrdTax.objDeduc[1].taxValue.ToString("G29");
                                txtdeduction2per.Visibility = Visibility.Collapsed;
                                txtdeduction2headingper.Text = ": Rs.";
                                txtdeduction2value.IsReadOnly = false;
                                txtdeduction2value.Background = System.Windows.Media.Brushes.White;
                            }
                        }
                    }

                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Creates and wires the address-search worker without starting it, so RunWorkerAsync must
        /// be called on backgroundWorkerAddress afterwards. Calling RunWorkerAsync again on this
        /// instance while a search still runs raises InvalidOperationException. A new search
        /// therefore needs an IsBusy check or a fresh call here.
        /// </summary>
        private void BackgroundWorkerFormAddress()
        {
            try
            {
                backgroundWorkerAddress = new System.ComponentModel.BackgroundWorker();
                backgroundWorkerAddress.DoWork += new DoWorkEventHandler(BackgroundWorkerAddress_DoWork);
                backgroundWorkerAddress.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorkerAddress_RunWorkerCompleted);
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Runs on a worker thread, so control changes go through Dispatcher.Invoke, which blocks
        /// until the UI thread has shown the spinner and emptied the list. The one-second sleep
        /// comes before SearchTextAddress is read. Text typed during that second is therefore what
        /// gets sent.
        /// </summary>
        private void BackgroundWorkerAddress_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    prgsubmitAddress.Visibility = Visibility.Visible;
                    lstAddresslst.ItemsSource = null;
                }));
                Thread.Sleep(1000);
                string userId = Settings.Default.Userid;
                string tokenkey = Settings.Default.Loginkey;
                WebClient client = new WebClient();
                client.QueryString.Add("UserId", userId);
                client.QueryString.Add("Tokenkey", tokenkey);
                client.QueryString.Add("txt", SearchTextAddress);
                // The search text goes as the txt query parameter, alongside the stored user id
                // and login key. The reply is passed on unparsed.
                string response = client.DownloadString(CommonFunction.BASE_URL + "vaiGetAutoFillAddress");
                e.Result = response;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// The spinner is hidden before the result is read, so it goes away even when the fetch
        /// failed. If the fetch threw, e.Result is null and ToString throws. The handler then ends
        /// with objAddresslst empty and the list as DoWork left it, cleared.
        /// </summary>
        private void BackgroundWorkerAddress_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // objAddresslst is replaced before parsing, so a pick never indexes into rows from
                // an earlier search.
                objAddresslst = new List<BuyerCompanyShipmentTBPL>();
                prgsubmitAddress.Visibility = Visibility.Collapsed;
                string response = e.Result.ToString();
                if (response.Length > 10)
                {
                    objAddresslst = JsonConvert.DeserializeObject<List<BuyerCompanyShipmentTBPL>>(response);
                    for (int index = 0; index < objAddresslst.Count; index++)
                    {
                        // DisplayName joins name, mobile, outlet, address, state and city with ",
                        // " for the list row. A null field leaves an empty slot between two
                        // commas.
                        objAddresslst[index].DisplayName = objAddresslst[index].CustName + ", " + objAddresslst[index].CustMobile + ", " + objAddresslst[index].outletName + ", " + objAddresslst[index].shipmentAddress + ", " + objAddresslst[index].stateName + ", " + objAddresslst[index].cityName;
                        // A GST number wins over the stored category, so such a record shows "GST
                        // Address" whatever its category. "POS Individual" becomes "Individual
                        // Address", and every other category, null included, becomes "Company
                        // Address". The mapping overwrites category in place.
                        if (!string.IsNullOrEmpty(objAddresslst[index].fieldValueTxt))
                        {
                            objAddresslst[index].category = "GST Address";
                        }
                        else if (objAddresslst[index].category == "POS Individual")
                        {
                            objAddresslst[index].category = "Individual Address";
                        }
                        else
                        {
                            objAddresslst[index].category = "Company Address";
                        }
                    }

                    lstAddresslst.ItemsSource = null;
                    lstAddresslst.ItemsSource = objAddresslst;
                    // Arms SelectAddress for one pick from this list; SelectAddress clears the
                    // flag as soon as it runs.
                    ClickAddressLst = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Dims the page and blocks clicks on it while the payment-mode popup is open. The cancel
        /// handler, or the non-split branch of SelectPaymentMode, restores it. OpenPostion is set
        /// before the list is filled.
        /// </summary>
        private void Button_Click_OpenPaymentMode(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenPostion = -7;
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                PaymentMode.IsOpen = true;
                Fillpaymode();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Wraps OpenStatePopUp so a failure while opening or filling the picker ends in the catch
        /// instead of leaving the click unhandled.
        /// </summary>
        private void Button_Click_OpenState(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenStatePopUp();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Closing a popup has to undo both the opacity and the IsHitTestVisible change made when
        /// it opened; otherwise the page stays dimmed and ignores clicks.
        /// </summary>
        private void Button_Click_CancelStateList(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popState.IsOpen = false;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Same restore as the state picker, for the payment-mode popup; the selection fields keep
        /// whatever they held.
        /// </summary>
        private void Button_Click_CancelPaymentMode(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                PaymentMode.IsOpen = false;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Dims the page, opens the state picker, refills it against the current search text, and
        /// puts focus in the search box so typing filters at once.
        /// </summary>
        private void OpenStatePopUp()
        {
            this.IsHitTestVisible = false;
            this.Opacity = 0.5;
            popState.IsOpen = true;
            FillStateList();
            txtsearchdstate.Focus();
        }

        /// <summary>
        /// The filter is a case-insensitive substring match, so "tam" keeps "Tamil Nadu", and an
        /// empty search keeps every state. The filtered list replaces lstStateList and also becomes
        /// the ItemsSource. The list's SelectedIndex therefore indexes lstStateList directly in
        /// SelectState.
        /// </summary>
        private void FillStateList()
        {
           string strsearch = txtsearchdstate.Text;
           lststatelst.ItemsSource = null;
            Fillstate();
            lstStateList = lstStateList.Where(d => d.State.ToLower().Contains(strsearch.ToLower())).ToList();
            lststatelst.ItemsSource = lstStateList;

        }
        private void Button_Click_performance(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The side menu opens the other screens as Ledger's and OrderHistory's menus do: the new
        /// window is shown first and then the billing window closes.
        /// </summary>
        private void Button_Click_Openledger(object sender, RoutedEventArgs e)
        {
            Ledger ledger = new Ledger();
            ledger.Show();
            Window.GetWindow(this).Close();
        }

        private void Button_Click_OpenSettings(object sender, RoutedEventArgs e)
        {
            // The fully qualified name picks the Settings window class, not the Settings class
            // from GarnoNia.Properties that this file also imports.
            GarnoNia.Windows.Settings settings = new GarnoNia.Windows.Settings();
            settings.Show();
            Window.GetWindow(this).Close();
        }

        private void Button_Click_OpenOrder(object sender, RoutedEventArgs e)
        {
            // Three menu buttons open OrderHistory the same way, differing only in the string
            // passed to its constructor.
            OrderHistory orders = new OrderHistory("10");
            orders.Show();
            Window.GetWindow(this).Close();
        }

        private void Button_Click_OpenProformaHistory(object sender, RoutedEventArgs e)
        {
            OrderHistory drafts = new OrderHistory("31");
            drafts.Show();
            Window.GetWindow(this).Close();
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click_OpenOrderHistory(object sender, RoutedEventArgs e)
        {
            OrderHistory sales = new OrderHistory("8");
            sales.Show();
            Window.GetWindow(this).Close();
        }

        private void Button_Click_OpenMyStock(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click_OpenMyPurchase(object sender, RoutedEventArgs e)
        {
            // Purchase opens the same way: the new window is shown first, then the billing window
            // closes.
            Purchase purchase = new Purchase();
            purchase.Show();
            Window.GetWindow(this).Close();
        }

        private void Button_Click_OpenCash(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click_ProductTags(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Fills the customer form from the row picked in the mobile-number list. It acts only
        /// while ClickAddressLst is set and clears the flag first, so a second click before the
        /// list is refilled does nothing. Both isselectedAddress and isselectedAddresscmp are set,
        /// so the text changes caused by writing txtMobile and txtBusinesName neither start a new
        /// search nor reopen a popup.
        /// </summary>
        private void SelectAddress()
        {
            try
            {
                if (ClickAddressLst == true)
                {
                    ClickAddressLst = false;
                    int index = lstAddresslst.SelectedIndex;
                    // objAddresslst holds whichever list was filled last, mobile or business name,
                    // and both pickers read from it. The index is only right for the list filled
                    // most recently.
                    if (index >= 0 && objAddresslst.Count > index)
                    {
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        popAddressList.IsOpen = false;
                        isselectedAddress = true;
                        isselectedAddresscmp = true;
                        txtMobile.Text = objAddresslst[index].CustMobile;
                        // The record's sr is kept in BuyerCompanyShipmentTBSr. The text-changed
                        // handlers put it back to 0 when the user types, so edited details are no
                        // longer tied to this record.
                        BuyerCompanyShipmentTBSr = objAddresslst[index].sr;
                        txtaddress.Text = objAddresslst[index].shipmentAddress;
                        txtcity.Text = objAddresslst[index].cityName;
                        txtBusinesName.Text = objAddresslst[index].outletName;
                        txtpincode.Text = objAddresslst[index].pincode;
                        txtpersonname.Text = objAddresslst[index].CustName;
                        txtemail.Text = objAddresslst[index].CustEmail;                        
                        // Every field is overwritten, empty values included, except the state,
                        // which keeps its current text when the record has none.
                        txtgstNo.Text = objAddresslst[index].fieldValueTxt;
                        if (!string.IsNullOrEmpty(objAddresslst[index].stateName))
                        {
                            txtsate.Text = objAddresslst[index].stateName;
                        }
                    }
                    // The list is emptied even when no valid row was selected; in that case the
                    // popup stays open with nothing in it.
                    lstAddresslst.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same steps as SelectAddress, for the business-name list and its popup. It shares
        /// ClickAddressLst and objAddresslst with SelectAddress and fills the same form fields.
        /// </summary>
        private void SelectAddresscmp()
        {
            try
            {
                if (ClickAddressLst == true)
                {
                    ClickAddressLst = false;
                    int index = lstAddresslstcmp.SelectedIndex;
                    if (index >= 0 && objAddresslst.Count > index)
                    {
                        this.IsHitTestVisible = true;
                        this.Opacity = 1;
                        popAddressListcmp.IsOpen = false;
                        isselectedAddress = true;
                        isselectedAddresscmp = true;
                        txtBusinesName.Text = objAddresslst[index].outletName;

                        txtMobile.Text = objAddresslst[index].CustMobile;
                        BuyerCompanyShipmentTBSr = objAddresslst[index].sr;
                        txtaddress.Text = objAddresslst[index].shipmentAddress;
                        txtcity.Text = objAddresslst[index].cityName;
                        txtpincode.Text = objAddresslst[index].pincode;
                        txtpersonname.Text = objAddresslst[index].CustName;
                        txtemail.Text = objAddresslst[index].CustEmail;
                        
                        txtgstNo.Text = objAddresslst[index].fieldValueTxt;
                        
                        if (!string.IsNullOrEmpty(objAddresslst[index].stateName))
                        {
                            txtsate.Text = objAddresslst[index].stateName;
                        }
                    }
                    lstAddresslstcmp.ItemsSource = null;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Takes a mouse-button event, so a click on the list makes the pick.
        /// </summary>
        private void lvItems_SelectionChangedAddresslst(object sender, MouseButtonEventArgs e)
        {
            SelectAddress();
        }
        private void lvItems_SelectionChangedAddresslstcmp(object sender, MouseButtonEventArgs e)
        {
            SelectAddresscmp();
        }
        
        /// <summary>
        /// Fills the business-name popup from objSql instead of a web request, using
        /// SearchTextAddress as the search text. Rows get the same DisplayName and category mapping
        /// as the server results, and ClickAddressLst is armed for one pick.
        /// </summary>
        private void FilladressOfflineCMP()
        {
            try
            {
                objAddresslst = new List<BuyerCompanyShipmentTBPL>();
                if ("1"== "1")
                {
                    objAddresslst = objSql.getBuyerCompanyShipmentTB(SearchTextAddress);
                    for (int index = 0; index < objAddresslst.Count; index++)
                    {
                        objAddresslst[index].DisplayName = objAddresslst[index].CustName + ", " + objAddresslst[index].CustMobile 
                            + ", " + objAddresslst[index].outletName + ", " + objAddresslst[index].shipmentAddress + ", " + objAddresslst[index].stateName + ", " + objAddresslst[index].cityName;
                        if (!string.IsNullOrEmpty(objAddresslst[index].fieldValueTxt))
                        {
                            objAddresslst[index].category = "GST Address";
                        }
                        else if (objAddresslst[index].category == "POS Individual")
                        {
                            objAddresslst[index].category = "Individual Address";
                        }
                        else
                        {
                            objAddresslst[index].category = "Company Address";
                        }
                    }

                    lstAddresslstcmp.ItemsSource = null;
                    lstAddresslstcmp.ItemsSource = objAddresslst;
                    ClickAddressLst = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Same as FilladressOfflineCMP, but for the mobile-number list; it also hides the spinner
        /// that the web search shows.
        /// </summary>
        private void FilladressOffline()
        {
            try
            {
                objAddresslst = new List<BuyerCompanyShipmentTBPL>();
                prgsubmitAddress.Visibility = Visibility.Collapsed;
                if ("1"== "1")
                {
                    objAddresslst = objSql.getBuyerCompanyShipmentTB(SearchTextAddress);
                    for (int index = 0; index < objAddresslst.Count; index++)
                    {
                        objAddresslst[index].DisplayName = objAddresslst[index].CustName + ", " + objAddresslst[index].CustMobile + ", " + objAddresslst[index].outletName + ", " + objAddresslst[index].shipmentAddress + ", " + objAddresslst[index].stateName + ", " + objAddresslst[index].cityName;
                        if (!string.IsNullOrEmpty(objAddresslst[index].fieldValueTxt))
                        {
                            objAddresslst[index].category = "GST Address";
                        }
                        else if (objAddresslst[index].category == "POS Individual")
                        {
                            objAddresslst[index].category = "Individual Address";
                        }
                        else
                        {
                            objAddresslst[index].category = "Company Address";
                        }
                    }

                    lstAddresslst.ItemsSource = null;
                    lstAddresslst.ItemsSource = objAddresslst;
                    ClickAddressLst = true;
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Each edit of the mobile box makes its text the search text, even when the search itself
        /// is skipped. A real edit forgets any chosen record (sr 0), opens the popup if it is
        /// closed, and refills it. isselectedAddress is reset on every call, so only the single
        /// change made by SelectAddress is skipped.
        /// </summary>
        private void textBox_TextChangedAddress(object sender, TextChangedEventArgs e)
        {
            SearchTextAddress = txtMobile.Text.ToString();
            try
            {
                if (isselectedAddress == false)
                {
                    BuyerCompanyShipmentTBSr = 0;
                    if (popAddressList.IsOpen == false)
                    {
                        popAddressList.IsOpen = true;
                    }
                    FilladressOffline();
                }
                isselectedAddress = false;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Same as the mobile box, for the business name. Both handlers write SearchTextAddress, so
        /// the box edited last decides what either list searches for.
        /// </summary>
        private void textBox_TextChangedAddressCmp(object sender, TextChangedEventArgs e)
        {
            SearchTextAddress = txtBusinesName.Text.ToString();
            try
            {
                if (isselectedAddresscmp == false)
                {
                    BuyerCompanyShipmentTBSr = 0;
                    if (popAddressListcmp.IsOpen == false)
                    {
                        popAddressListcmp.IsOpen = true;
                    }
                    FilladressOfflineCMP();
                }
                isselectedAddresscmp = false;
            }
            catch (Exception ex)
            {

            }
        }

     
        /// <summary>
        /// Arrow keys and Return stay with the list for moving and choosing. Up on the first row,
        /// or any other key, sends focus back to txtBusinesName so the user keeps typing in the
        /// search box.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchAddresscmp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Down)
            {
                if (lstAddresslstcmp.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtBusinesName.Focus();

                }
            }
            else
            {
                txtBusinesName.Focus();
            }
        }
        /// <summary>
        /// Same rule as the business-name list, returning focus to txtMobile.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchAddress(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Down)
            {
                if (lstAddresslst.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtMobile.Focus();

                }
            }
            else
            {
                txtMobile.Focus();
            }
        }
        /// <summary>
        /// Focusing the mobile box refills its popup from the current SearchTextAddress, which may
        /// still hold the business-name text if that box was edited last.
        /// </summary>
        private void OnGotKeyboardFocusAddressSearch(object sender, EventArgs e)
        {
            FilladressOffline();
        }
        private void OnGotKeyboardFocusAddressSearchCmp(object sender, EventArgs e)
        {
            FilladressOfflineCMP();
        }
        /// <summary>
        /// Any other field taking focus closes both address popups.
        /// </summary>
        private void OnGotKeyboardFocusAlltextBox(object sender, EventArgs e)
        {
            popAddressList.IsOpen = false;
            popAddressListcmp.IsOpen = false;
        }
      
        /// <summary>
        /// Down goes first to the labour list when its popup is open. Otherwise it enters the
        /// address list at row 0 if the popup shows rows, or else closes the popup and moves to the
        /// person name. Up closes the popup and returns to the country code; Tab only closes it and
        /// lets focus move on as usual.
        /// </summary>
        private void txtbx_KeyDownAddressSearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (PopLbrOn.IsOpen == true)
                {
                    lstLabour.Focus();
                }
                else
                {
                    if (lstAddresslst.Items.Count > 0 && popAddressList.IsOpen == true)
                    {
                        lstAddresslst.SelectedIndex = 0;
                        lstAddresslst.Focus();
                    }
                    else
                    {
                        popAddressList.IsOpen = false;
                        txtpersonname.Focus();
                    }
                }
            }
            else if (e.Key == Key.Up)
            {
                popAddressList.IsOpen = false;
                txtcountrycode.Focus();
            }
            else if (e.Key == Key.Tab)
            {
                popAddressList.IsOpen = false;
            }
        }
        /// <summary>
        /// Same rule for the business-name box: Down enters its list or moves to the address, and
        /// Up goes back to the email.
        /// </summary>
        private void txtbx_KeyDownAddressSearchCMP(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (lstAddresslstcmp.Items.Count > 0 && popAddressListcmp.IsOpen == true)
                {
                    lstAddresslstcmp.SelectedIndex = 0;
                    lstAddresslstcmp.Focus();
                }
                else
                {
                    popAddressListcmp.IsOpen = false;
                    txtaddress.Focus();
                }
            }
            else if (e.Key == Key.Up)
            {
                popAddressListcmp.IsOpen = false;
                txtemail.Focus();
            }
            else if (e.Key == Key.Tab)
            {
                popAddressListcmp.IsOpen = false;
            }
        }
        /// <summary>
        /// Down and Up walk the customer fields in form order: country code, mobile, person name,
        /// email, business name, address, city, state, pincode, GST number. Moves into the mobile
        /// and business-name boxes happen here. Moves out of them are left to their search
        /// handlers, which first offer Down to the popup list. Down from GST and Up from the
        /// country code do nothing.
        /// </summary>
        private void txtbx_KeyDownAlltextbox(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (txtcountrycode.IsFocused == true)
                {
                    txtMobile.Focus();
                }
                else if (txtpersonname.IsFocused == true)
                {
                    txtemail.Focus();
                }
                else if (txtemail.IsFocused == true)
                {
                    txtBusinesName.Focus();
                }
                else if (txtaddress.IsFocused == true)
                {
                    txtcity.Focus();
                }
                else if (txtcity.IsFocused == true)
                {
                    txtsate.Focus();
                }
                else if (txtsate.IsFocused == true)
                {
                    txtpincode.Focus();
                }

                else if (txtpincode.IsFocused == true)
                {
                    txtgstNo.Focus();
                }
            }
            else if (e.Key == Key.Up)
            {
                if (txtpersonname.IsFocused == true)
                {
                    txtMobile.Focus();
                }
                else if (txtemail.IsFocused == true)
                {
                    txtpersonname.Focus();
                }
                else if (txtaddress.IsFocused == true)
                {
                    txtBusinesName.Focus();
                }
                else if (txtcity.IsFocused == true)
                {
                    txtaddress.Focus();
                }
                else if (txtsate.IsFocused == true)
                {
                    txtcity.Focus();
                }
                else if (txtpincode.IsFocused == true)
                {
                    txtsate.Focus();
                }

                else if (txtgstNo.IsFocused == true)
                {
                    txtpincode.Focus();
                }
            }
        }
        /// <summary>
        /// Refills the salesperson list when the search box takes focus, then clears Clicksales.
        /// </summary>
        private void OnGotKeyboardFocusEmployeeSearch(object sender, EventArgs e)
        {
            FillEmployee();
            Clicksales = false;
        }
        /// <summary>
        /// Down moves into the salesperson list at row 0 when it has rows; other keys stay with the
        /// text box.
        /// </summary>
        private void txtbx_KeyDownEmployeeSearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (lstsaleperson.Items.Count > 0)
                {
                    lstsaleperson.SelectedIndex = 0;
                    lstsaleperson.Focus();
                }
            }
        }
        /// <summary>
        /// Same rule as the address lists, returning focus to txtsearchsale.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchEmployee(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Down)
            {
                if (lstsaleperson.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtsearchsale.Focus();

                }
            }
            else
            {
                txtsearchsale.Focus();
            }
        }
        /// <summary>
        /// Unlike the search-list handlers, Down is not among the kept keys here. Down, as well as
        /// any typed key, sends focus to txtMobile; only Up, Return, Left and Right stay.
        /// </summary>
        private void ListViewItem_PreviewKeyDownAddress(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right)
            {

            }
            else
            {
                txtMobile.Focus();
            }
        }

        /// <summary>
        /// Refilters the state list whenever this box takes focus, so the list always matches its
        /// current text.
        /// </summary>
        private void OnGotKeyboardFocusState(object sender, EventArgs e)
        {
            FillStateList();
        }
        /// <summary>
        /// Down moves into the state list at row 0 when it has rows.
        /// </summary>
        private void txtbx_KeyDownStateSearch(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                if (lststatelst.Items.Count > 0)
                {
                    lststatelst.SelectedIndex = 0;
                    lststatelst.Focus();
                }
            }
        }
        /// <summary>
        /// Refilters on each edit. The exception is one change after SelectState sets
        /// isselectedState, which is cleared on every call.
        /// </summary>
        private void textBox_TextChangedState(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (isselectedState == false)
                {
                    FillStateList();
                }
                isselectedState = false;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Same rule as the other lists, returning focus to txtsearchdstate.
        /// </summary>
        private void ListViewItem_PreviewKeyDownSearchState(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Return || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Down)
            {
                if (lststatelst.SelectedIndex == 0 && e.Key == Key.Up)
                {
                    txtsearchdstate.Focus();

                }
            }
            else
            {
                txtsearchdstate.Focus();
            }
        }
     
        private void lvItems_SelectionChangedPaymentMode(object sender, MouseButtonEventArgs e)
        {
            SelectPaymentMode();
        }

        /// <summary>
        /// The chosen item's State property carries the mode name. All amount, reference and remark
        /// boxes are cleared first, so nothing from a previous mode carries over.
        /// </summary>
        private void SelectPaymentMode()
        {
            try
            {
                int index = lstpaymentmode.SelectedIndex;
                if (index >= 0 && lstPaymentModeList.Count > index)
                {
                    txtpaymentmode.Text = lstPaymentModeList[index].State;
                    

                    txtcardamt.Text = "";
                    txtcashamt.Text = "";
                    txtcardreference.Text = "";
                    txtwalletrefernce.Text = "";
                    txtwalletamt.Text = "";
                    txtpaymentremarks.Text = "";
                    string paymentMode = lstPaymentModeList[index].State;
                    // Card, Wallet, Split and Bank go to OpensplitBill with the mode name. This
                    // branch closes the picker but leaves the page dimmed and not hit-testable.
                    // Any other mode restores the page and focuses the tender box.
                    if (paymentMode == "Card" || paymentMode == "Wallet" || paymentMode == "Split" || paymentMode == "Bank")
                    {
                        PaymentMode.IsOpen = false;
                        OpensplitBill(paymentMode);
                    }
                    else
                    {
                        
                        this.IsHitTestVisible = true;
                            this.Opacity = 1;
                            PaymentMode.IsOpen = false;
                        // The caret is put at the end first, so typed digits append to the amount
                        // already there.
                        if (txttendorAmt.Text.Length > 0)
                            txttendorAmt.CaretIndex = txttendorAmt.Text.Length;
                       txttendorAmt.Focus();

                    }
                }
                    // The picker list is emptied whatever was selected; Fillpaymode refills it
                    // when the picker next opens.
                    lstpaymentmode.ItemsSource = null;
            }
            catch (Exception ex)
            {

            }
        }


        private void lvItems_SelectionChangedState(object sender, MouseButtonEventArgs e)
        {
            SelectState();
        }

        /// <summary>
        /// Puts the chosen state into the form, then moves on to the pincode field. isselectedState
        /// stops the resulting text change from filtering the list again. While the new-address
        /// form is open, its own state box opened the picker: the state goes there and that form
        /// stays in front.
        /// </summary>
        private void SelectState()
        {
            try
            {
                int index = lststatelst.SelectedIndex;
                if (index >= 0 && lstStateList.Count > index && popaddressNew.IsOpen)
                {
                    txtstate.Text = lstStateList[index].State;
                    popState.IsOpen = false;
                    isselectedState = true;
                    txtPincodeNew.Focus();
                }
                else if (index >= 0 && lstStateList.Count > index)
                {
                    txtsate.Text = lstStateList[index].State;
                    this.IsHitTestVisible = true;
                    this.Opacity = 1;
                    popState.IsOpen = false;
                    isselectedState = true;
                        txtpincode.Focus();
                }
                lststatelst.ItemsSource = null;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// A team sync that is already running, by hand or from the count check, is left to
        /// finish.
        /// </summary>
        private void Button_Click_synTeam(object sender, RoutedEventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException on a busy BackgroundWorker, which
            // the IsBusy check avoids.
            if (!backgroundWorkerTeam.IsBusy)
                backgroundWorkerTeam.RunWorkerAsync();
        }

        /// <summary>
        /// Swaps the pending-upload icon and count for a progress indicator while the upload runs,
        /// then shows them again with the count of bills still pending.
        /// </summary>
        private void Button_Click_synPendinguppload(object sender, RoutedEventArgs e)
        {
            imgpending.Visibility = Visibility.Collapsed;
            pgrsyncpending.Visibility = Visibility.Visible;
            txtpendingupload.Visibility = Visibility.Collapsed;
            // The lambda is handed to InsertProduct.BackgroundWorkerForm and puts the icon and
            // count back when invoked. It reads the count again through
            // objSql.getPendingOrdersCount rather than working it out here.
            InsertProduct.BackgroundWorkerForm((s, a) =>
            {
                txtpendingupload.Text = objSql.getPendingOrdersCount() + "";
                pgrsyncpending.Visibility = Visibility.Collapsed;
                imgpending.Visibility = Visibility.Visible;
                txtpendingupload.Visibility = Visibility.Visible;
            });
        }

        /// <summary>
        /// Syncs parties and outlet details together; a party sync already running is left to
        /// finish.
        /// </summary>
        private void Button_Click_synParty(object sender, RoutedEventArgs e)
        {
            if (!backgroundWorkerParty.IsBusy)
                backgroundWorkerParty.RunWorkerAsync();
            // Outlet details are synced on every click, even when the party worker was busy and so
            // was not restarted.
            SyncOutletDetails.BackgroundWorkerForm();
        }

        /// <summary>
        /// Each bill-type button resets all four borders through clearBackground, then highlights
        /// its own and sets UserBillType to that type's code. Exactly one type therefore shows as
        /// selected.
        /// </summary>
        private void Button_Click_Purchasereturn(object sender, RoutedEventArgs e)
        {
            clearBackground();
            brdpurchasereturn.Background = (Brush)new BrushConverter().ConvertFromString("#fe8319");
            UserBillType = 29;
        }
        private void Button_Click_Sale(object sender, RoutedEventArgs e)
        {
            clearBackground();
            brdsale.Background = (Brush)new BrushConverter().ConvertFromString("#fe8319");
            UserBillType = 8;
        }

        private void Button_Click_purchase(object sender, RoutedEventArgs e)
        {
            clearBackground();
            brdpurchase.Background = (Brush)new BrushConverter().ConvertFromString("#fe8319");
            UserBillType = 12;
        }

        private void Button_Click_SaleReturn(object sender, RoutedEventArgs e)
        {
            clearBackground();
            brdsalereturn.Background = (Brush)new BrushConverter().ConvertFromString("#fe8319");
            UserBillType = 18;
        }

        /// <summary>
        /// Paints all four bill-type borders in the unselected colour. It must run before a button
        /// sets its own highlight, or the previous choice would stay highlighted.
        /// </summary>
        private void clearBackground()
        {

            brdpurchasereturn.Background = (Brush)new BrushConverter().ConvertFromString("#100840");
            brdsalereturn.Background = (Brush)new BrushConverter().ConvertFromString("#100840");
            brdpurchase.Background = (Brush)new BrushConverter().ConvertFromString("#100840");
            brdsale.Background = (Brush)new BrushConverter().ConvertFromString("#100840");
        }

        /// <summary>
        /// The product sync is skipped while the worker is busy, since RunWorkerAsync would throw
        /// on a running worker.
        /// </summary>
        private void Button_Click_synProduct(object sender, RoutedEventArgs e)
        {
            if (!backgroundWorkerProduct.IsBusy)
                backgroundWorkerProduct.RunWorkerAsync();
        }
      
        /// <summary>
        /// The Sync All button is hidden first so it cannot be pressed again while these three
        /// workers run. A worker already running, from a single sync or the count check, is left
        /// to finish.
        /// </summary>
        private void Button_Click_synProductAll(object sender, RoutedEventArgs e)
        {
            // This handler does not make btnsyncall visible again.
            btnsyncall.Visibility = Visibility.Collapsed;
            if (!backgroundWorkerProduct.IsBusy)
                backgroundWorkerProduct.RunWorkerAsync();
            if (!backgroundWorkerParty.IsBusy)
                backgroundWorkerParty.RunWorkerAsync();
            if (!backgroundWorkerTeam.IsBusy)
                backgroundWorkerTeam.RunWorkerAsync();
        }

       
    }
}
