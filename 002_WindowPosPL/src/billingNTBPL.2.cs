/*
 * Holds billing data in plain classes whose members are all public, settable auto-properties, plus
 * one public field, with no methods, constructors or validation. Whatever code fills an instance
 * decides whether its values agree with each other. The classes are linked only by member types:
 * billingNTBPL holds lists of ProductOrdrDetailsPL and billingTaxesNTB, Receiptdetails holds a
 * list of ReceiptPaymentModeDetails, and DayEndReportPL derives from BuyerCompanyShipmentTBPLWinow
 * and holds three lists of CashDepositTBPL. No list is initialized, so each is null until
 * assigned. Strings start as null, and numbers, bools and DateTime values start at zero, false and
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;

namespace WindowPosPL
{
    /// <summary>
    /// Carries one bill's header, seller, buyer, bank, receipt, subscription and split-tender
    /// values in one flat object. Nothing ties related members together, so netAmt, grossAmt,
    /// taxAmt and ttBilAmt agree only if the caller sets them consistently.
    /// </summary>
    public class billingNTBPL
    {
        /// <summary>
        /// Held as text rather than bool, so a visibility test must compare strings, and an unset
        /// value reads as null rather than false.
        /// </summary>
        public string isVisibleTotal { get; set; }
        /// <summary>
        /// These string totals are separate from the decimal amounts below. Setting paidAmt does
        /// not change strTotalPaidAmt, so both must be assigned wherever both are read.
        /// </summary>
        public string strTotalPendingamt { get; set; }
        public string strTotalPaidAmt { get; set; }
        public string strTotalbillamt { get; set; }
        public string strDays { get; set; }

        public string strPendingamt { get; set; }
        public string strPaidAmt { get; set; }
        public string strbillamt { get; set; }
        public string strBilldate { get; set; }


        public int Serial { get; set; }
        public string OrderID { get; set; }
        
        public string AutrorizationID { get; set; }

        public int saleType { get; set; }

        public int CrmFormSr { get; set; }
        public string buyerOrderNo { get; set; }
        public string Document1 { get; set; }
        public string Document2 { get; set; }

        public int PaymentBy { get; set; }

        public int NachType { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset NachDate reads as DateTime.MinValue rather than
        /// null. Code that needs a "no date" state has to test for that value.
        /// </summary>
        public DateTime NachDate { get; set; }
       

        public int OrderStatus { get; set; }


        public int sr { get; set; }
        public int InvoiceSr { get; set; }
        public int keyCmpSr { get; set; }
        public int customerSr { get; set; }
        public string mobile { get; set; }
        public string email { get; set; }
        public string keyCmpName { get; set; }
        public string keyCmpCategory { get; set; }
        public string customerName { get; set; }
        public int myBillCount { get; set; }
        public string invoiceNumber { get; set; }
        /// <summary>
        /// Money is held in decimal, which keeps base-10 fractions such as 0.10 exact where double
        /// would not. No rounding happens here, so raoundOffAmt holds whatever adjustment the
        /// caller worked out.
        /// </summary>
        public decimal netAmt { get; set; }
        public decimal grossAmt { get; set; }
        public decimal raoundOffAmt { get; set; }
        public decimal ttBilAmt { get; set; }
        public decimal payAmt { get; set; }
        public decimal reverseAmt { get; set; }
        public decimal taxPercent { get; set; }
        public decimal taxAmt { get; set; }
        public decimal othChargesAmt { get; set; }
        public decimal paidTdsAmt { get; set; }
        public decimal tdsAmt { get; set; }
        public decimal tdsPer { get; set; }
        /// <summary>
        /// billType, billedToType, pType and payStatus are short, so assigning an int needs an
        /// explicit cast. In an unchecked context that cast wraps: (short)40000 becomes -25536.
        /// </summary>
        public short billType { get; set; }
        public short billedToType { get; set; }
        public short pType { get; set; }
        public decimal paidAmt { get; set; }
        public string payRemarks { get; set; }
        public DateTime paymentDate { get; set; }
        public short payStatus { get; set; }
        public decimal onlineProcessAmt { get; set; }
        public int bnkDtlsSr { get; set; }
        public string termsNConditions { get; set; }
        public int BuyerCompanyShipmentTBSr { get; set; }
        public int keyCmpShipmentSr { get; set; }
        public int cmpID { get; set; }
        public int storeID { get; set; }
        public int billedFrmStoreID { get; set; }
        public string cmpEmail { get; set; }
        public string cmpName { get; set; }
        public string storeName { get; set; }
        public string cmpAddress { get; set; }
        public string cmpLocation { get; set; }
        public string cmpCity { get; set; }
        public string cmpState { get; set; }
        public string cmpPinCode { get; set; }
        public string cmpCountry { get; set; }
        public string accountNo { get; set; }
        public string bankName { get; set; }
        public int bankAccType { get; set; }
        public string untilCancl { get; set; }
        public int bankSr { get; set; }
        public string actType { get; set; }
        public string IFSC { get; set; }
        public string ActName { get; set; }
        public int billAdrsSr { get; set; }
        public int shipAdrsSr { get; set; }
        public int invtStrId { get; set; }
        public string invtStrName { get; set; }
        /// <summary>
        /// Nothing here requires dueDate to fall on or after billDate. Both default to
        /// DateTime.MinValue until set.
        /// </summary>
        public DateTime billDate { get; set; }
        public DateTime dueDate { get; set; }
        public string billRemarks { get; set; }
        public int parentID { get; set; }
        public DateTime cDt { get; set; }
        public string cIp { get; set; }
        public int cBy { get; set; }
        public bool hideInvcProdHsnTaxLst { get; set; }
        public DateTime upDt { get; set; }
        public string upIp { get; set; }
        public int upBy { get; set; }
        public int assignTo { get; set; }
        /// <summary>
        /// Defaults to false, so a newly created instance reads as not cancelled until a caller
        /// sets the flag.
        /// </summary>
        public bool IsCancelled { get; set; }

        public string cmpContactNo { get; set; }
        public string TransactionID { get; set; }
        public string billingAdrsName { get; set; }
        //paymentmode
        public DateTime receiptDateTime { get; set; }
        public string receiptNumbers { get; set; }
        public decimal NetAmount { get; set; }
        /// <summary>
        /// WordAmt, WordPaidAmt and WordTdSAmt are independent text values. No member derives them
        /// from NetAmount, paidAmt or tdsAmt, so they go stale if an amount changes after they are
        /// set.
        /// </summary>
        public string WordAmt { get; set; }
        public string WordPaidAmt { get; set; }
        public string WordTdSAmt { get; set; }
        public string payBankname { get; set; }
        public string payChequeNo { get; set; }
        public DateTime payChequeDate { get; set; }
        /// <summary>
        /// Quantities here are int, while billingProductNTB.qty is decimal. Copying a decimal
        /// quantity in needs a cast that truncates toward zero, so (int)2.7m gives 2.
        /// </summary>
        public int proQuant { get; set; }
        public int freshProQuant { get; set; }
        public decimal freshTotAmt { get; set; }
        public int expiredProQuant { get; set; }
        public decimal expiredTotAmt { get; set; }
        /// <summary>
        /// balnceAmt is stored, not computed. It does not follow from ttBilAmt minus paidAmt unless
        /// the caller makes it so.
        /// </summary>
        public decimal balnceAmt { get; set; }
        public string telecode { get; set; }
        public bool isChargeAlert { get; set; }
        public string assignToName { get; set; }
        public int assignToDepartmentSr { get; set; }
        public string assignToDepartmentNm { get; set; }
        public string assignToDesg { get; set; }
        public string assignToMobile { get; set; }
        public string assignToLoginID { get; set; }

        //service subscription

        public int frequency { get; set; }

        public int debitType { get; set; }
        /// <summary>
        /// Nothing checks that FromPeriodDt comes before ToPeriodDt, or that ChargeDt falls inside
        /// that range.
        /// </summary>
        public DateTime FromPeriodDt { get; set; }
        public DateTime ToPeriodDt { get; set; }
        public DateTime ChargeDt { get; set; }
        /// <summary>
        /// ChargeDateStrng is kept apart from ChargeDt. Neither updates the other, so a caller
        /// showing the string must set it alongside the date.
        /// </summary>
        public string ChargeDateStrng { get; set; }
        public int ChargeDay { get; set; }
        public int AdvanceDay { get; set; }
        public string SmsTemplate { get; set; }
        public string Reference1 { get; set; }
        public string Reference2 { get; set; }
        public int issuedBy { get; set; }
        public string issuedByName { get; set; }
        public int IssuedByDepartmentSr { get; set; }
        public string IssuedByDepartmentNm { get; set; }
        public string issuedByDesg { get; set; }
        public string issuedByMobile { get; set; }
        public string issuedByLoginID { get; set; }
        public string stateCode { get; set; }
        public string gstNo { get; set; }
        public string deliveredByName { get; set; }
        public int deliveredByDepartmentSr { get; set; }
        public string deliveredByDepartmentNm { get; set; }
        public int sponsorBank { get; set; }
        public string bankCode { get; set; }
        public string uttilityCode { get; set; }
        public string Currency { get; set; }
        public string CURRENCYNAME { get; set; }
        public string CURRENCYSYMBOL { get; set; }
        public string fromEmailID { get; set; }
        public string fromEmailName { get; set; }
        /// <summary>
        /// Unlike most members ending in Sr, this one is a string, so it can be null and compares
        /// as text, not as a number.
        /// </summary>
        public string gatewayGadgetTBSr { get; set; }
        public string merchantName { get; set; }
        public int merchantCmpID { get; set; }
        /// <summary>
        /// Not initialized, so it is null on a new instance. Assign a list before calling Add or
        /// enumerating it.
        /// </summary>
        public List<ProductOrdrDetailsPL> objProdlst { get; set; }
        /// <summary>
        /// Also null until assigned. Its rows are billingTaxesNTB, each carrying its own invoiceSr,
        /// which nothing here checks against InvoiceSr.
        /// </summary>
        public List<billingTaxesNTB> objProdtaxlst { get; set; }
        /// <summary>
        /// Discount is decimal here but string in ProductOrdrDetailsPL, so copying between the two
        /// needs parsing or formatting.
        /// </summary>
        public decimal Discount { get; set; }
        /// <summary>
        /// InvSr is a string, while InvoiceSr above is an int. They are separate members and
        /// neither is set from the other.
        /// </summary>
        public string InvSr { get; set; }
        public string PosReceiptId { get; set; }
        public string MycmpLogo { get; set; }
        public string EwayBillNo { get; set; }
        public int ticketSr { get; set; }

        public string countryCode { get; set; }
        public string custCountry { get; set; }
        public string custState { get; set; }
        public string custCity { get; set; }
        public string custAddress { get; set; }
        public string custLocation { get; set; }
        public string custZip { get; set; }

        public string prodImg { get; set; }
        /// <summary>
        /// debitNoteAmt, creditNoteAmt and accessAmt are plain stored values. None of them feeds
        /// into ttBilAmt or balnceAmt inside this class.
        /// </summary>
        public decimal debitNoteAmt { get; set; }
        public decimal creditNoteAmt { get; set; }
        public decimal accessAmt { get; set; }

        public int invcCmpSrShpmntAdrs { get; set; }
        public int blAdrsSrShpmntAdrs { get; set; }
        public int cmpIDShpmntAdrs { get; set; }
        public int billingTermNconditionListTBSr { get; set; }
        public string termsNConditionsName { get; set; }
        public string prodName { get; set; }


        public decimal notConfirmedQty { get; set; }
        public decimal ConfirmedQty { get; set; }
        public decimal TendorAmt { get; set; }

        /// <summary>
        /// Held as an int rather than a bool, so any non-zero value the caller chooses must be
        /// interpreted by the reading code.
        /// </summary>
        public int Autoprint { get; set; }

        /// <summary>
        /// The four tender amounts are independent, and nothing checks that their sum equals
        /// ttBilAmt or TendorAmt. For example, 300 cash plus 200 card against a 450 bill can be
        /// stored as is.
        /// </summary>
        public decimal CashAmt { get; set; }
        public decimal CardAmt { get; set; }
        public decimal WalletAmt { get; set; }
        public decimal BankAmt { get; set; }
    }

    /// <summary>
    /// Holds one product line. Its only link to a bill is the invoiceSr value, which nothing here
    /// checks.
    /// </summary>
    public class billingProductNTB
    {
        public int sr { get; set; }
        public int invoiceSr { get; set; }
        public string name { get; set; }
        public string narration { get; set; }
        /// <summary>
        /// Quantities are decimal, so fractional amounts such as 1.5 are kept exactly. qty, expQty,
        /// ttQty and the bounce quantities are not derived from one another.
        /// </summary>
        public decimal qty { get; set; }
        public decimal expQty { get; set; }
        public decimal grossAmt { get; set; }
        public decimal netAmt { get; set; }
        public decimal netRate { get; set; }
        
        /// <summary>
        /// String and string name the same type, so HsnSac and ProductCode behave exactly like the
        /// lowercase string members.
        /// </summary>
        public String HsnSac { get; set; }
        public decimal ttTaxPer { get; set; }
        public int productID { get; set; }
        public string unit { get; set; }
        public decimal ttTaxAmt { get; set; }
        /// <summary>
        /// disPer and disAmt are stored separately. Setting a percent does not compute the amount:
        /// 10 percent of 500 becomes 50 only if the caller writes 50 into disAmt.
        /// </summary>
        public decimal disPer { get; set; }
        public decimal disAmt { get; set; }
        public decimal MRPdisAmt { get; set; }
        /// <summary>
        /// isOthChrgs is short here and in billingProductTaxsNTB, but string in
        /// ProductOrdrDetailsPL, so moving it there needs a conversion.
        /// </summary>
        public short isOthChrgs { get; set; }
        public String ProductCode { get; set; }
        public int comboSr { get; set; }
        public bool isComboPrd { get; set; }
        public string itemCode { get; set; }
        public string ImgUrl { get; set; }
        public string tagNumber { get; set; }
        public decimal ttQty { get; set; }
        public decimal bounceQty { get; set; }
        public decimal othBounceQty { get; set; }
        public decimal PromoDiscount { get; set; }

        public decimal ExchangeQty { get; set; }
        /// <summary>
        /// Each weight or value exists as a decimal and as a string (DiamonWt and DiamonWtstr, and
        /// so on). The pairs are independent, so both must be set when both are shown.
        /// </summary>
        public decimal DiamonWt { get; set; }
        public decimal DiamonValue { get; set; }
        public decimal StonWt { get; set; }
        public decimal StoneValue { get; set; }
        public string DiamonWtstr { get; set; }
        public string DiamonValuestr { get; set; }
        public string StonWtstr { get; set; }
        public string StoneValuestr { get; set; }
        /// <summary>
        /// GrWt and NetWt are not checked against each other, and GrWtstr and NetWtstr are not
        /// derived from them.
        /// </summary>
        public decimal GrWt { get; set; }
        public decimal NetWt { get; set; }
        public string GrWtstr { get; set; }
        public string NetWtstr { get; set; }
        public string StampName { get; set; }
        public string Pc { get; set; }


        /// <summary>
        /// Labour and Fine are text, while Finedec holds a decimal alongside Fine. Nothing converts
        /// between Fine and Finedec.
        /// </summary>
        public string Labour { get; set; }
        public string Fine { get; set; }

        public decimal Finedec { get; set; }
    }
    /// <summary>
    /// Holds one address row tied to a bill by invoiceSr. billAdrsType and adrsType are short codes
    /// that this class does not check.
    /// </summary>
    public class billingAdressesNTB
    {
        public int sr { get; set; }
        public int adrsSr { get; set; }
        public int invoiceSr { get; set; }
        public short billAdrsType { get; set; }
        public short adrsType { get; set; }
        public string name { get; set; }
        public string address1 { get; set; }
        public string location { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string pinCode { get; set; }
        public string country { get; set; }
        public string addressCategory { get; set; }
        public string stateCode { get; set; }
        public string gstNo { get; set; }
    }
    /// <summary>
    /// Holds one tax row for a bill. taxAmt is not computed from taxPercent, so 18 percent on 1000
    /// yields 180 only if the caller stores 180.
    /// </summary>
    public class billingTaxesNTB
    {
        public int sr { get; set; }
        public int invoiceSr { get; set; }
        public string taxName { get; set; }
        public decimal taxPercent { get; set; }
        public decimal taxAmt { get; set; }
        public short taxType { get; set; }

    }
    /// <summary>
    /// Holds a company tax number row with creation and update audit members. The DateTime audit
    /// members read DateTime.MinValue until set.
    /// </summary>
    public class myCompanyTaxNumbersTB
    {
        public int id { get; set; }
        public int companyid { get; set; }
        public string taxname { get; set; }
        public string taxNumber { get; set; }
        public int cBy { get; set; }
        public DateTime cDt { get; set; }
        public string cIp { get; set; }
        public DateTime upDt { get; set; }
        public int upBy { get; set; }
        public string upIp { get; set; }
    }
    /// <summary>
    /// Stores each tax number as a fieldName and fieldValue pair rather than fixed members. One
    /// keyCmpSr can therefore own several rows, and nothing here stops two rows sharing the same
    /// fieldName.
    /// </summary>
    public class BuyerCompanyTaxNumsTBPL
    {
        public int sr { get; set; }
        public int keyCmpSr { get; set; }
        public string fieldName { get; set; }
        public string fieldValue { get; set; }
        public int cBy { get; set; }
        public string cIp { get; set; }
        public DateTime cDt { get; set; }
    }
    /// <summary>
    /// Holds one product-and-tax combination for a bill. taxAmt is not derived from taxPer,
    /// netRate, qty or disPer, so the caller supplies every value.
    /// </summary>
    public class billingProductTaxsNTB
    {
        public int invoiceSr { get; set; }
        public int productID { get; set; }
        public string productNm { get; set; }
        public string HsnSac { get; set; }
        public string taxName { get; set; }
        public decimal taxPer { get; set; }
        public decimal taxAmt { get; set; }
        public short isOthChrgs { get; set; }
        public decimal netRate { get; set; }
        public decimal qty { get; set; }
        public decimal disPer { get; set; }
    }

    public class Receiptdetails
    {
        public int Sr { get; set; } //For Primary Key 

        public int RcpNo { get; set; } //For Same Receipt Same Number

        public int TdsRcpNo { get; set; } //For TDS Receipt

        public string invoiceNo { get; set; }

        public int invoiceSr { get; set; }

        /// <summary>
        /// BalnceAmt, PaidAmt and TDSAmt are independent stored amounts. Nothing checks that the
        /// payment and TDS together stay within the balance.
        /// </summary>
        public decimal BalnceAmt { get; set; }

        public decimal PaidAmt { get; set; }

        public decimal TDSAmt { get; set; }

        public string Tid { get; set; } //For ICICI Pay

        public int UserId { get; set; }

        public DateTime cdt { get; set; }

        public short payStatus { get; set; }

        public short pType { get; set; }

        public short billType { get; set; }

        public string bankName { get; set; }

        public string chequeNo { get; set; }

        public DateTime chequeDate { get; set; }

        /// <summary>
        /// The icici members are plain strings with no format checks. An unset status reads as
        /// null, not as an empty string.
        /// </summary>
        public string iciciRequestID { get; set; }

        public string iciciTxnStatus { get; set; }

        public string iciciUserID { get; set; }

        /// <summary>
        /// DEBITACC, CREDITACC, IFSC, TXNTYPE and PAYEENAME are free text and are not checked
        /// against bankName or chequeNo.
        /// </summary>
        public string DEBITACC { get; set; }

        public string CREDITACC { get; set; }

        public string IFSC { get; set; }

        public string TXNTYPE { get; set; }

        public string PAYEENAME { get; set; }

        /// <summary>
        /// Unlike every other member in this file, objRcpPay is a public field, not a property.
        /// Reflection that lists only properties, such as Type.GetProperties, WinForms data binding
        /// or default System.Text.Json serialization, will not see it. It is also null until
        /// assigned.
        /// </summary>
        public List<ReceiptPaymentModeDetails> objRcpPay;

        /// <summary>
        /// A single text mode stored beside objRcpPay. Nothing keeps it in step with that list.
        /// </summary>
        public string PaymendMode { get; set; }
    }

    /// <summary>
    /// Describes one stored file. foreignSr, customerSr, buyerCompanySr, myCompanySr, receiptSr and
    /// purchaseReceiptSr are separate keys, and nothing here limits how many of them are set.
    /// </summary>
    public class mDriveFilesTBPL
    {
        public int sr { get; set; }
        public int foreignSr { get; set; }
        public string fileUrl { get; set; }
        /// <summary>
        /// fileSourceType is an Int16 code, and fileSourceTypeName is a separate string. Setting
        /// one does not fill in the other.
        /// </summary>
        public Int16 fileSourceType { get; set; }
        public int customerSr { get; set; }
        public int buyerCompanySr { get; set; }
        public int myCompanySr { get; set; }
        public int cBy { get; set; }
        public string cIp { get; set; }
        public DateTime cDt { get; set; }
        public int parentID { get; set; }
        public int receiptSr { get; set; }
        public int purchaseReceiptSr { get; set; }
        public string cByName { get; set; }
        public string cByMobile { get; set; }
        public string cByLoginID { get; set; }
        public string cByDepartmentName { get; set; }
        public string fileSourceTypeName { get; set; }
        public string fileExtension { get; set; }
        public string title { get; set; }
        public string IDNo { get; set; }
        public string NameonID { get; set; }
        public string docNumber { get; set; }
        public int docSequence { get; set; }
    }
    /// <summary>
    /// A name and value pair like BuyerCompanyTaxNumsTBPL, tied to a branch address by
    /// branchAdrsSr. taxNumFor is an int code that this class does not check.
    /// </summary>
    public class billingBranchTaxNTB
    {
        public String fieldName { get; set; }
        public String fieldValue { get; set; }
        public int branchAdrsSr { get; set; }
        public int taxNumFor { get; set; }
    }

    /// <summary>
    /// Holds one branch bank account with audit members. AccountType is an Int16 code, and
    /// accountTypeText is a separate string that is not derived from it.
    /// </summary>
    public class BranchBankDetailsTBPL
    {
        public int sr { get; set; }
        public int BranchID { get; set; }
        public string accountName { get; set; }
        public string accountNumber { get; set; }
        public string BankName { get; set; }
        public Int16 AccountType { get; set; }
        public string IFSCCode { get; set; }
        public int cBy { get; set; }
        public string cIp { get; set; }
        public DateTime cDt { get; set; }
        public int upBy { get; set; }
        public string upIp { get; set; }
        public DateTime upDt { get; set; }
        /// <summary>
        /// openingBalance, searchedOpenBal and searchedCloseBal are all stored values. None is
        /// computed from another here.
        /// </summary>
        public decimal openingBalance { get; set; }
        public int invoiceSr { get; set; }
        public string accountTypeText { get; set; }
        public string banchName{ get; set; }
        public decimal searchedOpenBal { get; set; }
        public decimal searchedCloseBal { get; set; }
    }


    /// <summary>
    /// Holds one payment-gateway transaction record. PaymentStatus is free text and totalAmount a
    /// decimal, with no check that the amount is positive.
    /// </summary>
    public class EazyPayInitTran
    {
        public string MID { get; set; }
        public DateTime TransactionDate { get; set; }
        public string pgRefNo { get; set; }
        public string InvoiceNo { get; set; }
        public decimal totalAmount { get; set; }
        public string PaymentStatus { get; set; }
    }


    /// <summary>
    /// Holds one payment-mode entry for a receipt. paidAmount is a String and amount a decimal, and
    /// nothing keeps the two equal.
    /// </summary>
    public class BillingPaymentModePL
    {
        public int receiptSr { get; set; }
        public String paymentMode { get; set; }
        public String paidAmount { get; set; }
        public decimal amount { get; set; }
        public string bank { get; set; }
        public string chequeNo { get; set; }

    }

    /// <summary>
    /// Ties coupon text to a bill and a receipt by invoiceSr and recieptSr. luckyCoupons is a
    /// single string, however many coupons it is meant to carry.
    /// </summary>
    public class LuckyDrawCoupons
    {
        public int invoiceSr { get; set; }
        public int recieptSr { get; set; }
        public string couponName { get; set; }
        public string luckyCoupons { get; set; }
        public string productName { get; set; }
        public string subCategory { get; set; }
    }
    /// <summary>
    /// Holds dispatch and vendor details for one bill, linked by billingTBSr. The date and time
    /// members are strings, so nothing here parses or checks them, and any text, including an empty
    /// string, is stored as is.
    /// </summary>
    public class billingDispatchNTBPL
    {
        public int sr { get; set; }
        public int billingTBSr { get; set; }
        public Int16 dispatchByType { get; set; }
        public int employeeID { get; set; }
        public string vehicleNo { get; set; }
        public string ewayNo { get; set; }
        public string vendor { get; set; }
        public string PODDetails { get; set; }
        /// <summary>
        /// paymentType is an Int16 code. creditDays is not bounded, so zero or negative values are
        /// stored without complaint.
        /// </summary>
        public Int16 paymentType { get; set; }
        public int creditDays { get; set; }
        public int cBy { get; set; }
        public String cDt { get; set; }
        public String cIP { get; set; }
        public int parentID { get; set; }
        public String empName { get; set; }
        public Int16 dispatchStatus { get; set; }
        public String dispatchDate { get; set; }
        public String deliveryDate { get; set; }
        public String deliverySlot { get; set; }
        public int vendorShipmentSr { get; set; }
        public String vendorName { get; set; }
        public String vendorAddress { get; set; }
        public String vendorLocation { get; set; }
        public String vendorCity { get; set; }
        public String vendorState { get; set; }
        public String vendorPinCode { get; set; }
        public String vendorCountry { get; set; }
        public String vendorHelpLineNo { get; set; }
        public String vendorWhatsApp { get; set; }
        public String vendorBillingEmailID { get; set; }

        public string deliveryByVendorCountry { get; set; }

        public int deliveryBoyUserID { get; set; }
        public string deliveryBoyName { get; set; }
        public string deliveryBoyMobile { get; set; }
        public string deliveryBoyEmail { get; set; }
        public int ordersCount { get; set; }

    }
    /// <summary>
    /// Holds one labelled terms text for a billType. Int16 is the same type as short, so this
    /// billType matches billingNTBPL.billType without conversion.
    /// </summary>
    public class billingTermNconditionListTBPL
    {
        public int sr { get; set; }
        public Int16 billType { get; set; }
        public string labelName { get; set; }
        public string termNcondition { get; set; }
        public int parentID { get; set; }
        public int upBy { get; set; }
        public DateTime upDt { get; set; }
        public string upIp { get; set; }

    }

    /// <summary>
    /// Holds one product line in an order or package view. Amounts are decimal, but pttTaxPer,
    /// Discount, isOthChrgs and cDt are strings, so arithmetic on those needs parsing first.
    /// </summary>
    public class ProductOrdrDetailsPL
    {
        public string cByName { get; set; }
        public int pbOrderbSr { get; set; }
        public int bpSr { get; set; }
        public int SubbillSr { get; set; }
        public int PackageSr { get; set; }
        public int status { get; set; }
        public string invoiceNumber { get; set; }
        public decimal netAmt { get; set; }
        public decimal bgrossAmt { get; set; }
        public decimal bttBilAmt { get; set; }
        public decimal prdTtBilAmt { get; set; }
        public decimal payAmt { get; set; }

        public string SellerCompany { get; set; }

        public string BuyerCompanyName { get; set; }

        public string ProductName { get; set; }

        public decimal pgrossAmt { get; set; }

        public decimal pnetAmt { get; set; }

        public decimal pnetRate { get; set; }

        public string hsnSac { get; set; }

        /// <summary>
        /// Stored as text, unlike the decimal tax percents elsewhere. decimal.Parse follows the
        /// current culture, so "18.5" parses to 18.5 under an invariant culture but throws under a
        /// culture that uses a comma as its decimal separator.
        /// </summary>
        public string pttTaxPer { get; set; }

        public int productID { get; set; }

        public string punit { get; set; }

        public decimal pttTaxAmt { get; set; }

        public decimal pdisPer { get; set; }

        public decimal pDisAmt { get; set; }

        public string isOthChrgs { get; set; }

        public decimal pqty { get; set; }

        public string ProductDesc { get; set; }

        public string ProductCode { get; set; }

        public string prodUnitType { get; set; }

        public string prcurrentcy { get; set; }

        public string Discount { get; set; }

        public string storeName { get; set; }

        public string customerName { get; set; }

        public string CustomerEmail { get; set; }

        public string billRemarks { get; set; }

        /// <summary>
        /// A string, unlike the DateTime cDt members in other classes, so sorting or comparing it
        /// compares text, not moments in time.
        /// </summary>
        public string cDt { get; set; }

        public string OrderAssignBy { get; set; }

        public string PkgOrderRemarks { get; set; }

        public string DeliveryBoy { get; set; }

        public string SignImgURL { get; set; }

        public string receiverName { get; set; }

        public string relationToCustomer { get; set; }

        public string receiverMobileNo { get; set; }

        public string receivedBy { get; set; }

        public string CheckFile { get; set; }

        public string AssignTo { get; set; }

        public string keyguid { get; set; }

        public decimal accessAmt { get; set; }
    }

    /// <summary>
    /// Holds a day-end summary and inherits every member of BuyerCompanyShipmentTBPLWinow as well.
    /// None of its totals is computed here, so each sum and count is whatever the filling code
    /// assigns.
    /// </summary>
    public class DayEndReportPL : BuyerCompanyShipmentTBPLWinow
    {
        public decimal CashInhand { get; set; }
        public decimal ttBilAmt { get; set; } //Sales Amount
        /// <summary>
        /// A count held in decimal. Converting it to int with a cast truncates any fractional part
        /// toward zero.
        /// </summary>
        public decimal totalbill { get; set; } //No of Bills
        public decimal totalbillQty { get; set; }
        /// <summary>
        /// The inflow tender members (cash, Card, Wallet, Banktransfer) and the outflow ones
        /// (CashReturn, CardVoid, BankRefund, WalletRefund) are independent. CashInhand is not
        /// derived from them.
        /// </summary>
        public decimal cash { get; set; }
        public decimal Card { get; set; }

        public decimal Wallet { get; set; }

        public decimal Banktransfer { get; set; }

        public decimal ttBilAmtOut { get; set; }

        public decimal totalbillOut { get; set; }

        public decimal totalbillQtyOut { get; set; }

        public decimal CashReturn { get; set; }

        public decimal CardVoid { get; set; }

        public decimal BankRefund { get; set; }

        public decimal WalletRefund { get; set; }

        public decimal ICICIPay { get; set; }
        /// <summary>
        /// DepositCount is not tied to the length of objBankDepositlst, and DepositAmt is not tied
        /// to its summed amounts.
        /// </summary>
        public int DepositCount { get; set; }
        public decimal DepositAmt { get; set; }
        /// <summary>
        /// All three lists share the element type CashDepositTBPL and are null until assigned. Rows
        /// in each list fill only the members that apply and leave the rest at their defaults.
        /// </summary>
        public List<CashDepositTBPL> objBankDepositlst { get; set; }
        public List<CashDepositTBPL> objExpenselst { get; set; }
        public List<CashDepositTBPL> objpersonlst { get; set; }
    }

    /// <summary>
    /// One row type serves deposits, expenses and person entries alike. Members that do not apply
    /// to a row stay null or zero.
    /// </summary>
    public class CashDepositTBPL
    {
        /// <summary>
        /// strDepositAmount and DepositAmount are independent, so the text does not follow changes
        /// to the decimal value.
        /// </summary>
        public string strDepositAmount { get; set; }
        public decimal DepositAmount { get; set; }
        public int DepositType { get; set; }
        public string DepositBank { get; set; }

        public string DepositToName { get; set; }
        public int BankSr { get; set; }
        public string DepositToMobile { get; set; }
        public string AccountNo { get; set; }
        public string accountName { get; set; }

        public string ExpenseCategory { get; set; }
        /// <summary>
        /// An int key that is zero unless set. Nothing here checks DepositAmount against any limit.
        /// </summary>
        public int ExpenseDesignationExpenseLimitSr { get; set; }
        /// <summary>
        /// A free-form string with no parsing or format rules in this class.
        /// </summary>
        public string strData { get; set; }
    }
}
