/*
 * Joins a customer contact with its company. It holds ids, name, phone with country code, emails,
 * categories and designation, plus the company address split into address, city, state and
 * country.
 */
namespace WindowPosPL
{
    public class RefBuyerNCmpAdressCls
    {
        public int sr { get; set; }
        public int companySr { get; set; }
        public string companyName { get; set; }
        public int customerSr { get; set; }
        public string name { get; set; }
        public string countryCode { get; set; }
        public string mobile { get; set; }
        public string EmailID { get; set; }
        public string altEmailID { get; set; }
        public string custCategoryName { get; set; }
        public string cmpCategoryName { get; set; }
        public string custDesignation { get; set; }
        /// <summary>
        /// An int, not a bool.
        /// </summary>
        public int defaultKeyCntct { get; set; }

        public string cmpAddress { get; set; }
        public string cmpCity { get; set; }
        public string cmpState { get; set; }
        public string cmpCountry { get; set; }


    }
}
