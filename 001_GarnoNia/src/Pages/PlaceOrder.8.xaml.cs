/*
 * Holds this page's references to its named controls and wires their events to handlers kept
 * elsewhere in the class. The fields are internal and start out null; ConnectLayoutEvents
 * dereferences most of them, so it must run only after they are assigned. It must also run only
 * once, because each += adds another subscription and a second call would make every handler fire
 * twice. The wiring covers sale and purchase mode tiles, sync icons, customer and address entry
 * with search popups, deduction and payment inputs, split-bill amounts, and cancel panels for the
 * page's popups.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GarnoNia.Windows;
using MaterialDesignThemes.Wpf;
using System.Windows.Interop;
using System.Net.NetworkInformation;

namespace GarnoNia.Pages
{
    /// <summary>
    /// Interaction logic for PlaceOrder.xaml
    /// </summary>
    public partial class PlaceOrder : Page
    {
        /// <summary>
        /// The four mode tiles are Borders, paired with StackPanels for all but sale; only the
        /// Borders receive handlers below.
        /// </summary>
        internal Border brdsale;
        internal StackPanel stkpurchase;
        internal Border brdpurchase;
        internal StackPanel stksalereturn;
        internal Border brdsalereturn;
        internal StackPanel stkpurchasereturn;
        internal Border brdpurchasereturn;
        /// <summary>
        /// Status and sync area: the TextBlocks and ProgressBars here are only declared; the
        /// PackIcons and btnsyncall are the parts that get mouse or click handlers.
        /// </summary>
        internal TextBlock txtposId;
        internal TextBlock txtName;
        internal TextBlock txtappversion;
        internal ProgressBar pgrcount;
        internal TextBlock txtproductcountserver;
        internal TextBlock txtproductcountPos;
        internal ProgressBar pgrproductsync;
        internal PackIcon mtsyncnow;
        internal TextBlock txttempcountserver;
        internal TextBlock txttempcountpos;
        internal ProgressBar pgrsyncteam;
        internal PackIcon imgsyncteam;
        internal TextBlock txtserverpartycount;
        internal TextBlock txtdevicepartycount;
        internal ProgressBar pgrsyncparty;
        internal PackIcon imgparty;
        internal Button btnsyncall;
        internal TextBlock txtpendingupload;
        internal ProgressBar pgrsyncpending;
        internal PackIcon imgpending;
        /// <summary>
        /// Customer block: each TextBox here is wired below, and the two Popup and ListView pairs
        /// are the result lists for the mobile and business-name searches.
        /// </summary>
        internal Grid grdaddressheading;
        internal Grid grdaddress;
        internal TextBox txtcountrycode;
        internal TextBox txtMobile;
        internal TextBox txtpersonname;
        internal TextBox txtemail;
        internal TextBox txtBusinesName;
        internal TextBox txtaddress;
        internal TextBox txtcity;
        internal TextBox txtsate;
        internal TextBox txtpincode;
        internal TextBox txtgstNo;
        internal Grid grdbtm;
        internal Popup popAddressList;
        internal TextBlock txtmsgAddress;
        internal ProgressBar prgsubmitAddress;
        internal ListView lstAddresslst;
        internal Popup popAddressListcmp;
        internal TextBlock txtmsgAddresscmp;
        internal ListView lstAddresslstcmp;
        internal CheckBox chkadddelivery;
        internal RadioButton rdoinvoice;
        internal RadioButton rdoorder;
        internal RadioButton rdoperforma;
        internal TextBox txtinvoiceno;
        internal TextBlock txtdate;
        internal Border brdsales;
        internal TextBlock txtsaleperson;
        internal Border brdbilltype;
        internal TextBlock txtbilltype;
        internal Grid grdbtn;
        internal Button btndraft;
        internal TextBlock txttotalamt;
        /// <summary>
        /// Column header Borders for the item grid, declared here but given no handlers in
        /// ConnectLayoutEvents.
        /// </summary>
        internal Border txttagHeader;
        internal Border txtItemNameHeader;
        internal Border txtNarrationHeader;
        internal Border txtUnitHeader;
        internal Border txtRateHeader;
        internal Border txtPromoHeader;
        internal Border txtDisHeader;
        internal Border txtPriceHeader;
        internal Border txtCgstHeader;
        internal Border txtwastageheader;
        internal Border txtsgstHeader;
        internal Border txtigstHeader;
        internal Border txtbillamtHeader;
        internal Border txtlbrheader;
        internal Border txtOnheader;
        internal Border txtFineheader;
        internal Border txtNetAmtheader;
        internal Border txttaxheader;
        internal Border txtBillamtheader;
        internal ListView lstdata;
        internal StackPanel stkpalce;
        internal Grid grdpaymode;
        internal ListView lstpaymodedata;
        /// <summary>
        /// Paid, billed and balance figures for amount, bank and metal weights; none of these
        /// TextBlocks get event handlers here.
        /// </summary>
        internal TextBlock txtbilltotalAmt;
        internal TextBlock txtbilltotalBank;
        internal TextBlock txtbilltotalgoldwt;
        internal TextBlock txtbilltotalsilverwt;
        internal TextBlock txtbilltotalplatinumwt;
        internal TextBlock txttotalAmtPaid;
        internal TextBlock txttotalBankPaid;
        internal TextBlock txttotalGoldPaid;
        internal TextBlock txttotalSilverPaid;
        internal TextBlock txttotalPlatinumPaid;
        internal TextBlock txtbalCash;
        internal TextBlock txtbalBank;
        internal TextBlock txtbalgold;
        internal TextBlock txtbalSilverwt;
        internal TextBlock txtbalplat;
        internal StackPanel grddeduction;
        internal StackPanel stkdeduction1;
        internal TextBlock txtdeduction1heading;
        internal TextBox txtdeduction1per;
        internal TextBlock txtdeduction1headingper;
        internal TextBox txtdeduction1value;
        internal StackPanel stkdeduction2;
        internal TextBlock txtdeduction2heading;
        internal TextBox txtdeduction2per;
        internal TextBlock txtdeduction2headingper;
        internal TextBox txtdeduction2value;
        internal ProgressBar pgrdeduction;
        internal Grid grdplace;
        internal TextBlock txtqty;
        internal TextBlock txtnetamt;
        internal TextBlock txtpromoAmt;
        internal TextBlock txtTotalDiscount;
        internal TextBlock txtcgstamtotal;
        internal TextBlock txtsgstamtotal;
        internal TextBlock txtigstamtotal;
        internal TextBlock txtamtpayble;
        internal Border brdpayment;
        internal TextBlock txtpaymentmode;
        internal Border brdtenderamt;
        internal TextBox txttendorAmt;
        internal TextBlock txtreturncharge;
        internal ProgressBar pgrsubmit;
        internal Button btsubmit;
        /// <summary>
        /// Each popup below is paired with a StackPanel used as its cancel control, usually with a
        /// search TextBox and a ListView for picking an entry.
        /// </summary>
        internal Popup popSyncProduct;
        internal StackPanel stkcancelsyncproduct;
        internal TabControl MainTab;
        internal Popup PopEndDayreport;
        internal StackPanel stkcanceldayend;
        internal TextBlock txtdayendheading;
        internal Button btnEndday;
        internal Button btnstartday;
        internal ProgressBar pgrdaystart;
        internal Popup popsplitbill;
        internal StackPanel stkcancelsplitbill;
        internal TextBlock txtpaybleamt;
        internal StackPanel stkcash;
        internal TextBox txtcashamt;
        internal StackPanel stkcard;
        internal TextBox txtcardamt;
        internal TextBox txtcardreference;
        internal StackPanel stkwallet;
        internal TextBox txtwalletamt;
        internal TextBox txtwalletrefernce;
        internal StackPanel stkbank;
        internal TextBox txtBankamt;
        internal TextBox txtbankAmtreference;
        internal TextBox txtpaymentremarks;
        internal TextBlock txtremainingAmt;
        internal TextBlock txtsplitbillmsg;
        internal Button btnsplitbillsubmit;
        internal Popup popSaleperson;
        internal StackPanel stkcancelsalesperson;
        internal TextBox txtsearchsale;
        internal TextBlock txtmsgsale;
        internal ProgressBar prgsubmitsale;
        internal ListView lstsaleperson;
        internal Popup popaddressNew;
        internal StackPanel stkcanceladdressnew;
        internal TextBox txtNameNew;
        internal TextBlock txtNameNewValidation;
        internal TextBox txtMobileNew;
        internal TextBlock txtMobileNewValidation;
        internal TextBox txtEmailNew;
        internal TextBlock txtEmailNewValidation;
        internal TextBox txtcompnayName;
        internal TextBlock txtcompnayNameValidation;
        internal TextBox txtaddressNew;
        internal TextBlock txtaddressNewValidationNew;
        internal TextBox txtCityNew;
        internal TextBlock txtCityValidationNew;
        internal TextBox txtstate;
        internal TextBlock txtstatevalidation;
        internal TextBox txtPincodeNew;
        internal TextBox txtGst;
        internal TextBlock txtgstValidationNew;
        internal Button btnaddadrress;
        internal Popup popaddress;
        internal StackPanel stkcanceladdress;
        internal TextBox txtDeladdress;
        internal TextBlock txtDeladdressValidation;
        internal TextBox txtDelCity;
        internal TextBlock txtDelCityValidation;
        internal ComboBox chkDelState;
        internal TextBlock txtDelstateValidation;
        internal TextBox txtDelPincode;
        internal TextBlock txtDelPincodeValidation;
        internal Button btnsubmitdelivery;
        internal Popup popState;
        internal StackPanel stkcancelstatelist;
        internal TextBox txtsearchdstate;
        internal ListView lststatelst;
        internal Popup PaymentMode;
        internal StackPanel stkcancelpaymentmode;
        internal ListView lstpaymentmode;
        internal Popup PopProductList;
        internal TextBlock txtCategoryheading;
        internal StackPanel stkcancelproductlist;
        internal TextBox txtsearchProduct;
        internal ListView lstProduct;
        internal Popup PopTamp;
        internal StackPanel stkcancelstamp;
        internal TextBox txtsearchStamp;
        internal ListView lstStamp;
        internal Popup PopBOM;
        internal StackPanel stkcancelbom;
        internal ListView lstbom;
        internal Popup PopLbrOn;
        internal TextBlock txtlabourOntitle;
        internal StackPanel stkcancellabour;
        internal ListView lstLabour;

        /// <summary>
        /// Subscribes handlers in a fixed order, but WPF calls handlers on different controls
        /// independently, so that order only matters when a control has several handlers for one
        /// event. A null field throws NullReferenceException at its line and leaves every later
        /// subscription undone.
        /// </summary>
        private void ConnectLayoutEvents()
        {
            // Border and PackIcon have no Click event, so mouse-up is used; the handler runs when
            // the left button is released over the element, even if it was pressed somewhere else.
            brdsale.MouseLeftButtonUp += Button_Click_Sale;
            brdpurchase.MouseLeftButtonUp += Button_Click_purchase;
            brdsalereturn.MouseLeftButtonUp += Button_Click_SaleReturn;
            brdpurchasereturn.MouseLeftButtonUp += Button_Click_Purchasereturn;

            mtsyncnow.MouseLeftButtonUp += Button_Click_synProduct;
            imgsyncteam.MouseLeftButtonUp += Button_Click_synTeam;
            imgparty.MouseLeftButtonUp += Button_Click_synParty;
            // As a Button, btnsyncall raises Click for mouse clicks and also for keyboard
            // activation while it has focus, unlike the icon handlers above.
            btnsyncall.Click += Button_Click_synProductAll;
            imgpending.MouseLeftButtonUp += Button_Click_synPendinguppload;

            // PreviewKeyDown tunnels, so the handler sees each key before the TextBox acts on it
            // and can stop it by setting e.Handled. In the same way, PreviewTextInput runs before
            // typed text is inserted, and marking it handled rejects the character.
            txtcountrycode.PreviewKeyDown += txtbx_KeyDownAlltextbox;
            txtcountrycode.PreviewTextInput += NumberValidationTextBox;

            // The mobile box carries four handlers: a numeric filter, focus, key-down and
            // text-changed. TextChanged also fires when code sets txtMobile.Text, so filling this
            // box from code re-runs the address search handler.
            txtMobile.PreviewTextInput += NumberValidationTextBox;
            txtMobile.GotKeyboardFocus += OnGotKeyboardFocusAddressSearch;
            txtMobile.PreviewKeyDown += txtbx_KeyDownAddressSearch;
            txtMobile.TextChanged += textBox_TextChangedAddress;

            txtpersonname.PreviewKeyDown += txtbx_KeyDownAlltextbox;
            txtpersonname.GotKeyboardFocus += OnGotKeyboardFocusAlltextBox;

            txtemail.PreviewKeyDown += txtbx_KeyDownAlltextbox;
            txtemail.GotKeyboardFocus += OnGotKeyboardFocusAlltextBox;

            // The business-name box follows the same focus, key-down and text-changed pattern as
            // the mobile box, but with the Cmp handlers and lstAddresslstcmp.
            txtBusinesName.GotKeyboardFocus += OnGotKeyboardFocusAddressSearchCmp;
            txtBusinesName.PreviewKeyDown += txtbx_KeyDownAddressSearchCMP;
            txtBusinesName.TextChanged += textBox_TextChangedAddressCmp;

            txtaddress.GotKeyboardFocus += OnGotKeyboardFocusAlltextBox;
            txtaddress.PreviewKeyDown += txtbx_KeyDownAlltextbox;

            txtcity.GotKeyboardFocus += OnGotKeyboardFocusAlltextBox;
            txtcity.PreviewKeyDown += txtbx_KeyDownAlltextbox;

            txtsate.GotKeyboardFocus += OnGotKeyboardFocusAlltextBox;
            txtsate.PreviewKeyDown += txtbx_KeyDownAlltextbox;
            // PreviewMouseDown tunnels and fires for any mouse button, so a right or middle click
            // on the state box also runs Button_Click_OpenState.
            txtsate.PreviewMouseDown += Button_Click_OpenState;

            txtpincode.GotKeyboardFocus += OnGotKeyboardFocusAlltextBox;
            txtpincode.PreviewKeyDown += txtbx_KeyDownAlltextbox;
            txtpincode.PreviewTextInput += NumberValidationTextBox;

            txtgstNo.GotKeyboardFocus += OnGotKeyboardFocusAlltextBox;
            txtgstNo.PreviewKeyDown += txtbx_KeyDownAlltextbox;

            // MouseDoubleClick on a ListView also fires for double-clicks on empty rows or the
            // scrollbar, so the handler cannot assume a fresh item was hit. SelectedItem may be
            // null or left over from an earlier pick.
            lstAddresslst.MouseDoubleClick += lvItems_SelectionChangedAddresslst;
            lstAddresslstcmp.MouseDoubleClick += lvItems_SelectionChangedAddresslstcmp;
            // "+ Add New Address" at the top of the mobile search list opens the new-address form.
            txtmsgAddress.MouseLeftButtonUp += Button_Click_OpenAddressNew;

            // Only Checked is subscribed; clearing the box raises Unchecked, which runs no handler
            // here.
            chkadddelivery.Checked += CheckBoxChanged;

            // These Borders act as buttons for opening the salesperson and bill-type choices,
            // again on left mouse-up.
            brdsales.MouseLeftButtonUp += textbox1_MouseLeftButtonDownSalePerson;
            brdbilltype.MouseLeftButtonUp += textbox1_MouseLeftButtonDownBillType;
            btndraft.Click += Button_Click_Draft;

            // All four deduction boxes share one handler, so it has to use sender to tell the
            // percentage boxes from the value boxes. If it writes to another of these boxes, that
            // write raises TextChanged again and re-enters the handler.
            txtdeduction1per.TextChanged += textBox_TextChangedDeduction;
            txtdeduction1value.TextChanged += textBox_TextChangedDeduction;
            txtdeduction2per.TextChanged += textBox_TextChangedDeduction;
            txtdeduction2value.TextChanged += textBox_TextChangedDeduction;

            // PreviewMouseDown here also reacts to any mouse button, matching the state box rather
            // than the left-up Borders.
            brdpayment.PreviewMouseDown += Button_Click_OpenPaymentMode;
            // The tender box pairs a focus handler with a text-changed handler; typed input and
            // code that sets its Text both raise TextChanged.
            txttendorAmt.GotKeyboardFocus += TextBoxGotKeyboardFocustenderamt;
            txttendorAmt.TextChanged += textBox_TextChangedTendor;
            btsubmit.Click += Button_Click_PlaceOrder;

            stkcancelsyncproduct.MouseLeftButtonUp += Button_Click_CancelSyncProduct;

            stkcanceldayend.MouseLeftButtonUp += Button_Click_Canceldayend;
            btnEndday.Click += Button_Click_startEndday;
            btnstartday.Click += Button_Click_startYourDay;

            stkcancelsplitbill.MouseLeftButtonUp += Button_Click_Cancelsplitbill;
            // txtpaybleamt and txtremainingAmt are TextBlocks, which are not focusable by default,
            // so their GotKeyboardFocus handlers fire only if markup makes them focusable.
            txtpaybleamt.GotKeyboardFocus += TextBoxGotKeyboardFocusCash;
            // All four split-bill amount boxes (cash, card, wallet, bank) feed changeBarcodeAmt,
            // so the handler recomputes from shared state rather than from one box alone. Each box
            // also gets its own focus handler, as do the reference and remarks boxes.
            txtcashamt.TextChanged += changeBarcodeAmt;
            txtcashamt.GotKeyboardFocus += TextBoxGotKeyboardFocusCash;
            txtcardamt.TextChanged += changeBarcodeAmt;
            txtcardamt.GotKeyboardFocus += TextBoxGotKeyboardFocusCard;
            txtcardreference.GotKeyboardFocus += TextBoxGotKeyboardFocusCardrefernce;
            txtwalletamt.TextChanged += changeBarcodeAmt;
            txtwalletamt.GotKeyboardFocus += TextBoxGotKeyboardFocuswallet;
            txtwalletrefernce.GotKeyboardFocus += TextBoxGotKeyboardFocuswalletreference;
            txtBankamt.TextChanged += changeBarcodeAmt;
            txtBankamt.GotKeyboardFocus += TextBoxGotKeyboardFocusBankamt;
            txtbankAmtreference.GotKeyboardFocus += TextBoxGotKeyboardFocusBankreference;
            txtpaymentremarks.GotKeyboardFocus += TextBoxGotKeyboardFocusPaymentremarks;
            txtremainingAmt.GotKeyboardFocus += TextBoxGotKeyboardFocusCash;
            btnsplitbillsubmit.Click += Button_Click_updateSplitbill;

            // The salesperson popup uses the search pattern repeated for state, product and stamp:
            // focus, key-down and text-changed on the search box, then a double-click on the list
            // to pick an entry.
            stkcancelsalesperson.MouseLeftButtonUp += Button_Click_CancelSalesperson;
            txtsearchsale.GotKeyboardFocus += OnGotKeyboardFocusEmployeeSearch;
            txtsearchsale.PreviewKeyDown += txtbx_KeyDownEmployeeSearch;
            txtsearchsale.TextChanged += textBox_TextChangedSales;
            lstsaleperson.MouseDoubleClick += lvItems_SelectionChangedSales;

            // Cancel controls are StackPanels, which only register mouse hits over their content
            // or where a non-null Background is set.
            stkcanceladdressnew.MouseLeftButtonUp += Button_Click_addressNewcancel;
            // The new-address form filters mobile and pincode input with the same
            // NumberValidationTextBox handler used in the customer block.
            txtMobileNew.PreviewTextInput += NumberValidationTextBox;
            // Here the state box uses PreviewMouseLeftButtonUp, unlike txtsate's PreviewMouseDown: a
            // TextBox marks its own mouse-up handled, so the bubbling MouseLeftButtonUp never arrives.
            txtstate.PreviewMouseLeftButtonUp += Button_Click_OpenState;
            txtPincodeNew.PreviewTextInput += NumberValidationTextBox;
            // Submitting the new address and the delivery address each goes through its own Button
            // Click handler, separate from the cancel panels.
            btnaddadrress.Click += Button_Click_SubmitAddAddress;

            stkcanceladdress.MouseLeftButtonUp += Button_Click_addresscancel;
            btnsubmitdelivery.Click += Button_Click_SubmitDelivery;

            stkcancelstatelist.MouseLeftButtonUp += Button_Click_CancelStateList;
            // The state search mirrors the other popups. Both txtsate and txtstate open it through
            // Button_Click_OpenState, so that handler has to work out its caller from sender if
            // the choice should go to a particular box.
            txtsearchdstate.GotKeyboardFocus += OnGotKeyboardFocusState;
            txtsearchdstate.PreviewKeyDown += txtbx_KeyDownStateSearch;
            txtsearchdstate.TextChanged += textBox_TextChangedState;
            lststatelst.MouseDoubleClick += lvItems_SelectionChangedState;

            // The payment mode list has only a cancel panel and a double-click pick, with no
            // search box.
            stkcancelpaymentmode.MouseLeftButtonUp += Button_Click_CancelPaymentMode;
            lstpaymentmode.MouseDoubleClick += lvItems_SelectionChangedPaymentMode;

            // One handler, Button_Click_CancelPopup, serves the product, stamp, BOM and labour
            // cancel panels. Anything it does therefore applies whichever panel was clicked,
            // unless it branches on sender.
            stkcancelproductlist.MouseLeftButtonUp += Button_Click_CancelPopup;
            txtsearchProduct.GotKeyboardFocus += OnGotKeyboardFocusCategorySearch;
            txtsearchProduct.PreviewKeyDown += txtbx_KeyDownCategorySearch;
            txtsearchProduct.TextChanged += textBox_TextChangedCategorySearch;
            lstProduct.MouseDoubleClick += lvItems_SelectionChangedCategory;

            // The stamp search repeats the product search wiring with its own handlers and
            // lstStamp.
            stkcancelstamp.MouseLeftButtonUp += Button_Click_CancelPopup;
            txtsearchStamp.GotKeyboardFocus += OnGotKeyboardFocusStampSearch;
            txtsearchStamp.PreviewKeyDown += txtbx_KeyDownStampSearch;
            txtsearchStamp.TextChanged += textBox_TextChangedStampSearch;
            lstStamp.MouseDoubleClick += lvItems_SelectionChangedStamp;

            stkcancelbom.MouseLeftButtonUp += Button_Click_CancelPopup;

            // The labour popup gets the shared cancel handler plus a double-click pick on
            // lstLabour, but no search box handlers.
            stkcancellabour.MouseLeftButtonUp += Button_Click_CancelPopup;
            lstLabour.MouseDoubleClick += lvItems_SelectionChangedLabour;
        }
    }
}
