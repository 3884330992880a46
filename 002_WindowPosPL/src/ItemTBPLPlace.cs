/*
 * Declares data-only classes for items, bills of material, jewellery billing lines, payment modes,
 * product tags, purchases, cash deposits and ledgers, reports, stamps and invoice views. None of
 * them has behavior, so nothing here validates, computes or synchronizes values. Several classes
 * nest others: ItemTBPLPlace and billingProductJewelleryPL each carry a list of ItemTBPLBOM, the
 * json wrappers and report or cash classes carry lists of row types, and ViewInvoicePL holds a
 * billingPdfCls plus an orderInvoiceSettingsCls. Reference-typed members start as null and numbers
 * start at zero, so every total, text form and list must be filled in by whoever builds the
 * object.
 */
using System;
using System.Collections.Generic;

namespace WindowPosPL
{
    /// <summary>
    /// One item with its category and sub-category keys, a bill-of-material list, diamond and stone
    /// figures, and tax rate and amount pairs. NetAmt, BillAmt and the tax amounts are plain stored
    /// values, not derived from the rates or from objBOM, so the builder must keep them consistent.
    /// </summary>
    public class ItemTBPLPlace
    {

        public string ItemName { get; set; }
        public Int32 ItemSr { get; set; }
        public string CategoryName { get; set; }
        public Int32 CategoryType { get; set; }
        public Int32 CategorySr { get; set; }
        public string SubCategoryName { get; set; }
        public Int32 SubCategorySr { get; set; }
        public string UnitType { get; set; }
        public string ItemCode { get; set; }
        /// <summary>
        /// width is text, unlike the numeric members around it, so any arithmetic on it needs
        /// parsing first.
        /// </summary>
        public string width { get; set; }
        public Int32 Sr { get; set; }

        /// <summary>
        /// Has no initializer, so a new instance holds null here; assign a list before adding BOM
        /// lines.
        /// </summary>
        public List<ItemTBPLBOM> objBOM { get; set; }
        public decimal DiamonWt { get; set; }
        public decimal DiamonValue { get; set; }
        public decimal StonWt { get; set; }
        public decimal StoneValue { get; set; }
        public decimal NetAmt { get; set; }
        public decimal BillAmt { get; set; }

        public string HSN { get; set; }
        /// <summary>
        /// Rates and amounts are separate properties. Setting CGST does not change CGSTAmt, so both
        /// members of each pair must be assigned together.
        /// </summary>
        public decimal CGST { get; set; }
        public decimal SGST { get; set; }
        public decimal IGST { get; set; }
        public decimal CGSTAmt { get; set; }
        public decimal SGSTAmt { get; set; }
        public decimal IGSTAmt { get; set; }

        public decimal Fine { get; set; }
    }

    /// <summary>
    /// One component line of a bill of material. Both ItemTBPLPlace.objBOM and
    /// billingProductJewelleryPL.objBOM use this type, so renaming or retyping a member affects
    /// both owners.
    /// </summary>
    public class ItemTBPLBOM
    {

        public string ItemName { get; set; }
        public Int32 CategoryType { get; set; }
        public string CategoryName { get; set; }
        public Int32 CategorySr { get; set; }
        public Int32 ItemSr { get; set; }
        public string ItemCode { get; set; }

        public string UnitType { get; set; }
        public string StampName { get; set; }

        public decimal part { get; set; }
        public string Remarks { get; set; }
        public decimal PC { get; set; }
        public decimal Wt { get; set; }
        public decimal Rate { get; set; }
        public decimal Disc { get; set; }
        /// <summary>
        /// Value is stored as given and is not derived from PC, Wt, Rate or Disc.
        /// </summary>
        public decimal Value { get; set; }

        public decimal Tunch { get; set; }
    }


    public class LabourOnPL
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Nearly every scalar here is a string, unlike the decimal-typed ItemTBPLPlace; only the
    /// diamond and stone figures and the category keys are numeric. Arithmetic on the text values
    /// needs parsing, and with decimal.Parse the current culture decides whether "1,5" reads as one
    /// and a half or as fifteen.
    /// </summary>
    public class billingProductJewelleryPL
    {

        public string sr { get; set; }
        public string StampName { get; set; }
        public string productName { get; set; }
        public string productID { get; set; }
        public string ProductCode { get; set; }
        public string PC { get; set; }
        public string GrWt { get; set; }
        public string NetWt { get; set; }
        public string unit { get; set; }
        public string Tunch { get; set; }
        public string qty { get; set; }
        public string rat { get; set; }

        public decimal DiamonWt { get; set; }
        public decimal DiamonValue { get; set; }
        public decimal StonWt { get; set; }
        public decimal StoneValue { get; set; }
        public string hsnSac { get; set; }
        public string narration { get; set; }
        public string Labour { get; set; }
        public string LabourOn { get; set; }
        public string Fine { get; set; }
        public string NetAmt { get; set; }
        public string ttTxPer { get; set; }
        public string ttTxAmt { get; set; }
        public string CategoryName { get; set; }
        public Int32 CategoryType { get; set; }
        public Int32 CategorySr { get; set; }
        public string SubCategoryName { get; set; }
        public Int32 SubCategorySr { get; set; }
        /// <summary>
        /// Same element type as ItemTBPLPlace.objBOM, so BOM lines can move between the two classes
        /// without conversion. It is null until assigned.
        /// </summary>
        public List<ItemTBPLBOM> objBOM { get; set; }
        public string amt { get; set; }
        public string disAmt { get; set; }
        public string disPer { get; set; }
        public string stkRefRefSr { get; set; }
        public string stkRefSr { get; set; }
        public string ttQty { get; set; }
        public string PromoAmt { get; set; }
        public string PromoPer { get; set; }
    }

    /// <summary>
    /// Each numeric value has a str-prefixed text twin, for example TotalAmt and strTotalAmt. The
    /// twins are independent: setting TotalAmt to 150.5 leaves strTotalAmt null until it is
    /// assigned separately.
    /// </summary>
    public class PaymentModePL
    {
        public string Paymode { get; set; }
        public string ItemName { get; set; }
        public Int32 ProdId { get; set; }
        public decimal TotalAmt { get; set; }
        public decimal Fine { get; set; }
        public decimal GrWt { get; set; }
        public decimal Tunch { get; set; }
        public decimal Rate { get; set; }
        public string RateOn { get; set; }

        public string strItemName { get; set; }
        public string strTotalAmt { get; set; }
        public string strFine { get; set; }
        public string strGrWt { get; set; }
        public string strTunch { get; set; }
        public string strRate { get; set; }
    }

    /// <summary>
    /// Wraps a list under a property named json, so a reflection-based serializer that uses
    /// property names reads and writes an object whose json key holds the array.
    /// </summary>
    public class prodtJsnJewellery
    {
        public List<billingProductJewelleryPL> json { get; set; }
    }

    /// <summary>
    /// Same wrapper shape as prodtJsnJewellery, but for payment-mode rows.
    /// </summary>
    public class payModeJsnJewellery
    {
        public List<PaymentModePL> json { get; set; }
    }

    /// <summary>
    /// Uses public fields rather than properties. Code that enumerates only properties through
    /// reflection, or System.Text.Json with its default of ignoring fields, will not see them.
    /// </summary>
    public class productTagsCls
    {
        /// <summary>
        /// Not tied to objTagsLst.Count; nothing here keeps the two equal.
        /// </summary>
        public int totalRecords;

        public List<productWithTagsCls> objTagsLst;

        public List<productBOMWithUnitCls> objBomUnit;
    }
    /// <summary>
    /// prodcutID is the member name as spelled and must be matched exactly by any name-based
    /// mapping.
    /// </summary>
    public class productBOMWithUnitCls
    {
        public int prodcutID { get; set; }
        public string productName { get; set; }
        public decimal qty { get; set; }
        public decimal buyRate { get; set; }
        public decimal sellRate { get; set; }
        public string unitName { get; set; }

        public string tagNumber { get; set; }
        public string altUnitName { get; set; }
        public short altUnitValType { get; set; }
        public decimal altUnitValue { get; set; }
    }
    /// <summary>
    /// Inherits every member of productWithTagsTBPL and adds text fields for display. billDate is a
    /// string here but a DateTime in PurchasePL, so it is formatted before assignment.
    /// </summary>
    public class productWithTagsCls : productWithTagsTBPL
    {

        public string productName { get; set; }
        public string productCode { get; set; }
        public string keyCmpShipmentName { get; set; }
        public string billDate { get; set; }


        public string invoiceSr { get; set; }
        public string invoiceNumber { get; set; }


        public string netWeight { get; set; }
        public string netWeightUnit { get; set; }

        public string grossWeight { get; set; }
        public string grossWeightUnit { get; set; }


    }
    /// <summary>
    /// Base type for productWithTagsCls, so a member added here also appears on every
    /// productWithTagsCls instance.
    /// </summary>
    public class productWithTagsTBPL
    {

        public int Serial { get; set; }

        public int sr { get; set; }
        public int productID { get; set; }

        public string tagNumber { get; set; }

        /// <summary>
        /// strtagNumber and tagNumber are both strings and independent of each other, as are
        /// strproductName and the derived class's productName.
        /// </summary>
        public string strtagNumber { get; set; }
        public string strproductName { get; set; }

        public Int32 tagNumberCount { get; set; }

        public int keyCmpShipmentSr { get; set; }
        public int fromBuyerCompanyShipmentTBSr { get; set; }

        public decimal buyRate { get; set; }
        public decimal sellRate { get; set; }
        public string strRate { get; set; }
        public string strProduct { get; set; }

        public int parentID { get; set; }
        public DateTime upDt { get; set; }
        public int upBy { get; set; }
        public string upIp { get; set; }
        public Int32 billingProductNTBSr { get; set; }
        public String narration { get; set; }

        /// <summary>
        /// Declared as bool here, while CashDesposiPL declares an isNotApproved of type Int16.
        /// Copying between the two types needs an explicit conversion.
        /// </summary>
        public bool isNotApproved { get; set; }
        public string strApproved { get; set; }

        public String imgUrl { get; set; }
    }

    /// <summary>
    /// productID and taxAmt are text while taxPercent is decimal, so computing an amount from the
    /// percentage needs parsing and formatting.
    /// </summary>
    public class ProductTaxPL
    {
        public string HsnSac { get; set; }

        public string UnitType { get; set; }

        public string productID { get; set; }
        public string taxName { get; set; }
        public string taxAmt { get; set; }
        public decimal taxPercent { get; set; }

        public int taxFor { get; set; }
    }

    /// <summary>
    /// Holds decimal or DateTime values beside text twins: Qty and Qtystr, ttBilAmt and
    /// ttBilAmtstr, billDate and strbillDate. ConfirmedQtystr has no numeric counterpart in this
    /// class.
    /// </summary>
    public class PurchasePL
    {
        public Int32 sr { get; set; }
        public DateTime billDate { get; set; }

        public string invoiceNumber { get; set; }
        public string keyCmpName { get; set; }
        public Int32 keyCmpShipmentSr { get; set; }
        public decimal Qty { get; set; }
        public string Qtystr { get; set; }
        public decimal ttBilAmt { get; set; }

        public decimal notConfirmedQty { get; set; }

        public string notConfirmedQtystr { get; set; }
        public string ConfirmedQtystr { get; set; }

        public string strbillDate { get; set; }
        public string ttBilAmtstr { get; set; }

        public string SerialNo { get; set; }
    }

    /// <summary>
    /// The totals sit beside objlst but are not computed from it. For example, an empty objlst with
    /// Qty 10 is representable.
    /// </summary>
    public class clsPurchaselst
    {

        public decimal Qty { get; set; }

        public Int32 salePurchaseCount { get; set; }
        public decimal ConfirmQty { get; set; }
        public decimal notConfirmedQty { get; set; }

        public decimal billamt { get; set; }

        public List<PurchasePL> objlst { get; set; }
    }

    /// <summary>
    /// notApproved is a bool, while Approvedsts and NotApprovedsts carry separate text that is not
    /// derived from it.
    /// </summary>
    public class purchaseRefFromSaleProductCls
    {
        public int sr { get; set; }
        public string barCode { get; set; }
        public int productID { get; set; }
        public string itemName { get; set; }
        public string narration { get; set; }
        public decimal Qty { get; set; }
        public string unitType { get; set; }
        public decimal rate { get; set; }
        public decimal tax { get; set; }
        public decimal ttAmt { get; set; }

        public Boolean notApproved { get; set; }

        public string ttAmtstr { get; set; }
        public string Qtystr { get; set; }

        public string SerialNo { get; set; }

        public string Approvedsts { get; set; }
        public string NotApprovedsts { get; set; }

        public bool isChecked { get; set; }
    }

    /// <summary>
    /// The totals and the two lists are independent; nothing here sums objList or objDeposit into
    /// ttOpeningAMT, ttinAMT, ttOutAMT or TotalRequestedAmt.
    /// </summary>
    public class CashInHandcls
    {
        public List<CashInHandclslst> objList { get; set; }
        public List<CashDesposiPL> objDeposit { get; set; }

        public decimal ttOpeningAMT { get; set; }
        public decimal ttinAMT { get; set; }
        public decimal ttOutAMT { get; set; }
        public decimal TotalRequestedAmt { get; set; }
    }
    public class CashDesposiPL
    {
        public int sr { get; set; }
        public int userID { get; set; }
        public decimal DepositAmount { get; set; }
        public string remarks { get; set; }
        public int cBy { get; set; }
        /// <summary>
        /// cDt is text and CreateDt is a DateTime. No code here relates the two, so both are set
        /// separately.
        /// </summary>
        public string cDt { get; set; }
        public DateTime CreateDt { get; set; }
        public string cIP { get; set; }
        public int parentID { get; set; }
        public int billingNTBSr { get; set; }
        public string name { get; set; }
        public string fromAccountNumber { get; set; }
        public string iciciRequestID { get; set; }
        public bool isSuccess { get; set; }
        public string tranRemarks { get; set; }
        /// <summary>
        /// Int16 here, unlike the bool isNotApproved on productWithTagsTBPL.
        /// </summary>
        public Int16 isNotApproved { get; set; }
        public int fileCount { get; set; }
        public string payMode { get; set; }

        public string approvedByName { get; set; }
        public string approvedByDesignation { get; set; }
        public string ERPID { get; set; }

        public int buyerCompanyShipmentTBSr { get; set; }

        public string routeName { get; set; }

        public int CashType { get; set; }

        public string cByName { get; set; }

        public string cByMobile { get; set; }

        public string ExpenseCategory { get; set; }

        public DateTime DepositDate { get; set; }

        public int DepositType { get; set; }

        public string DepositBank { get; set; }
        public string DepositToName { get; set; }

        public string DepositToMobile { get; set; }
        public string toAccountNumber { get; set; }
        public string toAccountName { get; set; }

        public string outletName { get; set; }
        public string shippingAddress { get; set; }
        public string countryName { get; set; }
        public string stateName { get; set; }
        public string cityName { get; set; }
        public string location { get; set; }
        public string landmark { get; set; }
        public string pincode { get; set; }
        public string DepositName { get; set; }

        public Int32 billType { get; set; }
    }

    /// <summary>
    /// InAmt and OutAmt are strings, so balances over a list of these rows require parsing. Date is
    /// text beside the DateTime CreateDt.
    /// </summary>
    public class CashLedgerPL
    {
        public Int32 Sr { get; set; }
        public string Date { get; set; }
        public DateTime CreateDt { get; set; }
        public string VchType { get; set; }
        public string VchNo { get; set; }
        public string ToParty { get; set; }
        public string InAmt { get; set; }
        public string OutAmt { get; set; }
        public Int32 CashType { get; set; }
        public string remarks { get; set; }
    }


    /// <summary>
    /// ClossingAMT is stored on its own and not computed from OpeningAMT, inAMT and OutAMT.
    /// </summary>
    public class CashInHandclslst
    {
        public DateTime BillDate { get; set; }
        public string cDt { get; set; }
        public decimal OpeningAMT { get; set; }
        public decimal inAMT { get; set; }
        public decimal OutAMT { get; set; }
        public decimal ClossingAMT { get; set; }
    }

    /// <summary>
    /// Has no access modifier, so it is internal to its assembly. It declares no members.
    /// </summary>
    class Report
    {
    }

    /// <summary>
    /// totalQuantity and totalAmount are int, so they hold whole numbers up to 2,147,483,647. A
    /// value such as 99.50 must be rounded or truncated by the caller's conversion before it fits.
    /// </summary>
    public class ReportCls
    {

        public List<sellingProductLst> objtopsellingproduct { get; set; }
        public List<reportPartySaleEmployeeWiseCls> objtopPartyEmp { get; set; }

        public List<billingNTBPL> objBillLst { get; set; }

        public int totalRecords { get; set; }
        public int totalQuantity { get; set; }
        public int totalAmount { get; set; }
    }


    public class sellingProductLst
    {

        public int Serial { get; set; }
        public int prodID { get; set; }
        public string productName { get; set; }
        public string categoryName { get; set; }
        public int ttQty { get; set; }
        /// <summary>
        /// int like ReportCls.totalAmount, so fractional amounts cannot be held; strttAmt carries
        /// the display text separately.
        /// </summary>
        public int ttAmt { get; set; }

        public string strttQty { get; set; }
        public string strttAmt { get; set; }

    }

    /// <summary>
    /// saleAmount is decimal, unlike the int amounts in sellingProductLst, and strsaleAmount is its
    /// independent text form.
    /// </summary>
    public class reportPartySaleEmployeeWiseCls
    {
        public int Serial { get; set; }
        public int userID { get; set; }
        public int empRank { get; set; }
        public string name { get; set; }
        public string designation { get; set; }
        public string department { get; set; }
        public int saleCount { get; set; }
        public decimal saleAmount { get; set; }

        public string strsaleAmount { get; set; }


    }

    /// <summary>
    /// Holds tunch and rate figures for sale, purchase and stock as decimals, keyed by ItemSr and
    /// StampTBSr. CategoryType is numeric, and CategoryTypeName is its unrelated text.
    /// </summary>
    public class StampPL
    {
        public string StampName { get; set; }
        public Int32 ItemSr { get; set; }
        public decimal SaleTunch { get; set; }
        public decimal PurTunch { get; set; }
        public decimal PcWt { get; set; }
        public decimal StkTunch { get; set; }
        public decimal RateTunch { get; set; }

        public decimal PurRateTunch { get; set; }

        public Int32 CategoryType { get; set; }
        public string CategoryTypeName { get; set; }

        public decimal SaleRate { get; set; }
        public decimal PurRate { get; set; }
        public decimal StkRate { get; set; }


        public Int32 StampTBSr { get; set; }


    }

    /// <summary>
    /// Everything except ColmnWidth is text, including the visibility flags, which are strings
    /// rather than bools. Consumers compare them as text.
    /// </summary>
    public class ViewInvoiceHSNTaxDetails
    {
        public string HSNSEC { get; set; }
        public string Disscount { get; set; }
        public string Taxvalue { get; set; }
        public string Tax1Rate { get; set; }
        public string Tax1Amount { get; set; }
        public string Tax2Rate { get; set; }
        public string Tax2Amount { get; set; }
        public string Tax3Rate { get; set; }
        public string Tax3Amount { get; set; }
        public int ColmnWidth { get; set; }

        public string discountVisible { get; set; }
        public string Tax1Visible { get; set; }
        public string Tax2Visible { get; set; }
        public string Tax3Visible { get; set; }
    }

    public class ViewInvoiceHSN
    {
        public string HeadingName { get; set; }
    }

    public class ViewInvoiceTax
    {
        public string TaxName { get; set; }
        public string TaxAmt { get; set; }
    }


    /// <summary>
    /// Display row that is mostly text; only sr, ttQty, bounceQty and othBounceQty are numeric.
    /// </summary>
    public class VieewInvoiceProductPL
    {
        public int sr { get; set; }
        public string ItemCode { get; set; }
        public string ProductName { get; set; }
        public string HSNSAC { get; set; }
        public string Tax { get; set; }
        public string Quantity { get; set; }
        public string Rate { get; set; }
        public string Amount { get; set; }
        public string narration { get; set; }
        public string narrationStatus { get; set; }
        public string DisPer { get; set; }
        public String ImgUrl { get; set; }
        public String ShowImage { get; set; }
        public decimal ttQty { get; set; }
        public decimal bounceQty { get; set; }
        public decimal othBounceQty { get; set; }


        public string DiamonWtstr { get; set; }
        public string DiamonValuestr { get; set; }
        public string StonWtstr { get; set; }
        public string StoneValuestr { get; set; }
        public string GrWtstr { get; set; }
        public string NetWtstr { get; set; }
        public string StampName { get; set; }
        public string Pc { get; set; }
        public string Labour { get; set; }
        public string Fine { get; set; }
    }

    /// <summary>
    /// The first five members are public fields and the rest are properties, so property-only
    /// reflection or serializers skip orderToInvoiceSr, invoiceNumber, orderSr, receiptNo and
    /// showContactInfoType.
    /// </summary>
    public class ViewInvoicePL
    {
        public int orderToInvoiceSr;
        public string invoiceNumber;
        public int orderSr;
        public int receiptNo;
        public Int16 showContactInfoType;

        public string invoiceName { get; set; }

        /// <summary>
        /// Its type, billingPdfCls, has its own member also named objBill, of type billingNTBPL, so
        /// view.objBill.objBill reaches the bill record.
        /// </summary>
        public billingPdfCls objBill { get; set; }
        public decimal TTPrdDisAmt { get; set; }
        public decimal TTPrdNetAmt { get; set; }

        public decimal TTPrdDisAmtMRP { get; set; }

        public bool InvoicetemplateOld { get; set; }

        /// <summary>
        /// Unrelated to orderInvoiceSettingsCls.isShowMRPOn, which differs in case; copying one to
        /// the other is the builder's job.
        /// </summary>
        public bool IsShowMRPOn { get; set; }
        public decimal TTReceiptAmt { get; set; }

        public decimal TTReversedReceiptAmt { get; set; }
        public decimal TTReverseInvoiceAmt { get; set; }
        public decimal TTBalanceAmt { get; set; }

        public string HideOtherCharges { get; set; }

        public Int32 maxInvcAutoGenratedNumber { get; set; }

        public orderInvoiceSettingsCls objDetails { get; set; }
    }

    /// <summary>
    /// Gathers one bill with its product, address, tax, receipt, file, bank, reverse-bill, payment
    /// and coupon lists and a dispatch record. Every member is null until assigned.
    /// </summary>
    public class billingPdfCls
    {
        public billingNTBPL objBill { get; set; }

        public List<billingProductNTB> objPrds { get; set; }

        public List<billingAdressesNTB> objShpAdr { get; set; }

        public List<billingTaxesNTB> objTax { get; set; }

        public List<myCompanyTaxNumbersTB> objTxNumbers { get; set; }

        public List<BuyerCompanyTaxNumsTBPL> objKeyCmpTxNum { get; set; }

        public List<billingProductTaxsNTB> objPrdTxs { get; set; }

        public List<Receiptdetails> objrcpt { get; set; }

        public List<mDriveFilesTBPL> objFiles { get; set; }

        public List<billingBranchTaxNTB> objBranchTaxNum { get; set; }

        public List<BranchBankDetailsTBPL> objBillBnk { get; set; }

        public List<billingNTBPL> objRvrseBillLst { get; set; }

        public List<EazyPayInitTran> objEPayInitTran { get; set; }
        public List<BillingPaymentModePL> objBillingPaymentModeList { get; set; }

        public List<LuckyDrawCoupons> objBillLuckyCoupons { get; set; }

        public billingDispatchNTBPL objDispatch { get; set; }
        public List<ReceiptPaymentModeDetails> objrcptPayMod { get; set; }
    }

    public class orderInvoiceSettingsCls
    {
        public int sr { get; set; }
        public int parentID { get; set; }
        /// <summary>
        /// The Off flags and the matching On flags (isEmlBillerOff and isEmlBillerOn,
        /// isEmlAsgnToDistOff and isEmlAsgnToDistOn) are separate bools, and nothing here keeps
        /// them opposite.
        /// </summary>
        public bool isEmlBillerOff { get; set; }
        public bool isEmlAsgnToDistOff { get; set; }
        public bool isSmsBillerOn { get; set; }
        public bool isSmsAsgnToDistOn { get; set; }
        public bool isTermNConditionOn { get; set; }
        public bool isCalTaxOff { get; set; }
        public bool isProductOnMRP { get; set; }
        public bool isNarationAllowed { get; set; }
        public bool hideInvcProdHsnTaxLst { get; set; }
        public string billerSmsTmplt { get; set; }
        public string asgnToDistTmplt { get; set; }
        public string termsNConditions { get; set; }
        public int cBy { get; set; }
        public DateTime cDt { get; set; }
        public string cIp { get; set; }
        public int upBy { get; set; }
        public DateTime upDt { get; set; }
        public string upIp { get; set; }
        public Int16 settingsFor { get; set; }

        public bool isEmlBillerOn { get; set; }
        public bool isEmlAsgnToDistOn { get; set; }

        public bool isShowMRPOn { get; set; }

        public string inventoryStoreName { get; set; }

        public int inventoryStoreSr { get; set; }

        public bool InvoiceTemplate { get; set; }

        /// <summary>
        /// Int16, matching the type of ViewInvoicePL.showContactInfoType despite the different
        /// spelling of the name.
        /// </summary>
        public Int16 showContanctInfoType { get; set; }

        public List<billingTermNconditionListTBPL> objTermNCondLst { get; set; }

        public bool isRoundOffAmtOff { get; set; }

        public int cutoffAdvanceDays { get; set; }
        /// <summary>
        /// Held as text, while cutoffAdvanceDays is an int; combining them into a point in time
        /// requires parsing.
        /// </summary>
        public string cutOffTime { get; set; }
    }
}
