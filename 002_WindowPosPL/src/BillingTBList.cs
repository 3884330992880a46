/*
 * Pairs a list of billingNTBPL items with a total count. TotalRecords is a public field, not a
 * property, and starts at zero.
 */
using System.Collections.Generic;

namespace WindowPosPL
{
    public class BillingTBList
    {
        public List<billingNTBPL> objBillLst { get; set; }
        public int TotalRecords = 0;
    }
}
