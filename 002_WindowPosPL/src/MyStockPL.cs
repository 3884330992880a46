/*
 * Shapes a stock report. MyStockPL carries paging counts and sale, purchase, opening and balance
 * totals around a list of INVENTORYCLS rows. Each row holds one product's movement figures, split
 * into sale, purchase and product sections.
 */
using System.Collections.Generic;

namespace WindowPosPL
{
    public class MyStockPL
    {
        /// <summary>
        /// TotalRecords and totalRecords differ only in case. C# treats them as two separate
        /// properties, so setting one leaves the other at zero.
        /// </summary>
        public int TotalRecords { get; set; }
        public int TotalPages { get; set; }
        public int rowNumber { get; set; }

        public List<INVENTORYCLS> objList { get; set; }

        public int totalRecords { get; set; }
        /// <summary>
        /// Report-level totals. A decimal defaults to zero, so a total that is never set reads as 0
        /// rather than as missing.
        /// </summary>
        public decimal ttSALEQTY { get; set; }
        public decimal ttSALEAMT { get; set; }
        public decimal ttSALETAXAMT { get; set; }
        public decimal ttSALEDISAMT { get; set; }

        public decimal ttPURQTY { get; set; }
        public decimal ttPURAMT { get; set; }
        public decimal ttPURTAXAMT { get; set; }
        public decimal ttPURDISAMT { get; set; }
        public decimal openSALEQTYN { get; set; }
        public decimal openSALEQTY { get; set; }
        public decimal openSALEAMT { get; set; }

        public decimal SALEQTY { get; set; }
        public decimal SALEAMT { get; set; }
        public decimal PURQTY { get; set; }
        public decimal PURAMT { get; set; }

        public decimal ttBalQty { get; set; }
        public decimal ttBalAmt { get; set; }


    }

    /// <summary>
    /// One inventory row. The stock movement figures at the top are strings, while the sale,
    /// purchase and balance figures below are decimals, so mixing them needs parsing first.
    /// </summary>
    public class INVENTORYCLS
    {
        public string Opening { get; set; } //Stock Opening
        public string OpeningAmt { get; set; } //Stock Amount
        public string In { get; set; } //Stock In
        public string InAmt { get; set; } //Stock In Amount
        public string Out { get; set; } //Stock Out
        public string OutAmt { get; set; } //Stock Out

        public string Balance { get; set; } //Stock Balance

        public string BalanceAmt { get; set; } //Stock Balance Amount
        //SALE START
        public int SALEPRODID { get; set; }
        /// <summary>
        /// The sale fields carry a store name and id next to a product name and code. The purchase
        /// block below repeats that shape with a PUR prefix.
        /// </summary>
        public string SALESTORENAME { get; set; }
        public int SALEINVTSTRID { get; set; }
        public string SALEPRODNAME { get; set; }
        public string SALEPRODCODE { get; set; }
        public decimal SALEQTY { get; set; }
        public decimal SALEAMT { get; set; }
        public decimal SALETAXAMT { get; set; }

        public decimal SALEDISAMT { get; set; }
        public decimal ttSaleAmt { get; set; }
        public decimal openSALEQTY { get; set; }
        public decimal openSALEAMT { get; set; }
        public decimal openSALETAXAMT { get; set; }
        public decimal openSALEDISAMT { get; set; }
        //Sale End
        //PURCHASE Start
        public int PURPRODID { get; set; }
        public string PURSTORENAME { get; set; }
        public int PURINVTSTRID { get; set; }
        public string PURPRODNAME { get; set; }
        public string PURPRODCODE { get; set; }
        public decimal PURQTY { get; set; }
        public decimal PURAMT { get; set; }
        public decimal PURTAXAMT { get; set; }
        public decimal PURDISAMT { get; set; }
        public decimal ttPurAmt { get; set; }

        public decimal openPURQTY { get; set; }
        public decimal openPURAMT { get; set; }
        public decimal openPURTAXAMT { get; set; }
        public decimal openPURDISAMT { get; set; }
        //PURCHASE WND
        public decimal profitAmt { get; set; }

        /// <summary>
        /// Product and category identity, separate from the SALE and PUR product fields above.
        /// Nothing here keeps ProductID equal to those ids.
        /// </summary>
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public int ProductCategoryID { get; set; }
        public string ProductCategoryName { get; set; }
        public string ItemCode { get; set; }
        public int batchCount { get; set; }
        public decimal openPrdAddCount { get; set; }
        public decimal prdAddCount { get; set; }
        public decimal StoreQty { get; set; }
        public decimal StoreAmt { get; set; }
        /// <summary>
        /// isStoreItem and itemType are strings rather than a bool and a number.
        /// </summary>
        public string isStoreItem { get; set; }
        public string itemType { get; set; }
        /// <summary>
        /// Pairs with minQty below. That threshold is a decimal, so fractional quantities fit.
        /// </summary>
        public bool isEmailAlertOnMinQty { get; set; }
        public decimal minQty { get; set; }


        /// <summary>
        /// balAmt and balQty are decimals, unlike the string Balance and BalanceAmt above.
        /// </summary>
        public decimal balAmt { get; set; }
        public decimal balQty { get; set; }
    }
}
