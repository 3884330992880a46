/*
 * Builds the billing page by hand: InitializeComponent loads the layout, fills the element fields
 * by name and wires page and side-menu handlers, while each row of the product, payment and BOM
 * lists connects its own cell text boxes when it loads. The row's Tag makes sure that happens only
 * once per row. Enter and Escape go to the first open popup in a fixed priority order, and the End
 * and Ctrl+D commands act only while their buttons are visible. Confirming the payment popup
 * checks split totals and references before closing. One highlight routine keeps at most one
 * payment text box (txtboxspltbill) and one border (focusedBorder) in the focus colour.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;
using WindowPosPL;

namespace GarnoNia.Pages
{
    public partial class PlaceOrder : Page
    {
        // Cells of the three row templates. Text cells take any input, every other cell only
        // numbers; a quantity cell's edits recalculate its row.
        private static readonly string[] ProductCells = { "txttag", "txtitemName", "txtstamp", "txtpc", "txtgrwt", "txtlesswt", "txtnetwt", "txtunit", "txttunch", "txtwstg", "txtRate", "txtDiaWt", "txtstnwt", "txtlbr", "txtonUnit", "txtfine", "txtnetAmt", "txtTax", "txtbillamt" };
        /// <summary>
        /// Product cells not named here get the number-only filter; for example txtpc is missing
        /// from this list, so it accepts only digits.
        /// </summary>
        private static readonly string[] ProductTextCells = { "txttag", "txtitemName", "txtstamp", "txtunit", "txtonUnit" };
        /// <summary>
        /// A subset of the numeric cells: txtDiaWt, txtstnwt, txtfine, txtnetAmt and txtbillamt are
        /// numeric but absent here, so their edits are not flagged as quantity edits.
        /// </summary>
        private static readonly string[] ProductQuantityCells = { "txtpc", "txtgrwt", "txtlesswt", "txtnetwt", "txttunch", "txtwstg", "txtRate", "txtlbr", "txtTax" };
        /// <summary>
        /// Payment rows have no quantity list, so their cells get only the text-or-numeric flag and
        /// the pay-mode flag.
        /// </summary>
        private static readonly string[] PaymentCells = { "txtpaymode", "txtweight", "txttunch", "txtfine", "txtrate", "txtpaymenton", "txtamt" };
        private static readonly string[] PaymentTextCells = { "txtpaymode", "txtpaymenton" };
        private static readonly string[] BOMCells = { "txtbomItemName", "txtbomStamp", "txtbomPart", "txtbomRemarks", "txtbomPc", "txtbomWt", "txtbomUnit", "txtbomRate", "txtbomDisc", "txtbomTunch", "txtbomValue" };
        private static readonly string[] BOMTextCells = { "txtbomItemName", "txtbomStamp", "txtbomRemarks", "txtbomUnit" };
        /// <summary>
        /// Of the numeric BOM cells, only weight, rate and discount are quantity cells; txtbomPart,
        /// txtbomPc, txtbomTunch and txtbomValue are numeric only.
        /// </summary>
        private static readonly string[] BOMQuantityCells = { "txtbomWt", "txtbomRate", "txtbomDisc" };

        // The payment box highlighted last is txtboxspltbill; this is the border highlighted last.
        private Border focusedBorder;

        /// <summary>
        /// Loads the page layout (PlaceOrder.xaml has no x:Class, so it declares no fields of its
        /// own), makes it the page content, fills the element fields of PlaceOrder.8.xaml.cs by
        /// name and attaches every handler once. No list row exists yet, so the item styles are
        /// still unsealed and take their event setters here.
        /// </summary>
        private void InitializeComponent()
        {
            FrameworkElement layout = (FrameworkElement)Application.LoadComponent(new Uri("/GarnoNia;component/src/pages/placeorder.xaml", UriKind.Relative));
            Content = layout;
            brdsale = (Border)layout.FindName("brdsale");
            stkpurchase = (StackPanel)layout.FindName("stkpurchase");
            brdpurchase = (Border)layout.FindName("brdpurchase");
            stksalereturn = (StackPanel)layout.FindName("stksalereturn");
            brdsalereturn = (Border)layout.FindName("brdsalereturn");
            stkpurchasereturn = (StackPanel)layout.FindName("stkpurchasereturn");
            brdpurchasereturn = (Border)layout.FindName("brdpurchasereturn");
            txtposId = (TextBlock)layout.FindName("txtposId");
            txtName = (TextBlock)layout.FindName("txtName");
            txtappversion = (TextBlock)layout.FindName("txtappversion");
            pgrcount = (ProgressBar)layout.FindName("pgrcount");
            txtproductcountserver = (TextBlock)layout.FindName("txtproductcountserver");
            txtproductcountPos = (TextBlock)layout.FindName("txtproductcountPos");
            pgrproductsync = (ProgressBar)layout.FindName("pgrproductsync");
            mtsyncnow = (PackIcon)layout.FindName("mtsyncnow");
            txttempcountserver = (TextBlock)layout.FindName("txttempcountserver");
            txttempcountpos = (TextBlock)layout.FindName("txttempcountpos");
            pgrsyncteam = (ProgressBar)layout.FindName("pgrsyncteam");
            imgsyncteam = (PackIcon)layout.FindName("imgsyncteam");
            txtserverpartycount = (TextBlock)layout.FindName("txtserverpartycount");
            txtdevicepartycount = (TextBlock)layout.FindName("txtdevicepartycount");
            pgrsyncparty = (ProgressBar)layout.FindName("pgrsyncparty");
            imgparty = (PackIcon)layout.FindName("imgparty");
            btnsyncall = (Button)layout.FindName("btnsyncall");
            txtpendingupload = (TextBlock)layout.FindName("txtpendingupload");
            pgrsyncpending = (ProgressBar)layout.FindName("pgrsyncpending");
            imgpending = (PackIcon)layout.FindName("imgpending");
            grdaddressheading = (Grid)layout.FindName("grdaddressheading");
            grdaddress = (Grid)layout.FindName("grdaddress");
            txtcountrycode = (TextBox)layout.FindName("txtcountrycode");
            txtMobile = (TextBox)layout.FindName("txtMobile");
            txtpersonname = (TextBox)layout.FindName("txtpersonname");
            txtemail = (TextBox)layout.FindName("txtemail");
            txtBusinesName = (TextBox)layout.FindName("txtBusinesName");
            txtaddress = (TextBox)layout.FindName("txtaddress");
            txtcity = (TextBox)layout.FindName("txtcity");
            txtsate = (TextBox)layout.FindName("txtsate");
            txtpincode = (TextBox)layout.FindName("txtpincode");
            txtgstNo = (TextBox)layout.FindName("txtgstNo");
            grdbtm = (Grid)layout.FindName("grdbtm");
            popAddressList = (Popup)layout.FindName("popAddressList");
            txtmsgAddress = (TextBlock)layout.FindName("txtmsgAddress");
            prgsubmitAddress = (ProgressBar)layout.FindName("prgsubmitAddress");
            lstAddresslst = (ListView)layout.FindName("lstAddresslst");
            popAddressListcmp = (Popup)layout.FindName("popAddressListcmp");
            txtmsgAddresscmp = (TextBlock)layout.FindName("txtmsgAddresscmp");
            lstAddresslstcmp = (ListView)layout.FindName("lstAddresslstcmp");
            chkadddelivery = (CheckBox)layout.FindName("chkadddelivery");
            rdoinvoice = (RadioButton)layout.FindName("rdoinvoice");
            rdoorder = (RadioButton)layout.FindName("rdoorder");
            rdoperforma = (RadioButton)layout.FindName("rdoperforma");
            txtinvoiceno = (TextBox)layout.FindName("txtinvoiceno");
            txtdate = (TextBlock)layout.FindName("txtdate");
            brdsales = (Border)layout.FindName("brdsales");
            txtsaleperson = (TextBlock)layout.FindName("txtsaleperson");
            brdbilltype = (Border)layout.FindName("brdbilltype");
            txtbilltype = (TextBlock)layout.FindName("txtbilltype");
            grdbtn = (Grid)layout.FindName("grdbtn");
            btndraft = (Button)layout.FindName("btndraft");
            txttotalamt = (TextBlock)layout.FindName("txttotalamt");
            txttagHeader = (Border)layout.FindName("txttagHeader");
            txtItemNameHeader = (Border)layout.FindName("txtItemNameHeader");
            txtNarrationHeader = (Border)layout.FindName("txtNarrationHeader");
            txtUnitHeader = (Border)layout.FindName("txtUnitHeader");
            txtRateHeader = (Border)layout.FindName("txtRateHeader");
            txtPromoHeader = (Border)layout.FindName("txtPromoHeader");
            txtDisHeader = (Border)layout.FindName("txtDisHeader");
            txtPriceHeader = (Border)layout.FindName("txtPriceHeader");
            txtCgstHeader = (Border)layout.FindName("txtCgstHeader");
            txtwastageheader = (Border)layout.FindName("txtwastageheader");
            txtsgstHeader = (Border)layout.FindName("txtsgstHeader");
            txtigstHeader = (Border)layout.FindName("txtigstHeader");
            txtbillamtHeader = (Border)layout.FindName("txtbillamtHeader");
            txtlbrheader = (Border)layout.FindName("txtlbrheader");
            txtOnheader = (Border)layout.FindName("txtOnheader");
            txtFineheader = (Border)layout.FindName("txtFineheader");
            txtNetAmtheader = (Border)layout.FindName("txtNetAmtheader");
            txttaxheader = (Border)layout.FindName("txttaxheader");
            txtBillamtheader = (Border)layout.FindName("txtBillamtheader");
            lstdata = (ListView)layout.FindName("lstdata");
            stkpalce = (StackPanel)layout.FindName("stkpalce");
            grdpaymode = (Grid)layout.FindName("grdpaymode");
            lstpaymodedata = (ListView)layout.FindName("lstpaymodedata");
            txtbilltotalAmt = (TextBlock)layout.FindName("txtbilltotalAmt");
            txtbilltotalBank = (TextBlock)layout.FindName("txtbilltotalBank");
            txtbilltotalgoldwt = (TextBlock)layout.FindName("txtbilltotalgoldwt");
            txtbilltotalsilverwt = (TextBlock)layout.FindName("txtbilltotalsilverwt");
            txtbilltotalplatinumwt = (TextBlock)layout.FindName("txtbilltotalplatinumwt");
            txttotalAmtPaid = (TextBlock)layout.FindName("txttotalAmtPaid");
            txttotalBankPaid = (TextBlock)layout.FindName("txttotalBankPaid");
            txttotalGoldPaid = (TextBlock)layout.FindName("txttotalGoldPaid");
            txttotalSilverPaid = (TextBlock)layout.FindName("txttotalSilverPaid");
            txttotalPlatinumPaid = (TextBlock)layout.FindName("txttotalPlatinumPaid");
            txtbalCash = (TextBlock)layout.FindName("txtbalCash");
            txtbalBank = (TextBlock)layout.FindName("txtbalBank");
            txtbalgold = (TextBlock)layout.FindName("txtbalgold");
            txtbalSilverwt = (TextBlock)layout.FindName("txtbalSilverwt");
            txtbalplat = (TextBlock)layout.FindName("txtbalplat");
            grddeduction = (StackPanel)layout.FindName("grddeduction");
            stkdeduction1 = (StackPanel)layout.FindName("stkdeduction1");
            txtdeduction1heading = (TextBlock)layout.FindName("txtdeduction1heading");
            txtdeduction1per = (TextBox)layout.FindName("txtdeduction1per");
            txtdeduction1headingper = (TextBlock)layout.FindName("txtdeduction1headingper");
            txtdeduction1value = (TextBox)layout.FindName("txtdeduction1value");
            stkdeduction2 = (StackPanel)layout.FindName("stkdeduction2");
            txtdeduction2heading = (TextBlock)layout.FindName("txtdeduction2heading");
            txtdeduction2per = (TextBox)layout.FindName("txtdeduction2per");
            txtdeduction2headingper = (TextBlock)layout.FindName("txtdeduction2headingper");
            txtdeduction2value = (TextBox)layout.FindName("txtdeduction2value");
            pgrdeduction = (ProgressBar)layout.FindName("pgrdeduction");
            grdplace = (Grid)layout.FindName("grdplace");
            txtqty = (TextBlock)layout.FindName("txtqty");
            txtnetamt = (TextBlock)layout.FindName("txtnetamt");
            txtpromoAmt = (TextBlock)layout.FindName("txtpromoAmt");
            txtTotalDiscount = (TextBlock)layout.FindName("txtTotalDiscount");
            txtcgstamtotal = (TextBlock)layout.FindName("txtcgstamtotal");
            txtsgstamtotal = (TextBlock)layout.FindName("txtsgstamtotal");
            txtigstamtotal = (TextBlock)layout.FindName("txtigstamtotal");
            txtamtpayble = (TextBlock)layout.FindName("txtamtpayble");
            brdpayment = (Border)layout.FindName("brdpayment");
            txtpaymentmode = (TextBlock)layout.FindName("txtpaymentmode");
            brdtenderamt = (Border)layout.FindName("brdtenderamt");
            txttendorAmt = (TextBox)layout.FindName("txttendorAmt");
            txtreturncharge = (TextBlock)layout.FindName("txtreturncharge");
            pgrsubmit = (ProgressBar)layout.FindName("pgrsubmit");
            btsubmit = (Button)layout.FindName("btsubmit");
            popSyncProduct = (Popup)layout.FindName("popSyncProduct");
            stkcancelsyncproduct = (StackPanel)layout.FindName("stkcancelsyncproduct");
            MainTab = (TabControl)layout.FindName("MainTab");
            PopEndDayreport = (Popup)layout.FindName("PopEndDayreport");
            stkcanceldayend = (StackPanel)layout.FindName("stkcanceldayend");
            txtdayendheading = (TextBlock)layout.FindName("txtdayendheading");
            btnEndday = (Button)layout.FindName("btnEndday");
            btnstartday = (Button)layout.FindName("btnstartday");
            pgrdaystart = (ProgressBar)layout.FindName("pgrdaystart");
            popsplitbill = (Popup)layout.FindName("popsplitbill");
            stkcancelsplitbill = (StackPanel)layout.FindName("stkcancelsplitbill");
            txtpaybleamt = (TextBlock)layout.FindName("txtpaybleamt");
            stkcash = (StackPanel)layout.FindName("stkcash");
            txtcashamt = (TextBox)layout.FindName("txtcashamt");
            stkcard = (StackPanel)layout.FindName("stkcard");
            txtcardamt = (TextBox)layout.FindName("txtcardamt");
            txtcardreference = (TextBox)layout.FindName("txtcardreference");
            stkwallet = (StackPanel)layout.FindName("stkwallet");
            txtwalletamt = (TextBox)layout.FindName("txtwalletamt");
            txtwalletrefernce = (TextBox)layout.FindName("txtwalletrefernce");
            stkbank = (StackPanel)layout.FindName("stkbank");
            txtBankamt = (TextBox)layout.FindName("txtBankamt");
            txtbankAmtreference = (TextBox)layout.FindName("txtbankAmtreference");
            txtpaymentremarks = (TextBox)layout.FindName("txtpaymentremarks");
            txtremainingAmt = (TextBlock)layout.FindName("txtremainingAmt");
            txtsplitbillmsg = (TextBlock)layout.FindName("txtsplitbillmsg");
            btnsplitbillsubmit = (Button)layout.FindName("btnsplitbillsubmit");
            popSaleperson = (Popup)layout.FindName("popSaleperson");
            stkcancelsalesperson = (StackPanel)layout.FindName("stkcancelsalesperson");
            txtsearchsale = (TextBox)layout.FindName("txtsearchsale");
            txtmsgsale = (TextBlock)layout.FindName("txtmsgsale");
            prgsubmitsale = (ProgressBar)layout.FindName("prgsubmitsale");
            lstsaleperson = (ListView)layout.FindName("lstsaleperson");
            popaddressNew = (Popup)layout.FindName("popaddressNew");
            stkcanceladdressnew = (StackPanel)layout.FindName("stkcanceladdressnew");
            txtNameNew = (TextBox)layout.FindName("txtNameNew");
            txtNameNewValidation = (TextBlock)layout.FindName("txtNameNewValidation");
            txtMobileNew = (TextBox)layout.FindName("txtMobileNew");
            txtMobileNewValidation = (TextBlock)layout.FindName("txtMobileNewValidation");
            txtEmailNew = (TextBox)layout.FindName("txtEmailNew");
            txtEmailNewValidation = (TextBlock)layout.FindName("txtEmailNewValidation");
            txtcompnayName = (TextBox)layout.FindName("txtcompnayName");
            txtcompnayNameValidation = (TextBlock)layout.FindName("txtcompnayNameValidation");
            txtaddressNew = (TextBox)layout.FindName("txtaddressNew");
            txtaddressNewValidationNew = (TextBlock)layout.FindName("txtaddressNewValidationNew");
            txtCityNew = (TextBox)layout.FindName("txtCityNew");
            txtCityValidationNew = (TextBlock)layout.FindName("txtCityValidationNew");
            txtstate = (TextBox)layout.FindName("txtstate");
            txtstatevalidation = (TextBlock)layout.FindName("txtstatevalidation");
            txtPincodeNew = (TextBox)layout.FindName("txtPincodeNew");
            txtGst = (TextBox)layout.FindName("txtGst");
            txtgstValidationNew = (TextBlock)layout.FindName("txtgstValidationNew");
            btnaddadrress = (Button)layout.FindName("btnaddadrress");
            popaddress = (Popup)layout.FindName("popaddress");
            stkcanceladdress = (StackPanel)layout.FindName("stkcanceladdress");
            txtDeladdress = (TextBox)layout.FindName("txtDeladdress");
            txtDeladdressValidation = (TextBlock)layout.FindName("txtDeladdressValidation");
            txtDelCity = (TextBox)layout.FindName("txtDelCity");
            txtDelCityValidation = (TextBlock)layout.FindName("txtDelCityValidation");
            chkDelState = (ComboBox)layout.FindName("chkDelState");
            txtDelstateValidation = (TextBlock)layout.FindName("txtDelstateValidation");
            txtDelPincode = (TextBox)layout.FindName("txtDelPincode");
            txtDelPincodeValidation = (TextBlock)layout.FindName("txtDelPincodeValidation");
            btnsubmitdelivery = (Button)layout.FindName("btnsubmitdelivery");
            popState = (Popup)layout.FindName("popState");
            stkcancelstatelist = (StackPanel)layout.FindName("stkcancelstatelist");
            txtsearchdstate = (TextBox)layout.FindName("txtsearchdstate");
            lststatelst = (ListView)layout.FindName("lststatelst");
            PaymentMode = (Popup)layout.FindName("PaymentMode");
            stkcancelpaymentmode = (StackPanel)layout.FindName("stkcancelpaymentmode");
            lstpaymentmode = (ListView)layout.FindName("lstpaymentmode");
            PopProductList = (Popup)layout.FindName("PopProductList");
            txtCategoryheading = (TextBlock)layout.FindName("txtCategoryheading");
            stkcancelproductlist = (StackPanel)layout.FindName("stkcancelproductlist");
            txtsearchProduct = (TextBox)layout.FindName("txtsearchProduct");
            lstProduct = (ListView)layout.FindName("lstProduct");
            PopTamp = (Popup)layout.FindName("PopTamp");
            stkcancelstamp = (StackPanel)layout.FindName("stkcancelstamp");
            txtsearchStamp = (TextBox)layout.FindName("txtsearchStamp");
            lstStamp = (ListView)layout.FindName("lstStamp");
            PopBOM = (Popup)layout.FindName("PopBOM");
            stkcancelbom = (StackPanel)layout.FindName("stkcancelbom");
            lstbom = (ListView)layout.FindName("lstbom");
            PopLbrOn = (Popup)layout.FindName("PopLbrOn");
            txtlabourOntitle = (TextBlock)layout.FindName("txtlabourOntitle");
            stkcancellabour = (StackPanel)layout.FindName("stkcancellabour");
            lstLabour = (ListView)layout.FindName("lstLabour");

            ConnectLayoutEvents();
            ConnectSearchListStyles(lstAddresslst.ItemContainerStyle, lstAddresslstcmp.ItemContainerStyle, lstsaleperson.ItemContainerStyle, lststatelst.ItemContainerStyle, lstProduct.ItemContainerStyle, lstStamp.ItemContainerStyle, lstLabour.ItemContainerStyle);
            ConnectSelectionListStyles(lstdata.ItemContainerStyle, lstpaymodedata.ItemContainerStyle, lstbom.ItemContainerStyle);
            // Row cells come from the item templates, so each row connects its own text boxes
            // when it loads.
            AddEventSetter(lstdata.ItemContainerStyle, FrameworkElement.LoadedEvent, new RoutedEventHandler(ConnectProductRow));
            AddEventSetter(lstpaymodedata.ItemContainerStyle, FrameworkElement.LoadedEvent, new RoutedEventHandler(ConnectPaymentRow));
            AddEventSetter(lstbom.ItemContainerStyle, FrameworkElement.LoadedEvent, new RoutedEventHandler(ConnectBOMRow));

            // The side menu has no fields; its entries are joined here by name.
            ((UIElement)layout.FindName("mnuhome")).MouseLeftButtonUp += BackButton_Click;
            ((UIElement)layout.FindName("mnuledger")).MouseLeftButtonUp += Button_Click_Openledger;
            ((UIElement)layout.FindName("mnusale")).MouseLeftButtonUp += Button_Click_OpenOrderHistory;
            ((UIElement)layout.FindName("mnupurchase")).MouseLeftButtonUp += Button_Click_OpenMyPurchase;
            ((UIElement)layout.FindName("mnudraft")).MouseLeftButtonUp += Button_Click_OpenProformaHistory;
            ((UIElement)layout.FindName("mnuorders")).MouseLeftButtonUp += Button_Click_OpenOrder;
            ((UIElement)layout.FindName("mnustock")).MouseLeftButtonUp += Button_Click_OpenMyStock;
            ((UIElement)layout.FindName("mnutags")).MouseLeftButtonUp += Button_Click_ProductTags;
            ((UIElement)layout.FindName("mnuperformance")).MouseLeftButtonUp += Button_Click_performance;
            ((UIElement)layout.FindName("mnucash")).MouseLeftButtonUp += Button_Click_OpenCash;
            ((UIElement)layout.FindName("mnusettings")).MouseLeftButtonUp += Button_Click_OpenSettings;
        }

        /// <summary>
        /// A row loads again each time its popup reopens, so Tag marks a row whose boxes are
        /// already connected; connecting twice would run every handler twice.
        /// </summary>
        private static bool FirstRowLoad(object sender)
        {
            // The Loaded setter sits on each list's ItemContainerStyle, so the sender is the
            // ListViewItem; any other sender would make this cast throw.
            ListViewItem row = (ListViewItem)sender;
            // Any non-null Tag counts as connected, so a row whose Tag was set for another purpose
            // would never get its boxes connected.
            if (row.Tag != null)
            {
                return false;
            }
            // The row is marked before its boxes are connected, so a Loaded event raised while
            // connecting cannot connect them a second time.
            row.Tag = "connected";
            return true;
        }

        private static TextBox RowTextBox(object row, string name)
        {
            // Searches the row's visual tree for a descendant TextBox with this name; the as cast
            // yields null when the match is not a TextBox, and that value is passed straight to
            // the connect methods.
            return AddPurchase.GetDescendantByType((Visual)row, typeof(TextBox), name) as TextBox;
        }

        private void ConnectProductRow(object sender, RoutedEventArgs e)
        {
            if (FirstRowLoad(sender))
            {
                foreach (string name in ProductCells)
                {
                    // The three flags per cell: for txtpc, not item name, numeric, quantity; for
                    // txtitemName, item name, text (not numeric), not quantity.
                    ConnectProductTextBox(RowTextBox(sender, name), name == "txtitemName", !ProductTextCells.Contains(name), ProductQuantityCells.Contains(name));
                }
            }
        }

        private void ConnectPaymentRow(object sender, RoutedEventArgs e)
        {
            if (FirstRowLoad(sender))
            {
                foreach (string name in PaymentCells)
                {
                    // For txtpaymode the flags are pay mode and text; for txtamt they are not pay
                    // mode and numeric.
                    ConnectPaymentTextBox(RowTextBox(sender, name), name == "txtpaymode", !PaymentTextCells.Contains(name));
                }
            }
        }

        private void ConnectBOMRow(object sender, RoutedEventArgs e)
        {
            if (FirstRowLoad(sender))
            {
                foreach (string name in BOMCells)
                {
                    // For txtbomWt the flags are numeric and quantity; for txtbomPc, numeric only;
                    // for txtbomRemarks, neither.
                    ConnectBOMTextBox(RowTextBox(sender, name), !BOMTextCells.Contains(name), BOMQuantityCells.Contains(name));
                }
            }
        }

        /// <summary>
        /// Enter picks the selected row of the open pick-list popup, or confirms the split
        /// payment; the product, stamp and labour lists pick on Enter through their item styles.
        /// Escape closes the popup in front through its own cancel handler.
        /// </summary>
        private void MainWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Only one branch runs per Enter, checked in this order; with the state list and
            // another list both open, the state list takes the key.
            if (e.Key == Key.Return)
            {
                if (popState.IsOpen && lststatelst.SelectedIndex >= 0)
                {
                    SelectState();
                }
                else if (PaymentMode.IsOpen && lstpaymentmode.SelectedIndex >= 0)
                {
                    SelectPaymentMode();
                }
                else if (popSaleperson.IsOpen && lstsaleperson.SelectedIndex >= 0)
                {
                    SlectSalesPerson();
                }
                else if (popsplitbill.IsOpen)
                {
                    // Confirming the split needs no selection; the KeyEventArgs is passed on as
                    // the RoutedEventArgs that the click handler expects.
                    Button_Click_updateSplitbill(sender, e);
                }
                else if (popAddressListcmp.IsOpen && lstAddresslstcmp.SelectedIndex >= 0)
                {
                    SelectAddresscmp();
                }
                else if (popAddressList.IsOpen && lstAddresslst.SelectedIndex >= 0)
                {
                    SelectAddress();
                }
            }
            else if (e.Key == Key.Escape)
            {
                // Escape closes only the first open popup in this order; a second Escape reaches
                // the next one.
                if (popState.IsOpen)
                {
                    Button_Click_CancelStateList(sender, e);
                }
                else if (PopProductList.IsOpen || PopTamp.IsOpen || PopBOM.IsOpen || PopLbrOn.IsOpen)
                {
                    Button_Click_CancelPopup(sender, e);
                }
                else if (PaymentMode.IsOpen)
                {
                    Button_Click_CancelPaymentMode(sender, e);
                }
                else if (popsplitbill.IsOpen)
                {
                    Button_Click_Cancelsplitbill(sender, e);
                }
                else if (popSaleperson.IsOpen)
                {
                    Button_Click_CancelSalesperson(sender, e);
                }
                else if (popaddressNew.IsOpen)
                {
                    Button_Click_addressNewcancel(sender, e);
                }
                else if (popaddress.IsOpen)
                {
                    Button_Click_addresscancel(sender, e);
                }
                else if (PopEndDayreport.IsOpen)
                {
                    Button_Click_Canceldayend(sender, e);
                }
                else if (popSyncProduct.IsOpen)
                {
                    Button_Click_CancelSyncProduct(sender, e);
                }
                else if (popAddressListcmp.IsOpen)
                {
                    // This list is closed directly, without a cancel handler, and the page's
                    // opacity and hit-testing are left as they are.
                    popAddressListcmp.IsOpen = false;
                }
                else if (popAddressList.IsOpen)
                {
                    Button_Click_CancelAddress(sender, e);
                }
            }
        }

        /// <summary>
        /// End places the order and Ctrl+D saves a draft, as their buttons do; while a button is
        /// not showing (saving, outlet not loaded, clock off) its key does nothing either.
        /// </summary>
        private void MyCommandSubmit(object sender, ExecutedRoutedEventArgs e)
        {
            // IsVisible is also false while an ancestor is hidden, so the shortcut follows what
            // the user can actually see.
            if (btsubmit.IsVisible)
            {
                Button_Click_PlaceOrder(sender, e);
            }
        }

        private void MyCommandSubmitDraft(object sender, ExecutedRoutedEventArgs e)
        {
            if (btndraft.IsVisible)
            {
                Button_Click_Draft(sender, e);
            }
        }

        /// <summary>
        /// Ctrl+E opens the salesperson chooser.
        /// </summary>
        private void MyCommandOpenEmployee(object sender, ExecutedRoutedEventArgs e)
        {
            OpenSalePerson();
        }

        /// <summary>
        /// Digits only, for the country code, mobile and pin code boxes.
        /// </summary>
        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // The pattern matches any run of non-digits, and marking the input handled drops it:
            // "7" is accepted, "a" or "-" is rejected.
            Regex regex = new Regex("[^0-9]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Ticking "Add Delivery Address" opens the delivery form over the dimmed page. Its state
        /// list is filled the first time, led by the "Select State" placeholder.
        /// </summary>
        private void CheckBoxChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs only while the combo is empty, so the states are added once. Fillstate must
                // run before the loop, because the loop reads lstStateList.
                if (chkDelState.Items.Count == 0)
                {
                    Fillstate();
                    // The placeholder goes in first, so index 0 is always "Select State" and the
                    // state names start at index 1.
                    chkDelState.Items.Add("Select State");
                    foreach (StateLstPL objstate in lstStateList)
                    {
                        chkDelState.Items.Add(objstate.State);
                    }
                    chkDelState.SelectedIndex = 0;
                }
                // The page is dimmed and stops taking clicks while the form is open; every close
                // path sets IsHitTestVisible and Opacity back.
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                popaddress.IsOpen = true;
                txtDeladdress.Focus();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Checks the four delivery fields as the order submit does, showing every missing one at
        /// once; when all are given the form closes and the values wait there for the submit.
        /// </summary>
        private void Button_Click_SubmitDelivery(object sender, RoutedEventArgs e)
        {
            try
            {
                // While a field is missing, the form stays open and the page stays dimmed, so the
                // user can correct it in place.
                if (DeliveryAddressMissing())
                {
                    return;
                }
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popaddress.IsOpen = false;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Cancelling the delivery form also unticks "Add Delivery Address", so the bill goes
        /// without a delivery address.
        /// </summary>
        private void Button_Click_addresscancel(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popaddress.IsOpen = false;
                // Without this untick the box would stay checked with no confirmed address behind
                // it.
                chkadddelivery.IsChecked = false;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// "+ Add New Address" in the mobile search list opens the new-address form with the
        /// mobile typed so far. Saving it reopens that list, where the new address can be picked.
        /// </summary>
        private void Button_Click_OpenAddressNew(object sender, RoutedEventArgs e)
        {
            try
            {
                // The search list closes first, so only the new-address form is open over the
                // dimmed page.
                popAddressList.IsOpen = false;
                txtMobileNew.Text = txtMobile.Text;
                this.IsHitTestVisible = false;
                this.Opacity = 0.5;
                popaddressNew.IsOpen = true;
                txtNameNew.Focus();
            }
            catch (Exception ex)
            {
            }
        }

        private void Button_Click_addressNewcancel(object sender, RoutedEventArgs e)
        {
            try
            {
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popaddressNew.IsOpen = false;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Closes the payment popup once its figures pass the checks the submit makes again: a
        /// split must leave nothing remaining, and every card, wallet or bank amount needs its
        /// reference (the single mode's own reference always). The first failure is shown in the
        /// popup and its box focused. The submit reads the boxes themselves, so nothing is copied.
        /// </summary>
        private void Button_Click_updateSplitbill(object sender, RoutedEventArgs e)
        {
            try
            {
                // The mode text selects the rules: "Split" checks the remaining amount and each
                // nonzero amount; "Card", "Wallet" and "Bank" each need their own reference; any
                // other mode passes straight through.
                string mode = txtpaymentmode.Text;
                bool split = mode == "Split";
                txtsplitbillmsg.Text = "";
                // Non-numeric remaining text skips this check; "150.00" fails it, while "0" and
                // "0.00" pass.
                if (split && CommonFunction.IsDecimal(txtremainingAmt.Text) && Convert.ToDecimal(txtremainingAmt.Text) != 0)
                {
                    txtsplitbillmsg.Text = "Remaining amount must be 0";
                    SetFocusBorderColourTextbox(txtcashamt);
                    return;
                }
                // Example: a split with card 500 and an empty reference fails here, while a split
                // with card 0 skips the check. A plain "Card" bill needs the reference whatever
                // the amount.
                if ((split ? IsAboveZero(txtcardamt.Text) : mode == "Card") && string.IsNullOrEmpty(txtcardreference.Text))
                {
                    txtsplitbillmsg.Text = "Enter Card Reference";
                    SetFocusBorderColourTextbox(txtcardreference);
                    return;
                }
                if ((split ? IsAboveZero(txtwalletamt.Text) : mode == "Wallet") && string.IsNullOrEmpty(txtwalletrefernce.Text))
                {
                    txtsplitbillmsg.Text = "Enter Wallet Reference";
                    SetFocusBorderColourTextbox(txtwalletrefernce);
                    return;
                }
                if ((split ? IsAboveZero(txtBankamt.Text) : mode == "Bank") && string.IsNullOrEmpty(txtbankAmtreference.Text))
                {
                    txtsplitbillmsg.Text = "Enter Bank Reference";
                    SetFocusBorderColourTextbox(txtbankAmtreference);
                    return;
                }
                // Reached only when every check has passed; focus moves to the submit button, so
                // the next key can place the order.
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popsplitbill.IsOpen = false;
                btsubmit.Focus();
            }
            catch (Exception ex)
            {

            }
        }

        private static bool IsAboveZero(string amount)
        {
            // Empty or non-numeric text counts as not above zero, so blank split amounts need no
            // reference.
            return CommonFunction.IsDecimal(amount) && Convert.ToDecimal(amount) > 0;
        }

        private void TextBoxGotKeyboardFocustenderamt(object sender, KeyboardFocusChangedEventArgs e)
        {
            OpenPostion = 11;
            SetFocusBorderColour(null, brdtenderamt);
        }

        /// <summary>
        /// Also attached to the payable and remaining TextBlocks, which get no highlight.
        /// </summary>
        private void TextBoxGotKeyboardFocusCash(object sender, KeyboardFocusChangedEventArgs e)
        {
            // For the payable and remaining TextBlocks the cast yields null, so only the earlier
            // highlight is cleared.
            OpenPostion = 15;
            SetFocusBorderColour(sender as TextBox, null);
        }

        private void TextBoxGotKeyboardFocusCard(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Unlike the reference boxes, the amount boxes leave OpenPostion unchanged.
            SetFocusBorderColour(txtcardamt, null);
        }

        private void TextBoxGotKeyboardFocusCardrefernce(object sender, KeyboardFocusChangedEventArgs e)
        {
            OpenPostion = 17;
            SetFocusBorderColour(txtcardreference, null);
        }

        private void TextBoxGotKeyboardFocuswallet(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetFocusBorderColour(txtwalletamt, null);
        }

        private void TextBoxGotKeyboardFocuswalletreference(object sender, KeyboardFocusChangedEventArgs e)
        {
            OpenPostion = 19;
            SetFocusBorderColour(txtwalletrefernce, null);
        }

        private void TextBoxGotKeyboardFocusBankamt(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetFocusBorderColour(txtBankamt, null);
        }

        private void TextBoxGotKeyboardFocusBankreference(object sender, KeyboardFocusChangedEventArgs e)
        {
            OpenPostion = -19;
            SetFocusBorderColour(txtbankAmtreference, null);
        }

        private void TextBoxGotKeyboardFocusPaymentremarks(object sender, KeyboardFocusChangedEventArgs e)
        {
            SetFocusBorderColour(txtpaymentremarks, null);
        }

        /// <summary>
        /// Gives the focused payment text box, or the border round the tender box, the focus
        /// colour #07C and puts the one highlighted before back to #D5DADD. Either may be null.
        /// </summary>
        private void SetFocusBorderColour(TextBox textBox, Border border)
        {
            // New brushes are built on each call, so the old highlight's brush is never shared
            // with the new one.
            Brush normal = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D5DADD"));
            Brush focus = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#07C"));
            // The previous highlights are reset before the new ones are stored and coloured, so a
            // box focused again ends up highlighted, not reset.
            if (txtboxspltbill != null)
            {
                txtboxspltbill.BorderBrush = normal;
            }
            if (focusedBorder != null)
            {
                focusedBorder.BorderBrush = normal;
            }
            // Passing null for both arguments just clears the current highlight.
            txtboxspltbill = textBox;
            focusedBorder = border;
            if (textBox != null)
            {
                textBox.BorderBrush = focus;
            }
            if (border != null)
            {
                border.BorderBrush = focus;
            }
        }

        /// <summary>
        /// Focuses the box as well, since the split popup opens with nothing focused.
        /// </summary>
        private void SetFocusBorderColourTextbox(TextBox textBox)
        {
            // Focus comes first, then the explicit highlight, so the box is coloured even if focus
            // does not move.
            textBox.Focus();
            SetFocusBorderColour(textBox, null);
        }
    }
}
