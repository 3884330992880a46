/*
 * Reports sync counts for products, employees and buyers. It keeps last sync times as strings and
 * has a flag for whether a sync is needed.
 */
namespace WindowPosPL
{
  public  class ProductSyncCountPL
    {
        public int Product { get; set; }
        public int ProductOnPos { get; set; }
        public int Employee { get; set; }
        public string LastSyncDate { get; set; }
        public string LastSyncDateTeam { get; set; }
        public string LastSyncDateParty { get; set; }
        public int availableStock { get; set; }
        public bool isSyncRequired { get; set; }
        public int buyerCount { get; set; }
        public int TotalBuyerCountOffline { get; set; }
        public int TotalEmpCount { get; set; }
    }
}
