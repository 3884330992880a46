/*
 * Shows the server's bill list for one bill-type code, with any orders still waiting in the local
 * database listed first. It also sends export requests, re-runs pending uploads and opens a detail
 * window for a clicked row. A single BackgroundWorker does every server call. DoWork reads the
 * date boxes through the Dispatcher and sends a GET whose endpoint depends on the shared download
 * flag. The completed handler either shows the export reply in a message box or turns the JSON
 * into OrderHistoryPL rows, appends them to mData and recomputes the totals. Navigation handlers
 * open another window and close this one.
 */
namespace GarnoNia.Pages
{
    using MaterialDesignThemes.Wpf;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.Linq;
    using System.Net;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using GarnoNia.Windows;
    using WindowPosPL;

    /// <summary>
    /// Interaction logic for OrderHistory.xaml
    /// </summary>
    /// 
    public partial class OrderHistory : Window
    {
        /// <summary>
        /// After the constructor this holds the work-area width minus 40, which is also the width
        /// of the header grid.
        /// </summary>
        double width;
        /// <summary>
        /// One worker serves the first load, search, both exports and the refresh after an upload.
        /// Because RunWorkerAsync throws while the worker is busy, the handlers check IsBusy before
        /// starting it.
        /// </summary>
        BackgroundWorker backgroundWorker1 = null;
        /// <summary>
        /// Rows bound to lstproduct. It starts with the local pending orders, and every list reply
        /// appends server rows to it. A search clears it first, so pending rows drop out until an
        /// upload retry reloads them.
        /// </summary>
        List<OrderHistoryPL> mData;
        /// <summary>
        /// Both DoWork and the completed handler read this flag. The IsBusy checks keep it from
        /// changing mid-request, so a request is handled in the same mode it was sent in.
        /// </summary>
        bool download = false;
        /// <summary>
        /// The item selected by the previous click. The click handler deselects it so that only one
        /// row stays selected.
        /// </summary>
        ListViewItem oldItem = null;
        /// <summary>
        /// The code sent to the server as Billtype. It also chooses the page labels, the Type text
        /// and which detail window a row opens.
        /// </summary>
        string Billtype = "";
        /// <summary>
        /// Which date box the calendar popup fills: 0 is the from-date and 1 is the to-date.
        /// </summary>
        int DateClicktype = 0;
        /// <summary>
        /// Stops SelectedDatesChanged from acting twice. Removing the picked date from the calendar
        /// raises the event again, and this flag makes that second call do nothing.
        /// </summary>
        bool checkSelect = false;
        DbConnection objSql;

        /// <summary>
        /// Copied from each list reply; only the completed handler assigns it.
        /// </summary>
        int TotalRecords;
        /// <summary>
        /// Sent with every request. Only the export links set it, so it keeps the last export's
        /// value, and later list requests send that value too.
        /// </summary>
        string cmd = "";
        /// <summary>
        /// A copy of the search box taken on the UI thread, because DoWork runs on another thread
        /// and cannot read the control.
        /// </summary>
        string Searchtxt = "";

        /// <summary>
        /// Each paging button passes one of these to Navigate as an int. PageCountChange has no
        /// explicit value, so it follows Last as 5.
        /// </summary>
        private enum PagingMode
        {
            First = 1,
            Next = 2,
            Previous = 3,
            Last = 4,
            PageCountChange,
        }

        int pageIndex = 1;
        int numberOfRecPerPage;
        /// <summary>
        /// The code passed in, such as "10" or "29", is stored before the labels are chosen and
        /// before the first request reads it.
        /// </summary>
        public OrderHistory(string Billtype)
        {

            InitializeComponent();
            objSql = new DbConnection(0);
            this.Billtype = Billtype;
            txtName.Text = Properties.Settings.Default.Name;
            txtposId.Text = "POS id: " + Properties.Settings.Default.Userid;
            width = SystemParameters.WorkArea.Width;

            double height = SystemParameters.WorkArea.Height;
            // The list height and header width follow the screen's work area, less fixed margins
            // of 210 and 40.
            lstproduct.Height = height - 210;
            width = width - 40;
            grdorderheader.Width = width;
            mData = new List<OrderHistoryPL>();
            // Pending local orders are loaded synchronously, so they appear before any server
            // rows.
            mData = objSql.getPendingOrders("");
            // The pending count and the retry link are shown only when at least one local order is
            // waiting.
            if (mData.Count > 0)
            {
                txtpending.Text = "Pending Upload: " + mData.Count.ToString();
                txtclickupload.Visibility = Visibility.Visible;
            }
            lstproduct.ItemsSource = mData;

            // Starts the first list request. Its rows are appended after the pending rows already
            // in mData.
            BackgroundWorkerForm();

            // Only code 18 shows the purchase-return button. Any code not listed here, such as 8,
            // gets the Sale labels.
            if (Billtype == "5")
            {
                txtpageName.Text = "Proforma";
                txtbilltype.Text = "Proforma No.";
                txtinvoiceDwn.Text = "Proforma List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
              
            }
            else if (Billtype == "10")
            {
                txtpageName.Text = "Active Order";
                txtbilltype.Text = "Order No.";
                txtinvoiceDwn.Text = "Order List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
            }
            else if (Billtype == "31")
            {
                txtpageName.Text = "Draft Order";
                txtbilltype.Text = "Draft No.";
                txtinvoiceDwn.Text = "Draft List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
            }
            else if (Billtype == "29")
            {
                txtpageName.Text = "Sale Return";
                txtbilltype.Text = "Sale Return No.";
                txtinvoiceDwn.Text = "Sale Return List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
            }
            else if (Billtype == "18")
            {
                btnpurchasereturn.Visibility = Visibility.Visible;
                txtpageName.Text = "Purchase Return";
                txtbilltype.Text = "Purchase Rtn No.";
                txtinvoiceDwn.Text = "Purchase Return List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
            }
            else if (Billtype == "270")
            {
                txtpageName.Text = "Stock Transfer (Outwards)";
                txtbilltype.Text = "Invoice No.";
                txtinvoiceDwn.Text = "Sale List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
            }
            else if (Billtype == "271")
            {
                txtpageName.Text = "Stock Transfer (Inwards)";
                txtbilltype.Text = "Invoice No.";
                txtinvoiceDwn.Text = "Sale List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
            }
            else
            {
                txtpageName.Text = "Sale";
                txtbilltype.Text = "Invoice No.";
                txtinvoiceDwn.Text = "Sale List To Excel";
                txtPrdDwn.Text = "Product List To Excel";
            }
            // In this format the "01" is copied literally, so the from-date is the first day of
            // the current month. The to-date below is today.
            txtfromdate.Text = string.Format("{0:01-MMM-yyyy}", DateTime.Now);
            txttodate.Text = string.Format("{0:dd-MMM-yyyy}", DateTime.Now);
        }

        private void Button_ClickPurchasereturn(object sender, RoutedEventArgs e)
        {
        }
        private void Button_ClickSearch(object sender, RoutedEventArgs e)
        {
            try
            {
                // As with the export links, a search during a running request does nothing.
                if (backgroundWorker1.IsBusy)
                    return;
                // Resets to list mode. Any earlier results and pending rows are cleared before the
                // new reply arrives.
                download = false;
                mData.Clear();
                // Setting ItemsSource to null and back makes the ListView redraw, because a
                // List<T> raises no change notifications.
                lstproduct.ItemsSource = null;
                lstproduct.ItemsSource = mData;
                Searchtxt = txtsearch.Text;
                backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception ex)
            {

            }
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Logging out clears the stored session values and saves them, so the next start shows
            // Login with no user.
            Properties.Settings.Default.Loginkey = "";
            Properties.Settings.Default.Name = "";
            Properties.Settings.Default.Mobile = "";
            Properties.Settings.Default.LoginID = "";
            Properties.Settings.Default.Userid = "";
            Properties.Settings.Default.Save();
            Login login = new Login();
            login.Show();
            this.Close();
        }
        private void BackgroundWorkerForm()
        {
            try
            {
                // DoWork and RunWorkerCompleted are each attached once here. The completed handler
                // runs on the UI thread, so it can update controls directly.
                backgroundWorker1 = new BackgroundWorker();
                backgroundWorker1.DoWork += BackgroundWorker1_DoWork;
                backgroundWorker1.RunWorkerCompleted += BackgroundWorker1_RunWorkerCompleted;
                backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception dd)
            {
            }
        }
        private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {

            try
            {
                string fromDate = "", toDate = "";
                // Controls belong to the UI thread, so the progress bar is shown and the date
                // texts are read inside Dispatcher.Invoke. The call blocks until that work is
                // done.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    if (download)
                        pgrinvoicedwn.Visibility = Visibility.Visible;
                    else
                        pgrinvoice.Visibility = Visibility.Visible;
                    fromDate = txtfromdate.Text;
                    toDate = txttodate.Text;
                }));
                // The user id and login key go out as query parameters on every request.
                string Userid = Properties.Settings.Default.Userid;
                string key = Properties.Settings.Default.Loginkey;

                // Each QueryString pair is added to the URL that DownloadString requests. An empty
                // Searchtxt or cmd is still sent, as an empty value.
                WebClient wc1 = new WebClient();
                wc1.QueryString.Add("Userid", Userid);
                wc1.QueryString.Add("Tokenkey", key);
                wc1.QueryString.Add("buyerTxt", Searchtxt.Trim());
                wc1.QueryString.Add("Billtype", Billtype);
                wc1.QueryString.Add("fromDate", fromDate);
                wc1.QueryString.Add("toDate", toDate);
                wc1.QueryString.Add("cmd", cmd);
                string reply = "";
                // download picks the export endpoint; otherwise the list endpoint is used. The
                // call blocks this worker thread until the reply arrives.
                if (download)
                    reply = wc1.DownloadString(CommonFunction.BASE_URL + "viaGetInvoiceExport");
                else
                    reply = wc1.DownloadString(CommonFunction.BASE_URL + "viaGetInvoiceList");
                // The raw reply text goes to the completed handler. If the call throws, e.Result
                // stays null.
                e.Result = reply;
            }
            catch (Exception dd)
            {
                // Shown from this thread; the completed handler still hides the progress bars.
                MessageBox.Show(dd.Message);
            }
        }
        private void textbox1_MouseLeftButtonDownfDt(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clearing checkSelect lets the next date pick take effect. The window is dimmed
                // and stops taking clicks until a date is picked or Cancel is pressed.
                checkSelect = false;
                DateClicktype = 0;
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                popDate.IsOpen = true;
            }
            catch (Exception dd)
            {

            }
        }
        private void textbox1_MouseLeftButtonDownLadInvoice(object sender, MouseButtonEventArgs e)
        {
            // A click during a running request does nothing, so the running request keeps the
            // mode it was started in.
            if (backgroundWorker1.IsBusy)
                return;
            // download and cmd are set before the worker starts, so DoWork sends this request to
            // the export endpoint with cmd "Download".
            download = true;
            cmd = "Download";
            try
            {
                backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception dd)
            {

            }
        }
        private void textbox1_MouseLeftButtonDownLadProduct(object sender, MouseButtonEventArgs e)
        {
            if (backgroundWorker1.IsBusy)
                return;
            download = true;
            // Same as the invoice export, but with cmd "ProdTxLst".
            cmd = "ProdTxLst";
            try
            {
                backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception dd)
            {

            }
        }
        private void textbox1_MouseLeftButtonDownRetryUpload(object sender, MouseButtonEventArgs e)
        {
            try
            {
                txtclickupload.Visibility = Visibility.Hidden;
                txtpending.Visibility = Visibility.Hidden;
                pgruploading.Visibility = Visibility.Visible;
                // The upload links are hidden and the spinner shown while the upload worker runs;
                // afterwards they come back if bills are still pending, and the list is fetched
                // again so uploaded bills show as the server's rows.
                InsertProduct.BackgroundWorkerForm((s, a) =>
                {
                    int pending = objSql.getPendingOrdersCount();
                    pgruploading.Visibility = Visibility.Hidden;
                    txtpending.Text = "Pending Upload: " + pending;
                    txtpending.Visibility = pending > 0 ? Visibility.Visible : Visibility.Hidden;
                    txtclickupload.Visibility = txtpending.Visibility;
                    // A fresh pending list replaces mData. The refetch then appends server rows
                    // after it, which rebuilds the same layout as the constructor.
                    mData = objSql.getPendingOrders("");
                    lstproduct.ItemsSource = mData;
                    download = false;
                    if (!backgroundWorker1.IsBusy)
                        backgroundWorker1.RunWorkerAsync();
                });
            }
            catch (Exception dd)
            {

            }
        }
        private void textbox1_MouseLeftButtonDowntDt(object sender, MouseButtonEventArgs e)
        {
            try
            {
                checkSelect = false;
                // Same as the from-date handler, except that the picked date goes to the to-date
                // box.
                DateClicktype = 1;
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                popDate.IsOpen = true;
            }
            catch (Exception dd)
            {

            }
        }
        private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Both progress bars are hidden first, so they disappear even when the code below
                // throws.
                pgrinvoice.Visibility = Visibility.Hidden;
                pgrinvoicedwn.Visibility = Visibility.Hidden;
                // A failed request leaves Result null. ToString then throws into the empty catch,
                // and the list stays as it was.
                string reply = e.Result.ToString();

                // An export reply is shown as it is. A list reply of 10 characters or fewer is
                // ignored without changing mData.
                if (download)
                    MessageBox.Show(reply);
                else if (reply.Length > 10)
                {
                    // The reply is parsed as a BillingTBList. Its objBillLst entries become rows,
                    // and TotalRecords is kept from the same object.
                    BillingTBList billinglList = Newtonsoft.Json.JsonConvert.DeserializeObject<BillingTBList>(reply);
                    TotalRecords = billinglList.TotalRecords;
                    if (billinglList.objBillLst != null)
                    {
                        // Server rows are numbered from 1 in each reply, so Sr is never 0 for
                        // them. The click handler relies on this to tell server rows from local
                        // pending rows.
                        int i = 0;
                        foreach (billingNTBPL billinglist in billinglList.objBillLst)
                        {
                            i++;

                            OrderHistoryPL OH = new OrderHistoryPL();
                            OH.Sr = i;
                            if (!string.IsNullOrEmpty(billinglist.keyCmpName))
                                OH.BuyerCompany = billinglist.keyCmpName;
                            else
                                OH.BuyerCompany = string.Empty;
                            if (!string.IsNullOrEmpty(billinglist.customerName))
                            {
                                OH.KeyContact = billinglist.customerName;
                            }
                            else
                                OH.KeyContact = string.Empty;
                            // The bill date is formatted as day-month-year with a 24-hour time,
                            // for example 05-Jan-… 14:30.
                            OH.CreateDate = string.Format("{0:dd-MMM-yyyy HH:mm}", billinglist.billDate);
                            OH.OrderId = billinglist.sr.ToString();
                            // Both branches use invoiceNumber and fall back to sr when it is
                            // empty, so every row gets a non-empty InvoiceNo.
                            if (billinglist.billType == 0
                                || billinglist.billType == 1 ||
                                billinglist.billType == 6)
                            {
                                if (string.IsNullOrEmpty(billinglist.invoiceNumber))
                                    OH.InvoiceNo = billinglist.sr.ToString();
                                else
                                    OH.InvoiceNo = billinglist.invoiceNumber;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(billinglist.invoiceNumber))
                                    OH.InvoiceNo = billinglist.sr.ToString();
                                else
                                    OH.InvoiceNo = billinglist.invoiceNumber;
                            }
                            // For code 18 every row is labelled Purchase Return. Otherwise the
                            // label comes from the row's own billType.
                            if(Billtype == "18")
                                OH.Type = "Purchase Return";
                            else
                                OH.Type = CommonFunction.saleInvoiceType(billinglist.billType);
                            // The seller column shows the store name, or the company name when the
                            // store name is empty.
                            if (!string.IsNullOrEmpty(billinglist.storeName))
                                OH.SellerBranch = billinglist.storeName;
                            else
                                OH.SellerBranch = billinglist.cmpName;
                            // For billType 11 the quantity gets a minus sign, so a quantity of 5
                            // becomes "-5" and lowers the quantity total.
                            if (billinglist.billType == 11)
                                OH.BillQt = "-" + billinglist.proQuant;
                            else
                                OH.BillQt = billinglist.proQuant.ToString();
                            // The amount column uses paidAmt for type 2 and tdsAmt for type 4;
                            // every other type uses ttBilAmt. "G29" drops trailing zeros from a
                            // decimal, so 12.50 shows as 12.5.
                            if (billinglist.billType == 2)//Hold
                                OH.BillAmt = billinglist.paidAmt.ToString("G29");
                            else if (billinglist.billType == 4)//TDS
                                OH.BillAmt = billinglist.tdsAmt.ToString("G29");
                            else if (billinglist.billType == 11)//stock audit
                                OH.BillAmt = billinglist.ttBilAmt.ToString("G29");
                            else
                                OH.BillAmt = billinglist.ttBilAmt.ToString("G29");
                            // The payment columns always show two decimals, so 7 becomes "7.00".
                            OH.CashAmt = billinglist.CashAmt.ToString("0.00");
                            OH.CardAmt = billinglist.CardAmt.ToString("0.00");
                            OH.WalletAmt = billinglist.WalletAmt.ToString("0.00");
                            OH.BankAmt = billinglist.BankAmt.ToString("0.00");

                            mData.Add(OH);
                        }
                        // The totals cover every row in mData, pending rows included, and parse
                        // the strings back to decimals. Math.Round rounds halves to even, so 2.5
                        // gives 2 and 3.5 gives 4. A string that fails to parse throws, which
                        // skips the totals and the refresh below.
                        txtbillqty.Text = Math.Round(mData.Sum(d => Convert.ToDecimal(d.BillQt)), 0).ToString();
                        txtbillAmt.Text = Math.Round(mData.Sum(d => Convert.ToDecimal(d.BillAmt)), 0).ToString();
                        txtcash.Text = Math.Round(mData.Sum(d => Convert.ToDecimal(d.CashAmt)), 0).ToString();
                        txtcard.Text = Math.Round(mData.Sum(d => Convert.ToDecimal(d.CardAmt)),0).ToString();
                        txtwallet.Text = Math.Round(mData.Sum(d => Convert.ToDecimal(d.WalletAmt)),0).ToString();
                        txtbank.Text = Math.Round(mData.Sum(d => Convert.ToDecimal(d.BankAmt)),0).ToString();
                        // Rebinding redraws the list with the rows just appended.
                        lstproduct.ItemsSource = null;
                        lstproduct.ItemsSource = mData;
                        txttotalCount.Text = mData.Count.ToString();
                    }

                }
            }
            catch (Exception dd)
            {

            }
        }
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The handler runs on PreviewMouseLeftButtonDown, before the ListView's own selection.
            // Clicking an item that is not selected selects it here, so SelectedIndex points to
            // the clicked row.
            ListViewItem temp = sender as ListViewItem;
            if (temp != null)
            {
                int sindex = -1;
                if (temp.IsSelected)
                {
                    sindex = lstproduct.SelectedIndex;
                }
                else
                {
                    // The previously clicked item is deselected first, so only one row stays
                    // selected.
                    if (oldItem != null)
                        oldItem.IsSelected = false;
                    temp.IsSelected = true;
                    sindex = lstproduct.SelectedIndex;
                }
                oldItem = temp;
                // The index taken from SelectedIndex picks the mData row, since the list is bound
                // to mData.
                if (sindex < mData.Count())
                {
                    // A row with Sr 0 is a local pending order. It opens the offline view using
                    // the details read from the local database by InvoiceNo.
                    if (mData[sindex].Sr == 0)
                    {
                        billingNTB billtablepl = objSql.getOrderDetails(mData[sindex].InvoiceNo);
                        InvoiceViewOffline frm = new InvoiceViewOffline(mData[sindex].InvoiceNo, billtablepl);
                        frm.Show();
                    }
                    else if (Billtype == "29")
                    {
                        // Sale returns pass OrderId as both arguments. Code 271 passes OrderId and
                        // InvoiceNo, and every other code passes OrderId with an empty second
                        // value.
                        InvoiceDetails frm = new InvoiceDetails(mData[sindex].OrderId, mData[sindex].OrderId);
                        frm.Show();
                    }
                    else if (Billtype == "271")
                    {
                        InvoiceDetails frm = new InvoiceDetails(mData[sindex].OrderId,mData[sindex].InvoiceNo);
                        frm.Show();
                    }
                    else
                    {
                        InvoiceDetails frm = new InvoiceDetails(mData[sindex].OrderId,"");
                        frm.Show();
                    }
                    // Opening any detail window closes this one.
                    this.Close();
                }
            }
        }
        private void MonthlyCalendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the first change after the popup opens is handled. The Remove below raises this
            // event again, and checkSelect turns that call away.
            if (!checkSelect)
            {
                checkSelect = true;
                DateTime dateTime = Convert.ToDateTime(cldate.SelectedDate);
                if (DateClicktype == 0)
                    txtfromdate.Text = string.Format("{0:dd-MMM-yyyy}", dateTime);
                else if (DateClicktype == 1)
                    txttodate.Text = string.Format("{0:dd-MMM-yyyy}", dateTime);
                // The picked date is removed from the calendar, so choosing the same date next
                // time still raises a change.
                cldate.SelectedDates.Remove(cldate.SelectedDates[0]);
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popDate.IsOpen = false;
            }
        }
        private void Button_Click_CancelDate(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel restores the window without changing either date box.
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popDate.IsOpen = false;
            }
            catch
            {

            }
        }
        private void Button_Click_performance(object sender, RoutedEventArgs e)
        {

        }
        private void Button_Click_Openledger(object sender, RoutedEventArgs e)
        {
            // Opens the ledger and closes this window.
            Ledger ledger = new Ledger();
            ledger.Show();
            this.Close();
        }
        private void Button_Click_OpenSettings(object sender, RoutedEventArgs e)
        {
            Settings settings = new Settings();
            settings.Show();
            this.Close();
        }
        private void Button_Click_OpenCash(object sender, RoutedEventArgs e)
        {

        }
        private void Button_Click_OpenOrder(object sender, RoutedEventArgs e)
        {
            // Reopens this window with code 10, which shows the Active Order labels.
            OrderHistory sales = new OrderHistory("10");
            sales.Show();
            this.Close();
        }

        private void Button_Click_OpenProformaHistory(object sender, RoutedEventArgs e)
        {
            // Reopens this window with code 31, which shows the Draft Order labels.
            OrderHistory sales = new OrderHistory("31");
            sales.Show();
            this.Close();
        }
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the billing window with argument 1.
            new BillingHost(1).Show();
            this.Close();
        }
        private void Button_Click_OpenOrderHistory(object sender, RoutedEventArgs e)
        {
            // Code 8 is not in the constructor's list, so the new window uses the Sale labels.
            OrderHistory porder = new OrderHistory("8");
            porder.Show();
            this.Close();
        }
        private void Button_Click_OpenMyStock(object sender, RoutedEventArgs e)
        {

        }
        private void Button_Click_OpenMyPurchase(object sender, RoutedEventArgs e)
        {

        }
        private void Fillpaging()
        {
            // The page-size choices are added as strings.
            cbNumberOfRecords.Items.Add("100");
            cbNumberOfRecords.Items.Add("500");
            cbNumberOfRecords.Items.Add("1000");
            cbNumberOfRecords.SelectedItem = 100;

        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            // Each paging handler passes its mode number to Navigate.
            Navigate((int)PagingMode.First);
        }
        private void btnNext_Click(object sender, EventArgs e)
        {
            Navigate((int)PagingMode.Next);
        }
        private void btnPrev_Click(object sender, EventArgs e)
        {
            Navigate((int)PagingMode.Previous);
        }
        private void btnLast_Click(object sender, EventArgs e)
        {
            Navigate((int)PagingMode.Last);
        }
        private void cbNumberOfRecords_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Navigate((int)PagingMode.PageCountChange);
        }
        private void Navigate(int mode)
        {
        }
    }
}
