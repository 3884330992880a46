/*
 * Keeps the device's local database in step with a web service for products, employees, parties
 * and categories. Each kind has its own BackgroundWorker. Its DoWork calls one endpoint with the
 * stored user id and token key, deserializes the JSON reply and hands it to the shared
 * DbConnection. Its RunWorkerCompleted runs on the UI thread, stamps the sync time and redraws the
 * counts through filldata. At startup a count worker fetches the server totals and stores them,
 * and CheckSync then starts whichever workers are needed; the three date fields and Clicktype are
 * shared between the UI thread and the workers and decide incremental versus full syncs.
 */
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.SQLite;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using WindowPosPL;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for UserControlSyncProduct.xaml
    /// </summary>
    public partial class UserControlSyncProduct : UserControl
    {
        public UserControlSyncProduct()
        {
            InitializeComponent();
            // Every worker and filldata use this one DbConnection, and filldata on the next line
            // calls objSql.getSyncTB, so it has to be created first.
            objSql = new DbConnection(0);
            // filldata runs before the workers exist, so it only reads the local sync table; it
            // also loads LastSyncDate, LastSyncDateTeam and LastSyncDateParty, which decide
            // whether later syncs are incremental.
            filldata();
            // The count worker is created and started before the others exist, yet its completed
            // handler uses them. This works because that handler is posted to this thread's
            // dispatcher and cannot run until the constructor has returned and all workers are
            // wired.
            BackgroundWorkerFormCount();
            BackgroundWorkerFormProduct();
            BackgroundWorkerFormTeam();
            BackgroundWorkerFormParty();
            BackgroundWorkerFormCategory();
        }
        /// <summary>
        /// An empty value means a full product sync: the request asks for everything and AddUsers
        /// gets rewrite 1. filldata reloads it from the sync table.
        /// </summary>
        string LastSyncDate = "";
        /// <summary>
        /// Sent by the team worker as its LastSyncDate, so an empty value asks the employee
        /// endpoint for every employee.
        /// </summary>
        string LastSyncDateTeam = "";
        /// <summary>
        /// Sent by the party worker; an empty value at the rewrite check makes the party tables be
        /// written with rewrite 1.
        /// </summary>
        string LastSyncDateParty = "";
        DbConnection objSql;
        /// <summary>
        /// Set to 1 by the sync-all button and by CheckSync to request a full party resync. Reset
        /// to 0 by the party worker once a reply passes its length test.
        /// </summary>
        int Clicktype;
        private System.ComponentModel.BackgroundWorker backgroundWorkerProduct;
        private System.ComponentModel.BackgroundWorker backgroundWorkerTeam;
        private System.ComponentModel.BackgroundWorker backgroundWorkerParty;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCount;
        private System.ComponentModel.BackgroundWorker backgroundWorkerCategory;
        private void Button_Click_synProductAll(object sender, RoutedEventArgs e)
        {
            // Clearing the dates makes the product, team and party syncs ask the server for
            // everything, and the product and party syncs rewrite the local tables instead of
            // merging.
            LastSyncDate = "";
            LastSyncDateTeam = "";
            LastSyncDateParty = "";
            // Clicktype 1 lets the party worker still choose rewrite even if a product or team
            // sync finishes first and its filldata reloads LastSyncDateParty from the table.
            Clicktype = 1;
            // A worker already running, from the startup count check or an earlier click, is
            // left to finish; RunWorkerAsync would throw on it. The same holds for every button.
            if (!backgroundWorkerProduct.IsBusy)
                backgroundWorkerProduct.RunWorkerAsync();
            if (!backgroundWorkerParty.IsBusy)
                backgroundWorkerParty.RunWorkerAsync();
            if (!backgroundWorkerTeam.IsBusy)
                backgroundWorkerTeam.RunWorkerAsync();
        }
        /// <summary>
        /// Sends the stored team date, so a click after an earlier sync only fetches changes.
        /// </summary>
        private void Button_Click_synTeam(object sender, RoutedEventArgs e)
        {
            if (!backgroundWorkerTeam.IsBusy)
                backgroundWorkerTeam.RunWorkerAsync();
        }
        /// <summary>
        /// The category request carries no date, so each click asks for the full category list.
        /// </summary>
        private void Button_Click_synCategory(object sender, RoutedEventArgs e)
        {
            if (!backgroundWorkerCategory.IsBusy)
                backgroundWorkerCategory.RunWorkerAsync();
        }

        /// <summary>
        /// Incremental unless LastSyncDateParty is empty, as after a fresh install or a full resync
        /// request.
        /// </summary>
        private void Button_Click_synParty(object sender, RoutedEventArgs e)
        {
            if (!backgroundWorkerParty.IsBusy)
                backgroundWorkerParty.RunWorkerAsync();
        }
        private void Button_Click_synProduct(object sender, RoutedEventArgs e)
        {
            if (!backgroundWorkerProduct.IsBusy)
                backgroundWorkerProduct.RunWorkerAsync();
            // Called on every product click, including when the product worker was busy and
            // therefore not restarted.
            SyncOutletDetails.BackgroundWorkerForm();
        }

        #region backgroundWorker

        /// <summary>
        /// Only creates and wires the worker; it is started by the buttons, by the count handler or
        /// by CheckSync.
        /// </summary>
        private void BackgroundWorkerFormProduct()
        {
            try
            {
                backgroundWorkerProduct = new System.ComponentModel.BackgroundWorker();
                backgroundWorkerProduct.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorkerProduct_DoWork);
                backgroundWorkerProduct.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorkerProduct_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Runs on a worker thread. It shows the spinner, requests products changed since
        /// LastSyncDate, stores users and tags, and returns the raw reply as the result for the
        /// completed handler to test.
        /// </summary>
        private void backgroundWorkerProduct_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // Controls belong to the UI thread, so they are changed through the dispatcher;
                // Invoke waits until the spinner is shown before the request starts.
                Dispatcher.Invoke(() =>
                {
                    this.pgrproductsync.Visibility = Visibility.Visible;
                    this.mtsyncnow.Visibility = Visibility.Hidden;
                });
                #region Online
                string apiUserid = Properties.Settings.Default.Userid;
                string apiTokenkey = Properties.Settings.Default.Loginkey;

                var data = new NameValueCollection();
                data["Userid"] = apiUserid;
                data["Tokenkey"] = apiTokenkey;
                data["LastSyncDate"] = LastSyncDate;

                string urlsize;
                // The values in data are appended to the URL as query parameters. DownloadString
                // throws on network or HTTP errors, which lands in the catch below.
                using (var wb = new WebClient() { QueryString = data })
                {
                    urlsize = wb.DownloadString(CommonFunction.BASE_URL + "viasyncProductInd");
                }
                // Replies of ten characters or fewer are treated as nothing to store. For example
                // "{}" has length 2, is skipped here, and fails the same test in the completed
                // handler, so no date is stamped.
                if (urlsize.Length > 10)
                {
                    // rewrite is 1 only when no previous sync date was sent, which means the
                    // server returned the full list; otherwise 0 tells AddUsers to merge.
                    int rewrite = 0;
                    if (string.IsNullOrEmpty(LastSyncDate))
                        rewrite = 1;
                    Productcls objR = JsonConvert.DeserializeObject<Productcls>(urlsize);
                    // An empty list skips the database call, so an incremental reply with no
                    // changes leaves the tables untouched.
                    if (objR.ojbStorLst.Count > 0)
                    {
                        objSql.AddUsers(objR.ojbStorLst, rewrite);
                    }
                    if (objR.objTaglist.Count > 0)
                    {
                        objSql.AddProductTags(objR.objTaglist);
                    }
                }
                // Set only once the reply is stored, so a reply that fails to parse or store
                // leaves the sync date where it was.
                e.Result = urlsize;
                #endregion
            }

            catch (Exception ex)
            {
                // Shown from the worker thread; the exception leaves e.Result unset, so the
                // completed handler stamps no date and only brings the sync icon back.
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Runs on the UI thread, so controls are used directly. Convert.ToString turns a null
        /// Result from a failed DoWork into an empty string, which fails the length test.
        /// </summary>
        private void backgroundWorkerProduct_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (Convert.ToString(e.Result).Length > 10)
                {
                    // Minute precision on a 24-hour clock; the time is taken when the reply has
                    // been stored, not when the request was sent.
                    string dbdate = string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                    objSql.UpdateLastSync(dbdate);
                    // Reloads the counts and all three date fields from the sync table, which now
                    // holds the new product date.
                    filldata();
                }
                this.pgrproductsync.Visibility = Visibility.Hidden;
                this.mtsyncnow.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        #region backgroundWorkerTeam
        private void BackgroundWorkerFormTeam()
        {
            try
            {
                backgroundWorkerTeam = new System.ComponentModel.BackgroundWorker();
                backgroundWorkerTeam.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorkerTeam_DoWork);
                backgroundWorkerTeam.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorkerTeam_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Same flow as the product worker, against the employee endpoint. There is no rewrite
        /// flag: AddEmployeeTB receives only the employee list.
        /// </summary>
        private void BackgroundWorkerTeam_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    this.pgrsyncteam.Visibility = Visibility.Visible;
                    this.imgsyncteam.Visibility = Visibility.Hidden;
                });
                #region Online
                string apiUserid = Properties.Settings.Default.Userid;
                string apiTokenkey = Properties.Settings.Default.Loginkey;

                var data = new NameValueCollection();
                data["Userid"] = apiUserid;
                data["Tokenkey"] = apiTokenkey;
                // The employee request sends the team's own last sync date.
                data["LastSyncDate"] = LastSyncDateTeam;


                string url;
                using (var webclient = new System.Net.WebClient() { QueryString = data })
                {
                    url = webclient.DownloadString(CommonFunction.BASE_URL + "viasyncEmployee");
                }
                if (url.Length > 10)
                {
                    Productcls objR = JsonConvert.DeserializeObject<Productcls>(url);

                    if (objR.objEmp.Count > 0)
                    {
                        objSql.AddEmployeeTB(objR.objEmp);
                    }
                }
                e.Result = url;
                #endregion
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// On a reply longer than ten characters it stamps the team date through
        /// UpdateLastSyncTeam. The spinner and icon are restored either way.
        /// </summary>
        private void BackgroundWorkerTeam_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (Convert.ToString(e.Result).Length > 10)
                {
                    string dbdate = string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                    objSql.UpdateLastSyncTeam(dbdate);
                    filldata();
                }
                this.pgrsyncteam.Visibility = Visibility.Hidden;
                this.imgsyncteam.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
            }

        }
        #endregion
        #region backgroundWorkerParty
        private void BackgroundWorkerFormParty()
        {
            try
            {
                backgroundWorkerParty = new System.ComponentModel.BackgroundWorker();
                backgroundWorkerParty.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorkerParty_DoWork);
                backgroundWorkerParty.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorkerParty_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Fetches buyers for the stored party date and writes three related lists to the database.
        /// Each list uses the same rewrite decision.
        /// </summary>
        private void BackgroundWorkerParty_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    this.pgrsyncparty.Visibility = Visibility.Visible;
                    this.imgparty.Visibility = Visibility.Hidden;
                });
                
                #region Online
                string apiUserid = Properties.Settings.Default.Userid;
                string apiTokenkey = Properties.Settings.Default.Loginkey;

                var data = new NameValueCollection();
                data["Userid"] = apiUserid;
                data["Tokenkey"] = apiTokenkey;
                data["LastSyncDate"] = LastSyncDateParty;
                string url2;
                using (var webClient = new System.Net.WebClient() { QueryString = data })
                {
                    url2 = webClient.DownloadString(CommonFunction.BASE_URL + "viasyncBuyer");
                }


                if (url2.Length > 10)
                {
                    int rewrite = 0;
                    // The request has already gone out with the old date, so clearing it here only
                    // forces rewrite to 1. After a reply of ten characters or fewer Clicktype
                    // stays 1, and the full resync is still pending for the next party sync.
                    if (Clicktype == 1)
                        LastSyncDateParty = "";
                    Clicktype = 0;
                    if (string.IsNullOrEmpty(LastSyncDateParty))
                        rewrite = 1;
                    Productcls objR = JsonConvert.DeserializeObject<Productcls>(url2);
                    // All three party lists get the same rewrite flag; a list that comes back
                    // empty skips its table entirely.
                    if (objR.objAddress.Count > 0)
                    {
                        objSql.AddBuyerCompanyShipmentTB(objR.objAddress, rewrite);
                    }
                    if (objR.objcontact.Count > 0)
                    {
                        objSql.AddCUSTOMERTB(objR.objcontact, rewrite);
                    }
                    if (objR.objRef.Count > 0)
                    {
                        objSql.AddRefShippingNCmpAdressTB(objR.objRef, rewrite);
                    }
                }
                e.Result = url2;
                #endregion
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Stamps the party date through UpdateLastSyncParty, which filldata then reads back into
        /// LastSyncDateParty and the party label.
        /// </summary>
        private void BackgroundWorkerParty_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (Convert.ToString(e.Result).Length > 10)
                {
                    string dbdate = string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                    objSql.UpdateLastSyncParty(dbdate);
                    filldata();
                }
                this.pgrsyncparty.Visibility = Visibility.Hidden;
                this.imgparty.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
        /// <summary>
        /// Unlike the other set-up methods this one also starts its worker, so the count check runs
        /// each time the control is built.
        /// </summary>
        private void BackgroundWorkerFormCount()
        {
            try
            {
                backgroundWorkerCount = new System.ComponentModel.BackgroundWorker();
                backgroundWorkerCount.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorkerCount_DoWork);
                backgroundWorkerCount.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorkerCount_RunWorkerCompleted);
                backgroundWorkerCount.RunWorkerAsync();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends the product date loaded by the constructor's filldata. The catch is empty, so a
        /// failed request leaves Result null and shows no message.
        /// </summary>
        private void BackgroundWorkerCount_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    this.pgrcount.Visibility = Visibility.Visible;
                });
                #region Online
                string apiUserid = Properties.Settings.Default.Userid;
                string apiTokenkey = Properties.Settings.Default.Loginkey;

                var data = new NameValueCollection();
                data["Userid"] = apiUserid;
                data["Tokenkey"] = apiTokenkey;
                data["LastSyncDate"] = LastSyncDate;
                string urlCount;
                // The using statement without braces covers only the download line, so the client
                // is disposed before the result is stored.
                using(var webClient=new System.Net.WebClient() { QueryString = data })
                urlCount = webClient.DownloadString(CommonFunction.BASE_URL + "viasyncProductCount");
                e.Result = urlCount;
                #endregion
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// The spinner is hidden first, so it goes away even when Result is null from a failed
        /// request and ToString throws into the empty catch, skipping the rest.
        /// </summary>
        private void BackgroundWorkerCount_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.pgrcount.Visibility = Visibility.Hidden;
                string result = e.Result.ToString();
                if (result.Length > 10)
                {
                    ProductSyncCountPL objR = JsonConvert.DeserializeObject<ProductSyncCountPL>(result);                   
                    // Stores the server totals for this user. Userid must parse as an integer, or
                    // Convert.ToInt32 throws and the sync checks below are skipped.
                    objSql.InsertSyncTb(System.Convert.ToInt32(Properties.Settings.Default.Userid), objR.Product, objR.Employee, objR.availableStock, objR.buyerCount);
                    filldata();
                    // When the server flags a sync, the product worker starts here unless a sync
                    // started by hand already runs; CheckSync skips its own product check in that
                    // case so the busy worker is not started twice.
                    if(objR.isSyncRequired && !backgroundWorkerProduct.IsBusy)
                    { backgroundWorkerProduct.RunWorkerAsync(); }
                    // Runs after the product worker may have started, so CheckSync sees it busy
                    // and does not start it again.
                    CheckSync(objR);
                }
            }
            catch (Exception ex)
            {
            }


        }
        /// <summary>
        /// Reads the sync table once and copies its counts and dates into the TextBlocks and the
        /// three date fields. It touches controls, so it is only called from the UI thread: in the
        /// constructor and in the RunWorkerCompleted handlers.
        /// </summary>
        private void filldata()
        {
            ProductSyncCountPL objpl = objSql.getSyncTB();
         txtproductcountserver.Text = objpl.Product.ToString();
            txttempcountserver.Text = objpl.Employee.ToString();
            txttempcountpos.Text = objpl.TotalEmpCount.ToString();
            txtserverpartycount.Text = objpl.buyerCount.ToString();
            txtdevicepartycount.Text = objpl.TotalBuyerCountOffline.ToString();
            txtproductlastsync.Text = "Last Sync: " + objpl.LastSyncDate;
            txtteamlastsync.Text = "Last Sync: " + objpl.LastSyncDateTeam;
            txtdeviceparty.Text = "Last Sync: " + objpl.LastSyncDateParty;
            // These assignments overwrite any date cleared to force a full sync. That is why a
            // full party resync is carried by Clicktype and not by the empty date alone.
            LastSyncDate = objpl.LastSyncDate;
            LastSyncDateTeam = objpl.LastSyncDateTeam;
            LastSyncDateParty = objpl.LastSyncDateParty;
            // The category counts are never filled here, so those TextBlocks stay empty; the
            // category line's last sync text is written when a category sync completes.
            txtproductcountPos.Text = objpl.ProductOnPos.ToString();
        }
        /// <summary>
        /// Starts syncs when server counts differ from device counts. Product and employee
        /// mismatches in either direction trigger a sync; parties sync incrementally when the
        /// server has more, and fully when the device has more. A worker already running, from a
        /// click, is left to finish.
        /// </summary>
        public void CheckSync(ProductSyncCountPL objpl)
        {
            // Read after InsertSyncTb; the server figures are compared with the device counts.
            ProductSyncCountPL objci = objSql.getSyncTB();
            if(!objpl.isSyncRequired && objpl.Product!=objci.ProductOnPos && !backgroundWorkerProduct.IsBusy)
            { backgroundWorkerProduct.RunWorkerAsync(); }
            // The server employee figure is compared with the device's TotalEmpCount. Any
            // difference starts a team sync using the stored team date.
            if (objpl.Employee!=objci.TotalEmpCount && !backgroundWorkerTeam.IsBusy)
            {
                backgroundWorkerTeam.RunWorkerAsync();
            }
            // With 125 on the server and 120 on the device the first branch pulls the new parties;
            // with 120 on the server and 125 on the device the second forces a full party resync.
            if(objpl.buyerCount>objci.TotalBuyerCountOffline && !backgroundWorkerParty.IsBusy)
            {
                backgroundWorkerParty.RunWorkerAsync();
            }
            else if(objpl.buyerCount<objci.TotalBuyerCountOffline && !backgroundWorkerParty.IsBusy)
            {
                // Same pair of steps as the sync-all button: the empty date and Clicktype 1
                // together make the party worker rewrite its tables.
                LastSyncDateParty = "";
                Clicktype = 1;
                backgroundWorkerParty.RunWorkerAsync();
            }
        }
        #region backgroundWorkerCategory
        /// <summary>
        /// Only creates and wires the worker; it runs only when the category button is clicked.
        /// </summary>
        private void BackgroundWorkerFormCategory()
        {
            try
            {
                backgroundWorkerCategory = new System.ComponentModel.BackgroundWorker();
                backgroundWorkerCategory.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorkerCategory_DoWork);
                backgroundWorkerCategory.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorkerCategory_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// No LastSyncDate is sent, so every category sync fetches the full list. The reply is a
        /// bare JSON array, not the Productcls wrapper used by the other endpoints.
        /// </summary>
        private void BackgroundWorkerCategory_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                Dispatcher.Invoke(() =>
                {
                    this.pgrsyncCategory.Visibility = Visibility.Visible;
                    this.imgCategory.Visibility = Visibility.Hidden;
                });
                #region Online
                string apiUserid = Properties.Settings.Default.Userid;
                string apiTokenkey = Properties.Settings.Default.Loginkey;

                var data = new NameValueCollection();
                data["Userid"] = apiUserid;
                data["Tokenkey"] = apiTokenkey;


                string url;
                using(var webClient=new System.Net.WebClient() { QueryString = data })
                {
                    url =  webClient.DownloadString(CommonFunction.BASE_URL + "viasyncCategory");
                }
                if (url.Length > 10)
                {
                    List<ProductCategoryPL> objR = new List<ProductCategoryPL>();
                    objR = JsonConvert.DeserializeObject<List<ProductCategoryPL>>(url);
                    // AddCategoryTB gets no rewrite flag, and an empty array leaves the category
                    // table as it was.
                    if (objR.Count > 0)
                    {
                        objSql.AddCategoryTB(objR);
                    }
                }
                e.Result = url;
                #endregion
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }


        /// <summary>
        /// No category date is written to the database; the time appears only in the category label
        /// until the control is rebuilt.
        /// </summary>
        private void BackgroundWorkerCategory_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (Convert.ToString(e.Result).Length > 10)
                {
                    string dbdate = string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now);
                    // A successful category sync shows its time on the category line; the party
                    // sync date is the party sync's own.
                    txtdeviceCategory.Text = "Last Sync: " + dbdate;
                    filldata();
                }
                this.pgrsyncCategory.Visibility = Visibility.Hidden;
                this.imgCategory.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
            }

        }
        #endregion


    }
}
