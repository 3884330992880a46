/*
 * Runs the page's background data syncs and the keyboard and popup handling for its order grid.
 * BackgroundWorkerFormCount builds and starts a count worker that fetches server totals, stores
 * them and passes them to CheckSync. CheckSync starts the product, employee or buyer worker for
 * each data set whose server count differs from the local one. Each of those workers downloads
 * rows and writes them through objSql, and its completion handler stamps the sync time and calls
 * filldata. The grid handlers keep the clicked row in ClickedPos and move focus between named text
 * boxes in that row, and wstglbrOn records where a labour popup was opened from.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Linq;
using Newtonsoft.Json;
using WindowPosPL;
using System.Text.RegularExpressions;
using System.Data.SQLite;
using System.Net;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for PlaceOrder.xaml
    /// </summary>
    /// 
    public partial class PlaceOrder : Page
    {
        #region BackgroundWorker_Call
        //OrderTakingBackgroundWorker
        private void BackgroundWorkerFormProduct()
        {
            // Only wires the handlers and does not start the worker. The product worker runs only
            // when the count handler or CheckSync calls RunWorkerAsync, so this must run before
            // either of them reads backgroundWorkerProduct.IsBusy.
            try
            {
                //creating the object
                backgroundWorkerProduct = new BackgroundWorker() { };
                //will be used for completing work
                backgroundWorkerProduct.DoWork += backgroundWorkerProduct_DoWork;
                // which will run the work after  completion of a method
                backgroundWorkerProduct.RunWorkerCompleted += backgroundWorkerProduct_RunWorkerCompleted;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs on the worker thread, so every control change goes through Dispatcher.Invoke, and
        /// the parsed reply is written to the local store here rather than on the UI thread.
        /// </summary>
        private void backgroundWorkerProduct_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The stored product sync date is sent to the server as LastSyncDate. An empty
                // value is treated below as a first, full sync.
                var LastSyncDate = objSql.getSyncTB().LastSyncDate;
                // Invoke blocks until the UI thread has shown the spinner and hidden the sync
                // button, so the spinner is up before the download starts.
                this.Dispatcher.Invoke(() =>
                {
                    pgrproductsync.Visibility = Visibility.Visible;
                    mtsyncnow.Visibility = Visibility.Hidden;

                });

                var UserId = Properties.Settings.Default.Userid;
                var TokenKey = Properties.Settings.Default.Loginkey;

                // The query string carries the user id and login key from application settings and
                // the last sync date read above.
                WebClient client = new WebClient { QueryString = { { "Userid", UserId }, { "Tokenkey", TokenKey }, { "LastSyncDate", LastSyncDate } } };
                string stringvalue = client.DownloadString(CommonFunction.BASE_URL + "viasyncProductInd");

                // A reply of ten characters or fewer is taken to hold no records, so nothing is
                // parsed or stored. The completion handler applies the same threshold before it
                // moves the sync date.
                if (stringvalue.Length > 10)
                {
                    int synctype = 0;
                    // synctype becomes 1 when no previous sync date exists and stays 0 otherwise.
                    // It is passed unchanged to AddUsers.
                    if (string.IsNullOrEmpty(LastSyncDate))
                    {
                        synctype = 1;
                    }
                    Productcls objpl = JsonConvert.DeserializeObject<Productcls>(stringvalue);
                    // Each list in the reply is stored only when it has entries, so an empty list
                    // makes no store call for that table.
                    if (objpl.ojbStorLst.Count > 0)
                    {
                        objSql.AddUsers(objpl.ojbStorLst, synctype);
                    }
                    if (objpl.objTaglist.Count > 0)
                    {
                        objSql.AddProductTags(objpl.objTaglist);
                    }
                }
                // Set only once the records are stored, so a reply that fails to parse or store
                // leaves the sync date where it was.
                e.Result = stringvalue;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Runs after DoWork returns. It moves the product sync date and reloads the page only when
        /// the stored reply passed the length check.
        /// </summary>
        private void backgroundWorkerProduct_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // e.Result is set only after the reply is stored. If the download, the parsing or
                // the store throws first, Result is null, ToString throws, and the catch skips the
                // sync-date update. The finally block still restores the spinner and buttons.
                if (e.Result.ToString().Length > 10)
                {
                    // The new sync time is taken when the sync completes, not when the request was
                    // sent, and is kept to the minute with no seconds.
                    string LastSyncDate = string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                    objSql.UpdateLastSync(LastSyncDate);
                    // Reloads the page data now that the local tables have changed.
                    filldata();
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                // These restores sit in finally so the sync controls return whether or not the
                // date update ran.
                pgrproductsync.Visibility = Visibility.Hidden;
                mtsyncnow.Visibility = Visibility.Visible;
                btnsyncall.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region BackgroundWorker_EmployeeSync
        /// <summary>
        /// Only wires the employee worker. It is started from CheckSync, which reads its IsBusy
        /// flag, so this must run first.
        /// </summary>
        private void BackgroundWorkerFormTeam()
        {
            try
            {
                //creating the object
                backgroundWorkerTeam = new BackgroundWorker() { };
                //will be used for completing work
                backgroundWorkerTeam.DoWork += BackgroundWorkerTeam_DoWork;
                // which will run the work after  completion of a method
                backgroundWorkerTeam.RunWorkerCompleted += BackgroundWorkerTeam_RunWorkerCompleted;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Employee sync always sends an empty LastSyncDate, so every run asks for the whole
        /// employee list. No sync type is passed to AddEmployeeTB.
        /// </summary>
        private void BackgroundWorkerTeam_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The spinner is shown through the dispatcher before the download, as in the
                // product worker.
                this.Dispatcher.Invoke(() =>
                {
                    pgrsyncteam.Visibility = Visibility.Visible;
                    imgsyncteam.Visibility = Visibility.Hidden;
                });
                var UserId = Properties.Settings.Default.Userid;
                var TokenKey = Properties.Settings.Default.Loginkey;

                WebClient client = new WebClient { QueryString = { { "Userid", UserId }, { "Tokenkey", TokenKey }, { "LastSyncDate", "" } } };
                string stringvalue = client.DownloadString(CommonFunction.BASE_URL + "viasyncEmployee");

                // The same ten-character threshold separates an empty reply from one with records.
                if (stringvalue.Length > 10)
                {
                    Productcls objpl = JsonConvert.DeserializeObject<Productcls>(stringvalue);
                    // The employee list is stored only when it has entries.
                    if (objpl.objEmp.Count > 0)
                    {
                        objSql.AddEmployeeTB(objpl.objEmp);
                    }
                    
                }
                e.Result = stringvalue;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// On a reply longer than ten characters, stamps the team sync time and reloads the page. A
        /// null Result throws into the catch and skips the stamp.
        /// </summary>
        private void BackgroundWorkerTeam_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The team sync date is kept apart from the product and buyer dates through
                // UpdateLastSyncTeam.
                if (e.Result.ToString().Length > 10)
                {
                    string LastSyncDate = string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                    objSql.UpdateLastSyncTeam(LastSyncDate);
                    filldata();
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                // The finally block restores the team spinner and icon in every case.
                pgrsyncteam.Visibility = Visibility.Hidden;
                imgsyncteam.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region BackgroundWorker_Party
        /// <summary>
        /// Only wires the buyer worker. CheckSync starts it, and this must run before CheckSync
        /// reads IsBusy.
        /// </summary>
        private void BackgroundWorkerFormParty()
        {
            try
            {
                backgroundWorkerParty = new BackgroundWorker() { };
                backgroundWorkerParty.DoWork += BackgroundWorkerParty_DoWork;
                backgroundWorkerParty.RunWorkerCompleted += BackgroundWorkerParty_RunWorkerCompleted;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Downloads buyer addresses, contacts and reference data, either since the stored buyer
        /// sync date or in full when SyncAllOutlet asks for it.
        /// </summary>
        private void BackgroundWorkerParty_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Buyers keep their own sync date, LastSyncDateParty, separate from the product
                // date.
                var LastSyncDate = objSql.getSyncTB().LastSyncDateParty;
                // CheckSync sets SyncAllOutlet to 1 when buyer counts differ. Clearing the date
                // then forces a full download with synctype 1. For example, 120 buyers on the
                // server and 118 locally send an empty date.
                if (SyncAllOutlet == 1)
                {
                    LastSyncDate = "";
                }
                // The flag is reset as soon as it is read, so the next buyer sync is incremental
                // again unless CheckSync sets it once more.
                SyncAllOutlet = 0;
                this.Dispatcher.Invoke(() =>
                {
                    pgrsyncparty.Visibility = Visibility.Visible;
                    imgparty.Visibility = Visibility.Hidden;
                });
                var UserId = Properties.Settings.Default.Userid;
                var TokenKey = Properties.Settings.Default.Loginkey;

                WebClient client = new WebClient { QueryString = { { "Userid", UserId }, { "Tokenkey", TokenKey }, { "LastSyncDate", LastSyncDate } } };
                string stringvalue = client.DownloadString(CommonFunction.BASE_URL + "viasyncBuyer");

                // As in the other workers, a reply of ten characters or fewer stores nothing.
                if (stringvalue.Length > 10)
                {
                    int synctype = 0;
                    if (string.IsNullOrEmpty(LastSyncDate))
                    {
                        synctype = 1;
                    }
                    // The three buyer lists are stored separately, each only when non-empty, and
                    // each gets the same synctype.
                    Productcls objpl = JsonConvert.DeserializeObject<Productcls>(stringvalue);
                    if (objpl.objAddress.Count > 0)
                    {
                        objSql.AddBuyerCompanyShipmentTB(objpl.objAddress, synctype);
                    }
                    if (objpl.objcontact.Count > 0)
                    {
                        objSql.AddCUSTOMERTB(objpl.objcontact, synctype);
                    }
                    if (objpl.objRef.Count > 0)
                    {
                        objSql.AddRefShippingNCmpAdressTB(objpl.objRef, synctype);
                    }
                }
                // As for products: the buyer sync date moves only once the reply is stored.
                e.Result = stringvalue;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// On a reply longer than ten characters, stamps the buyer sync date and reloads the page.
        /// The finally block restores the buyer spinner and icon either way.
        /// </summary>
        private void BackgroundWorkerParty_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (e.Result.ToString().Length > 10)
                {
                    string LastSyncDate = string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                    // UpdateLastSyncParty writes the buyer date that the next DoWork reads as
                    // LastSyncDateParty.
                    objSql.UpdateLastSyncParty(LastSyncDate);
                    filldata();
                }
            }
            catch (Exception ex)
            {

            }
            finally
            {
                pgrsyncparty.Visibility = Visibility.Hidden;
                imgparty.Visibility = Visibility.Visible;
            }
        }
        #endregion
        #region BackgroundWorker_Count_sync
        /// <summary>
        /// Unlike the other three setup methods, this one starts its worker at once. Each call
        /// creates a new BackgroundWorker, wires it and calls RunWorkerAsync.
        /// </summary>
        private void BackgroundWorkerFormCount()
        {
            try
            {
                //creating the object
                backgroundWorkerCount = new BackgroundWorker() { };
                //will be used for completing work
                backgroundWorkerCount.DoWork += BackgroundWorkerCount_DoWork;
                // which will run the work after  completion of a method
                backgroundWorkerCount.RunWorkerCompleted += BackgroundWorkerCount_RunWorkerCompleted;
                backgroundWorkerCount.RunWorkerAsync();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only downloads the counts. Parsing and storing happen in the completion handler, and an
        /// exception here is swallowed, which leaves Result null.
        /// </summary>
        private void BackgroundWorkerCount_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The count request sends the product sync date, not the buyer or team date.
                var LastSyncDate = objSql.getSyncTB().LastSyncDate;
                this.Dispatcher.Invoke(() =>
                {
                    // Only the count spinner is shown here; no button is hidden for this sync.
                    pgrcount.Visibility = Visibility.Visible;

                });

                var UserId = Properties.Settings.Default.Userid;
                var TokenKey = Properties.Settings.Default.Loginkey;

                WebClient client = new WebClient { QueryString = { { "Userid", UserId }, { "Tokenkey", TokenKey }, { "LastSyncDate", LastSyncDate } } };
                string stringvalue = client.DownloadString(CommonFunction.BASE_URL + "viasyncProductCount");
                e.Result = stringvalue;


            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Parses the server counts, stores them in the local sync table, and then decides which
        /// workers to start.
        /// </summary>
        private void BackgroundWorkerCount_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The spinner is hidden before Result is read, so it goes away even when Result is
                // null and the next line throws into the catch.
                pgrcount.Visibility = Visibility.Hidden;
                var stringvalue = e.Result.ToString();
                // A reply of ten characters or fewer is treated as empty, and no counts are stored
                // and no sync is started.
                if (stringvalue.Length > 10) //invalid case empty record
                {
                    ProductSyncCountPL objpl = JsonConvert.DeserializeObject<ProductSyncCountPL>(stringvalue);
                    // Stores the server's product, employee, stock and buyer counts against the
                    // current user, with the user id converted to an int.
                    objSql.InsertSyncTb(Convert.ToInt32(Properties.Settings.Default.Userid), objpl.Product, objpl.Employee, objpl.availableStock, objpl.buyerCount);
                    if (objpl.isSyncRequired && !backgroundWorkerProduct.IsBusy)
                    {
                        // When the server flags a required sync, the product worker starts here,
                        // unless a sync started by hand is already running. CheckSync then skips
                        // the product check so the same busy worker is not started twice, since
                        // RunWorkerAsync throws while it is running.
                        backgroundWorkerProduct.RunWorkerAsync();
                    }
                    // Reloads the page so the newly stored counts are shown before CheckSync
                    // compares them.
                    filldata();
                    // CheckSync runs through the dispatcher, so its store read and its worker
                    // starts happen on the UI thread.
                    this.Dispatcher.Invoke(() =>
                    {
                        CheckSync(objpl);
                    });
                }
            }
            catch (Exception ex)
            {

            }
        }
        
        /// <summary>
        /// Starts a sync only for the data sets whose server count differs from the local count.
        /// Each worker is started at most once per call; one that is already running is left to
        /// finish, and the checks that follow it still run.
        /// </summary>
        public void CheckSync(ProductSyncCountPL objpl)
        {
            try
            {
                // Reads the local counts that the server totals are compared against.
                var dtPl = objSql.getSyncTB();
                // When the server flagged a required sync, the caller has already dealt with the
                // product worker, so the product count is compared only when no sync was flagged.
                if (!objpl.isSyncRequired)
                {
                    // Any difference in product count starts a product sync. For example, 500 on
                    // the server and 480 locally starts it, and 480 against 480 does not.
                    if (objpl.Product != dtPl.ProductOnPos && !backgroundWorkerProduct.IsBusy)
                    {
                        backgroundWorkerProduct.RunWorkerAsync();
                    }
                }
                // Any difference in employee count starts a full employee download, since that
                // worker always sends an empty date.
                if (objpl.Employee != dtPl.TotalEmpCount && !backgroundWorkerTeam.IsBusy)
                {
                    backgroundWorkerTeam.RunWorkerAsync();
                }
                // Both branches do the same thing, so a buyer count higher or lower than the local
                // one starts a full reload. For example, server 118 and local 120 takes the else
                // branch. Equal counts start nothing.
                if (objpl.buyerCount > dtPl.TotalBuyerCountOffline && !backgroundWorkerParty.IsBusy)
                {
                    // The flag is set before RunWorkerAsync so DoWork sees it when it reads the
                    // sync date.
                    SyncAllOutlet = 1;
                    backgroundWorkerParty.RunWorkerAsync();
                }
                else if (objpl.buyerCount < dtPl.TotalBuyerCountOffline && !backgroundWorkerParty.IsBusy)
                {
                    SyncAllOutlet = 1;
                    backgroundWorkerParty.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region MyRegion
        /// <summary>
        /// Keeps ClickedPos pointing at the row that was last clicked, which the key handlers and
        /// popups use to find the row's text boxes.
        /// </summary>
        private void ListViewItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListViewItem itemClicked = sender as ListViewItem;
                // Clicking a row that is already selected only refreshes ClickedPos.
                if (itemClicked.IsSelected)
                {
                    ClickedPos = this.lstdata.SelectedIndex;
                }
                else
                {
                    // The previously clicked item is deselected by hand before the new one is
                    // selected, so only one row is selected from clicks.
                    if (this.oldItem != null)
                    {
                        this.oldItem.IsSelected = false;
                    }
                    itemClicked.IsSelected = true;
                    ClickedPos = this.lstdata.SelectedIndex;
                }
                // The clicked item is remembered so the next click on another row can deselect it.
                this.oldItem = itemClicked;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Finds the TextBox with the given name inside row Pos of lstdata. The result is null when
        /// the lookup returns nothing or any step throws, because the catch swallows the exception.
        /// </summary>
        private TextBox getTextbox(string txtboxID, int Pos)
        {
            TextBox tbx = null;
            try
            {
                ListViewItem lvItem = lstdata.ItemContainerGenerator.ContainerFromIndex(Pos) as ListViewItem;
                tbx = AddPurchase.GetDescendantByType(lvItem, typeof(TextBox), txtboxID) as TextBox;
            }
            catch (Exception ex)
            {
            }
            return tbx;
        }
        /// <summary>
        /// Works like getTextbox but searches the payment-mode list, lstpaymodedata.
        /// </summary>
        private TextBox getTextboxPayMode(string txtboxID, int Pos)
        {
            TextBox tbx = null;
            try
            {
                ListViewItem lvItem = lstpaymodedata.ItemContainerGenerator.ContainerFromIndex(Pos) as ListViewItem;
                tbx = AddPurchase.GetDescendantByType(lvItem, typeof(TextBox), txtboxID) as TextBox;
            }
            catch (Exception ex)
            {
            }
            return tbx;
        }
        /// <summary>
        /// Works like getTextbox but returns the named TextBlock in a lstdata row.
        /// </summary>
        private TextBlock getTextBlock(string txtboxID, int Pos)
        {
            TextBlock tbx = null;
            try
            {
                ListViewItem lvItem = lstdata.ItemContainerGenerator.ContainerFromIndex(Pos) as ListViewItem;
                tbx = AddPurchase.GetDescendantByType(lvItem, typeof(TextBlock), txtboxID) as TextBlock;
            }
            catch (Exception ex)
            {
            }
            return tbx;
        }
        /// <summary>
        /// On focus, the grid cell gets a full one-pixel border in the focus colour, so the active
        /// cell is outlined.
        /// </summary>
        private void TextBoxGotKeyboardList(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            tbx.BorderThickness = new Thickness(1, 1, 1, 1);
            tbx.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#07C"));
        }

        /// <summary>
        /// On losing focus, the border goes back to the right edge only, in the neutral colour,
        /// which restores the column divider look.
        /// </summary>
        private void TextBoxLostEvent(object sender, RoutedEventArgs e)
        {
            TextBox tbx = (TextBox)sender;
            tbx.BorderThickness = new Thickness(0, 0, 1, 0);
            tbx.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D5DADD"));
        }
        /// <summary>
        /// Moves from the tag box to the item name box in the clicked row, and only when the tag
        /// box currently has focus.
        /// </summary>
        private void ProductLstEnter()
        {
            txtFind = getTextbox("txttag", ClickedPos);
            TextBox tbx1 = getTextbox("txtitemName", ClickedPos);
            if (txtFind != null)
            {
                if (txtFind.IsFocused)
                {
                    tbx1.Focus();
                }
            }
        }
        /// <summary>
        /// Moves focus by key within the clicked row, chosen by the sender's Name. The main order
        /// is txttag, txtitemName, txtstamp, txtpc, txtgrwt, txtlesswt, txtnetwt, txtunit,
        /// txttunch, txtwstg, txtRate, txtlbr, txtonUnit, txtTax, then back to txttag. Right and
        /// Left usually move only at the caret's edge, and Return moves unconditionally or opens a
        /// popup.
        /// </summary>
        private void ListViewItem_PreviewProductKeyDown(object sender, KeyEventArgs e)
        {
            TextBox tbx = (TextBox)sender;

            if (tbx.Name == "txttag")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtitemName", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtitemName", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtitemName")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtstamp", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);

                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txttag", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    // Return in the item name box opens the product search popup instead of moving
                    // on.
                    OpenCategoryPopUp();
                }
            }
            else if (tbx.Name == "txtstamp")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtpc", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtitemName", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    // Return in the stamp box opens the stamp popup.
                    OpenStampPopUp();
                }
            }
            else if (tbx.Name == "txtpc")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtgrwt", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtstamp", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtgrwt", ClickedPos);
                    txtFind.Focus();
                }

            }
            else if (tbx.Name == "txtgrwt")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtlesswt", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtpc", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    // Rows whose CategoryType is 6 or 7 open the BOM popup on Return. Every other
                    // row moves on to the less-weight box.
                    if (mData[ClickedPos].CategoryType == 6 || mData[ClickedPos].CategoryType == 7)
                    {
                        // Page hit-testing is turned off while the BOM popup is open.
                        // Button_Click_CancelPopup turns it back on when the BOM popup closes.
                        IsHitTestVisible = false;
                        this.PopBOM.IsOpen = true;
                        FillBOMData();
                        ClickedPosBOM = 0; //first always focus form starting row
                        txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                        txtFind.Focus();
                    }
                    else
                    {
                        txtFind = getTextbox("txtlesswt", ClickedPos);
                        txtFind.Focus();
                    }
                }
            }
            else if (tbx.Name == "txtlesswt")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtnetwt", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtgrwt", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtnetwt", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtnetwt")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtunit", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtlesswt", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtunit", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtunit")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txttunch", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtnetwt", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txttunch", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txttunch")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtwstg", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtunit", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtwstg", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtwstg")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtRate", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txttunch", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    // wstglbrOn 1 records that the labour popup came from the wastage box, so
                    // cancelling it returns focus to txtRate.
                    wstglbrOn = 1;
                    OpenLabourPopUp();
                }
            }
            else if (tbx.Name == "txtRate")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtlbr", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtwstg", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtlbr", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtDiaWt")
            {
                // txtDiaWt and txtstnwt share one slot, with Left going to txtRate and Right or
                // Return going to txtlbr.
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtlbr", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtRate", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtlbr", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtstnwt")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtlbr", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtRate", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtlbr", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtlbr")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtonUnit", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtRate", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtonUnit", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtonUnit")
            {
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtTax", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtlbr", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    // wstglbrOn 0 makes cancelling the labour popup return focus to txtTax.
                    wstglbrOn = 0;
                    OpenLabourPopUp();
                }
            }
            else if (tbx.Name == "txtfine")
            {
                // txtfine steps back to txtonUnit and forward to txtTax, in the same slot as
                // txtTax's neighbours.
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtTax", ClickedPos);
                    NextItemSelectRight(tbx, txtFind);
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtonUnit", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtTax", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtnetAmt")
            {
                // Here Right moves focus at once, whatever the caret position.
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txtTax", ClickedPos);
                    txtFind.Focus();
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtonUnit", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txtTax", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtTax")
            {
                // Right and Return wrap to txttag in the same row. ClickedPos does not change, so
                // focus does not move to the next row.
                if (e.Key == Key.Right)
                {
                    txtFind = getTextbox("txttag", ClickedPos);
                    txtFind.Focus();
                }
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtonUnit", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txttag", ClickedPos);
                    txtFind.Focus();
                }
            }
            else if (tbx.Name == "txtbillamt")
            {
                // The bill amount box handles only Left and Return; Right does nothing here.
                if (e.Key == Key.Left)
                {
                    txtFind = getTextbox("txtTax", ClickedPos);
                    NextItemSelectLeft(tbx, txtFind);
                }
                if (e.Key == Key.Return)
                {
                    txtFind = getTextbox("txttag", ClickedPos);
                    txtFind.Focus();
                }
            }
        }
        /// <summary>
        /// Filters typed text so a box accepts only digits and a single decimal point. e.Text is
        /// the newly typed text, not the whole box content.
        /// </summary>
        private void DecimalValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("^[0-9]*(?:\\.[0-9]*)?$");
            if (regex.IsMatch(e.Text))
            {
                // A "." passes only if the box does not already hold one. For example, with "12.5"
                // in the box a typed "." is rejected, and a typed "7" is accepted.
                if (e.Text != "." || !(((TextBox)sender).Text.Contains(e.Text)))
                    e.Handled = false;
                else
                    e.Handled = true;
            }
            else
                e.Handled = true;
        }
        /// <summary>
        /// Left moves to the previous box only when the caret is at position 0. For "12.5" with the
        /// caret at 2, Left just moves the caret.
        /// </summary>
        private void NextItemSelectLeft(TextBox txtBox, TextBox txtFind)
        {
            if (txtBox.SelectionStart == 0)
            {
                if (txtFind != null)
                {
                    txtFind.Focus();
                }
            }
        }

        /// <summary>
        /// Right moves to the next box only when the caret is at the end of the text. For "12.5",
        /// the caret must be at 4.
        /// </summary>
        private void NextItemSelectRight(TextBox txtBox, TextBox txtFind)
        {
            int iStart = 0;
            int Length = 0;
            iStart = txtBox.SelectionStart;
            Length = txtBox.Text.Length;
            if (iStart == Length)
            {
                if (txtFind != null)
                {
                    txtFind.Focus();
                }
            }
        }

        /// <summary>
        /// Closes the topmost popup and puts focus back where it was opened from. The popups are
        /// checked in a fixed order: product list, stamp, BOM, labour. The product and stamp popups
        /// can sit on top of the BOM popup, and then focus returns to the BOM row while page
        /// hit-testing stays off.
        /// </summary>
        private void Button_Click_CancelPopup(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PopProductList.IsOpen)
                {
                    if (PopBOM.IsOpen)
                    {
                        PopProductList.IsOpen = false;
                        txtFind = getTextboxBOM("txtbomItemName", ClickedPosBOM);
                        txtFind.Focus();
                    }
                    else
                    {
                        IsHitTestVisible = true;
                        Opacity = 1;
                        PopProductList.IsOpen = false;
                        txtFind = getTextbox("txtitemName", ClickedPos);
                        txtFind.Focus();
                    }
                }
                else if (PopTamp.IsOpen)
                {
                    if (PopBOM.IsOpen)
                    {
                        PopTamp.IsOpen = false;
                        txtFind = getTextboxBOM("txtbomStamp", ClickedPosBOM);
                        txtFind.Focus();
                    }
                    else
                    {
                        IsHitTestVisible = true;
                        PopTamp.IsOpen = false;
                        txtFind = getTextbox("txtstamp", ClickedPos);
                        txtFind.Focus();
                    }
                }
                else if (PopBOM.IsOpen)
                {
                    // Closing the BOM popup focuses the gross weight box and then calls getBoMData
                    // to carry the BOM entries back into the row.
                    IsHitTestVisible = true;
                    PopBOM.IsOpen = false;
                    txtFind = getTextbox("txtgrwt", ClickedPos);
                    txtFind.Focus();
                    getBoMData();
                }
                else if (PopLbrOn.IsOpen)
                {
                    IsHitTestVisible = true;
                    Opacity = 1;
                    PopLbrOn.IsOpen = false;
                    // wstglbrOn 4 sends focus to txtMobile, 1 sends it to txtRate, and any other
                    // value sends it to txtTax.
                    if (wstglbrOn == 4)
                    {
                        txtMobile.Focus();
                    }
                    else
                    {
                        if (wstglbrOn == 1)
                        {
                            txtFind = getTextbox("txtRate", ClickedPos);
                        }
                        else
                        {
                            txtFind = getTextbox("txtTax", ClickedPos);
                        }
                        txtFind.Focus();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens the product list from the BOM popup. It leaves IsHitTestVisible alone, since
        /// opening the BOM popup has already turned it off.
        /// </summary>
        private void OpenProducPopUpBOM()
        {
            this.PopProductList.IsOpen = true;
            FillProductList();
            txtsearchProduct.Focus();
        }
        /// <summary>
        /// Opens the product list from the grid, turning off page hit-testing first and then
        /// filling the list and focusing the search box.
        /// </summary>
        private void OpenCategoryPopUp()
        {
            IsHitTestVisible = false;
            this.PopProductList.IsOpen = true;
            FillProductList();
            txtsearchProduct.Focus();
        }
        /// <summary>
        /// ItemsSource is cleared before the refill so the list rebinds even if the same list
        /// object comes back.
        /// </summary>
        private void FillProductList()
        {
            lstProduct.ItemsSource = null;
            FillProduct();
            lstProduct.ItemsSource = lstProductList;
        }
        /// <summary>
        /// Picks the product source by context. An open BOM popup uses the BOM list. Otherwise,
        /// PaymentModeProduct 1 filters by CategoryNamePaymode, and any other value uses the
        /// general list. Each query is filtered by the search text.
        /// </summary>
        private void FillProduct()
        {
            string itemName = txtsearchProduct.Text;
            if (PopBOM.IsOpen == true)
            {
                lstProductList = objSql.getProductItemListBOM(itemName);
            }
            else
            {
                if (PaymentModeProduct == 1)
                {
                    lstProductList = objSql.getProductItemListPaymentMode(itemName, CategoryNamePaymode);
                }
                else
                {
                    lstProductList = objSql.getProductItemList(itemName);
                }
            }
        }
        /// <summary>
        /// Refills the list each time the search box gets keyboard focus, so it matches the current
        /// search text.
        /// </summary>
        private void OnGotKeyboardFocusCategorySearch(object sender, EventArgs e)
        {
            FillProductList();
        }
        /// <summary>
        /// While isselectedProduct is set, one text change skips the refill. The flag is then
        /// cleared, so the next change refills again.
        /// </summary>
        private void textBox_TextChangedCategorySearch(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (!isselectedProduct)
                {
                    FillProductList();
                }
                isselectedProduct = false;
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// A mouse click in the product list hands the choice to SelectProduct.
        /// </summary>
        private void lvItems_SelectionChangedCategory(object sender, MouseButtonEventArgs e)
        {
            SelectProduct();
        }
        #endregion
    }
}
