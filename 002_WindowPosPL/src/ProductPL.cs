/*
 * Carries one product. It holds identity, brand and category, tax rates and amounts, quantities
 * and prices, batch and stock references, tag numbers and stock counts, with a per-tax breakdown
 * in objPrdTax.
 */
using System.Collections.Generic;

namespace WindowPosPL
{
    public class ProductPL
    {
        public int ProductSr { get; set; }
        public string Category { get; set; }
        public int BrandSr { get; set; }
        public string BrandName { get; set; }
        public int ProdID { get; set; }
        public string ProductName { get; set; }
        public string Narration { get; set; }
        public string desc { get; set; }
        public string HsnSac { get; set; }
        public string UnitType { get; set; }
        /// <summary>
        /// Discount, tax rates, tax amounts, prices and quantities are strings. Arithmetic needs
        /// parsing, and unset values are null rather than zero.
        /// </summary>
        public string Discount { get; set; }
        public string Currency { get; set; }
        public string IsIns { get; set; }
        public string Igst { get; set; }
        public string Sgst { get; set; }
        public string Cgst { get; set; }
        public string IgstAmt { get; set; }
        public string SgstAmt { get; set; }
        public string CgstAmt { get; set; }
        public string NetAmt { get; set; }
        public string ProductCode { get; set; }
        public string loyalityPoint { get; set; }
        public int categorySr { get; set; }
        public string ImgThumUrl { get; set; }
        public string ImgId { get; set; }
        public string Quantity { get; set; }
        public string TtQty { get; set; }
        public string TotalPrice { get; set; }
        public string BillAmt { get; set; }
        public List<ProductTaxPL> objPrdTax { get; set; }
        public int productBatchTBSr { get; set; }
        /// <summary>
        /// stkRefRefSr and stkRefSr are strings, matching the same-named fields on
        /// billingProductJsonGstCls.
        /// </summary>
        public string stkRefRefSr { get; set; }
        public string stkRefSr { get; set; }
        public int ItemType { get; set; }
        public string ItemTypestr { get; set; }
        public string tagNumber { get; set; }
        public int tagNumberCount { get; set; }
        /// <summary>
        /// Stock counts are ints, so they hold whole units only. PromoDiscount below is the one
        /// decimal figure.
        /// </summary>
        public int availableStock { get; set; }
        public int unconfirmedStock { get; set; }
        public decimal PromoDiscount { get; set; }
        public string MRP { get; set; }
        public string ExpiryDt { get; set; }
        public string Test { get; set; }

    }
}
