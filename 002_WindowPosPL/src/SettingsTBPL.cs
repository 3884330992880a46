/*
 * Holds billing settings as ints, plus the allowed POS billing numbers as a string.
 */
namespace WindowPosPL
{
    public class SettingsTBPL
    {
        public int DefaultBillType { get; set; }
        public int SalePerson { get; set; }
        public int AutoPrint { get; set; }
        public string allowPOSBillingNumbers { get; set; }

    }
}
