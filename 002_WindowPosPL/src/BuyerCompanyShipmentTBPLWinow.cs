/*
 * Gathers one outlet's category, address, contact, logo and terms text with its day-end and
 * rate-edit flags. One object carries them together with separate lists of extra charges and
 * deductions.
 */
using System;
using System.Collections.Generic;

namespace WindowPosPL
{
    public class BuyerCompanyShipmentTBPLWinow
    {
        public DateTime TodayDate { get; set; }
        public int sr { get; set; }
        public bool isDayEnded { get; set; }
        public string fieldValueTxt { get; set; }
        public string category { get; set; }
        public string subCategory { get; set; }
        public string outletName { get; set; }
        public string shippingAddress { get; set; }
        public string countryName { get; set; }
        public string stateName { get; set; }
        public string cityName { get; set; }
        public string landmark { get; set; }
        public string location { get; set; }
        public string pincode { get; set; }
        public bool isEditRate { get; set; }
        public string termsNConditions { get; set; }
        public string OutletLogo { get; set; }
        public string helpLineNo { get; set; }
        public string billingEmailID { get; set; }

        /// <summary>
        /// Charges and deductions share the myCmpCommonTaxesJsonCls shape, so each entry has a
        /// name, a decimal value, a value type and short flags. Unset lists stay null.
        /// </summary>
        public List<myCmpCommonTaxesJsonCls> objOthChrg { get; set; }
        public List<myCmpCommonTaxesJsonCls> objDeduc { get; set; }
    }
}
