/*
 * Defines the data shapes around a bill. Products, per-product taxes, bill taxes and payment modes
 * each have a row type and a wrapper whose single json property holds the list. billingNTB holds
 * one bill's customer, address and amount fields, and has string properties named after those
 * wrappers. Other types carry user info, invoice batch links, shipment addresses, receipts,
 * returns, common taxes, check-in purposes, bank details and states. Most amounts are strings, so
 * arithmetic needs parsing first.
 */
using System;
using System.Collections.Generic;

namespace WindowPosPL
{
    /// <summary>
    /// Wrapper with one json property, so a serialized form keeps the product list under a json
    /// key. prodtTaxJsn, allTaxJsn and billingPaymentModeJson repeat this pattern.
    /// </summary>
    public class prodtJsn
    {
        public List<billingProductJsonGstCls> json { get; set; }
    }
    /// <summary>
    /// One billed product line. Rate, quantity, amounts, discount and promo figures are all
    /// strings, so an unset value is null, not zero.
    /// </summary>
    public class billingProductJsonGstCls
    {
        public string sr { get; set; }
        public string productName { get; set; }
        public string productID { get; set; }
        public string hsnSac { get; set; }
        public string narration { get; set; }
        public string rat { get; set; }
        public string qty { get; set; }
        public string amt { get; set; }
        public string disAmt { get; set; }
        public string disPer { get; set; }
        public string ttTxPer { get; set; }
        public string ttTxAmt { get; set; }
        public string unit { get; set; }
        public string stkRefRefSr { get; set; }
        public string stkRefSr { get; set; }
        public string ttQty { get; set; }
        public string PromoAmt { get; set; }
        public string PromoPer { get; set; }
        public string ProductCode { get; set; }
    }
    public class prodtTaxJsn
    {
        public List<billingProductTaxsJsonGstCls> json { get; set; }
    }
    /// <summary>
    /// Each entry holds one tax name, rate and amount. It also carries the product's name, id, HSN,
    /// quantity, net rate and discount percent.
    /// </summary>
    public class billingProductTaxsJsonGstCls
    {
        public string productName { get; set; }
        public string productID { get; set; }
        public string hsnSac { get; set; }
        public string taxName { get; set; }
        public string taxPer { get; set; }
        public string taxAmt { get; set; }
        public string qty { get; set; }
        public string netRate { get; set; }
        public string disPer { get; set; }
        
    }
    public class allTaxJsn
    {
        public List<billingTaxesJsonCls> json { get; set; }
    }
    /// <summary>
    /// Bill-level tax row, with taxType as a string beside the name, rate and amount.
    /// </summary>
    public class billingTaxesJsonCls
    {
        public string taxName { get; set; }
        public string taxPer { get; set; }
        public string taxAmt { get; set; }
        public string taxType { get; set; }
    }
    /// <summary>
    /// User info with a role as a short value plus its text. CREDITS is a decimal, distance and
    /// LastSeen are strings, and isNotWorking is an int.
    /// </summary>
    public class AutoFillUserInfoCls
    {
        public string Password { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string companyName { get; set; }
        public string countryCode { get; set; }
        public string Mobile { get; set; }
        public string LoginID { get; set; }
        public short RoleValue { get; set; }
        public string RoleText { get; set; }
        public string designation { get; set; }
        public string emailid { get; set; }
        public string department { get; set; }
        public decimal CREDITS { get; set; }
        public string distance { get; set; }
        public string LastSeen { get; set; }
        public int CompanyID { get; set; }
        public int isNotWorking { get; set; }
    }
    /// <summary>
    /// Ties a product to batch rows through productBatchStockTBSr and productBatchTBSr. netRate and
    /// discount are decimals here, unlike the string figures on billing product lines.
    /// </summary>
    public class productBatchForInvoiceCls
    {
        public string productSerialNumber { get; set; }
        public string productCode { get; set; }
        public string hsnSac { get; set; }
        public decimal netRate { get; set; }
        public decimal discount { get; set; }
        public int productID { get; set; }
        public string unitType { get; set; }
        public string narration { get; set; }
        public int productBatchStockTBSr { get; set; }
        public int productBatchTBSr { get; set; }
        public int Sr { get; set; }
    }
    /// <summary>
    /// Invoice line data with decimal gross, net, discount and quantity. It carries the same two
    /// batch ids as productBatchForInvoiceCls.
    /// </summary>
    public class productNTaxInfoForInvc
    {
        public int Sr { get; set; }
        public int productID { get; set; }
        public string productName { get; set; }
        public string productCode { get; set; }
        public string unitType { get; set; }
        public string HsnSac { get; set; }
        public string desc { get; set; }
        public decimal grossamt { get; set; }
        public decimal netamt { get; set; }
        public decimal discount { get; set; }
        public decimal qty { get; set; }
        public string narration { get; set; }
        public int productBatchTBSr { get; set; }
        public int productBatchStockTBSr { get; set; }
    }
    /// <summary>
    /// Shipment address plus customer contact. The address field is shipmentAddress here but
    /// shippingAddress on BuyerCompanyShipmentTBPLWinow, so the two don't map by name.
    /// </summary>
    public class BuyerCompanyShipmentTBPL
    {
        public int sr { get; set; }
        public string outletName { get; set; }
        public string category { get; set; }
        public string subCategory { get; set; }
        public string shipmentAddress { get; set; }
        public string countryName { get; set; }
        public string stateName { get; set; }
        public string cityName { get; set; }
        public string landmark { get; set; }
        public string location { get; set; }
        public string pincode { get; set; }
        public string DisplayName { get; set; }
        public string CustName { get; set; }
        public string CustEmail { get; set; }
        public string CustMobCode { get; set; }
        public string CustMobile { get; set; }
        public string fieldValueTxt { get; set; }
    }
    /// <summary>
    /// One payment mode on a bill. amount and pType are strings, while ReceiptPaymentModeDetails
    /// keeps Amount as a decimal and pType as a short.
    /// </summary>
    public class billingPaymentModeJsonCls
    {
        public string name { get; set; }
        public string amount { get; set; }
        public string reference { get; set; }
        public string pType { get; set; }
    }
    public class billingPaymentModeJson
    {
        public List<billingPaymentModeJsonCls> json { get; set; }
    }
    /// <summary>
    /// Payment mode detail for one receipt, with bank, cheque and reference numbers.
    /// </summary>
    public class ReceiptPaymentModeDetails
    {

        public int Sr { get; set; }
        public int ReceiptSr { get; set; }
        /// <summary>
        /// PaymentMode and PaymendMode differ by one letter and are separate properties. Setting
        /// one leaves the other null.
        /// </summary>
        public string PaymentMode { get; set; }
        public decimal Amount { get; set; }
        public string Bank { get; set; }
        public string ChequeNo { get; set; }
        public string ReferenceNo { get; set; }
        public short pType { get; set; }
        public string PaymendMode { get; set; }
        /// <summary>
        /// A string beside the int ReceiptSr. Nothing here keeps the two equal.
        /// </summary>
        public string strReceiptSr { get; set; }
    }
    /// <summary>
    /// Receipt list row. Date, number and amounts are strings.
    /// </summary>
    public class recptcls
    {
        public int Serial { get; set; }
        public string cDt { get; set; }
        public string ReceiptType { get; set; }
        public string ReceiptNumber { get; set; }
        public string ReceiptAmount { get; set; }
        public string TDSAmount { get; set; }
        public string PaymentMode { get; set; }
    }
    /// <summary>
    /// Sale return list row. sr and Serial are separate int values, and the amounts are strings.
    /// </summary>
    public class salereturncls
    {
        public int sr { get; set; }
        public int Serial { get; set; }
        public string cDt { get; set; }

        public string Type { get; set; }

        public string InvoiceNumber { get; set; }

        public string BillQt { get; set; }

        public string BillAmt { get; set; }

        public string TDS { get; set; }

        public string PaidAmt { get; set; }

    }
    /// <summary>
    /// A common tax or charge entry for a company. valueType, isDefault and isBeforeTax are shorts
    /// rather than bools, so a flag can hold values other than 0 and 1.
    /// </summary>
    public class myCmpCommonTaxesJsonCls
    {
        public int sr { get; set; }
        public int cmpID { get; set; }

        public string taxName { get; set; }

        public decimal taxValue { get; set; }

        public short valueType { get; set; }
        public short isDefault { get; set; }
        public short isBeforeTax { get; set; }
        public string hsnSac { get; set; }
    }

    /// <summary>
    /// Check-in purpose with an order, a type, day and month limits as ints, an expense type, and a
    /// decimal per-km rate.
    /// </summary>
    public class GeoCheckInPurposeCls
    {
        public int sr { get; set; }
        public string Purpose { get; set; }

        public int orderBy { get; set; }

        public int Type { get; set; }

        public int DayLimit { get; set; }

        public int MonthLimit { get; set; }

        public int expenseTBType { get; set; }

        public decimal perKMRate { get; set; }
    }

    /// <summary>
    /// Bank account record with branch, account, address, balance, ledger group and api-bank
    /// fields.
    /// </summary>
    public class BuyerCompanyBankDetailsTBPL
    {
        public string Name { get; set; }
        public int ID { get; set; }
        public bool isApiBank { get; set; }
        public string apiBankName { get; set; }
        public string iciciCORPID { get; set; }
        public string iciciUSERID { get; set; }
        public string iciciURN { get; set; }
        public string iciciAliasID { get; set; }
        public int branchID { get; set; }
        public string branchName { get; set; }
        public string isIciciUser { get; set; }
        public int defaultBranchBank { get; set; }
        public int isDefault { get; set; }
        public int sr { get; set; }
        public int keyCmpSr { get; set; }
        public string accountName { get; set; }
        public string nickName { get; set; }
        public string accountNumber { get; set; }
        public string BankName { get; set; }
        public short AccountType { get; set; }
        public string IFSCCode { get; set; }
        public int cBy { get; set; }
        public string cIp { get; set; }
        /// <summary>
        /// cDt and upDt are DateTime values, so unset ones read as DateTime.MinValue, not null.
        /// </summary>
        public DateTime cDt { get; set; }
        public int upBy { get; set; }
        public string upIp { get; set; }
        public DateTime upDt { get; set; }
        public string companyName { get; set; }
        public string accountTypeName { get; set; }
        public string address { get; set; }
        public string location { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string pincode { get; set; }
        public string country { get; set; }
        public string addressCategory { get; set; }
        public int BranchAdrsSr { get; set; }
        public int BankID { get; set; }
        /// <summary>
        /// The opening and bank balances and the add and minus paid and TDS amounts are decimals
        /// that are zero when unset. Nothing here derives bankBalance from the others.
        /// </summary>
        public decimal openingBalance { get; set; }
        public decimal bankBalance { get; set; }
        public decimal addPaidAmt { get; set; }
        public decimal addTdsAmt { get; set; }
        public decimal minusPaidAmt { get; set; }
        public decimal minusTdsAmt { get; set; }
        /// <summary>
        /// A short, not a bool.
        /// </summary>
        public short isDeActive { get; set; }
        public string SwiftCode { get; set; }
        public string BankBranchLoc { get; set; }
        public string iciciEazyMerChantId { get; set; }
        public string iciciEazyPayApprovalStatus { get; set; }
        public int LedgerGroupID { get; set; }
        public string LedgerGroup { get; set; }
        public string responseURL { get; set; }
        public int EazyPayMerchantSno { get; set; }
        public string Tokenkey { get; set; }
        public string ICICISurePayClientCode { get; set; }
    }
    /// <summary>
    /// A single state name as a one-field item.
    /// </summary>
    public class StateLstPL
    {
        public string State { get; set; }
    }
    /// <summary>
    /// One bill's data: customer, company address, delivery address, amounts, invoice and type
    /// codes, and string properties named after the wrapper types above.
    /// </summary>
    public class billingNTB
    {
        public string billPayModJsn { get; set; }
        public string customerName { get; set; }
        public string countryCode { get; set; }
        public string customerMobile { get; set; }
        public string customerEmail { get; set; }
        public string keyCmpName { get; set; }
        public string keyCmpAdress { get; set; }
        public string keyCmpLocation { get; set; }
        public string keyCmpCity { get; set; }
        public string keyCmpState { get; set; }
        public string keyCmpCountry { get; set; }
        public string keyCmpPincode { get; set; }
        public string gstNo { get; set; }
        /// <summary>
        /// Amount fields are mostly strings. TTPrdDisAmt, TTPrdDisAmtMRP, NetAmount and TendorAmt
        /// are decimals that read 0 when unset.
        /// </summary>
        public string grossAmt { get; set; }
        public string ttBilAmt { get; set; }
        public string payAmt { get; set; }
        public string taxPercent { get; set; }
        public string taxAmt { get; set; }
        public string othChargesAmt { get; set; }
        public string paidAmt { get; set; }
        public string billRemarks { get; set; }
        public string tdsAmt { get; set; }
        public decimal TTPrdDisAmt { get; set; }
        public decimal TTPrdDisAmtMRP { get; set; }
        public string tdsPer { get; set; }
        /// <summary>
        /// netAmt and NetAmount differ in case and type. They are separate properties, so setting
        /// one leaves the other unchanged.
        /// </summary>
        public string netAmt { get; set; }
        public string InVoiceNo { get; set; }
        public string raoundOffAmt { get; set; }
        public string billedToType { get; set; }
        public string billType { get; set; }
        /// <summary>
        /// cBy and sBy are strings here, while other types in this namespace hold cBy as an int.
        /// </summary>
        public string cBy { get; set; }
        public string sBy { get; set; }
        public string DraftInvoiceSr { get; set; }
        public string pType { get; set; }
        public string tokenKey { get; set; }
        /// <summary>
        /// prodtJsn, prodtTaxJsn and allTaxJsn are plain strings that share names with the wrapper
        /// classes above. Nothing in this type links them to those classes.
        /// </summary>
        public string prodtJsn { get; set; }
        public string prodtTaxJsn { get; set; }
        public string allTaxJsn { get; set; }
        public string pModeJsn { get; set; }
        public string keyCmpShpSr { get; set; }
        public string DelAddress { get; set; }
        public string DelCity { get; set; }
        public string DelState { get; set; }
        public string DelPincode { get; set; }
        public string BillDate { get; set; }
        public decimal NetAmount { get; set; }
        public decimal TendorAmt { get; set; }
        /// <summary>
        /// An int like SettingsTBPL.AutoPrint, though the name differs in case.
        /// </summary>
        public int Autoprint { get; set; }
    }
}
