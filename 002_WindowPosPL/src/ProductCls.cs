/*
 * Productcls bundles six lists: products, tagged products, shipping addresses, key contacts,
 * address-to-customer links and user info. The file adds small types for contacts, those links and
 * items.
 */
using System.Collections.Generic;

namespace WindowPosPL
{
    public class Productcls
    {
        public List<ProductPL> ojbStorLst { get; set; }
        public List<productWithTagsTBPL> objTaglist { get; set; }
        public List<BuyerCompanyShipmentTBPL> objAddress { get; set; }
        public List<KeyContact> objcontact { get; set; }
        public List<RefShippingNCmpAdressTBcls> objRef { get; set; }
        public List<AutoFillUserInfoCls> objEmp { get; set; }
    }
    public class KeyContact
    {
        public int CUSTOMERTBSr { get; set; }
        public string Mobile { get; set; }
        public string name { get; set; }
        public string EmailID { get; set; }
    }
    /// <summary>
    /// Links a shipment address sr to a customer sr, one pairing per instance.
    /// </summary>
    public class RefShippingNCmpAdressTBcls
    {
        public int BuyerCompanyShipmentTBSr { get; set; }
        public int customerSr { get; set; }
    }
  
    public class ItemTBPL
    {
        public string ItemName { get; set; }
        public string CategoryName { get; set; }
        public int CategorySr { get; set; }
        public int CategoryType { get; set; }
        public string SubCategoryName { get; set; }
        public int SubCategorySr { get; set; }
        public string UnitType { get; set; }
        public string ItemCode { get; set; }
        public int ItemSr { get; set; }
        public string HSN { get; set; }
        /// <summary>
        /// Tax rates are strings here, unlike the decimal rates on ProductCategoryPL.
        /// </summary>
        public string CGST { get; set; }
        public string SGST { get; set; }
        public string IGST { get; set; }
    }

}
