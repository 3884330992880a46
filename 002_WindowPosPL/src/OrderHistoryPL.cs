/*
 * One order history row. Apart from the int Sr, every field is a string, dates, amounts and
 * quantities included, so sums or sorting need parsing first.
 */
using System;

namespace WindowPosPL
{
    public class OrderHistoryPL
    {
        public int Sr { get; set; }
        public string BuyerCompany { get; set; }
        public string KeyContact { get; set; }
        public string CreateDate { get; set; }
        public string InvoiceNo { get; set; }
        public string Type { get; set; }
        public string SellerBranch { get; set; }
        public string BillQt { get; set; }
        public string BillAmt { get; set; }
        public string OrderId { get; set; }
        public string notConfirmedQty { get; set; }
        public string ConfirmedQty { get; set; }

        /// <summary>
        /// Amounts per payment mode, also kept as strings.
        /// </summary>
        public string CashAmt { get; set; }
        public string CardAmt { get; set; }
        public string WalletAmt { get; set; }
        public string BankAmt { get; set; }
    }
}
