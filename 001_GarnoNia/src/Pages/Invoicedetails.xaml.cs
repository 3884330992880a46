/*
 * Shows one bill. On construction a background worker downloads it as JSON, and the completion
 * handler fills in totals and payment modes, then runs Filladdress, FilladdressCustomer,
 * FillProduct, ShowProdcutTaxes and FillGridTaxwithHSN in turn. Three more workers list e-mail
 * addresses for the send popup, send the bill and delete a draft, each passing the saved user ID
 * and login key in the query string. Each DoWork shows a progress bar through Dispatcher.Invoke,
 * and its completion handler, which runs on the UI thread, restores the controls. Fields carry
 * state between steps: BillId names the bill, shpcmpSr comes from the loaded bill and StrEmail
 * from the send click.
 */
using GarnoNia.Properties;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WindowPosPL;
using static System.Net.Mime.MediaTypeNames;


namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for Invoicedetails.xaml
    /// </summary>
    public partial class InvoiceDetails : Window
    {
        /// <summary>
        /// Set to 2 by the constructor when a non-empty invoice number is passed in; otherwise it
        /// keeps the default value 0.
        /// </summary>
        int type;
        /// <summary>
        /// Id of the bill on show. It is sent as billID when loading, as Sr when e-mailing and as
        /// bl when deleting, so all three requests act on the same bill.
        /// </summary>
        string BillId = "";
        /// <summary>
        /// Invoice number from the caller. The constructor checks only its length, to switch the
        /// window into the purchase-return layout; nothing else here reads it.
        /// </summary>
        string invoiceNumber = "";
        /// <summary>
        /// Comma-separated recipient list. Button_Click_sendEmail rebuilds it before it starts
        /// backgroundWorkerEmail. That worker's DoWork sends it, and its completion handler repeats
        /// it in the success message, so it must not change while that worker runs.
        /// </summary>
        string StrEmail = "";
        /// <summary>
        /// Shipment serial of the logged-in company, read from Settings. It is compared with the
        /// bill's BuyerCompanyShipmentTBSr and keyCmpShipmentSr to label billType 29 and 18 bills
        /// as sale or purchase returns.
        /// </summary>
        int buyerCompanyShipmentTBSr;
        /// <summary>
        /// keyCmpShipmentSr of the loaded bill as text, sent as shpcmp when e-mail addresses are
        /// listed. It stays empty until the invoice download has completed and been parsed, so a
        /// list fetched before then sends an empty value.
        /// </summary>
        string shpcmpSr = "";
        /// <summary>
        /// One BackgroundWorker for each service call. The constructor creates and wires each one
        /// in its own BackgroundWorkerForm method; only backgroundWorker1 is started there, and the
        /// others start on button clicks.
        /// </summary>
        System.ComponentModel.BackgroundWorker backgroundWorkerEmailLst;
        System.ComponentModel.BackgroundWorker backgroundWorkerEmail;
        System.ComponentModel.BackgroundWorker backgroundWorker1;
        System.ComponentModel.BackgroundWorker backgroundWorkerDelete;

        /// <summary>
        /// Addresses shown in the send popup. The list lives as long as the window, so reopening
        /// the popup appends only addresses that are not already in it.
        /// </summary>
        List<RefBuyerNCmpAdressCls> objEmaillst = new List<RefBuyerNCmpAdressCls>();

        /// <summary>
        /// Whole parsed reply of the invoice download. It is replaced once parsing succeeds and
        /// passed to each Fill method along with its inner bill.
        /// </summary>
        ViewInvoicePL objresult = new ViewInvoicePL();
        /// <summary>
        /// Stores the ids, builds the XAML controls, then creates the four workers.
        /// BackgroundWorkerForm starts the invoice download at once, so InitializeComponent must
        /// run first, because that worker's DoWork reaches the controls through the Dispatcher.
        /// </summary>
        public InvoiceDetails(string BillId,string invoiceNumber)
        {
            this.BillId = BillId;
            this.invoiceNumber = invoiceNumber;
            InitializeComponent();
            // Read once here; a change to the setting later has no effect on an open window.
            this.buyerCompanyShipmentTBSr = Settings.Default.buyerCompanyShipmentTBSr;
            BackgroundWorkerForm();
            BackgroundWorkerFormDelete();
            BackgroundWorkerFormEmail();
            BackgroundWorkerFormEmailLst();
            // A non-empty invoice number shows the confirm border and relabels the generate button
            // for a purchase return.
            if (invoiceNumber.Length>0)
            {           
                brdconrim.Visibility = Visibility.Visible;
                txtgenrate.Text = "Generate Purchase Return";
                this.type = 2;
            }
            // A numeric PrintMargin setting becomes the top margin of the printable grid, while
            // left, right and bottom stay 40, 10 and 40. For example, a setting of 25 gives
            // Thickness(40, 25, 10, 40). A missing or non-numeric value leaves the margin set in
            // XAML.
            if (!string.IsNullOrEmpty(Settings.Default.PrintMargin) && CommonFunction.IsNumber(Settings.Default.PrintMargin))
            {
                grdprint.Margin = new Thickness(40, Convert.ToInt32(Settings.Default.PrintMargin), 10, 40);
            }
            // In MRP mode the rate column heading reads MRP. This matches FillProduct and the tax
            // lists, which then use gross amounts and the MRP discount.
            if (Settings.Default.isShowMRPOn)
            {
                txtrateheading.Text = "MRP";
            }
        }
        private void Button_Click_saleresturn(object sender, RoutedEventArgs e)
        {
        }
        private void Button_Click_Exchange(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_allvouchers(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Dims the window and blocks clicks on it while the popup is open, then fetches the
        /// addresses in the background. Button_Click_Cancelpop undoes the dimming.
        /// </summary>
        private void Button_Click_SendEMail(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                popsendEmail.IsOpen = true;
                // If an earlier list request is still running, RunWorkerAsync throws
                // InvalidOperationException, and the catch ends the handler with the popup already
                // open.
                backgroundWorkerEmailLst.RunWorkerAsync();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Selecting every row in lstemail makes every listed address a recipient, because
        /// Button_Click_sendEmail reads SelectedItems.
        /// </summary>
        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            lstemail.SelectAll();
        }
        private void Button_Click_DeleteDraft(object sender, RoutedEventArgs e)
        {
            // The button goes only once the worker has started; a second click before that is
            // ignored while the delete runs.
            if (!backgroundWorkerDelete.IsBusy)
                backgroundWorkerDelete.RunWorkerAsync();
        }
        /// <summary>
        /// Clears the selection, so only the addresses typed into txtsendemail are sent.
        /// </summary>
        private void CheckBoxChangedUncheck(object sender, RoutedEventArgs e)
        {
            lstemail.UnselectAll();
        }
        private void Button_Click_genrateinvoice(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_OpenStock(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Logs out. It blanks the saved login key and user details and calls Save so the cleared
        /// values persist, then opens the login window and closes this one.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Settings.Default.Loginkey = "";
            Settings.Default.Name = "";
            Settings.Default.Mobile = "";
            Settings.Default.LoginID = "";
            Settings.Default.Userid = "";
            Settings.Default.Save();
            Pages.Login win = new Pages.Login();
            win.Show();
            Close();
        }

        /// <summary>
        /// Hands the printable grid to InvoiceViewOffline.PrintInvoice. The top margin set in the
        /// constructor applies to that grid.
        /// </summary>
        private void PrintSimpleTextButton_Click(object sender, RoutedEventArgs e)
        {
            InvoiceViewOffline.PrintInvoice(grdprint, true);
        }

        private void Button_Click_sendEmail(object sender, RoutedEventArgs e)
        {
            // As with the delete, a second click while the invoice is being sent is ignored.
            if (backgroundWorkerEmail.IsBusy)
                return;
            // Typed addresses come first; the selected list entries follow, each added after a
            // comma.
            StrEmail = txtsendemail.Text.ToString();
            List<RefBuyerNCmpAdressCls> objSelectedEmaillst = new List<RefBuyerNCmpAdressCls>();
            List<RefBuyerNCmpAdressCls> uniqueStores = new List<RefBuyerNCmpAdressCls>();
            foreach (object item in lstemail.SelectedItems)
            {
                // Each selected item is a RefBuyerNCmpAdressCls, because lstemail is bound to
                // objEmaillst.
                objSelectedEmaillst.Add((RefBuyerNCmpAdressCls)item);
            }
            // Duplicates among the selected rows are removed with ItemEqualityComparerN before
            // joining. With typed text A and selected rows B and C the result is A,B,C; with
            // nothing typed it is B,C.
            foreach (RefBuyerNCmpAdressCls store in objSelectedEmaillst.Distinct(new ItemEqualityComparerN()))
            {
                if (!string.IsNullOrEmpty(StrEmail))
                {
                    StrEmail = StrEmail + "," + store.EmailID;
                }
                else
                {
                    StrEmail = store.EmailID;
                }
            }
            // Sending starts only when the joined list is longer than five characters; otherwise
            // the click does nothing and no message is shown.
            if (StrEmail.Length > 5)
            {
                backgroundWorkerEmail.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Wires the address-list worker. Button_Click_SendEMail starts it; it is not started here.
        /// </summary>
        private void BackgroundWorkerFormEmailLst()
        {
            this.backgroundWorkerEmailLst = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEmailLst.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEmailLst_DoWork);
            this.backgroundWorkerEmailLst.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEmailLst_RunWorkerCompleted);
        }
        /// <summary>
        /// Runs on a worker thread, so the progress bar is shown through Dispatcher.Invoke, which
        /// waits until the UI thread has run the lambda.
        /// </summary>
        private void backgroundWorkerEmailLst_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                pgrmail.Visibility = Visibility.Visible;
            }
            );
            var userid = Settings.Default.Userid;
            var key = Settings.Default.Loginkey;
            var url = CommonFunction.BASE_URL + "viaCmpKeyEmailLst";
            // Sends the user id, the login key and the bill's shipment serial. The raw JSON reply
            // becomes e.Result, and an exception from DownloadString reaches the completion
            // handler as e.Error.
            using (var client = new System.Net.WebClient { QueryString = { { "userID", userid }, { "Tokenkey", key }, { "shpcmp", this.shpcmpSr } } })
            {
                var json = client.DownloadString(url);
                e.Result = json;
            }
        }
        /// <summary>
        /// Parses the reply as a list of RefBuyerNCmpAdressCls and turns each entry into up to two
        /// rows: one for EmailID and one for altEmailID.
        /// </summary>
        private void backgroundWorkerEmailLst_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                pgrmail.Visibility = Visibility.Collapsed;
                // After a failed download, reading e.Result throws, and the catch leaves the list
                // as it was; the progress bar has already been collapsed.
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<List<RefBuyerNCmpAdressCls>>(e.Result.ToString());

                // sr numbers the rows added by this call, starting from 1.
                int sr = 0;
                RefBuyerNCmpAdressCls objShowEmail;
                foreach (RefBuyerNCmpAdressCls item in result)
                {
                    
                    // An address already in objEmaillst is blanked and skipped, as is a null or
                    // empty one, so each address is listed once. For example, entries {A, alt B}
                    // and {B, alt C} give rows A, B and C, numbered 1 to 3.
                    String showEmail = item.EmailID;
                    if (objEmaillst.Count(j => j.EmailID == showEmail) > 0)
                    {
                        showEmail=string.Empty;
                    }
                    if (!string.IsNullOrEmpty(showEmail))
                    {
                        sr = sr + 1;
                        objShowEmail = new RefBuyerNCmpAdressCls();
                        objShowEmail.sr = sr;
                        objShowEmail.EmailID = showEmail;
                        objShowEmail.name = item.name;
                        objShowEmail.mobile = item.mobile;
                        objEmaillst.Add(objShowEmail);
                    }
                    // The alternate address gets the same duplicate check and takes the entry's
                    // name and mobile.
                    showEmail = item.altEmailID;
                    if (objEmaillst.Count(j => j.EmailID == showEmail) > 0)
                    {
                        showEmail = string.Empty;
                    }
                    if (!string.IsNullOrEmpty(showEmail))
                    {
                        sr = sr + 1;
                        objShowEmail = new RefBuyerNCmpAdressCls();
                        objShowEmail.sr = sr;
                        objShowEmail.EmailID = showEmail;
                        objShowEmail.name = item.name;
                        objShowEmail.mobile = item.mobile;
                        objShowEmail.sr = sr;
                        objEmaillst.Add(objShowEmail);
                    }
                }                
                // Setting ItemsSource to null first forces the list to rebuild. List<T> raises no
                // change events, and assigning the same list reference again would not show the
                // new rows.
                lstemail.ItemsSource = null;
                lstemail.ItemsSource = objEmaillst;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Wires the send worker. Button_Click_sendEmail starts it once StrEmail has been built.
        /// </summary>
        private void BackgroundWorkerFormEmail()
        {
            this.backgroundWorkerEmail = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerEmail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerEmail_DoWork);
            this.backgroundWorkerEmail.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerEmail_RunWorkerCompleted);
        }
        /// <summary>
        /// Swaps the submit button for a progress bar on the UI thread before the request goes out.
        /// </summary>
        private void backgroundWorkerEmail_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                btsubmit.Visibility = Visibility.Collapsed;
                pgrsendemail.Visibility = Visibility.Visible;
            }
            );
            // Calls SendGstMsgMobileN with BillId as Sr and StrEmail as Email; the reply text
            // becomes e.Result.
            var userid = Settings.Default.Userid;
            var key = Settings.Default.Loginkey;
            var url = CommonFunction.BASE_URL + "SendGstMsgMobileN";
            using (var client = new System.Net.WebClient { QueryString = { { "Userid", userid }, { "Tokenkey", key }, { "Sr", this.BillId }, { "Email", this.StrEmail } } })
            {
                var json = client.DownloadString(url);
                e.Result = json;
            }
        }
        private void backgroundWorkerEmail_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Controls are restored first, whatever the outcome, so that a later send can be
                // started from the popup.
                btsubmit.Visibility = Visibility.Visible;
                pgrsendemail.Visibility = Visibility.Collapsed;
                var result = e.Error != null ? e.Error.Message : e.Result.ToString();
                // The service replies "1" on success. Any other reply, or the request's error, is
                // shown as the message.
                if (result == "1")
                {
                    // On success the message names every recipient; for example, StrEmail A,B
                    // gives "Invoice sent to A,B".
                    txtmsg.Text = "Invoice sent to " + this.StrEmail;
                    txtmsg.Visibility = Visibility.Visible;
                }
                else
                {
                    txtmsg.Text = result;
                    txtmsg.Visibility = Visibility.Visible;
                }                
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Wires the invoice worker and starts it immediately, so the download begins while the
        /// constructor is still running.
        /// </summary>
        private void BackgroundWorkerForm()
        {
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.BackgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.BackgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker1.RunWorkerAsync();
        }
        private void BackgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {         
            // The loader is shown and the invoice panel hidden until the reply has been parsed.
            this.Dispatcher.Invoke(() =>
            {
                pgrinvoice.Visibility = Visibility.Visible;
                stkinvoice.Visibility = Visibility.Collapsed;
            }
            );
            // Fetches viaGetInvoiceDetails for BillId and hands the JSON text to the completion
            // handler as e.Result.
            var userid = Settings.Default.Userid;
            var key = Settings.Default.Loginkey;
            var url = CommonFunction.BASE_URL + "viaGetInvoiceDetails";
            using (var client = new System.Net.WebClient { QueryString = { { "Userid", userid }, { "Tokenkey", key }, { "billID", this.BillId } } })
            {
                var json = client.DownloadString(url);
                e.Result = json;
            }
        }
        private void BackgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // A failed download is reported, and the loading bar goes.
                if (e.Error != null)
                {
                    pgrinvoice.Visibility = Visibility.Collapsed;
                    MessageBox.Show(e.Error.Message);
                    return;
                }
                // A reply of ten characters or fewer is treated as empty: the invoice panel is
                // shown, but nothing in it is filled.
                var result = e.Result.ToString();
                // The panel becomes visible before parsing, so a short reply still reveals it with
                // whatever it held.
                pgrinvoice.Visibility = Visibility.Collapsed;
                stkinvoice.Visibility = Visibility.Visible;
                if (result.Length>10)
                {                   
                    // objresult.objBill is a billingPdfCls whose own objBill holds the bill
                    // header; the product, tax, receipt, address and tax-number lists sit beside
                    // it.
                    objresult = Newtonsoft.Json.JsonConvert.DeserializeObject<ViewInvoicePL>(result);
                    billingPdfCls objBill = objresult.objBill;
                    // The logo URL must be absolute, because new Uri with UriKind.Absolute throws
                    // for a relative or malformed value; the image is then loaded by BitmapImage
                    // from that address.
                    if (!string.IsNullOrEmpty(objBill.objBill.MycmpLogo))
                    {
                        imglogo.Source = new BitmapImage(new Uri(objBill.objBill.MycmpLogo, UriKind.Absolute));
                        imglogo.Visibility = Visibility.Visible;
                    }
                    // The terms border appears when remarks or terms exist, and each of the two
                    // texts is shown only if it is set.
                    if (!string.IsNullOrEmpty(objBill.objBill.billRemarks) || !string.IsNullOrEmpty(objBill.objBill.termsNConditions))
                    {
                        brdterandcondition.Visibility = Visibility.Visible;
                        if (!string.IsNullOrEmpty(objBill.objBill.billRemarks))
                        {
                            txtremarks.Text = objBill.objBill.billRemarks;
                            txtremarks.Visibility = Visibility.Visible;
                        }
                        if (!string.IsNullOrEmpty(objBill.objBill.termsNConditions))
                        {
                            txttermandcondition.Visibility = Visibility.Visible;
                            txttermandcondition.Text = objBill.objBill.termsNConditions;
                        }
                    }
                    // billType 31 shows the generate-invoice and delete-draft borders.
                    if (objBill.objBill.billType == 31)
                    {
                        brdgenrateinvoice.Visibility = Visibility.Visible;
                        brddeletedraft.Visibility = Visibility.Visible;
                    }
                    List<ReceiptPaymentModeDetails> objReceiptPaymentModeDetails = new List<ReceiptPaymentModeDetails>();
                    // Payment modes are totalled only for bills other than billType 11 and 24, and
                    // only when receipts exist; otherwise the payment list is bound empty.
                    if (objBill.objBill.billType != 11 && objBill.objBill.billType != 24)
                    {
                        if (objBill.objrcpt.Count > 0 && objBill.objrcpt.Count > 0)
                        {
                            decimal pCash = 0;
                            decimal pBank = 0;
                            decimal pCard = 0;
                            decimal pWallet = 0;
                            decimal pSaleReturn = 0;

                            // First pass. Payment-mode rows count only when the bill's own pType
                            // is 22, and each amount goes to cash, wallet, card or bank according
                            // to the row's pType: 1, 21, 6 or 26. Rows with any other pType are
                            // ignored.
                            foreach (ReceiptPaymentModeDetails item in objBill.objrcptPayMod)
                            {
                                if (item.pType == 1 && objBill.objBill.pType == 22)
                                {
                                    pCash = pCash + item.Amount;
                                }
                                else if (item.pType == 21 && objBill.objBill.pType == 22)
                                {
                                    pWallet = pWallet + item.Amount;
                                }
                                else if (item.pType == 6 && objBill.objBill.pType == 22)
                                {
                                    pCard = pCard + item.Amount;
                                }
                                else if (item.pType == 26 && objBill.objBill.pType == 22)
                                {
                                    pBank = pBank + item.Amount;
                                }
                            }

                            // Second pass. A receipt adds to its mode when its billType is 2 and
                            // subtracts when it is 30; billType 29 receipts add to sale return
                            // whatever their pType. Example: a pay-mode row of 100 with pType 1, a
                            // billType 2 cash receipt of 50 and a billType 30 cash receipt of 20
                            // leave pCash at 130.
                            foreach (Receiptdetails items in objBill.objrcpt)
                            {
                                if (items.billType == 2 && items.pType == 1)
                                {
                                    pCash = pCash + items.PaidAmt;
                                }
                                else if (items.billType == 30 && (items.pType == 1 || items.pType == 24))
                                {
                                    pCash = pCash - items.PaidAmt;
                                }
                                else if (items.billType == 2 && (items.pType == 2 || items.pType == 3 || items.pType == 4 || items.pType == 5 || items.pType == 7 || items.pType == 8 || items.pType == 10 || items.pType == 11 || items.pType == 12 || items.pType == 16 || items.pType == 26))
                                {
                                    // Bank collects every listed pType for billType 2 receipts;
                                    // the subtracting branch for billType 30 also accepts pType
                                    // 28.
                                    pBank = pBank + items.PaidAmt;
                                }
                                else if (items.billType == 30 && (items.pType == 2 || items.pType == 3 || items.pType == 4 || items.pType == 5 || items.pType == 7 || items.pType == 8 || items.pType == 10 || items.pType == 11 || items.pType == 12 || items.pType == 16 || items.pType == 26 || items.pType == 28 || items.pType == 26))
                                {
                                    pBank = pBank - items.PaidAmt;
                                }
                                else if (items.billType == 2 && (items.pType == 6 || items.pType == 9))
                                {
                                    pCard = pCard + items.PaidAmt;
                                }
                                else if (items.billType == 30 && (items.pType == 6 || items.pType == 9 || items.pType == 24 || items.pType == 29))
                                {
                                    // For billType 30, card subtractions also take pType 29; pType
                                    // 24 has already gone to cash above.
                                    pCard = pCard - items.PaidAmt;
                                }
                                else if (items.billType == 2 && items.pType == 21)
                                {
                                    pWallet = pWallet + items.PaidAmt;
                                }
                                else if (items.billType == 30 && (items.pType == 21 || items.pType == 27))
                                {
                                    // For billType 30, wallet subtractions also take pType 27.
                                    pWallet = pWallet - items.PaidAmt;
                                }
                                else if (items.billType == 29)
                                {
                                    pSaleReturn = pSaleReturn + items.PaidAmt;
                                }
                            }
                            // Only non-zero totals become rows, in the fixed order cash, card,
                            // bank, wallet, sale return, each with two decimals. A total that has
                            // gone negative after subtractions is listed too, for example "Cash: "
                            // with -20.00.
                            ReceiptPaymentModeDetails objxsx = new ReceiptPaymentModeDetails();

                            if (pCash != 0)
                            {
                                objxsx = new ReceiptPaymentModeDetails();
                                objxsx.strReceiptSr = "Cash: ";
                                objxsx.PaymendMode = pCash.ToString("0.00");
                                objReceiptPaymentModeDetails.Add(objxsx);
                            }
                            if (pCard != 0)
                            {
                                objxsx = new ReceiptPaymentModeDetails();
                                objxsx.strReceiptSr = "Card: ";
                                objxsx.PaymendMode = pCard.ToString("0.00");                            
                                objReceiptPaymentModeDetails.Add(objxsx);
                            }
                            if (pBank != 0)
                            {
                                objxsx = new ReceiptPaymentModeDetails();
                                objxsx.strReceiptSr = "Bank: ";
                                objxsx.PaymendMode = pBank.ToString("0.00");                            
                                objReceiptPaymentModeDetails.Add(objxsx);
                            }
                            if (pWallet != 0)
                            {
                                objxsx = new ReceiptPaymentModeDetails();
                                objxsx.strReceiptSr = "Wallet: ";
                                objxsx.PaymendMode = pWallet.ToString("0.00");                            
                                objReceiptPaymentModeDetails.Add(objxsx);
                            }
                            if (pSaleReturn != 0)
                            {
                                objxsx = new ReceiptPaymentModeDetails();
                                objxsx.strReceiptSr = "Sale Return: ";
                                objxsx.PaymendMode = pSaleReturn.ToString("0.00");                            
                                objReceiptPaymentModeDetails.Add(objxsx);
                            }

                        }
                    }
                    // Bill types 3, 5, 6 and 8 show the exchange button and the return border.
                    if (objBill.objBill.billType == 3 || objBill.objBill.billType == 6 || objBill.objBill.billType == 8 || objBill.objBill.billType == 5)
                    {
                        btnexchange.Visibility = Visibility.Visible;
                        brdreturn.Visibility = Visibility.Visible;
                    }

                    // Rebinding through null makes the list show the freshly built rows.
                    lstpaymentmode.ItemsSource = null;
                    lstpaymentmode.ItemsSource = objReceiptPaymentModeDetails;
                    // Title: the server's invoiceName wins. Otherwise billType 29 or 18 reads Sale
                    // Return when the buyer shipment serial is this company's, and Purchase Return
                    // when the key-company serial is. Any other bill takes
                    // CommonFunction.saleInvoiceType. The sale-return test comes first, so a bill
                    // matching both reads Sale Return.
                    if (!string.IsNullOrEmpty(objresult.invoiceName))
                    {
                        txtsaletype.Text = objresult.invoiceName;
                    }
                    else if ((objBill.objBill.billType == 29 && objBill.objBill.BuyerCompanyShipmentTBSr == this.buyerCompanyShipmentTBSr) || (objBill.objBill.billType == 18 && objBill.objBill.BuyerCompanyShipmentTBSr == this.buyerCompanyShipmentTBSr))
                    {
                        txtsaletype.Text = "Sale Return";
                    }
                    else if ((objBill.objBill.billType == 29 && objBill.objBill.keyCmpShipmentSr == this.buyerCompanyShipmentTBSr) || (objBill.objBill.billType == 18 && objBill.objBill.keyCmpShipmentSr == this.buyerCompanyShipmentTBSr))
                    {
                        txtsaletype.Text = "Purchase Return";
                    }
                    else
                    {
                        txtsaletype.Text = CommonFunction.saleInvoiceType(objBill.objBill.billType);
                    }
                    // Each Fill method writes its own controls from the same parsed bill and its
                    // wrapper.
                    Filladdress(objresult, objBill);
                    FilladdressCustomer(objresult, objBill);
                    FillProduct(objresult, objBill);
                    ShowProdcutTaxes(objresult, objBill);
                    FillGridTaxwithHSN(objresult, objBill);
                    // Stored for the e-mail list request, which sends it as shpcmp.
                    shpcmpSr = objBill.objBill.keyCmpShipmentSr.ToString();
                    // The item count includes every entry in objPrds, other charges and combo
                    // products alike.
                    txtnoofitem.Text ="No of Items : "+objBill.objPrds.Count;

                    txtposid.Text = "POS Order Id : " + objBill.objBill.PosReceiptId;
                    // Only the hour and minute of billDate are shown, in 24-hour form such as
                    // 14:05.
                    txttime.Text = "Time : " + String.Format("{0:HH:mm}", objBill.objBill.billDate);
                    // A zero total shows as "0" rather than "0.00".
                    if (objBill.objBill.ttBilAmt != 0)
                    {
                        txtpaybleAmt.Text = objBill.objBill.ttBilAmt.ToString("0.00");
                    }
                    else
                    {
                        txtpaybleAmt.Text = "0";
                    }
                    // The amount in words is the server's WordAmt followed directly by
                    // CURRENCYNAME and " Only"; no space is added between the first two.
                    txtamtword.Text = objBill.objBill.WordAmt + objBill.objBill.CURRENCYNAME + " Only";
                    // For ordinary bills with receipts, the paid line is hidden and only the
                    // balance, total minus paid, is shown; ttBilAmt 1180 and paidAmt 1000 give
                    // "Balance Due: 180.00". Types 29, 11, 18 and 24, and bills without receipts,
                    // also show the paid line.
                    if ((objBill.objBill.billType != 29 && objBill.objBill.billType != 11 && objBill.objBill.billType != 18 && objBill.objBill.billType != 24) && objBill.objrcpt.Count > 0 && objBill.objrcpt.Count > 0)
                    {
                        if (objBill.objBill.ttBilAmt - objBill.objBill.paidAmt == 0)
                        {
                            txtblanceamt.Text = "Balance Due: 0.00";
                        }
                        else
                        {
                            txtblanceamt.Text = "Balance Due: " + (objBill.objBill.ttBilAmt - objBill.objBill.paidAmt).ToString("0.00");
                        }
                        txtpaidAmt.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // With nothing paid the whole total is due; when the total is also zero,
                        // both lines read 0.00.
                        if (objBill.objBill.paidAmt > 0)
                        {
                            txtpaidAmt.Text = "Paid Amount: " + objBill.objBill.paidAmt.ToString("0.00");
                            if (objBill.objBill.ttBilAmt - objBill.objBill.paidAmt == 0)
                            {
                                txtblanceamt.Text = "Balance Due: 0.00";
                            }
                            else
                            {
                                txtblanceamt.Text = "Balance Due: " + (objBill.objBill.ttBilAmt - objBill.objBill.paidAmt).ToString("0.00");
                            }
                        }
                        else
                        {
                            txtpaidAmt.Text = "Paid Amount: 0.00";
                            if (objBill.objBill.ttBilAmt != 0)
                            {
                                txtblanceamt.Text = "Balance Due: " + objBill.objBill.ttBilAmt.ToString("0.00");
                            }
                            else
                            {
                                txtblanceamt.Text = "Balance Due: 0.00";
                            }
                        }
                    }
                    // When payAmt is positive it is shown instead of the bill total.
                    if (objBill.objBill.payAmt > 0)
                    {
                        txtamtpayble.Text = "Amount Payable : " + objBill.objBill.payAmt.ToString("0.00");
                    }
                    else
                    {
                        txtamtpayble.Text = "Amount Payable : " + objBill.objBill.ttBilAmt.ToString("0.00");
                    }
                    txtcmpname.Text = objBill.objBill.cmpName;
                    txtraisedby.Text = "Entered By : " + objBill.objBill.issuedByName;

                    // When a sales person is assigned, the name is appended to the entered-by
                    // line.
                    if (!string.IsNullOrEmpty(objBill.objBill.assignToName))
                    {
                        txtraisedby.Text = "Entered By : " + objBill.objBill.issuedByName + ", Sales Person : " + objBill.objBill.assignToName;
                    }

                    // TDS appears only when its amount is positive. G29 drops trailing zeros, so
                    // tdsPer 2.50 and tdsAmt 118.00 read "TDS Deductions(2.5%): 118".
                    if (objBill.objBill.tdsAmt > 0)
                    {
                        if (objBill.objBill.tdsPer > 0)
                        {
                            txttdsAmt.Text = "TDS Deductions(" + objBill.objBill.tdsPer.ToString("G29") + "%): " + objBill.objBill.tdsAmt.ToString("G29");
                        }
                        else
                        {
                            txttdsAmt.Text = "TDS Deductions: " + objBill.objBill.tdsAmt.ToString("G29");
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }       
        
        /// <summary>
        /// Fills the company block, tax numbers, heading, number and dates. Exactly one address of
        /// billAdrsType 3 is used for the company address; with none or several, it falls back to
        /// the company fields on the bill header.
        /// </summary>
        private void Filladdress(ViewInvoicePL objresult, billingPdfCls objBill)
        {
            if (objBill.objShpAdr.Count(j => j.billAdrsType == 3) == 1)
            {
                // Bill types 11 and 18 label the company block as the buyer; every other type
                // labels it as the seller.
                if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
                {
                    txtaddresstype.Text = "Buyer Billing Address";
                    txtoutlet.Text = objBill.objBill.cmpName;
                }
                else
                {
                    txtaddresstype.Text = "Seller Billing Address";
                    txtoutlet.Text = objBill.objBill.cmpName;
                }

                // Only the type 3 address fills the lines. Location and city are joined by a
                // comma, and the state line gains gstNo after "State Code -" when one is present.
                foreach (billingAdressesNTB item in objBill.objShpAdr)
                {
                    if (item.billAdrsType == 3)
                    {
                        txtaddress1.Text = item.address1;
                        txtaddress2.Text = (item.location) + ", " + item.city;
                        if(!string.IsNullOrEmpty(item.gstNo))
                        {
                            txtaddress3.Text = (item.state) + " -" + item.pinCode + ", State Code -"+item.gstNo;
                        }
                        else
                        {
                            txtaddress3.Text = (item.state) + " -" + item.pinCode;
                        }
                        
                    }
                }
                // showContactInfoType 1 shows the assigned user's mobile and login id; any other
                // value shows the company's contact number and e-mail. An empty value leaves its
                // line's visibility unchanged.
                if (objresult.showContactInfoType == 1)
                {
                    if (!string.IsNullOrEmpty(objBill.objBill.assignToMobile))
                    {
                        txtMobile.Text = "Mobile : " + objBill.objBill.assignToMobile;
                        txtMobile.Visibility = Visibility.Visible;
                    }
                    if (!string.IsNullOrEmpty(objBill.objBill.assignToLoginID))
                    {
                        txtemail.Text = "E - Mail : " + objBill.objBill.assignToLoginID;
                        txtemail.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(objBill.objBill.cmpContactNo))
                    {
                        txtMobile.Text = "Mobile : " + objBill.objBill.cmpContactNo;
                        txtMobile.Visibility = Visibility.Visible;
                    }
                    if (!string.IsNullOrEmpty(objBill.objBill.cmpEmail))
                    {
                        txtemail.Text = "E - Mail : " + objBill.objBill.cmpEmail;
                        txtemail.Visibility = Visibility.Visible;
                    }
                }
                // Company tax numbers are listed as "name:number" for the listed bill types, or
                // for any bill that has an invoice number. Entries with an empty number are
                // dropped.
                if (objBill.objBill.billType == 18 || objBill.objBill.billType == 29 || objBill.objBill.billType == 27
                    || objBill.objBill.billType == 9 || objBill.objBill.billType == 10 ||
                    objBill.objBill.billType == 1 || objBill.objBill.billType == 5 || !string.IsNullOrEmpty(objBill.objBill.invoiceNumber))
                {
                    List<myCompanyTaxNumbersTB> objMycmptaxnum = new List<myCompanyTaxNumbersTB>();
                    foreach (myCompanyTaxNumbersTB itemA in objBill.objTxNumbers)
                    {
                        if (!string.IsNullOrEmpty(itemA.taxNumber))
                        {
                            myCompanyTaxNumbersTB obj = new myCompanyTaxNumbersTB();
                            obj.taxname = itemA.taxname + ":" + itemA.taxNumber;
                            objMycmptaxnum.Add(obj);
                        }
                    }
                    lsttax.ItemsSource = null;
                    lsttax.ItemsSource = objMycmptaxnum;
                }
            }
            else
            {
                if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
                {
                    txtaddresstype.Text = "Bill to";
                    txtoutlet.Text = objBill.objBill.cmpName;
                }
                else
                {
                    txtaddresstype.Text = "Seller";
                    txtoutlet.Text = objBill.objBill.cmpName;
                }
                // Fallback: the address lines come from the company fields on the bill. The
                // location prefix is left out only when it is exactly the empty string, and the
                // city line is written only when a city exists.
                txtaddress1.Text = objBill.objBill.cmpAddress;
                if (!string.IsNullOrEmpty(objBill.objBill.cmpCity))
                {
                    txtaddress2.Text = (objBill.objBill.cmpLocation == string.Empty ? "" : objBill.objBill.cmpLocation + ", ") + objBill.objBill.cmpCity;
                }
                // The state line, with the pin code and an optional state code, is written only
                // when a state exists.
                if (!string.IsNullOrEmpty(objBill.objBill.cmpState))
                {
                    if (!string.IsNullOrEmpty(objBill.objBill.gstNo))
                    {
                        txtaddress3.Text = objBill.objBill.cmpState + " -" + objBill.objBill.cmpPinCode + ", State Code - " + objBill.objBill.gstNo;
                    }
                    else
                    {
                        txtaddress3.Text = objBill.objBill.cmpState + " -" + objBill.objBill.cmpPinCode;
                    }
                }
                if (objresult.showContactInfoType == 1)
                {
                    if (!string.IsNullOrEmpty(objBill.objBill.assignToMobile))
                    {
                        txtMobile.Text = "Mobile : " + objBill.objBill.assignToMobile;
                        txtMobile.Visibility = Visibility.Visible;
                    }
                    if (!string.IsNullOrEmpty(objBill.objBill.assignToLoginID))
                    {
                        txtemail.Text = "E - Mail : " + objBill.objBill.assignToLoginID;
                        txtemail.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(objBill.objBill.cmpContactNo))
                    {
                        txtMobile.Text = "Mobile : " + objBill.objBill.cmpContactNo;
                        txtMobile.Visibility = Visibility.Visible;
                    }
                    if (!string.IsNullOrEmpty(objBill.objBill.cmpEmail))
                    {
                        txtemail.Text = "E - Mail : " + objBill.objBill.cmpEmail;
                        txtemail.Visibility = Visibility.Visible;
                    }
                }
                // This fallback also lists company tax numbers for bill types 3 and 8, which the
                // branch above leaves out.
                if (objBill.objBill.billType == 18 || objBill.objBill.billType == 29 || objBill.objBill.billType == 27
                    || objBill.objBill.billType == 9 || objBill.objBill.billType == 10 || objBill.objBill.billType == 3
                    || objBill.objBill.billType == 8 || objBill.objBill.billType == 1  || objBill.objBill.billType == 5 || !string.IsNullOrEmpty(objBill.objBill.invoiceNumber))
                {
                    List<myCompanyTaxNumbersTB> objMycmptaxnum = new List<myCompanyTaxNumbersTB>();
                    foreach (myCompanyTaxNumbersTB itemA in objBill.objTxNumbers)
                    {
                        if (!string.IsNullOrEmpty(itemA.taxNumber))
                        {
                            myCompanyTaxNumbersTB obj = new myCompanyTaxNumbersTB();
                            obj.taxname = itemA.taxname + ":" + itemA.taxNumber;
                            objMycmptaxnum.Add(obj);
                        }
                    }
                    lsttax.ItemsSource = null;
                    lsttax.ItemsSource = objMycmptaxnum;
                }
            }
            // Heading by bill type: 0, 3 and 8 give INVOICE NO, 9 gives QUOTATION NO, 10 gives
            // ORDER NO, 11 and 18 give DEBIT NOTE No., and any other type gives PROFORMA INVOICE.
            if (objBill.objBill.billType == 0 || objBill.objBill.billType == 3 || objBill.objBill.billType == 8)
            {
                txtinvoiceheading.Text = "INVOICE NO";
            }
            else if (objBill.objBill.billType == 9)
            {
                txtinvoiceheading.Text = "QUOTATION NO";
            }
            else if (objBill.objBill.billType == 10)
            {
                txtinvoiceheading.Text = "ORDER NO";
            }
            else if(objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
            {
                txtinvoiceheading.Text = "DEBIT NOTE No.";
            }
            else
            {
                txtinvoiceheading.Text = "PROFORMA INVOICE";
            }
            
            // The number shown is invoiceNumber when it is set; in every other case it is the
            // bill's serial sr.
            if (!string.IsNullOrEmpty(objBill.objBill.invoiceNumber))
            {
                txtinoiveno.Text = objBill.objBill.invoiceNumber;
            }
            else if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
            {
                txtinoiveno.Text = objBill.objBill.sr.ToString();
            }
            else if(objBill.objBill.billType == 10)
            {
                if (!string.IsNullOrEmpty(objBill.objBill.invoiceNumber))
                {
                    txtinoiveno.Text = objBill.objBill.invoiceNumber;
                }
                else
                {
                    txtinoiveno.Text = objBill.objBill.sr.ToString();
                }
            }
            else if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
            {
                txtinoiveno.Text = objBill.objBill.sr.ToString();
            }
            else
            {
                txtinoiveno.Text = objBill.objBill.sr.ToString();
            }
            // A due date later than CommonFunction.checkDateTime is shown; otherwise the bill date
            // takes its place, both in dd-MMM-yyyy form.
            if (objBill.objBill.dueDate > CommonFunction.checkDateTime)
            {
                txtduedate.Text = string.Format("{0:dd-MMM-yyyy}", objBill.objBill.dueDate);
            }
            else
            {
                txtduedate.Text = string.Format("{0:dd-MMM-yyyy}", objBill.objBill.billDate);
            }
            // The dispatch record's e-way number wins when its dispatchByType is positive;
            // otherwise the header's EwayBillNo is used, if it has one.
            if (objBill.objDispatch != null && objBill.objDispatch.dispatchByType > 0)
            {
                txtewaybillno.Text = objBill.objDispatch.ewayNo;
            }
            else
            {
                if (!string.IsNullOrEmpty(objBill.objBill.EwayBillNo))
                {
                    txtewaybillno.Text = objBill.objBill.EwayBillNo;
                }
            }
            // Type 10 bills show the time as well as the date.
            if (objBill.objBill.billType != 10)
            {
                txtdate.Text = string.Format("{0:dd-MMM-yyyy}", objBill.objBill.billDate);
            }
            else
            {
                txtdate.Text = string.Format("{0:dd-MMM-yyyy HH:mm}", objBill.objBill.billDate);
            }
            // The "#,#" format groups thousands and rounds away decimals, so 12345.6 shows as
            // 12,346, and a zero total shows as an empty string.
            txtdueamt.Text = string.Format("{0:#,#}", objBill.objBill.ttBilAmt);
            // The buyer's order number is written only when the bill has one.
            if (!string.IsNullOrEmpty(objBill.objBill.buyerOrderNo))
            {
                txtsupplierno.Text = objBill.objBill.buyerOrderNo;
            }
        }
        /// <summary>
        /// Fills the bill-to and ship-to blocks. The first address of type 1 or 3 in objShpAdr
        /// fills bill-to and ends that loop; with neither, the header's customer fields are used.
        /// The first type 2 address fills ship-to, and at the end every empty buyer or ship line is
        /// collapsed.
        /// </summary>
        private void FilladdressCustomer(ViewInvoicePL objresult, billingPdfCls objBill)
        {
            string gstNo = string.Empty;
            bool isfind = false;
            // Customer address
            foreach (billingAdressesNTB item in objBill.objShpAdr)
            {
                if (item.billAdrsType == 1) // Customer (Bill to)
                {
                    isfind = true;
                    gstNo = item.gstNo;
                    // Types 11 and 18 show the other party as Seller, named by keyCmpName or,
                    // failing that, by the address name.
                    if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
                    {
                        txtbuyertype.Text = "Seller";
                        if (!string.IsNullOrEmpty(objBill.objBill.keyCmpName))
                        {
                            txtbuyername.Text = objBill.objBill.keyCmpName;
                        }
                        else
                        {
                            txtbuyername.Text = item.name;
                        }
                    }
                    else
                    {
                        txtbuyertype.Text = "Bill to";
                        // keyCmpName takes priority over customerName as the bill-to name.
                        txtbuyername.Text = !string.IsNullOrEmpty(objBill.objBill.keyCmpName) ? objBill.objBill.keyCmpName : objBill.objBill.customerName;
                    }
                    if (string.IsNullOrEmpty(item.address1))
                    {
                        txtbuyeraddress1.Visibility = Visibility.Collapsed;
                    }
                    txtbuyeraddress1.Text = item.address1;
                    if (!string.IsNullOrEmpty(item.city))
                    {
                        // The location comes before the city, followed by a comma, unless it is
                        // the empty string; without a city the line is collapsed.
                        txtbuyeraddress2.Text = (item.location == string.Empty ? "" : item.location + ", ") + item.city;
                    }
                    else
                    {
                        txtbuyeraddress2.Visibility = Visibility.Collapsed;
                    }
                    if (!string.IsNullOrEmpty(item.state))
                    {
                        txtbuyeraddress3.Text = item.state + " - " + item.pinCode;
                        if (!string.IsNullOrEmpty(gstNo))
                        {
                            txtbuyeraddress3.Text = item.state + " - " + item.pinCode + ", State Code -" + gstNo;
                        }
                    }
                    if (string.IsNullOrEmpty(txtbuyeraddress3.Text))
                    {
                        txtbuyeraddress3.Visibility = Visibility.Visible;
                    }
                    // A mobile of "Cash" hides the line. Otherwise a non-empty country code is put
                    // in front with a hyphen, so code C and mobile M give "Mobile : C-M".
                    if (objBill.objBill.mobile == "Cash")
                    {
                        txtbuyermobile.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtbuyermobile.Text = "Mobile : " + (objBill.objBill.countryCode == string.Empty ? "" : objBill.objBill.countryCode + "-") + objBill.objBill.mobile;
                    }
                    if (!string.IsNullOrEmpty(objBill.objBill.email))
                    {
                        txtbuyeremail.Text = "E - Mail : " + objBill.objBill.email;
                    }
                    else
                    {
                        txtbuyeremail.Visibility = Visibility.Collapsed;
                    }
                    // && binds tighter than ||, so the billType != 8 test applies only to the
                    // invoice-number clause. A type 8 bill with an invoice number lists no buyer
                    // tax numbers, while types 18, 29, 27, 9, 1 and 5 always build the list.
                    if (objBill.objBill.billType == 18 || objBill.objBill.billType == 29 || objBill.objBill.billType == 27
                    || objBill.objBill.billType == 9 || objBill.objBill.billType == 1 || objBill.objBill.billType == 5 || !string.IsNullOrEmpty(objBill.objBill.invoiceNumber) && objBill.objBill.billType != 8)
                    {

                        List<myCompanyTaxNumbersTB> objMycmptaxnum = new List<myCompanyTaxNumbersTB>();
                        foreach (billingBranchTaxNTB item1 in objBill.objBranchTaxNum)
                        {
                            if (!string.IsNullOrEmpty(item1.fieldValue))
                            {
                                if (item1.taxNumFor == 1 || item1.taxNumFor == 3) // 1 for Seller & 2 For Buyer 3 :- Both
                                {
                                    myCompanyTaxNumbersTB obj = new myCompanyTaxNumbersTB();
                                    obj.taxname = item1.fieldName + ":" + item1.fieldValue;
                                    objMycmptaxnum.Add(obj);
                                }
                            }
                        }
                        lstbuyertax.ItemsSource = null;
                        lstbuyertax.ItemsSource = objMycmptaxnum;
                    }
                    break;
                }
                else if (item.billAdrsType == 3) // Company Billing Address(Bill to)
                {
                    isfind = true;
                    gstNo = item.gstNo;
                    if (!string.IsNullOrEmpty(item.name))
                    {
                        if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
                        {
                            txtbuyertype.Text = "Seller";
                            txtbuyername.Text = !string.IsNullOrEmpty(objBill.objBill.keyCmpName) ? objBill.objBill.keyCmpName : item.name;
                        }
                        else
                        {
                            txtbuyertype.Text = "Bill to";
                            txtbuyername.Text = !string.IsNullOrEmpty(objBill.objBill.keyCmpName) ? objBill.objBill.keyCmpName : objBill.objBill.customerName;
                        }
                    }
                    else
                    {
                        if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
                        {
                            txtbuyertype.Text = "Seller";
                        }
                        else
                        {
                            txtbuyertype.Text = "Bill to";
                        }

                    }
                    txtbuyeraddress1.Text = item.address1;
                    // Here location and city are joined by a bare comma, and no line is collapsed
                    // on the spot; the checks at the end of the method do that.
                    txtbuyeraddress2.Text = item.location + "," + item.city;
                    txtbuyeraddress3.Text = item.state + "-" + item.pinCode;
                    if (!string.IsNullOrEmpty(gstNo))
                    {
                        txtbuyeraddress3.Text = item.state + "-" + item.pinCode + ", State Code - " + gstNo;
                    }
                    if (objBill.objBill.mobile == "Cash")
                    {
                        txtbuyermobile.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtbuyermobile.Text = "Mobile : " + (objBill.objBill.countryCode == string.Empty ? "" : objBill.objBill.countryCode + "-") + objBill.objBill.mobile;
                    }
                    if (!string.IsNullOrEmpty(objBill.objBill.email))
                    {
                        txtbuyeremail.Text = "E - Mail :" + objBill.objBill.email;
                    }
                    if (objBill.objBill.billType == 18 || objBill.objBill.billType == 29 || objBill.objBill.billType == 27
                    || objBill.objBill.billType == 9 || objBill.objBill.billType == 1 || objBill.objBill.billType == 5 || !string.IsNullOrEmpty(objBill.objBill.invoiceNumber)
                    && objBill.objBill.billType != 8)
                    {
                        List<myCompanyTaxNumbersTB> objMycmptaxnum = new List<myCompanyTaxNumbersTB>();
                        foreach (billingBranchTaxNTB item1 in objBill.objBranchTaxNum)
                        {
                            if (!string.IsNullOrEmpty(item1.fieldValue))
                            {
                                if (item1.taxNumFor == 1 || item1.taxNumFor == 3) // 1 for Seller & 2 For Buyer 3 :- Both
                                {
                                    myCompanyTaxNumbersTB obj = new myCompanyTaxNumbersTB();
                                    obj.taxname = item1.fieldName + ":" + item1.fieldValue;
                                    objMycmptaxnum.Add(obj);
                                }
                            }
                        }
                        lstbuyertax.ItemsSource = null;
                        lstbuyertax.ItemsSource = objMycmptaxnum;
                    }
                    // break stops at the first matching address, so a later type 1 or type 3 entry
                    // never replaces the one already shown.
                    break;
                }
            }
            // No type 1 or 3 address: only the name, mobile and e-mail are filled, so the address
            // lines stay empty and are collapsed below.
            if (!isfind)
            {

                txtbuyertype.Text = "Bill to";
                txtbuyername.Text = !string.IsNullOrEmpty(objBill.objBill.keyCmpName) ? objBill.objBill.keyCmpName : objBill.objBill.customerName;
                if (objBill.objBill.mobile == "Cash")
                {
                    txtbuyermobile.Visibility = Visibility.Collapsed;
                }
                else
                {
                    txtbuyermobile.Text = "Mobile : " + (objBill.objBill.countryCode == string.Empty ? "" : objBill.objBill.countryCode + "-") + objBill.objBill.mobile;
                }
                if (!string.IsNullOrEmpty(objBill.objBill.email))
                {
                    txtbuyeremail.Text = "E - Mail : " + objBill.objBill.email;
                }
                else
                {
                    txtbuyeremail.Visibility = Visibility.Collapsed;
                }
            }
            // Ship-to comes from the first type 2 address. The mobile and e-mail shown are the
            // bill header's, as in bill-to.
            foreach (billingAdressesNTB item in objBill.objShpAdr)
            {
                if (item.billAdrsType == 2) // Shipment address 
                {
                    if (objBill.objBill.billType == 11 || objBill.objBill.billType == 18)
                    {
                        txtshiptotype.Text = "Seller";
                        txtshiptoName.Text = string.IsNullOrEmpty(objBill.objBill.keyCmpName) ? item.name : objBill.objBill.keyCmpName;
                    }
                    else
                    {
                        txtshiptotype.Text = "Ship to";
                        txtshiptoName.Text = string.IsNullOrEmpty(objBill.objBill.keyCmpName) ? item.name : objBill.objBill.keyCmpName;
                    }
                    txtshipaddress1.Text = item.address1;
                    // An empty or null location is left out here, so the line is just the city.
                    txtshipaddress2.Text = (string.IsNullOrEmpty(item.location) ? "" : item.location + ", ") + item.city;
                    txtshipaddress3.Text = item.state + " - " + item.pinCode;
                    if (!string.IsNullOrEmpty(item.gstNo))
                    {
                        txtshipaddress3.Text = item.state + " - " + item.pinCode + ", State Code -" + item.gstNo;
                    }
                    if (objBill.objBill.mobile == "Cash")
                    {
                        txtshipMobile.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        txtshipMobile.Text = "Mobile : " + (objBill.objBill.countryCode == string.Empty ? "" : objBill.objBill.countryCode + "-") + objBill.objBill.mobile;
                    }
                    if (!string.IsNullOrEmpty(objBill.objBill.email))
                    {
                        txtshipEmail.Text = "E - Mail : " + objBill.objBill.email;
                    }
                    else
                    {
                        txtshipEmail.Visibility = Visibility.Collapsed;
                    }
                    break;
                }
            }
            // Final pass: any buyer or ship line whose text is still empty is collapsed, whichever
            // branch above ran.
            if (string.IsNullOrEmpty(txtbuyeraddress1.Text))
            {
                txtbuyeraddress1.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtbuyeraddress2.Text))
            {
                txtbuyeraddress2.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtbuyeraddress3.Text))
            {
                txtbuyeraddress3.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtbuyermobile.Text))
            {
                txtbuyermobile.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtbuyeremail.Text))
            {
                txtbuyeremail.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtshipaddress1.Text))
            {
                txtshipaddress1.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtshipaddress2.Text))
            {
                txtshipaddress2.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtshipaddress3.Text))
            {
                txtshipaddress3.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtshipMobile.Text))
            {
                txtshipMobile.Visibility = Visibility.Collapsed;
            }
            if (string.IsNullOrEmpty(txtshipEmail.Text))
            {
                txtshipEmail.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Builds one VieewInvoiceProductPL row per product and totals quantity and amount for the
        /// subtotal line. Nothing is bound when objPrds is null.
        /// </summary>
        private void FillProduct(ViewInvoicePL objresult,billingPdfCls objBill)
        {
            bool isnarration = false;
            decimal ttQty = 0;
            decimal ttWt = 0;
            decimal ttitemvalue = 0;
            if (objBill.objPrds != null)
            {
                isnarration = false;
                List<VieewInvoiceProductPL> objinvoiceNproduct = new List<VieewInvoiceProductPL>();
                foreach (billingProductNTB item in objBill.objPrds)
                {
                    VieewInvoiceProductPL objBl = new VieewInvoiceProductPL();

                    objBl.ttQty = item.ttQty;
                    objBl.bounceQty = item.bounceQty;
                    objBl.othBounceQty = item.othBounceQty;
                    objBl.sr = item.sr;
                    // Visibility fields hold the strings Visible or Collapsed, the names of the
                    // WPF Visibility members; the narration starts hidden and is shown only when
                    // it has text.
                    objBl.narrationStatus = "Collapsed";
                    objBl.ImgUrl = item.ImgUrl;
                    if (!string.IsNullOrEmpty(objBl.ImgUrl))
                    {
                        objBl.ShowImage = "Visible";
                    }
                    else
                    {
                        objBl.ShowImage = "Collapsed";
                    }
                    // The item code falls back from itemCode to ProductCode passed through
                    // CommonFunction.getProdutCodeDigit, then to productID for ordinary products;
                    // an other-charge row with neither code stays blank.
                    if (!string.IsNullOrEmpty(item.itemCode))
                    {
                        objBl.ItemCode = item.itemCode;
                    }
                    else if (!string.IsNullOrEmpty(item.ProductCode))
                    {
                        objBl.ItemCode = CommonFunction.getProdutCodeDigit(item.ProductCode);
                    }
                    else if (item.productID > 0 && item.isOthChrgs == 0)
                    {
                        objBl.ItemCode = item.productID.ToString();
                    }
                    if (item.isOthChrgs == 1)
                    {
                      if(!isnarration)
                        {
                            isnarration = true;
                        }
                        // Other-charge rows with qty above zero show rate and quantity in the
                        // name: name Freight, netRate 5 and qty 2 give "Freight 5x 2 %".
                        if (item.qty > 0)
                        {
                            objBl.ProductName = item.name + " " + item.netRate.ToString("G29") + "x " + item.qty.ToString("G29") + " %";
                        }
                        else
                        {
                            objBl.ProductName = item.name;
                        }
                    }
                    else
                    {
                        objBl.ProductName = item.name;
                    }
                    // Combo products get a " (Combo)" suffix and blank HSN, tax, rate and amount
                    // cells.
                    if(item.isComboPrd)
                    {
                        objBl.ProductName = objBl.ProductName + " (Combo)";
                    }

                    if (!string.IsNullOrEmpty(item.narration))
                    {
                        objBl.narration = item.narration;
                        objBl.narrationStatus = "Visible";
                    }
                    if (item.isOthChrgs == 1)
                    {
                        if(!isnarration)
                        {
                            isnarration = true;
                        }
                    }
                    if (item.isComboPrd)
					{
                        objBl.HSNSAC = "";
					}   
					else
					{
                        objBl.HSNSAC = item.HsnSac;
					} 
                    if (item.isOthChrgs == 1)
                    {
                        if (!isnarration)
                        {
                            isnarration = true;
                        }
                    }
                    if (item.isComboPrd)
					{
                        objBl.Tax = "";
					}   
					else
					{
                        // The tax cell is filled only for a positive total rate; ttTaxPer 18.00
                        // gives "18%".
                        if (item.ttTaxPer > 0)
                        {
                            objBl.Tax = item.ttTaxPer.ToString("G29") + "%";
                        }
					}                    
                    // For billType 21 the expQty text is assigned second and so replaces the qty
                    // text as the quantity shown, while ttQty still sums qty.
                    if (objBill.objBill.billType == 21)
                    {
                        ttQty = ttQty + item.qty;
                        if (item.isOthChrgs == 1)
                        {
                            if (!isnarration)
                            {
                                isnarration = true;
                            }
                        }
                        else if (item.isOthChrgs == 0)
                        {
                            objBl.Quantity = item.qty.ToString("G29") + " " + item.unit;

                        }
                        ttWt = ttWt + item.expQty;
                        if (item.isOthChrgs == 1)
                        {
                            if (!isnarration)
                            {
                                isnarration = true;
                            }
                        }
                        else if (item.isOthChrgs == 0)
                        {
                            objBl.Quantity = item.expQty.ToString("G29") + " " + item.unit;
                        }
                    }
                    else
                    {
                        ttQty = ttQty + item.qty;
                        if (item.isOthChrgs == 1)
                        {
                            if (!isnarration)
                            {
                                isnarration = true;
                            }
                        }
                        else if (item.isOthChrgs == 0)
                        {
                            objBl.Quantity = item.qty.ToString("G29") + " " + item.unit;
                        }
                    }
                    // Other-charge rows leave Rate unset, combo rows blank it, MRP mode shows
                    // grossAmt, and otherwise netRate is shown.
                    if (item.isOthChrgs == 1)
                    {
                        if(!isnarration)
                        {
                            isnarration = true;
                        }
                    }
                    else if (item.isComboPrd)
                    {
                        objBl.Rate = "";
                    }
                    else if (Settings.Default.isShowMRPOn)
                    {
                        objBl.Rate = item.grossAmt.ToString("0.00");
                    }
                    else
                    {
                        objBl.Rate = item.netRate.ToString("0.00");
                    }
                    // For any other-charge row, isnarration was already set true earlier in this
                    // iteration, so such rows fall through to the branches below and get an amount
                    // like ordinary products.
                    if (item.isOthChrgs == 1 && !isnarration)
                    {
                        isnarration = true;
                    }
                    else  if (item.isComboPrd)
                    {
                        objBl.Amount = "";
                    }
                    else if (Settings.Default.isShowMRPOn)
                    {
                        // The MRP amount is gross rate times quantity less the MRP discount:
                        // grossAmt 100, qty 3 and MRPdisAmt 20 give 280.00. Only rows that get an
                        // amount add to the subtotal.
                        var MRPamt = item.grossAmt * item.qty - item.MRPdisAmt;
                        ttitemvalue = ttitemvalue + MRPamt;
                        objBl.Amount = MRPamt.ToString("0.00");
                    }
                    else
                    {
                        ttitemvalue = ttitemvalue + item.netAmt;
                        objBl.Amount = item.netAmt.ToString("0.00");
                    }
                    // Every row shows a discount percent trimmed by G29, so 0 reads "0%" and 12.50
                    // reads "12.5%".
                    objBl.DisPer = item.disPer.ToString("G29") + "%";
                    objinvoiceNproduct.Add(objBl);
                }
                lstproduct.ItemsSource = null;
                // The subtotal quantity also uses G29, so 5.000 shows as 5.
                lstproduct.ItemsSource = objinvoiceNproduct; txtsubtotalQty.Text = ttQty.ToString("G29");
                txtsubtotal.Text = ttitemvalue.ToString("0.00");
            }
        }
        /// <summary>
        /// Builds the summary lines under the products: item discount, each non-zero tax, and
        /// round-off. isfind records whether any non-zero tax of type 1, 2 or 3 exists. The section
        /// is built only if so, or if there is an item discount or round-off, and only when objTax
        /// is not null.
        /// </summary>
        private void ShowProdcutTaxes(ViewInvoicePL objresult, billingPdfCls objBill)
        {
            bool isfind = false;
            if (objBill.objTax != null)
            {
                foreach (billingTaxesNTB item in objBill.objTax)
                {
                    if(item.taxAmt !=0)
                    {
                        if (item.taxType == 1)
                        {
                            isfind = true;
                        }
                        else if (item.taxType == 2)
                        {
                            isfind = true;
                        }
                        else if (item.taxType == 3)
                        {
                            isfind = true;
                        }
                    }
                }
            }
            if(isfind || objresult.TTPrdDisAmt>0 || objBill.objBill.raoundOffAmt !=0)
            {
                if (objBill.objTax != null)
                {
                    bool isAdd = false;
                    List<ViewInvoiceTax> objViewInvoiceTax1 = new List<ViewInvoiceTax>();
                    List<ViewInvoiceTax> objViewInvoiceTax = new List<ViewInvoiceTax>();
                    List<ViewInvoiceTax> objViewInvoiceTaxMRP = new List<ViewInvoiceTax>();

                    ViewInvoiceTax obj = new ViewInvoiceTax();
                    // The item discount line carries a leading minus. MRP mode shows
                    // TTPrdDisAmtMRP, although the test above uses TTPrdDisAmt.
                    if (objresult.TTPrdDisAmt > 0)
                    {
                        obj.TaxName = "Discount On Items";
                        if (Settings.Default.isShowMRPOn)
                        {
                            obj.TaxAmt = "-" + objresult.TTPrdDisAmtMRP.ToString("0.00");
                        }
                        else
                        {
                            obj.TaxAmt = "-" + objresult.TTPrdDisAmt.ToString("0.00");
                        }
                    }
                    if(!string.IsNullOrEmpty(obj.TaxName))
                    {
                        objViewInvoiceTax1.Add(obj);
                    }
                    // In MRP mode the discount line goes into the MRP list with the type 1 taxes;
                    // otherwise all lines share one list.
                    if (Settings.Default.isShowMRPOn && !string.IsNullOrEmpty(obj.TaxName))
                    {
                        objViewInvoiceTaxMRP.Add(obj);
                    }
                    // Labels: type 1 uses the tax name alone, type 2 adds "Add: " and type 3 adds
                    // "Less: ". Types 2 and 3 append a positive percent, for example "Less:
                    // X(2.5%)" with amount "-25.00". A non-zero tax of any other type gets no name
                    // and is dropped.
                    foreach (billingTaxesNTB item in objBill.objTax)
                    {
                        obj = new ViewInvoiceTax();
                        if (item.taxAmt != 0)
                        {
                            if (item.taxType == 1)
                            {
                                obj.TaxName = item.taxName;
                            }
                            else if(item.taxType == 2)
                            {
                                if(!isAdd)
                                {
                                    isAdd = true;
                                }
                                obj.TaxName ="Add: " + item.taxName;
                            }
                            else if (item.taxType == 3)
                            {
                                obj.TaxName = "Less: " + item.taxName;
                            }
                            if (item.taxPercent > 0)
                            {
                                if (item.taxType == 3 || item.taxType == 2)
                                {
                                    obj.TaxName = obj.TaxName + "(" + item.taxPercent.ToString("G29") + "%)";
                                }
                            }
                            if (item.taxType == 3)
                            {
                                obj.TaxAmt = "-" + item.taxAmt.ToString("0.00");
                            }
                            else
                            {
                                obj.TaxAmt = item.taxAmt.ToString("0.00");
                            }
                            if (!string.IsNullOrEmpty(obj.TaxName))
                            {
                                if (Settings.Default.isShowMRPOn)
                                {
                                    if (item.taxType == 1)
                                    {
                                        objViewInvoiceTaxMRP.Add(obj);
                                    }
                                    else
                                    {
                                        objViewInvoiceTax.Add(obj);
                                    }
                                }
                                else
                                {
                                    objViewInvoiceTax1.Add(obj);
                                }
                            }
                        }
                    }
                    // Round-off keeps its own sign, so -0.40 shows as -0.40, and it ends the list.
                    // In MRP mode it goes into the non-MRP list with the type 2 and 3 lines.
                    obj = new ViewInvoiceTax();
                    if (objBill.objBill.raoundOffAmt != 0)
                    {
                        obj.TaxName = "Round Off";
                        obj.TaxAmt = objBill.objBill.raoundOffAmt.ToString("0.00");
                    }
                    if (!string.IsNullOrEmpty(obj.TaxName))
                    {
                        objViewInvoiceTax1.Add(obj);
                    }
                    if (Settings.Default.isShowMRPOn && !string.IsNullOrEmpty(obj.TaxName))
                    {
                        objViewInvoiceTax.Add(obj);
                    }
                    // MRP mode binds two lists, and each border is shown only when its list has
                    // rows.
                    if (Settings.Default.isShowMRPOn)
                    {
                        lstprdtax.ItemsSource = null;
                        lstprdtax.ItemsSource = objViewInvoiceTax;
                        if (objViewInvoiceTax.Count > 0)
                        {
                            brdtax.Visibility = Visibility.Visible;
                        }

                        lstprdtaxmrp.ItemsSource = null;
                        lstprdtaxmrp.ItemsSource = objViewInvoiceTaxMRP;
                        if (objViewInvoiceTaxMRP.Count > 0)
                        {
                            brdtaxmrp.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        lstprdtax.ItemsSource = null;
                        lstprdtax.ItemsSource = objViewInvoiceTax1;
                        if (objViewInvoiceTax1.Count > 0)
                        {
                            brdtax.Visibility = Visibility.Visible;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Fills the HSN-wise tax grid: one row per HSN code and a totals row. It runs only when
        /// the bill does not hide the list and type 1 taxes total above zero; when no row results,
        /// the grid and totals are collapsed.
        /// </summary>
        private void FillGridTaxwithHSN(ViewInvoicePL objresult, billingPdfCls objBill)
        {
            List<ViewInvoiceHSNTaxDetails> objViewInvoiceHSNTaxDetails = new List<ViewInvoiceHSNTaxDetails>();

            if (!objBill.objBill.hideInvcProdHsnTaxLst)
            {
                if (objBill.objTax != null && objBill.objTax.Count > 0)
                {
                    if (objBill.objTax.Where(j => j.taxType == 1).Sum(j => j.taxAmt) > 0)
                    {

                        string discountVisible = "Collapsed";
                        // columnsCount starts at 1 for the HSN column. The grouping below sums
                        // disAmt, MRPdisAmt, netAmt and netRate for each HsnSac over non-combo
                        // products.
                        int columnsCount = 1;

                        //{{HsnSac,disAmt,MRPdisAmt,netAmt,netRate}
                        var objHSnDiscount = objBill.objPrds.Where(j => j.isComboPrd == false).GroupBy(j => new { j.HsnSac })
                        .Select(j => new
                        {
                            HsnSac = j.Key.HsnSac,
                            disAmt = j.Sum(s => s.disAmt),
                            MRPdisAmt = j.Sum(s => s.MRPdisAmt),
                            netAmt = j.Sum(s => s.netAmt),
                            netRate = j.Sum(s => s.netRate)

                        });
                        // With an item discount, two columns are added, for discount and taxable
                        // value; without one, only taxable value is added, and the discount
                        // heading border is collapsed.
                        if (objresult.TTPrdDisAmt > 0)
                        {
                            columnsCount = columnsCount + 2;
                            discountVisible = "Visible";
                        }
                        else
                        {
                            columnsCount = columnsCount + 1;
                            brddiscount.Visibility = Visibility.Collapsed;
                        }
                        if (objBill.objTax != null)
                        {
                            // Each non-zero type 1 tax takes the next empty heading slot and adds
                            // a column. A fourth such tax finds no empty slot and gets no column.
                            int txtCountval = 0;
                            foreach (billingTaxesNTB item in objBill.objTax)
                            {
                                if (item.taxAmt != 0 && item.taxType == 1)
                                {
                                    txtCountval++;
                                    if (txtCountval > 1)
                                    {
                                        if (string.IsNullOrEmpty(txttax1heading.Text))
                                        {
                                            txttax1heading.Text = item.taxName;
                                            columnsCount = columnsCount + 1;
                                            brdtax1.Visibility = Visibility.Visible;
                                        }
                                        else if (string.IsNullOrEmpty(txttax2heading.Text))
                                        {
                                            txttax2heading.Text = item.taxName;
                                            columnsCount = columnsCount + 1;
                                            brdtax2.Visibility = Visibility.Visible;
                                        }
                                        else if (string.IsNullOrEmpty(txttax3heading.Text))
                                        {
                                            txttax3heading.Text = item.taxName;
                                            columnsCount = columnsCount + 1;
                                            brdtax3.Visibility = Visibility.Visible;
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(txttax1heading.Text))
                                        {
                                            txttax1heading.Text = item.taxName;
                                            columnsCount = columnsCount + 1;
                                            brdtax1.Visibility = Visibility.Visible;
                                        }
                                        else if (string.IsNullOrEmpty(txttax2heading.Text))
                                        {
                                            txttax2heading.Text = item.taxName;
                                            columnsCount = columnsCount + 1;
                                            brdtax2.Visibility = Visibility.Visible;
                                        }
                                        else if (string.IsNullOrEmpty(txttax3heading.Text))
                                        {
                                            txttax3heading.Text = item.taxName;
                                            columnsCount = columnsCount + 1;
                                            brdtax3.Visibility = Visibility.Visible;
                                        }
                                    }
                                }
                            }
                        }
                        // Widths share 700 by integer division. A discount and two taxes give
                        // 1+2+2 = 5 columns of 140; no discount and one tax give 3 columns of 233.
                        int columnsWidth = 700 / columnsCount;
                        brdhsn.Width = columnsWidth;
                        brddiscount.Width = columnsWidth;
                        brdtaxval.Width = columnsWidth;
                        brdtax1.Width = columnsWidth;
                        grdtax1.Width = columnsWidth;
                        brdtax2.Width = columnsWidth;
                        grdtax2.Width = columnsWidth;
                        brdtax3.Width = columnsWidth;
                        grdtax3.Width = columnsWidth;

                        //Total hsn details
                        brdtotal.Width = columnsWidth;
                        brddiscounttotal.Width = columnsWidth;
                        brdtaxtotal.Width = columnsWidth;
                        brdtaxval1.Width = columnsWidth;
                        brdtaxval2.Width = columnsWidth;
                        brdtaxval3.Width = columnsWidth;
                        grdtaxtotal1.Width = columnsWidth;
                        grdtaxtotal2.Width = columnsWidth;
                        grdtaxtotal3.Width = columnsWidth;
                        if (objBill.objPrds != null)
                        {
                            foreach (var item in objHSnDiscount)
                            {
                                ViewInvoiceHSNTaxDetails obj = new ViewInvoiceHSNTaxDetails();
                                // HSN groups whose net amount sums to zero get no row.
                                if (item.netAmt == 0)
                                {
                                    continue;
                                }
                                obj.discountVisible = discountVisible;
                                obj.Tax1Visible = "Collapsed";
                                obj.Tax2Visible = "Collapsed";
                                obj.Tax3Visible = "Collapsed";
                                // Each row carries the shared width and discount visibility, so
                                // its cells line up with the headings sized above.
                                obj.ColmnWidth = columnsWidth;
                                obj.HSNSEC = item.HsnSac;
                                if (objresult.TTPrdDisAmt > 0)
                                {
                                    if (Settings.Default.isShowMRPOn)
                                    {
                                        obj.Disscount = item.MRPdisAmt.ToString("0.00");
                                    }
                                    else
                                    {
                                        obj.Disscount = item.disAmt.ToString("0.00");
                                    }
                                    // With an item discount, the taxable value is net less
                                    // discount when net exceeds 1: netAmt 1000 and disAmt 100 give
                                    // 900.00. Otherwise the net amount is shown.
                                    if (item.netAmt > 1)
                                    {
                                        obj.Taxvalue = (item.netAmt - item.disAmt).ToString("0.00");
                                    }
                                    else
                                    {
                                        obj.Taxvalue = item.netAmt.ToString("0.00");
                                    }
                                }
                                else
                                {
                                    obj.Taxvalue = item.netAmt.ToString("0.00");
                                }

                                string calTax = string.Empty;
                                int cnt = 0;
                                // Product taxes are regrouped for each row by HsnSac and taxName,
                                // summing netRate and taxAmt and taking the first taxPer.
                                var objHSnTx = objBill.objPrdTxs.GroupBy(j => new { j.HsnSac, j.taxName })
                                .Select(j => new
                                {
                                    HsnSac = j.Key.HsnSac,
                                    taxName = j.Key.taxName,
                                    netRate = j.Sum(s => s.netRate),
                                    taxAmt = j.Sum(s => s.taxAmt),
                                    taxPer = j.First().taxPer,
                                });
                                foreach (var sum_sizes in objHSnTx)
                                {
                                    if (item.HsnSac == sum_sizes.HsnSac)
                                    {
                                        // A tax group matches when its HSN equals the row's and
                                        // its summed netRate equals the row's or is zero.
                                        if (item.netRate == sum_sizes.netRate || sum_sizes.netRate == 0)
                                        {
                                            // calTax collects matched names after commas, and a
                                            // name already contained in it is skipped. Each tax
                                            // therefore fills at most one of the three
                                            // rate-and-amount slots, in the order it matches.
                                            if (!calTax.Contains(sum_sizes.taxName))
                                            {
                                                cnt++;
                                                calTax = calTax + "," + sum_sizes.taxName;
                                                if (cnt > 1)
                                                {
                                                    if (string.IsNullOrEmpty(obj.Tax1Rate))
                                                    {
                                                        obj.Tax1Rate = sum_sizes.taxPer.ToString("G29") + " %";
                                                        obj.Tax1Visible = "Visible";
                                                    }
                                                    else if (string.IsNullOrEmpty(obj.Tax2Rate))
                                                    {
                                                        obj.Tax2Rate = sum_sizes.taxPer.ToString("G29") + " %";
                                                        obj.Tax2Visible = "Visible";
                                                    }
                                                    else if (string.IsNullOrEmpty(obj.Tax3Rate))
                                                    {
                                                        obj.Tax3Rate = sum_sizes.taxPer.ToString("G29") + " %";
                                                        obj.Tax3Visible = "Visible";
                                                    }
                                                }
                                                else
                                                {
                                                    if (string.IsNullOrEmpty(obj.Tax1Rate))
                                                    {
                                                        obj.Tax1Rate = sum_sizes.taxPer.ToString("G29") + " %";
                                                        obj.Tax1Visible = "Visible";
                                                    }
                                                    else if (string.IsNullOrEmpty(obj.Tax2Rate))
                                                    {
                                                        obj.Tax2Rate = sum_sizes.taxPer.ToString("G29") + " %";
                                                        obj.Tax2Visible = "Visible";
                                                    }
                                                    else if (string.IsNullOrEmpty(obj.Tax3Rate))
                                                    {
                                                        obj.Tax3Rate = sum_sizes.taxPer.ToString("G29") + " %";
                                                        obj.Tax3Visible = "Visible";
                                                    }
                                                }
                                                if (string.IsNullOrEmpty(obj.Tax1Amount))
                                                {
                                                    obj.Tax1Amount = sum_sizes.taxAmt.ToString("0.00");
                                                }
                                                else if (string.IsNullOrEmpty(obj.Tax2Amount))
                                                {
                                                    obj.Tax2Amount = sum_sizes.taxAmt.ToString("0.00");
                                                }
                                                else if (string.IsNullOrEmpty(obj.Tax3Amount))
                                                {
                                                    obj.Tax3Amount = sum_sizes.taxAmt.ToString("0.00");
                                                }
                                            }
                                        }
                                    }
                                }
                                // A row is added even when no tax matched, and then shows only its
                                // HSN and values.
                                objViewInvoiceHSNTaxDetails.Add(obj);

                            }
                            lsthsn.ItemsSource = null;
                            lsthsn.ItemsSource = objViewInvoiceHSNTaxDetails;
                            //comibed hsn details

                            if (objresult.TTPrdDisAmt > 0)
                            {
                                // Totals: the discount total follows MRP mode as the rows do, and
                                // NetAmount, when non-zero, is the taxable total.
                                if (Settings.Default.isShowMRPOn)
                                {
                                    txtdiscount.Text = objresult.TTPrdDisAmtMRP.ToString("0.00");
                                }
                                else
                                {
                                    txtdiscount.Text = objresult.TTPrdDisAmt.ToString("0.00");
                                }
                                brddiscounttotal.Visibility = Visibility.Visible;
                                if (objBill.objBill.NetAmount != 0)
                                {
                                    txttaxtotal.Text = objBill.objBill.NetAmount.ToString("0.00");
                                }
                            }
                            else
                            {
                                if (objBill.objBill.NetAmount != 0)
                                {
                                    txttaxtotal.Text = objBill.objBill.NetAmount.ToString("0.00");
                                }

                            }
                            // Type 1 tax totals fill the three total slots in list order, as the
                            // headings did, so the total columns line up with them.
                            foreach (billingTaxesNTB item in objBill.objTax)
                            {
                                if (item.taxType == 1)
                                {
                                    if (item.taxAmt != 0)
                                    {
                                        if (string.IsNullOrEmpty(txttax1total.Text))
                                        {
                                            txttax1total.Text = item.taxAmt.ToString("0.00");
                                            brdtaxval1.Visibility = Visibility.Visible;
                                        }
                                        else if (string.IsNullOrEmpty(txttax2total.Text))
                                        {
                                            txttax2total.Text = item.taxAmt.ToString("0.00");
                                            brdtaxval2.Visibility = Visibility.Visible;
                                        }
                                        else if (string.IsNullOrEmpty(txttax3total.Text))
                                        {
                                            txttax3total.Text = item.taxAmt.ToString("0.00");
                                            brdtaxval3.Visibility = Visibility.Visible;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // grdhsn, lsthsn and grdtotaltax collapse together, so no empty headings or totals are
            // shown.
            if(objViewInvoiceHSNTaxDetails.Count==0)
            {
                grdhsn.Visibility = Visibility.Collapsed;
                lsthsn.Visibility = Visibility.Collapsed;
                grdtotaltax.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Closes the e-mail popup and restores the clicks and full opacity that
        /// Button_Click_SendEMail took away.
        /// </summary>
        private void Button_Click_Cancelpop(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popsendEmail.IsOpen = false;

            }
            catch (Exception wx)
            {

            }
        }
        /// <summary>
        /// Wires the delete worker; Button_Click_DeleteDraft starts it.
        /// </summary>
        private void BackgroundWorkerFormDelete()
        {
            this.backgroundWorkerDelete = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerDelete.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerDelete_DoWork);
            this.backgroundWorkerDelete.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerDelete_RunWorkerCompleted);
        }
        /// <summary>
        /// Hides the delete button and shows progress on the UI thread, then calls
        /// viaDelCustomerInvoice with BillId as bl.
        /// </summary>
        private void backgroundWorkerDelete_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            this.Dispatcher.Invoke(() =>
            {
                brddeletedraft.Visibility = Visibility.Collapsed;
                pgrdelete.Visibility = Visibility.Visible;
            }
            );
            var userid = Settings.Default.Userid;
            var key = Settings.Default.Loginkey;
            var url = CommonFunction.BASE_URL + "viaDelCustomerInvoice";
            using (var client = new System.Net.WebClient { QueryString = { { "Userid", userid }, { "Tokenkey", key }, { "bl", this.BillId } } })
            {
                var json = client.DownloadString(url);
                e.Result = json;
            }
        }
        private void backgroundWorkerDelete_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The button and progress bar are restored before the reply is checked, so the
                // button reappears whatever the outcome.
                brddeletedraft.Visibility = Visibility.Visible;
                pgrdelete.Visibility = Visibility.Collapsed;
                var result = e.Error != null ? e.Error.Message : e.Result.ToString();
                // Any reply other than "Success", or the request's error, is shown to the user. On
                // success the Delete Draft button simply reappears.
                if (result != "Success")
                {
                    MessageBox.Show(result);
                }
            }
            catch (Exception ex)
            {

            }
        }
    }
}
