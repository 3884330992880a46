/*
 * Handles the checkout step of an order page: it saves a new shipment address from a popup, keeps
 * the remaining amount up to date in the split-payment popup, validates the customer, bill type
 * and payment details, and starts a background save. Button_Click_Draft and
 * Button_Click_PlaceOrder set isDraft and then call SubmitOrder. SubmitOrder reads the text boxes
 * into shared page fields (customer details, amounts, payment entries and JSON strings) and then
 * starts backgroundGenrateOrder, the worker that BackgroundWorkerFormGenrate creates and wires to
 * its DoWork and completion handlers. When payment details are incomplete, SubmitOrder returns
 * early and opens the split-bill popup through OpensplitBill; the payment-mode combo box opens the
 * same popup when its selection changes. While a popup is open the page is dimmed to half opacity
 * and stops taking mouse input.
 */
#region uesHead
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GarnoNia.Properties;
using WindowPosPL;
using System.Windows.Markup;
using Newtonsoft.Json;
#endregion
namespace GarnoNia.Pages
{
    public partial class PlaceOrder : Page
    {
        /// <summary>
        /// Checks the add-address popup fields in a fixed order and stops at the first failure,
        /// showing only that field's message and moving focus to it. When every check passes, it
        /// inserts the address through objSql and replaces the popup with the address list.
        /// </summary>
        private void Button_Click_SubmitAddAddress(object sender, RoutedEventArgs e)
        {
            try
            {
                // Every message is hidden before any check runs, so each click shows only the
                // message of the first failing field and nothing left over from an earlier
                // attempt.
                txtNameNewValidation.Visibility = Visibility.Hidden;
                txtMobileNewValidation.Visibility = Visibility.Hidden;
                txtEmailNewValidation.Visibility = Visibility.Hidden;
                txtcompnayNameValidation.Visibility = Visibility.Hidden;
                txtaddressNewValidationNew.Visibility = Visibility.Hidden;
                txtCityValidationNew.Visibility = Visibility.Hidden;
                txtstatevalidation.Visibility = Visibility.Hidden;
                txtgstValidationNew.Visibility = Visibility.Hidden;
                String ComapnyName = txtcompnayName.Text;
                String AddressNew = txtaddressNew.Text;
                // The country value passed to the insert is fixed here; no field on this popup
                // supplies it.
                String CounryCode = "India";
                String State = txtstate.Text;
                String City = txtCityNew.Text;
                String Pincode = txtPincodeNew.Text;
                String GStNo = txtGst.Text;
                String PersonName = txtNameNew.Text;
                String MoBile = txtMobileNew.Text;
                String emailNew = txtEmailNew.Text;

                // Name and mobile are required. Email may be blank, but any text entered must pass
                // EmailIsValid.
                if (string.IsNullOrEmpty(txtNameNew.Text))
                {
                    txtNameNewValidation.Text = "Enter Name";
                    txtNameNewValidation.Visibility = Visibility.Visible;
                    txtNameNew.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtMobileNew.Text))
                {
                    txtMobileNewValidation.Text = "Enter Mobile";
                    txtMobileNewValidation.Visibility = Visibility.Visible;
                    txtMobileNew.Focus();
                    return;
                }
                if (!string.IsNullOrEmpty(txtEmailNew.Text) && !CommonFunction.EmailIsValid(txtEmailNew.Text))
                {
                    txtEmailNewValidation.Text = "Enter valid Email";
                    txtEmailNewValidation.Visibility = Visibility.Visible;
                    txtEmailNew.Focus();
                    return;
                }
                String GSTnew = txtGst.Text;
                // Company name is required only when a GST number is entered. For example, a GST
                // number with a blank company stops here, while a blank GST and a blank company
                // both pass.
                if (string.IsNullOrEmpty(txtcompnayName.Text) && !string.IsNullOrEmpty(GSTnew))
                {
                    txtcompnayNameValidation.Text = "Enter Company Name";
                    txtcompnayNameValidation.Visibility = Visibility.Visible;
                    txtcompnayName.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtaddressNew.Text))
                {
                    txtaddressNewValidationNew.Text = "Enter Address";
                    txtaddressNewValidationNew.Visibility = Visibility.Visible;
                    txtaddressNew.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtCityNew.Text))
                {
                    txtCityValidationNew.Text = "Enter City";
                    txtCityValidationNew.Visibility = Visibility.Visible;
                    txtCityNew.Focus();
                    return;
                }
                if (string.IsNullOrEmpty(txtstate.Text))
                {
                    txtstatevalidation.Text = "Enter State";
                    txtstatevalidation.Visibility = Visibility.Visible;
                    txtstate.Focus();
                    return;
                }

                // The GST format check runs after all required-field checks and is skipped when
                // the GST box is blank.
                if (!string.IsNullOrEmpty(GSTnew) && !CommonFunction.GSTIsValid(GSTnew))
                {
                    txtgstValidationNew.Text = "Enter Valid GST No.";
                    txtgstValidationNew.Visibility = Visibility.Visible;
                    txtGst.Focus();
                    return;
                }
                // Runs only after every check above has passed. If the insert throws, the popup
                // changes below are skipped and popaddressNew stays open.
                objSql.InsertBuyerCompanyShipmentOfflineTB(ComapnyName, AddressNew, CounryCode, State, City, "", "", Pincode, GStNo, PersonName, MoBile, emailNew);
                // Closes the popup and gives the page back its full opacity and hit testing, which
                // were reduced while the popup was open. It then opens the address list and moves
                // focus to the mobile box.
                popaddressNew.IsOpen = false;
                this.IsHitTestVisible = true;
                this.Opacity = 1;
                popaddressNew.IsOpen = false;
                popAddressList.IsOpen = true;
                txtMobile.Focus();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Drafts go through the same SubmitOrder path. isDraft is the page field that makes
        /// SubmitOrder use billType 31 instead of reading the bill-type radio buttons.
        /// </summary>
        private void Button_Click_Draft(object sender, RoutedEventArgs e)
        {
            isDraft = true;
            SubmitOrder();
        }
        /// <summary>
        /// Clearing isDraft makes SubmitOrder choose the bill type from the invoice, order and
        /// proforma radio buttons.
        /// </summary>
        private void Button_Click_PlaceOrder(object sender, RoutedEventArgs e)
        {
            isDraft = false;
            SubmitOrder();
        }



        /// <summary>
        /// Recomputes remaining = payable − (cash + card + wallet + bank) on every text change in
        /// the split popup. Any box that IsDecimal rejects counts as 0. Example: payable 500, cash
        /// 200, card 150, wallet blank, bank 0 gives 150. Paying more than the payable amount gives
        /// a negative result.
        /// </summary>
        private void changeBarcodeAmt(object sender, TextChangedEventArgs e)
        {
            decimal cash, card, wallet, bank, paybleAmt;
            cash = card = wallet = paybleAmt = bank = 0;
            if (CommonFunction.IsDecimal(txtcashamt.Text))
            {
                cash = Convert.ToDecimal(txtcashamt.Text);
            }
            if (CommonFunction.IsDecimal(txtcardamt.Text))
            {
                card = Convert.ToDecimal(txtcardamt.Text);
            }
            if (CommonFunction.IsDecimal(txtwalletamt.Text))
            {
                wallet = Convert.ToDecimal(txtwalletamt.Text);
            }
            if (CommonFunction.IsDecimal(txtBankamt.Text))
            {
                bank = Convert.ToDecimal(txtBankamt.Text);
            }
            if (CommonFunction.IsDecimal(txtpaybleamt.Text))
            {
                paybleAmt = Convert.ToDecimal(txtpaybleamt.Text);
            }
            txtremainingAmt.Text = (paybleAmt - (cash + card + wallet + bank)).ToString();
        }
        /// <summary>
        /// Resets the shared fields, checks the products and customer, picks billType, checks the
        /// tender amount and payment references, builds lstsplitbill, builds the JSON strings and
        /// starts the background save. Every early return leaves the worker unstarted and the
        /// submit button visible, so the user can fix the input and submit again.
        /// </summary>
        void SubmitOrder()
        {
            try
            {
                // These page fields are reset on each call so that values from an earlier,
                // abandoned submit do not carry into this one.
                BankAmt = "0";
                CashAmt = "0";
                CardAmt = "0";
                WalletAmt = "0"; CardAmtRefernce = "";
                WalletRefernce = "";
                Bankrefernce = "";
                personEmail = "";
                PersonName = "";
                CountryCode = "";
                Mobile = "";
                BusinessName = "";
                Address = "";
                State = "";
                City = "";
                Pincode = "";
                Gstin = "";
                grossAmt = 0;
                ttBilAmt = 0;
                payAmt = 0;
                paidAmt = 0;
                netAmt = 0;
                pType = 1; // cash
                String pModeStr = txtpaymentmode.Text;
                // The payment-mode text replaces the default cash value. Later code treats 22 as
                // split, 6 as card, 21 as wallet, 26 as bank and 1 as cash, matching the entry
                // names it writes.
                pType = CommonFunction.billPTypeStr(pModeStr);
                billType = 8;
                InvoiceType = 0;
                #region validations
                // Requires at least one row, and the first row must have an item name. A list
                // whose first row is unnamed counts as having no products.
                if (mData.Count == 0)
                {
                    MessageBox.Show("Add atleast one product");
                    return;
                }
                if (string.IsNullOrEmpty(mData[0].ItemName))
                {
                    MessageBox.Show("Add atleast one product");
                    return;
                }
                BusinessName = txtBusinesName.Text;
                PersonName = txtpersonname.Text;
                Mobile = txtMobile.Text;
                personEmail = txtemail.Text;
                Address = txtaddress.Text;
                // InvoiceType becomes 3 if any of the five customer boxes has text and stays 1 if
                // all are blank. This decides between the customer-checked branch and the
                // cash-customer branch below.
                InvoiceType = 1;
                if (!string.IsNullOrEmpty(Mobile) || !string.IsNullOrEmpty(PersonName) || !string.IsNullOrEmpty(BusinessName)
                     || !string.IsNullOrEmpty(personEmail) || !string.IsNullOrEmpty(Address))
                { InvoiceType = 3; }
                decimal Splitamt;
                if (InvoiceType == 2 || InvoiceType == 3)
                {
                    // As soon as any customer detail is entered, a mobile that passes IsNumber and
                    // a person name are required. Email stays optional but must be valid when
                    // given.
                    CountryCode = "91";
                    if (string.IsNullOrEmpty(Mobile))
                    {
                        MessageBox.Show("Enter Person Mobile");
                        txtMobile.Focus();
                        return;
                    }
                    if (!CommonFunction.IsNumber(Mobile))
                    {
                        MessageBox.Show("Enter Person Mobile");
                        txtMobile.Focus();
                        return;
                    }
                    if (string.IsNullOrEmpty(PersonName))
                    {
                        MessageBox.Show("Enter Person Name");
                        txtpersonname.Focus();
                        return;
                    }
                    if (!string.IsNullOrEmpty(personEmail) && !CommonFunction.EmailIsValid(personEmail))
                    {
                        MessageBox.Show("Enter Valid Email");
                        txtemail.Focus();
                        return;
                    }
                    Gstin = txtgstNo.Text;

                    // A GST number makes the business name required.
                    if (string.IsNullOrEmpty(BusinessName) && InvoiceType == 3 && !string.IsNullOrEmpty(Gstin))
                    {
                        MessageBox.Show("Enter Business Name");
                        txtBusinesName.Focus();
                        return;
                    }
                    if (InvoiceType != 3)
                    {
                        BusinessName = "";
                    }
                    // Address, state, city and pin code are required only for a business customer.
                    // A customer with just a person name may leave them blank; a blank state or
                    // the "Select State" placeholder counts as missing.
                    if (string.IsNullOrEmpty(Address) && !string.IsNullOrEmpty(BusinessName))
                    {
                        MessageBox.Show("Enter Address");
                        txtaddress.Focus();
                        return;
                    }
                    State = txtsate.Text;
                    if (string.IsNullOrEmpty(State) || State == "Select State")
                    {
                        if (!string.IsNullOrEmpty(BusinessName))
                        {
                            MessageBox.Show("Select State");
                            txtsate.Focus();
                            return;
                        }
                    }
                    City = txtcity.Text;
                    if (string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(BusinessName))
                    {
                        MessageBox.Show("Enter City");
                        txtcity.Focus();
                        return;
                    }
                    Pincode = txtpincode.Text;
                    if (string.IsNullOrEmpty(Pincode) && !string.IsNullOrEmpty(BusinessName))
                    {
                        MessageBox.Show("Enter Pin Code");
                        txtpincode.Focus();
                        return;
                    }
                    Pincode = txtpincode.Text;
                    // A GST number must pass GSTIsValid, and its first two characters must equal
                    // the code GetStateCode returns for the chosen state. Example: a state whose
                    // code is "27" with a GSTIN starting "27" passes, but one starting "29" shows
                    // the error. Andhra Pradesh also accepts a GSTIN starting "37", whatever
                    // GetStateCode returns. Substring runs only after GSTIsValid has accepted the
                    // value.
                    if (!string.IsNullOrEmpty(Gstin) && InvoiceType == 3)
                    {
                        if (!CommonFunction.GSTIsValid(Gstin))
                        {
                            MessageBox.Show("Enter Valid GST No.");
                            return;
                        }
                        String khrlSatetGstCode = CommonFunction.GetStateCode(State);
                        string gstStatecode = Gstin.Substring(0, 2);
                        if (State == "Andhra Pradesh" && gstStatecode == "37")
                        {
                            khrlSatetGstCode = "37";
                        }
                        if (khrlSatetGstCode != gstStatecode)
                        {
                            MessageBox.Show("Enter Valid GST No.");
                            return;
                        }
                    }
                    else { Gstin = ""; }
                    // If delivery is ticked and any delivery field is missing, the delivery popup
                    // opens over a dimmed page and this submit ends. The order is sent only on a
                    // later submit with the fields complete.
                    bool? isDelivery = chkadddelivery.IsChecked;
                    if (isDelivery == true)
                    {
                        if (DeliveryAddressMissing())
                        {
                            this.IsHitTestVisible = false;
                            this.Opacity = 0.5;
                            popaddress.IsOpen = true;
                            return;
                        }
                    }
                }
                else
                {
                    // A walk-in sale is recorded with "Cash" as name and mobile. City, pin code
                    // and state come from objPrdTax when those values are present.
                    PersonName = "Cash";
                    Mobile = "Cash";
                    try
                    {
                        if (!string.IsNullOrEmpty(objPrdTax.cityName))
                        {
                            City = objPrdTax.cityName;
                        }
                        if (!string.IsNullOrEmpty(objPrdTax.pincode))
                        {
                            Pincode = objPrdTax.pincode;
                        }
                        if (!string.IsNullOrEmpty(objPrdTax.stateName))
                        {
                            State = objPrdTax.stateName;
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                }
                // A salesperson id shorter than two characters counts as not chosen. The
                // salesperson picker opens and this submit ends.
                if (SalesUserId.Length < 2)
                {
                    OpenSalePerson();
                    return;
                }
                // Applies to both branches: a blank state or the "Select State" placeholder falls
                // back to objPrdTax's state, or to an empty string if that is also blank. A blank
                // city falls back to objPrdTax's city in the same way.
                if (string.IsNullOrEmpty(State) || State == "Select State")
                {
                    if (!string.IsNullOrEmpty(objPrdTax.stateName))
                    {
                        State = objPrdTax.stateName;
                    }
                    else
                    {
                        State = "";
                    }
                }
                if (string.IsNullOrEmpty(City) && !string.IsNullOrEmpty(objPrdTax.cityName))
                {
                    City = objPrdTax.cityName;
                }
                #endregion
                // A draft always becomes 31. Otherwise the invoice radio gives 8, unless
                // UserBillType is 18, 29 or 12, in which case that value replaces 8. The order
                // radio gives 10 and proforma gives 5. With no radio checked, billType keeps the 8
                // set at the start.
                if (isDraft)
                {
                    billType = 31;
                }
                else
                {
                    bool? isInvoice = rdoinvoice.IsChecked;
                    bool? isOrder = rdoorder.IsChecked;
                    bool? isPerforma = rdoperforma.IsChecked;
                    if (isInvoice == true)
                    {
                        billType = 8;
                        if (UserBillType == 18)
                        {
                            billType = 18;
                        }
                        else if (UserBillType == 29)
                        {
                            billType = 29;
                        }
                        else if (UserBillType == 12)
                        {
                            billType = 12;
                        }
                    }
                    else if (isOrder == true)
                    {
                        billType = 10;
                    }
                    else if (isPerforma == true)
                    {
                        billType = 5;
                    }
                }

                // A tender amount is required only when billType is exactly 8 and credit sale is
                // off. An invoice switched to 18, 29 or 12 above skips this check.
                if (string.IsNullOrEmpty(txttendorAmt.Text) || !CommonFunction.IsDecimal(txttendorAmt.Text))
                {
                    if (billType == 8 && !Settings.Default.isCreditSale) // 8 is for invoice
                    {
                        MessageBox.Show("Enter Tender Charge");
                        return;
                    }
                }
                if (CommonFunction.IsDecimal(txtnetamt.Text))
                {
                    netAmt = Convert.ToDecimal(txtnetamt.Text);
                }


                // The bill total, payable amount and paid amount are all read from the same
                // payable box. A box that IsDecimal rejects leaves the zero set at the start.
                grossAmt = TotalGrosAmt;
                if (CommonFunction.IsDecimal(txtamtpayble.Text))
                {
                    ttBilAmt = Convert.ToDecimal(txtamtpayble.Text);
                }
                if (CommonFunction.IsDecimal(txtamtpayble.Text))
                {
                    payAmt = Convert.ToDecimal(txtamtpayble.Text);
                }
                if (CommonFunction.IsDecimal(txtamtpayble.Text))
                {
                    paidAmt = Convert.ToDecimal(txtamtpayble.Text);
                }
                TendorAmt = 0;
                if (CommonFunction.IsDecimal(txttendorAmt.Text))
                {
                    TendorAmt = Convert.ToDecimal(txttendorAmt.Text);

                }
                // Tender below the payable amount blocks a plain invoice unless credit sale is on.
                // Focus goes back to the tender box with the caret at the end, OpenPostion is set
                // and the box's border is highlighted.
                if (TendorAmt < payAmt && billType == 8 && !Settings.Default.isCreditSale) // 8 is for invoice
                {
                    MessageBox.Show("Sorry you have to pay full bill amount");
                    txttendorAmt.CaretIndex = txttendorAmt.Text.Length;
                    txttendorAmt.Focus();
                    OpenPostion = 11;
                    SetFocusBorderColour(null, brdtenderamt);
                    return;
                }

                Splitamt = 0;
                // A new list is built on every submit, so no entries from an aborted attempt are
                // carried over. The popup text is copied into the amount and reference fields
                // before any mode-specific check.
                lstsplitbill = new List<billingPaymentModeJsonCls>();
                CashAmt = txtcashamt.Text;
                CardAmt = txtcardamt.Text;
                BankAmt = txtBankamt.Text;
                WalletAmt = txtwalletamt.Text;
                CardAmtRefernce = txtcardreference.Text;
                WalletRefernce = txtwalletrefernce.Text;
                Bankrefernce = txtbankAmtreference.Text;
                // Split payment: any amount that IsDecimal rejects becomes "0", so the
                // Convert.ToDecimal calls below get numeric text. The sum must equal payAmt
                // exactly. Example: payAmt 1000 with cash 600 and card 400 passes, while cash 600
                // and card 300 sums to 900 and reopens the popup.
                if (pType == 22)
                {
                    if (CommonFunction.IsDecimal(CashAmt))
                    {
                        Splitamt = Convert.ToDecimal(CashAmt);
                    }
                    else
                    {
                        CashAmt = "0";
                    }
                    if (CommonFunction.IsDecimal(CardAmt))
                    {
                        Splitamt += Convert.ToDecimal(CardAmt);
                    }
                    else
                    {
                        CardAmt = "0";
                    }
                    if (CommonFunction.IsDecimal(WalletAmt))
                    {
                        Splitamt += Convert.ToDecimal(WalletAmt);
                    }
                    else
                    {
                        WalletAmt = "0";
                    }
                    if (CommonFunction.IsDecimal(BankAmt))
                    {
                        Splitamt += Convert.ToDecimal(BankAmt);
                    }
                    else
                    {
                        BankAmt = "0";
                    }
                    if (Splitamt != payAmt)
                    {
                        OpensplitBill("Split");
                        return;
                    }

                    // Any non-cash part above zero needs its reference. A missing one reopens the
                    // split popup instead of saving.
                    if (Convert.ToDecimal(CardAmt) > 0 && string.IsNullOrEmpty(CardAmtRefernce))
                    {
                        OpensplitBill("Split");
                        return;
                    }
                    if (Convert.ToDecimal(WalletAmt) > 0 && string.IsNullOrEmpty(WalletRefernce))
                    {
                        OpensplitBill("Split");
                        return;
                    }
                    if (Convert.ToDecimal(BankAmt) > 0 && string.IsNullOrEmpty(Bankrefernce))
                    {
                        OpensplitBill("Split");
                        return;
                    }
                    // Only modes with an amount above zero get an entry. A new object is created
                    // before each check, so the list never holds the same instance twice. Example:
                    // cash 600 and card 400 give two entries with pTypes "1" and "6".
                    var objbill = new billingPaymentModeJsonCls();
                    if (Convert.ToDecimal(CashAmt) > 0)
                    {
                        objbill.name = "Cash";
                        objbill.amount = CashAmt;
                        objbill.reference = "";
                        objbill.pType = "1";
                        lstsplitbill.Add(objbill);
                    }
                    objbill = new billingPaymentModeJsonCls();
                    if (Convert.ToDecimal(CardAmt) > 0)
                    {
                        objbill.name = "Card";
                        objbill.amount = CardAmt; objbill.pType = "6";
                        objbill.reference = CardAmtRefernce;
                        lstsplitbill.Add(objbill);
                    }
                    objbill = new billingPaymentModeJsonCls();
                    if (Convert.ToDecimal(WalletAmt) > 0)
                    {
                        objbill.name = "Wallet";
                        objbill.amount = WalletAmt; objbill.pType = "21";
                        objbill.reference = WalletRefernce;
                        lstsplitbill.Add(objbill);
                    }
                    objbill = new billingPaymentModeJsonCls();
                    if (Convert.ToDecimal(BankAmt) > 0)
                    {
                        objbill.name = "Bank";
                        objbill.amount = BankAmt; objbill.pType = "26";
                        objbill.reference = Bankrefernce;
                        lstsplitbill.Add(objbill);
                    }
                }
                // A single card, wallet or bank payment needs its reference. Without one, the
                // popup reopens for that same mode.
                if (pType == 6)
                {
                    if (string.IsNullOrEmpty(CardAmtRefernce))
                    {
                        OpensplitBill("Card");
                        return;
                    }
                }
                if (pType == 21)
                {
                    if (string.IsNullOrEmpty(WalletRefernce))
                    {
                        OpensplitBill("Wallet");
                        return;
                    }
                }
                if (pType == 26)
                {
                    if (string.IsNullOrEmpty(Bankrefernce))
                    {
                        OpensplitBill("Bank");
                        return;
                    }
                }
                // When tender is short of payable (allowed for credit sale or bill types other
                // than 8), paidAmt becomes the tender rounded to two places. Example: payable 1000
                // with tender 750.456 gives 750.46. A larger tender does not raise paidAmt above
                // the payable amount.
                if (TendorAmt < payAmt)
                {
                    paidAmt = Math.Round(TendorAmt, 2);
                }
                // For a single mode, that mode's amount is replaced by paidAmt, so the amount
                // shown in the popup is not the one saved.
                if (pType == 6)
                {
                    CardAmt = paidAmt.ToString();
                }
                else if (pType == 21)
                {
                    WalletAmt = paidAmt.ToString();
                }
                else if (pType == 1)
                {
                    CashAmt = paidAmt.ToString();
                }
                else if (pType == 26)
                {
                    BankAmt = paidAmt.ToString();
                }
                // A single-mode payment adds exactly one entry, carrying the amount just set from
                // paidAmt. For pType 22 none of these branches match, so the split list built
                // above is kept as it is.
                if (pType == 1)
                {
                    var objbill = new billingPaymentModeJsonCls();
                    objbill.name = "Cash";
                    objbill.amount = CashAmt;
                    objbill.reference = "";
                    objbill.pType = "1";
                    lstsplitbill.Add(objbill);
                }
                else if (pType == 6)
                {
                    var objbill = new billingPaymentModeJsonCls();
                    objbill.name = "Card";
                    objbill.amount = CardAmt; objbill.pType = "6";
                    objbill.reference = CardAmtRefernce;
                    lstsplitbill.Add(objbill);
                }
                else if (pType == 21)
                {
                    var objbill = new billingPaymentModeJsonCls();
                    objbill.name = "Wallet";
                    objbill.amount = WalletAmt; objbill.pType = "21";
                    objbill.reference = WalletRefernce;
                    lstsplitbill.Add(objbill);
                }
                else if (pType == 26)
                {
                    var objbill = new billingPaymentModeJsonCls();
                    objbill.name = "Bank";
                    objbill.amount = BankAmt; objbill.pType = "26";
                    objbill.reference = Bankrefernce;
                    lstsplitbill.Add(objbill);
                }

                // Drafts store a paid amount of zero. This runs after the payment entries are
                // built, so their amounts are left as they are.
                if (billType == 31)
                {
                    paidAmt = 0;
                }
                // The bill-type text box has the last word. "Estimate" and "Invoice Without
                // Delivery" replace any value chosen above, the draft value 31 included.
                if (txtbilltype.Text == "Estimate")
                {
                    billType = 34;
                }
                else if (txtbilltype.Text == "Invoice Without Delivery")
                {
                    billType = 35;
                }

                // The product, tax and payment JSON strings are built here on the UI thread and
                // stored in page fields just before the worker starts.
                prodtJsn = GetprodtJsn();
                prodtTaxJsn = GetprodtTaxJsn();
                allTaxJsn = GetallTaxJsn();
                pModeJsn = GetPaymentJsn();
                // RunWorkerAsync throws if the worker is still busy. Hiding the submit button
                // straight after stops a second submit while a save is running. Any throw here is
                // shown by the catch below, and the button stays visible.
                backgroundGenrateOrder.RunWorkerAsync();
                btsubmit.Visibility = Visibility.Hidden;
                // A progress indicator takes the place of the hidden submit button while the save
                // runs.
                pgrsubmit.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Any change of payment mode first clears every amount and reference in the split popup,
        /// so each mode starts from blank boxes. Card, Wallet, Split and Bank open the popup; any
        /// other selection, such as cash, does not.
        /// </summary>
        private void PaymentModeChangeListner(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                txtcardamt.Text = "";
                txtcashamt.Text = "";
                txtcardreference.Text = "";
                txtwalletrefernce.Text = "";
                txtwalletamt.Text = "";
                txtBankamt.Text = "";
                txtbankAmtreference.Text = "";
                var item = (sender as ComboBox).SelectedItem as ComboBoxItem;
                string selected = item.Content as string;
                if (selected == "Card" || selected == "Wallet" || selected == "Split" || selected == "Bank")
                {
                    OpensplitBill(selected);
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Each call first resets the popup: it hides all sections, makes the amount boxes editable
        /// and copies the payable amount into the tender box and into the popup's payable box. It
        /// then dims the page and opens the popup. An unknown value leaves the popup open with
        /// every section hidden.
        /// </summary>
        private void OpensplitBill(string SelectedValue)
        {
            stkcash.Visibility = Visibility.Hidden;
            stkcard.Visibility = Visibility.Hidden;
            stkwallet.Visibility = Visibility.Hidden;
            stkbank.Visibility = Visibility.Hidden;
            txtcardamt.Visibility = Visibility.Hidden;
            txtwalletamt.Visibility = Visibility.Hidden;
            txtBankamt.Visibility = Visibility.Hidden;
            txttendorAmt.Text = txtamtpayble.Text;
            txtcardamt.IsReadOnly = false;
            txtwalletamt.IsReadOnly = false;
            txtBankamt.IsReadOnly = false;
            this.IsHitTestVisible = false;
            this.Opacity = 0.5;
            popsplitbill.IsOpen = true;
            txtpaybleamt.Text = txtamtpayble.Text;
            // A single mode fills its own amount with the full payable amount and locks it, so
            // only the reference needs entering and focus goes to the reference box. Each branch
            // also sets OpenPostion.
            if (SelectedValue == "Card")
            {
                OpenPostion = 17;
                txtcardamt.Text = txtamtpayble.Text;
                txtcardamt.IsReadOnly = true;
                stkcard.Visibility = Visibility.Visible;
                SetFocusBorderColourTextbox(txtcardreference);
            }
            else if (SelectedValue == "Bank")
            {
                OpenPostion = -19;
                txtBankamt.Text = txtamtpayble.Text;
                txtBankamt.IsReadOnly = true;
                stkbank.Visibility = Visibility.Visible;
                SetFocusBorderColourTextbox(txtbankAmtreference);
            }
            else if (SelectedValue == "Wallet")
            {
                OpenPostion = 19;
                txtwalletamt.Text = txtamtpayble.Text;
                txtwalletamt.IsReadOnly = true;
                stkwallet.Visibility = Visibility.Visible;

                SetFocusBorderColourTextbox(txtwalletrefernce);
            }
            else if (SelectedValue == "Split")
            {
                // Split shows every section with editable amounts and starts at the cash box.
                // changeBarcodeAmt then shows what is still unpaid as amounts are typed.
                OpenPostion = 15;
                txtcardamt.Visibility = Visibility.Visible;
                txtwalletamt.Visibility = Visibility.Visible;
                txtBankamt.Visibility = Visibility.Visible;
                stkcash.Visibility = Visibility.Visible;
                stkcard.Visibility = Visibility.Visible;
                stkwallet.Visibility = Visibility.Visible;
                stkbank.Visibility = Visibility.Visible;
                SetFocusBorderColourTextbox(txtcashamt);
            }
        }
        /// <summary>
        /// Creates a new worker and attaches the order-generation handler and the completion
        /// handler. SubmitOrder starts this worker through the page field, so calling this again
        /// replaces the worker it will use.
        /// </summary>
        private void BackgroundWorkerFormGenrate()
        {
            try
            {
                backgroundGenrateOrder = new System.ComponentModel.BackgroundWorker();
                backgroundGenrateOrder.DoWork += new System.ComponentModel.DoWorkEventHandler(BackgroundWorker1_DoWorkGerateOrder);
                backgroundGenrateOrder.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(BackgroundWorker1_RunWorkerCompletedGenrateOrder);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Shows a message beside each empty delivery field; true when any is missing.
        /// </summary>
        private bool DeliveryAddressMissing()
        {
            // Unlike the early-return checks elsewhere, every check here runs, so all missing
            // delivery fields show their messages at once. A blank state or the "Select State"
            // placeholder counts as missing.
            bool blocked = false;
            txtDeladdressValidation.Visibility = Visibility.Hidden;
            txtDelCityValidation.Visibility = Visibility.Hidden;
            txtDelstateValidation.Visibility = Visibility.Hidden;
            txtDelPincodeValidation.Visibility = Visibility.Hidden;
            if (string.IsNullOrEmpty(txtDeladdress.Text))
            {
                txtDeladdressValidation.Text = "Enter Delivery Address";
                txtDeladdressValidation.Visibility = Visibility.Visible;
                blocked = true;
            }
            if (string.IsNullOrEmpty(txtDelCity.Text))
            {
                txtDelCityValidation.Text = "Enter Delivery City";
                txtDelCityValidation.Visibility = Visibility.Visible;
                blocked = true;
            }
            if (string.IsNullOrEmpty(chkDelState.Text) || chkDelState.Text == "Select State")
            {
                txtDelstateValidation.Text = "Enter Delivery State";
                txtDelstateValidation.Visibility = Visibility.Visible;
                blocked = true;
            }
            if (string.IsNullOrEmpty(txtDelPincode.Text))
            {
                txtDelPincodeValidation.Text = "Enter Delivery Pin Code";
                txtDelPincodeValidation.Visibility = Visibility.Visible;
                blocked = true;
            }
            return blocked;
        }
    }

}
