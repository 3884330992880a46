/*
 * Carries the outcome of a login together with the user's identity, licence expiry, day-end state
 * and a set of feature switches.
 */
using System;

namespace WindowPosPL
{
    public class LoginPL
    {
        public string LoginID { get; set; }
        public int Userid { get; set; }
        public string Name { get; set; }
        public string Mobile { get; set; }
        public string CompanyName { get; set; }
        public string SmsTokenKey { get; set; }
        /// <summary>
        /// An integer status, kept apart from the boolean LoginSuccess. Nothing here ties the two
        /// together.
        /// </summary>
        public int LoginIntStatus { get; set; }
        /// <summary>
        /// DateTime is a value type, so an unset expiry reads as DateTime.MinValue rather than
        /// null. DayEndDate behaves the same way.
        /// </summary>
        public DateTime licenseExpiryDate { get; set; }
        public bool isIPAddresLogin { get; set; }
        public bool LoginSuccess { get; set; }
        public string loginIps { get; set; }
        public bool isOTPOn { get; set; }

        public bool isOTCOn { get; set; }

        public string accessRoles { get; set; }

        /// <summary>
        /// Held as an int, while the other switches in this type are bool.
        /// </summary>
        public int isNarationAllowed { get; set; }

        public int buyerCompanyShipmentTBSr { get; set; }

        public bool isoverSelling { get; set; }

        public bool isCreditSale { get; set; }

        public bool isSellLoosItemOn { get; set; }

        public bool isShowMRPOn { get; set; }

        public bool DayEndStatus { get; set; }

        public DateTime DayEndDate { get; set; }

        public bool isEditRateOn { get; set; }

        public bool isSalePersonSelf { get; set; }

        /// <summary>
        /// Matches SettingsTBPL.allowPOSBillingNumbers in name and string type.
        /// </summary>
        public string allowPOSBillingNumbers { get; set; }
    }
}
