/*
 * Sets up the order-entry page of a point-of-sale screen and decides which popup it opens first.
 * The constructor picks a bill type from its argument and opens a local database connection that
 * the later setup steps read through. It binds keyboard shortcuts, sizes the column headers to the
 * screen's work area, and fills the item, bill-of-material and payment-mode lists with blank rows.
 * It then applies stored settings for default bill type, auto-print and salesperson, shows the
 * sync counts and starts the background workers. The day-start and product-sync popups both dim
 * the page and block mouse input; a sync in progress keeps the day-start popup closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Win32;
using WindowPosPL;
using GarnoNia.Properties;
using System.Windows.Media.Animation;
using System.Timers;
using Win = System.Windows;
using GarnoNia.Pages;
using System.Web.Script.Serialization;

namespace GarnoNia.Pages
{
    public partial class PlaceOrder : Page
    {
        /// <summary>
        /// Filled by Fillstate with a fixed list of state names.
        /// </summary>
        public List<StateLstPL> lstStateList;
        /// <summary>
        /// Filled by Fillpaymode with five payment choices, the last being Split.
        /// </summary>
        public List<StateLstPL> lstPaymentModeList;
        public List<string> ojbPoplst;
        /// <summary>
        /// Starts at -2; the constructor sets it to 0 only when the stored salesperson setting
        /// equals 1.
        /// </summary>
        private int OpenPostion = -2;
        private bool isNarationAllowed = false;
        /// <summary>
        /// Mainwidth is the work-area width minus 150, and crntwidth is one eighteenth of it; for a
        /// 1366-pixel work area that gives 1216 and about 67.6.
        /// </summary>
        private double Mainwidth;
        private double crntwidth;
        private DbConnection objSql;
        private int AutoPrint = 0;
        private int DefaultBillType = 0;
        private string DraftInvoiceSr = "";
        private List<PaymentModePL> mDataPayMode;
        /// <summary>
        /// OpenSyncProducts acts only when this is 1; the field starts at 3 and the constructor
        /// sets it to 3 again.
        /// </summary>
        private int PageType = 3;
        /// <summary>
        /// issyncProduct is set by OpenSyncProducts and checked by OpenDayEnd, so a running sync
        /// keeps the day-start popup from opening.
        /// </summary>
        private bool issyncProduct = false, ischasSelected = false;
        private bool isDraft = false;
        List<string> objsales = new List<string>();
        /// <summary>
        /// mData holds the 15 placeholder item rows bound to lstdata, and mDataBOM holds the 5 rows
        /// bound to lstbom.
        /// </summary>
        List<ItemTBPLPlace> mData = new List<ItemTBPLPlace>();
        List<ItemTBPLBOM> mDataBOM = new List<ItemTBPLBOM>();
        TextBox txtboxspltbill;
        private int ClickedPos = 0;
        decimal TotalGrosAmt = 0;
        ListViewItem oldItem;
        /// <summary>
        /// Defaults to 12; the constructor keeps 12 when param is 2 and uses 8 for any other value.
        /// </summary>
        int UserBillType = 12;
        int InvoiceType = 0;
        decimal grossAmt = 0;
        decimal ttBilAmt = 0;
        decimal taxAmt = 0;
        decimal payAmt = 0;
        decimal paidAmt = 0;
        decimal taxPercent = 0;
        decimal netAmt = 0;
        decimal rounoffAmt = 0;
        int billType = 1;
        int param = 1;
        decimal TendorAmt = 0;
        string personEmail = "";
        string PersonName = "";
        string CountryCode = "";
        string Mobile = "";
        string BusinessName = "";
        string Address = "";
        string State = "";
        string City = "";
        string Pincode = "";
        string Gstin = "";
        int pType = 1;
        /// <summary>
        /// Cash, card and wallet amounts are kept as text starting at "0", while BankAmt starts
        /// empty.
        /// </summary>
        string CashAmt = "0";
        string CardAmt = "0";
        string WalletAmt = "0";
        string CardAmtRefernce = "";
        string WalletRefernce = "";
        string Bankrefernce = "";
        string BankAmt = "";
        string allTaxJsn = "";
        string prodtTaxJsn = "";
        string prodtJsn = "";
        string pModeJsn = "";
        List<billingPaymentModeJsonCls> lstsplitbill = new List<billingPaymentModeJsonCls>();
        billingNTB objlst = new billingNTB();
        private BackgroundWorker backgroundGenrateOrder;
        private BackgroundWorker backgroundWorkerDayEnd;

        private BackgroundWorker backgroundWorkerSaleperson;

        private string SearchTextSales = "";
        private string SalesUserId = "";
        List<AutoFillUserInfoCls> objSaleslst;
        private bool Clicksales = false;
        private BackgroundWorker backgroundWorkerOutlet;
        private int SyncAllOutlet = 0;
        private BackgroundWorker backgroundWorkerAddress;

        private string OutletState = "";
        private int BuyerCompanyShipmentTBSr = 0;
        List<BuyerCompanyShipmentTBPL> objAddresslst;
        BuyerCompanyShipmentTBPLWinow objPrdTax = new BuyerCompanyShipmentTBPLWinow();
        private bool isselectedAddress = false;
        private bool isselectedAddresscmp = false;
        private string SearchTextAddress = "";
        private bool ClickAddressLst = false;
        private bool isselectedState = false;

        private BackgroundWorker backgroundWorkerProduct;

        public List<ItemTBPL> lstProductList;

        TextBox txtFind;
        private bool isselectedProduct = false;
        private BackgroundWorker backgroundWorkerTeam;
        private BackgroundWorker backgroundWorkerParty;
        private BackgroundWorker backgroundWorkerCount;

        public List<StampPL> lstStampList;
        private bool isselectedStamp = false;
        ListViewItem oldItemBOM;
        int ClickedPosBOM = 0;
        public List<LabourOnPL> lstLabourList;
        /// <summary>
        /// Set to 4 before each call to OpenLabourPopUp in this file, both in the constructor and
        /// in the bill-type click handler.
        /// </summary>
        int wstglbrOn = 0;

        int ClickedPosPaymode = 0;
        int PaymentModeProduct = 0;
        ListViewItem oldItemPayMode;
        string CategoryNamePaymode = "";

        bool checkchange = true;
        bool checkchangePaymode = true;
        /// <summary>
        /// The order of the steps matters: objSql must exist before the pending count, the settings
        /// and the sync counts are read, and the focus calls at the end decide which control
        /// receives keyboard focus.
        /// </summary>
        public PlaceOrder(int param)
        {
            try
            {
                this.param = param;
                InitializeComponent();
                // A param of 2 selects bill type 12, and anything else selects 8.
                if (param == 2)
                {
                    UserBillType = 12;
                }
                else
                {
                    UserBillType = 8;
                }


                // This connection is opened first because every later step that reads the pending
                // count, the settings or the sync counts goes through it.
                objSql = new DbConnection(0);
                txtpendingupload.Text = objSql.getPendingOrdersCount() + "";
                PageType = 3;
                // End submits the order, Ctrl+E runs the employee handler, and Ctrl+D submits a
                // draft. Each gesture gets its own RoutedCommand, so reusing the variable does not
                // affect the earlier bindings.
                RoutedCommand cmdSubmit = new RoutedCommand();
                cmdSubmit.InputGestures.Add(new KeyGesture(Key.End));
                CommandBindings.Add(new CommandBinding(cmdSubmit, MyCommandSubmit));

                cmdSubmit = new RoutedCommand();
                cmdSubmit.InputGestures.Add(new KeyGesture(Key.E, ModifierKeys.Control));
                CommandBindings.Add(new CommandBinding(cmdSubmit, MyCommandOpenEmployee));

                cmdSubmit = new RoutedCommand();
                cmdSubmit.InputGestures.Add(new KeyGesture(Key.D, ModifierKeys.Control));
                CommandBindings.Add(new CommandBinding(cmdSubmit, MyCommandSubmitDraft));


                // lstdata is made 20 pixels wider than the work area, while the headers share the
                // reduced Mainwidth.
                double width = SystemParameters.WorkArea.Width;
                lstdata.Width = width + 20;
                Mainwidth = width - 150;
                string objIdNA = "0";
                // An empty or missing setting leaves objIdNA at "0", and only the exact text "1"
                // turns the flag on here.
                if (!string.IsNullOrEmpty(Settings.Default.isNarationAllowed))
                {
                    objIdNA = Settings.Default.isNarationAllowed;
                }
                if (objIdNA == "1")
                {
                    isNarationAllowed = true;
                }
                // This assignment runs whatever the setting held, so the flag always ends up true
                // after construction.
                isNarationAllowed = true;

                // Every header, and every blank row through its width string, gets the same
                // crntwidth, so the columns line up with the rows beneath them.
                crntwidth = Mainwidth / 18;
                // The payment-mode grid gets 100 pixels beyond Mainwidth and the address grid gets
                // 150.
                grdpaymode.Width = Mainwidth + 100;
                grdaddress.Width = Mainwidth + 150;
                txttagHeader.Width = crntwidth;
                txtNarrationHeader.Width = crntwidth;
                txttaxheader.Width = crntwidth;
                txtBillamtheader.Width = crntwidth;
                txtNetAmtheader.Width = crntwidth;
                txtUnitHeader.Width = crntwidth;
                txtRateHeader.Width = crntwidth;
                txtPromoHeader.Width = crntwidth;
                txtDisHeader.Width = crntwidth;
                txtPriceHeader.Width = crntwidth;
                txtCgstHeader.Width = crntwidth;
                txtsgstHeader.Width = crntwidth;
                txtigstHeader.Width = crntwidth;
                txtbillamtHeader.Width = crntwidth;
                txtOnheader.Width = crntwidth;
                txtlbrheader.Width = crntwidth;
                txtwastageheader.Width = crntwidth;
                txtFineheader.Width = crntwidth;
                BackgroundWorkerFormGenrate();
                BackgroundWorkerFormSales();
                BackgroundWorkerFormAddress();
                BackgroundWorkerFormDayEnd();

                // Rows are numbered 1 to 15 through Sr, and each one carries the column width as a
                // string for its template.
                for (int i = 1; i <= 15; i++)
                {
                    ItemTBPLPlace objdou = new ItemTBPLPlace();
                    objdou.Sr = i;
                    objdou.width = crntwidth.ToString();
                    mData.Add(objdou);
                }
                // The binding is cleared before mData is assigned. A plain List sends no change
                // notices, so resetting ItemsSource is the way to make the view read the list
                // again.
                lstdata.ItemsSource = null;
                lstdata.ItemsSource = mData;

                //BOM
                for (int i = 1; i <= 5; i++)
                {
                    ItemTBPLBOM objBom = new ItemTBPLBOM();
                    objBom.ItemName = "";
                    mDataBOM.Add(objBom);
                }
                // Five empty BOM rows and ten empty payment-mode rows are bound the same way. Rows
                // added to these lists later will not appear until ItemsSource is set again.
                lstbom.ItemsSource = mDataBOM;

                //Pay Mode
                mDataPayMode = new List<PaymentModePL>();
                for (int i = 1; i <= 10; i++)
                {
                    PaymentModePL objpay = new PaymentModePL();
                    objpay.Paymode = "";
                    mDataPayMode.Add(objpay);
                }
                lstpaymodedata.ItemsSource = mDataPayMode;


                txtName.Text = Settings.Default.Name;
                txtposId.Text = "POS id: " + Settings.Default.Userid;
                // Shows today's date as a two-digit day, a three-letter month name in the current
                // culture and a four-digit year.
                txtdate.Text = DateTime.Today.ToString("dd-MMM-yyyy");

                BackgroundWorkerFormOutlet();
                this.KeyDown += new System.Windows.Input.KeyEventHandler(MainWindow_KeyDown);
                AutoPrint = 0;
                DefaultBillType = 0;
                // The empty SettingsTBPL is replaced at once by the stored settings;
                // DefaultBillType and AutoPrint are reset to 0 first and then overwritten from
                // them.
                SettingsTBPL objset = new SettingsTBPL();
                objset = objSql.getSettingsTBAll();
                DefaultBillType = objset.DefaultBillType;

                int saleperson = objset.SalePerson;
                AutoPrint = objset.AutoPrint;
                // When the salesperson setting is 1, the logged-in user is filled in as
                // salesperson and OpenPostion becomes 0.
                if (saleperson == 1)
                {
                    txtsaleperson.Text = Settings.Default.Name;
                    SalesUserId = Settings.Default.Userid;
                    OpenPostion = 0;
                }
                // OpenDayEnd runs after the settings are loaded. At this point no sync popup can
                // be open, so only DayEndStatus decides whether the day-start popup shows.
                OpenDayEnd();
                Fillstate();
                filldata();

                BackgroundWorkerFormCount();

                BackgroundWorkerFormProduct();
                BackgroundWorkerFormTeam();
                BackgroundWorkerFormParty();
                txtappversion.Text = CommonFunction.GetAppVersion();
                // txtMobile is focused first, but lstLabour is focused after the labour popup
                // opens, so lstLabour ends up with keyboard focus.
                txtMobile.Focus();
                wstglbrOn = 4;
                OpenLabourPopUp();
                lstLabour.Focus();

            }
            catch (Exception ex)
            {
                // Any failure during setup is shown as a message box and is not rethrown, so the
                // page can still appear with only the steps before the failure done.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clicking the bill-type box reopens the same popup the constructor opens at the end, with
        /// wstglbrOn set to 4.
        /// </summary>
        private void textbox1_MouseLeftButtonDownBillType(object sender, MouseButtonEventArgs e)
        {
            wstglbrOn = 4;
            OpenLabourPopUp();
        }

        /// <summary>
        /// Reads one sync record and copies its product, employee and buyer counts onto the page,
        /// showing server-side totals beside the counts held on this device.
        /// </summary>
        private void filldata()
        {

            ProductSyncCountPL objcount = objSql.getSyncTB();
            txtproductcountserver.Text = objcount.Product.ToString();
            txttempcountserver.Text = objcount.Employee.ToString();
            txttempcountpos.Text = objcount.TotalEmpCount.ToString();
            txtserverpartycount.Text = objcount.buyerCount.ToString();
            txtdevicepartycount.Text = objcount.TotalBuyerCountOffline.ToString();

            txtproductcountPos.Text = objcount.ProductOnPos.ToString();

        }

        /// <summary>
        /// Builds the payment choices in the State property of StateLstPL and binds them to
        /// lstpaymentmode. Focus then moves to that list so the user can pick a mode from the
        /// keyboard.
        /// </summary>
        private void Fillpaymode()
        {
            lstPaymentModeList = new List<StateLstPL>();
            StateLstPL objrate = new StateLstPL();
            objrate.State = "Cash";
            lstPaymentModeList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Card";
            lstPaymentModeList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Wallet";
            lstPaymentModeList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Bank";
            lstPaymentModeList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Split";
            lstPaymentModeList.Add(objrate);

            lstpaymentmode.ItemsSource = lstPaymentModeList;
            lstpaymentmode.Focus();
        }

        /// <summary>
        /// Builds 36 state entries in the order written here. This method fills lstStateList but
        /// does not bind it to any control.
        /// </summary>
        private void Fillstate()
        {
            lstStateList = new List<StateLstPL>();
            StateLstPL objrate = new StateLstPL();
            objrate.State = "Andhra Pradesh";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Andaman and Nicobar Islands";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Arunachal Pradesh";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Assam";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Bihar";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Chandigarh";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Chhattisgarh";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Dadar and Nagar Haveli";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Daman and Diu";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Delhi";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Goa";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Gujarat";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Haryana";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Himachal Pradesh";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Jammu and Kashmir";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Jharkhand";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Karnataka";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Kerala";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Lakshadweep";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Madhya Pradesh";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Maharashtra";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Manipur";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Meghalaya";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Mizoram";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Nagaland";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Orissa";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Pondicherry";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Punjab";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Rajasthan";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Sikkim";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Tamil Nadu";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Telangana";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Tripura";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Uttarakhand";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "Uttar Pradesh";
            lstStateList.Add(objrate);
            objrate = new StateLstPL();
            objrate.State = "West Bengal";
            lstStateList.Add(objrate);



        }

        /// <summary>
        /// The day-start popup opens over the dimmed page only when the day has ended
        /// (DayEndStatus, the day-ended flag that Login stores and a day start clears) and no
        /// product sync is open or running.
        /// </summary>
        private void OpenDayEnd()
        {
            if (Settings.Default.DayEndStatus == true && popSyncProduct.IsOpen == false && issyncProduct == false)
            {
                // Turning off hit-testing stops mouse input to the page, and the half opacity
                // shows the page as inactive while the popup is up.
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                PopEndDayreport.IsOpen = true;
            }
        }

        /// <summary>
        /// Works only when PageType is 1 and the sync popup is not already open, so repeated calls
        /// while it is open add nothing. Otherwise it sets issyncProduct, dims the page, opens the
        /// popup and appends a new tab holding a fresh sync control.
        /// </summary>
        private void OpenSyncProducts()
        {
            if (PageType == 1 && popSyncProduct.IsOpen == false)
            {
                issyncProduct = true;
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                popSyncProduct.IsOpen = true;

                TabItem objItem;
                UserControlSyncProduct objusercontrol = new UserControlSyncProduct();
                objItem = new TabItem()
                {
                    Content = objusercontrol
                };
                MainTab.Items.Add(objItem);
                // Refresh makes MainTab redraw its items after the new tab is added.
                MainTab.Items.Refresh();
            }
        }
    }
}
