/*
 * Describes a product category with images, subcategory and product counts, HSN, tax rates and a
 * type. It also holds bid fields and cBy and cIp.
 */
namespace WindowPosPL
{
    public class ProductCategoryPL
    {
        public int sr { get; set; }
        public string ProductCategoryName { get; set; }
        public string ProductCategoryCode { get; set; }
        /// <summary>
        /// Bid prices and close time are strings, not decimals or dates.
        /// </summary>
        public string BidStartPrice { get; set; }
        public string BidClosePrice { get; set; }
        public string BidCloseTime { get; set; }
        public string userid { get; set; }
        public int cBy { get; set; }
        public string cIp { get; set; }
        public bool SubcategoryOn { get; set; }
        public int CatId { get; set; }
        public string ImgUrl { get; set; }
        public string IconUrl { get; set; }
        public bool IsSelected { get; set; }
        public int SubCatCount { get; set; }
        public int prdCount { get; set; }
        public string HSN { get; set; }
        /// <summary>
        /// Tax rates are decimals here, while ItemTBPL keeps the same three rates as strings.
        /// </summary>
        public decimal CGST { get; set; }
        public decimal SGST { get; set; }
        public decimal IGST { get; set; }
        public int CategoryType { get; set; }
        public string UM { get; set; }
    }
}
